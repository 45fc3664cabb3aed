using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using FastReport;
using FastReport.Utils;

namespace Reporting.Controls.ListItems
{
    /// <summary>
    /// The item of a list that shows a text and a tooltip.
    /// </summary>
    internal class ListEntry : Reporting.Controls.ListItemBase
    {
        private readonly string displayText; private readonly string value;

        /// <summary>
        /// Gets the text to display in a list.
        /// </summary>
        public string DisplayText {
            get { return displayText; }
        }

        public string GetValue()        {
            return value;
        }

        public ListEntry(string displayText, string value)        {
            this.displayText = displayText;
            this.value = value;
        }

        /// <summary>
        /// The list box displays ToString, so the entry shows DisplayText.
        /// </summary>
        public override string ToString()        {
            return DisplayText;
        }

        /// <summary>
        /// The tooltip shows the stored value, not the display text.
        /// </summary>
        public override string GetTooltip()        {
            return GetValue();
        }
    }
}
