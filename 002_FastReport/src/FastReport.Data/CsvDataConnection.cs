using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace FastReport.Data
{
    /// <summary>
    /// A connection to a CSV file: one table named after the file; a column whose every value is a number is numeric (an empty field is null there), the others are strings.
    /// </summary>
    public class CsvDataConnection : DataConnectionBase
    {
        /// <inheritdoc/>
        protected override void FillDataSet(DataSet dataSet)
        {
            CsvConnectionStringBuilder builder = new CsvConnectionStringBuilder(ConnectionString);
            string[] lines = File.ReadAllLines(builder.CsvFile, Encoding.GetEncoding(builder.Codepage));
            DataTable table = new DataTable(Path.GetFileNameWithoutExtension(builder.CsvFile));
            List<string[]> rows = new List<string[]>();
            for (int i = builder.FieldNamesInFirstString ? 1 : 0; i < lines.Length; i++)
            {
                if (lines[i].Length != 0)
                    rows.Add(Split(lines[i], builder));
            }
            if (lines.Length > 0)
            {
                string[] first = Split(lines[0], builder);
                for (int i = 0; i < first.Length; i++)
                    table.Columns.Add(builder.FieldNamesInFirstString ? first[i] : "Field" + (i + 1).ToString(), GetColumnType(rows, i));
            }
            foreach (string[] fields in rows)
            {
                DataRow row = table.NewRow();
                for (int j = 0; j < fields.Length && j < table.Columns.Count; j++)
                    row[j] = fields[j].Length == 0 && table.Columns[j].DataType != typeof(string) ? DBNull.Value :
                        Convert.ChangeType(fields[j], table.Columns[j].DataType, CultureInfo.InvariantCulture);
                table.Rows.Add(row);
            }
            dataSet.Tables.Add(table);
        }

        // a column whose every value is a whole number is Int32, one whose every value is a number is Decimal, else String; empty fields don't count
        private static Type GetColumnType(List<string[]> rows, int index)
        {
            List<string> values = rows.Where(r => index < r.Length && r[index].Length != 0).Select(r => r[index]).ToList();
            if (values.Count == 0)
                return typeof(string);
            if (values.All(v => int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out _)))
                return typeof(int);
            if (values.All(v => decimal.TryParse(v, NumberStyles.Number & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _)))
                return typeof(decimal);
            return typeof(string);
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
