using System.ComponentModel;
using System.Data;

namespace FastReport.Data
{
    /// <summary>
    /// A data source that reads a <see cref="DataTable"/>.
    /// </summary>
    public partial class TableDataSource : DataSourceBase
    {
        /// <summary>
        /// Gets or sets the name of the table in the connection's data set.
        /// </summary>
        public string TableName { get; set; } = "";

        /// <summary>
        /// Gets or sets the query of a SQL connection.
        /// </summary>
        [Editor(typeof(TableDataSourceEditors.TableDataSourceEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string SelectCommand { get; set; } = "";

        /// <summary>
        /// Gets or sets the table.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable Table { get; set; }

        /// <summary>
        /// Gets the connection the data source belongs to, or null.
        /// </summary>
        [Browsable(false)]
        public DataConnectionBase Connection
        {
            get { return Parent as DataConnectionBase; }
        }

        /// <summary>
        /// Adds a column for each column of the table that the data source doesn't have yet.
        /// </summary>
        public void InitSchema()
        {
            if (Table == null)
                return;
            foreach (DataColumn dc in Table.Columns)
            {
                if (Columns.FindByName(dc.ColumnName) != null)
                    continue;
                Column column = new Column();
                column.Name = dc.ColumnName;
                column.DataType = dc.DataType;
                Columns.Add(column);
            }
        }

        /// <inheritdoc/>
        protected override void LoadRows(System.Collections.Generic.List<object> rows)
        {
            if (Table != null)
            {
                foreach (DataRow row in Table.Rows)
                    rows.Add(row);
            }
        }

        /// <summary>
        /// Returns the value of the named column in the current row, as the column's data type.
        /// </summary>
        public override object GetValue(string column)
        {
            DataRow row = CurrentRow as DataRow;
            Column c = Columns.FindByAlias(column) ?? Columns.FindByName(column);
            if (row == null || c == null)
                return null;
            object value = row[c.Name];
            if (value is System.DBNull || c.DataType == null || c.DataType.IsInstanceOfType(value))
                return value;
            return System.Convert.ChangeType(value, c.DataType, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Initializes the data source.
        /// </summary>
        public TableDataSource()
        {
            BaseName = "Table";
        }
    }
}
