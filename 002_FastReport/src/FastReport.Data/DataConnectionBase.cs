using System;
using System.ComponentModel;
using System.Data;

namespace FastReport.Data
{
    /// <summary>
    /// The base of data connections: a connection string and the tables the connection gives.
    /// </summary>
    public abstract partial class DataConnectionBase : DataComponentBase
    {
        private DataSet dataSet;

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        public string ConnectionString { get; set; } = "";

        /// <summary>
        /// Gets or sets the time, in seconds, a command may run.
        /// </summary>
        public int CommandTimeout { get; set; } = 30;

        /// <summary>
        /// Gets or sets whether the user is asked for a login before connecting.
        /// </summary>
        public bool LoginPrompt { get; set; }

        /// <summary>
        /// Gets the tables of the connection.
        /// </summary>
        [Browsable(false)]
        public DataSourceCollection Tables { get; private set; }

        /// <summary>
        /// Gets the data read through the connection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataSet DataSet
        {
            get
            {
                if (dataSet == null)
                {
                    dataSet = new DataSet();
                    AskPassword();
                    FillDataSet(dataSet);
                }
                return dataSet;
            }
        }

        /// <summary>
        /// Reads the data of the connection into the data set.
        /// </summary>
        protected abstract void FillDataSet(DataSet dataSet);

        /// <summary>
        /// Returns the names of the tables the connection gives.
        /// </summary>
        public virtual string[] GetTableNames()
        {
            string[] result = new string[DataSet.Tables.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = DataSet.Tables[i].TableName;
            return result;
        }

        /// <summary>
        /// Adds a data source for each table that the connection gives and has no data source yet,
        /// and joins each data source to its table.
        /// </summary>
        public void CreateAllTables()
        {
            dataSet = null;
            foreach (string name in GetTableNames())
            {
                bool found = false;
                foreach (TableDataSource t in Tables)
                {
                    if (String.Equals(t.TableName, name, StringComparison.OrdinalIgnoreCase))
                        found = true;
                }
                if (!found)
                {
                    TableDataSource table = new TableDataSource();
                    table.TableName = name;
                    table.Name = name;
                    Tables.Add(table);
                }
            }
            foreach (TableDataSource t in Tables)
            {
                t.Table = DataSet.Tables[t.TableName];
                t.InitSchema();
            }
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (Base t in Tables)
                list.Add(t);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is TableDataSource;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            Tables.Add(child);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            Tables.Remove(child);
        }

        /// <summary>
        /// Initializes the connection.
        /// </summary>
        protected DataConnectionBase()
        {
            BaseName = "Connection";
            Tables = new DataSourceCollection(this);
        }
    }
}
