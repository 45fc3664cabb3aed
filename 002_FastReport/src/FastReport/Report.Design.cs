using System.ComponentModel;
using System.Windows.Forms;
using FastReport.Design;

namespace FastReport
{
    public partial class Report
    {
        /// <summary>
        /// Gets the designer that edits this report, or null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Designer Designer { get; set; }
    }
}
