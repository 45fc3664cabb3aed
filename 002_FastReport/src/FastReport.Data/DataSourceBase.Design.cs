using System.Collections;

namespace FastReport.Data
{
    partial class DataSourceBase
    {
        /// <summary>
        /// Gets the rows of a data source that is not a table.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ArrayList Rows { get; } = new ArrayList();

        /// <summary>
        /// Reads the data of the data source.
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// Gets the alias with the aliases of the parent data sources, dot-separated.
        /// </summary>
        public string GetFullAlias()
        {
            return Parent is DataSourceBase ? (Parent as DataSourceBase).GetFullAlias() + "." + Alias : Alias;
        }
    }
}
