using System;
using System.Windows.Forms;
using FastReport.Data;

namespace FastReport.Controls
{
    /// <summary>
    /// A combo box to type an expression or pick a data column ("[Source.Column]") from the report's data tree.
    /// </summary>
    public class DataColumnComboBox : ComboBox
    {
        private DataTreeDialogs.DataTreeDropDown dropDown;

        /// <summary>
        /// Gets or sets the report whose data is offered.
        /// </summary>
        public Report Report { get; set; }

        /// <summary>
        /// Gets or sets the data source whose columns are offered first.
        /// </summary>
        public DataSourceBase DataSource { get; set; }

        private void DropDown_ItemChosen(object sender, EventArgs e)
        {
            Text = dropDown.Column == "" ? "" : "[" + dropDown.Column + "]";
        }

        /// <inheritdoc/>
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            if (Report == null)
                return;
            BeginInvoke((MethodInvoker)delegate { DroppedDown = false; });
            dropDown = new DataTreeDialogs.DataTreeDropDown();
            dropDown.SetOwner(this);
            dropDown.BindReport(Report);
            dropDown.DataSource = DataSource;
            dropDown.Column = Text.Trim('[', ']');
            dropDown.ResizeTree(Math.Max(Width, 200), 250);
            dropDown.AddItemChosen(DropDown_ItemChosen);
            dropDown.Show(this, 0, Height);
        }
    }
}
