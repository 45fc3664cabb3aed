using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.Script.Serialization;

namespace FastReport.Data.JsonConnection
{
    /// <summary>
    /// A connection to JSON data: an array of objects gives the table "JSON"; an object gives a table
    /// for each of its arrays.
    /// </summary>
    public class JsonDataSourceConnection : DataConnectionBase
    {
        /// <inheritdoc/>
        protected override void FillDataSet(DataSet dataSet)
        {
            string json = new JsonDataSourceConnectionStringBuilder(ConnectionString).Json.Trim();
            if (!json.StartsWith("{") && !json.StartsWith("[") && File.Exists(json))
                json = File.ReadAllText(json);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = int.MaxValue;
            object root = serializer.DeserializeObject(json);
            if (root is object[])
                AddTable(dataSet, "JSON", (object[])root);
            else if (root is Dictionary<string, object>)
            {
                foreach (KeyValuePair<string, object> pair in (Dictionary<string, object>)root)
                {
                    if (pair.Value is object[])
                        AddTable(dataSet, pair.Key, (object[])pair.Value);
                }
            }
        }

        private static void AddTable(DataSet dataSet, string name, object[] items)
        {
            DataTable table = new DataTable(name);
            foreach (object item in items)
            {
                Dictionary<string, object> fields = item as Dictionary<string, object>;
                if (fields == null)
                {
                    fields = new Dictionary<string, object>();
                    fields["item"] = item;
                }
                DataRow row = table.NewRow();
                foreach (KeyValuePair<string, object> field in fields)
                {
                    if (field.Value is IDictionary || field.Value is object[])
                        continue;
                    if (!table.Columns.Contains(field.Key))
                        table.Columns.Add(field.Key, typeof(object));
                    row[field.Key] = field.Value ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            dataSet.Tables.Add(table);
        }
    }
}
