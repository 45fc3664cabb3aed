using System.Data;
using System.IO;
using System.Text;

namespace FastReport.Data
{
    /// <summary>
    /// A connection to a CSV file: one table named after the file, string fields.
    /// </summary>
    public class CsvDataConnection : DataConnectionBase
    {
        /// <inheritdoc/>
        protected override void FillDataSet(DataSet dataSet)
        {
            CsvConnectionStringBuilder builder = new CsvConnectionStringBuilder(ConnectionString);
            string[] lines = File.ReadAllLines(builder.CsvFile, Encoding.GetEncoding(builder.Codepage));
            DataTable table = new DataTable(Path.GetFileNameWithoutExtension(builder.CsvFile));
            int start = 0;
            if (lines.Length > 0)
            {
                string[] first = Split(lines[0], builder);
                for (int i = 0; i < first.Length; i++)
                    table.Columns.Add(builder.FieldNamesInFirstString ? first[i] : "Field" + (i + 1).ToString(), typeof(string));
                if (builder.FieldNamesInFirstString)
                    start = 1;
            }
            for (int i = start; i < lines.Length; i++)
            {
                if (lines[i].Length == 0)
                    continue;
                string[] fields = Split(lines[i], builder);
                DataRow row = table.NewRow();
                for (int j = 0; j < fields.Length && j < table.Columns.Count; j++)
                    row[j] = fields[j];
                table.Rows.Add(row);
            }
            dataSet.Tables.Add(table);
        }

        private static string[] Split(string line, CsvConnectionStringBuilder builder)
        {
            string[] fields = line.Split(new string[] { builder.Separator }, System.StringSplitOptions.None);
            if (builder.RemoveQuotationMarks)
            {
                for (int i = 0; i < fields.Length; i++)
                    fields[i] = fields[i].Trim('"');
            }
            return fields;
        }
    }
}
