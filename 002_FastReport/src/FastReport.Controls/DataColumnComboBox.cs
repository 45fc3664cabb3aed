using System;
using System.Windows.Forms;
using FastReport.Data;

namespace FastReport.Controls
{
    /// <summary>
    /// A combo box to type an expression or pick a data column ("[Source.Column]") of its data source.
    /// </summary>
    public class DataColumnComboBox : ComboBox
    {
        /// <summary>
        /// Gets or sets the report whose data is offered.
        /// </summary>
        public Report Report { get; set; }

        /// <summary>
        /// Gets or sets the data source whose columns are listed.
        /// </summary>
        public DataSourceBase DataSource { get; set; }

        /// <inheritdoc/>
        protected override void OnDropDown(EventArgs e)
        {
            string text = Text;
            Items.Clear();
            if (DataSource != null)
                foreach (Column column in DataSource.Columns)
                    Items.Add("[" + DataSource.GetFullAlias() + "." + column.Alias + "]");
            Text = text;
            base.OnDropDown(e);
        }
    }
}
