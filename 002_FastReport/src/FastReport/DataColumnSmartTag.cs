using System.Windows.Forms;
using FastReport.Data;

namespace FastReport
{
    /// <summary>
    /// A smart tag that binds its object to a column of a data source.
    /// </summary>
    public class DataColumnSmartTag : SmartTagBase
    {
        /// <summary>
        /// Gets or sets the chosen column, as "DataSource.Column".
        /// </summary>
        public string DataColumn { get; set; }

        /// <summary>
        /// Returns the data source whose columns are offered: that of the object's data band.
        /// </summary>
        protected virtual DataSourceBase FindRootDataSource()
        {
            Base obj = Obj;
            while (obj != null && !(obj is DataBand))
                obj = obj.Parent;
            return obj != null ? (obj as DataBand).DataSource : null;
        }

        /// <summary>
        /// Called when a column was chosen; tells the designer.
        /// </summary>
        protected virtual void ItemClicked()
        {
            Designer.SetModified(null, "Change");
        }

        /// <inheritdoc/>
        protected override void CreateItems(ToolStripItemCollection items)
        {
            DataSourceBase root = FindRootDataSource();
            foreach (Base b in Obj.Report.Dictionary.AllObjects)
            {
                DataSourceBase ds = b as DataSourceBase;
                if (ds == null || !ds.Enabled || (root != null && ds != root))
                    continue;
                foreach (Column column in ds.Columns)
                {
                    string name = ds.Alias + "." + column.Alias;
                    ToolStripMenuItem item = new ToolStripMenuItem(name);
                    item.Checked = name == DataColumn;
                    item.Click += delegate
                    {
                        DataColumn = name;
                        ItemClicked();
                    };
                    items.Add(item);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataColumnSmartTag"/> class.
        /// </summary>
        public DataColumnSmartTag(ComponentBase obj) : base(obj)
        {
        }
    }
}
