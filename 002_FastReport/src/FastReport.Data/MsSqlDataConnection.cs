using System.Data;
using System.Data.SqlClient;

namespace FastReport.Data
{
    /// <summary>
    /// A connection to an MS SQL server database.
    /// </summary>
    public class MsSqlDataConnection : DataConnectionBase
    {
        /// <inheritdoc/>
        protected override void FillDataSet(DataSet dataSet)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                // Each row of the "Tables" schema collection becomes one DataTable in the data
                // set. The table is named without its schema, so same-named tables from different
                // schemas are filled into one DataTable.
                foreach (DataRow row in connection.GetSchema("Tables").Rows)
                {
                    string name = row["TABLE_NAME"].ToString();
                    string schema = row["TABLE_SCHEMA"].ToString();
                    new SqlDataAdapter("select * from [" + schema + "].[" + name + "]", connection).Fill(dataSet, name);
                }
            }
        }
    }
}
