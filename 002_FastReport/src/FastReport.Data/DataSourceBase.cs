using System.Collections.Generic;
using System.ComponentModel;

namespace FastReport.Data
{
    /// <summary>
    /// The base of data sources: a column whose nested columns are the data's columns.
    /// </summary>
    [TypeConverter(typeof(DataSourceConverter))]
    public abstract partial class DataSourceBase : Column
    {
        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is Column && !(child is DataSourceBase);
        }

        private List<object> rows = new List<object>();
        private int currentRowNo;

        /// <summary>
        /// Gets or sets the number of the current row; the report's expressions see that row.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentRowNo
        {
            get { return currentRowNo; }
            set
            {
                currentRowNo = value;
                if (Report != null)
                    Report.SetCurrentRow(this, CurrentRow as System.Data.DataRow);
            }
        }

        /// <summary>
        /// Gets the current row, or null past the last one.
        /// </summary>
        [Browsable(false)]
        public object CurrentRow
        {
            get { return CurrentRowNo >= 0 && CurrentRowNo < rows.Count ? rows[CurrentRowNo] : null; }
        }

        /// <summary>
        /// Gets a value indicating that the current row is not past the last one.
        /// </summary>
        [Browsable(false)]
        public bool HasMoreRows
        {
            get { return CurrentRowNo < rows.Count; }
        }

        /// <summary>
        /// Reads the rows that pass the filter expression and goes to the first.
        /// </summary>
        public void Init(string filter)
        {
            rows.Clear();
            LoadRows(rows);
            if (!string.IsNullOrEmpty(filter))
            {
                List<object> passed = new List<object>();
                for (CurrentRowNo = 0; CurrentRowNo < rows.Count; CurrentRowNo++)
                {
                    if ((bool)Report.Calc(filter))
                        passed.Add(rows[CurrentRowNo]);
                }
                rows = passed;
            }
            CurrentRowNo = 0;
        }

        /// <summary>
        /// Goes to the next row.
        /// </summary>
        public void Next()
        {
            CurrentRowNo++;
        }

        /// <summary>
        /// Returns the value of the named column in the current row.
        /// </summary>
        public virtual object GetValue(string column)
        {
            return null;
        }

        /// <summary>
        /// Adds the data rows to the list.
        /// </summary>
        protected virtual void LoadRows(List<object> rows)
        {
        }

        /// <summary>
        /// Initializes the data source.
        /// </summary>
        protected DataSourceBase()
        {
            BaseName = "Data";
            DataType = null;
        }
    }
}
