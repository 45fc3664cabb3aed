using System.ComponentModel;
using System.Drawing;

namespace FastReport
{
    /// <summary>
    /// An object that prints a check box, checked by its value, a data column or an expression.
    /// </summary>
    public class CheckBoxObject : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets whether the box is checked.
        /// </summary>
        public bool Checked { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the box can be checked in the preview.
        /// </summary>
        public bool Editable { get; set; }

        /// <summary>
        /// Gets or sets the symbol of the checked box.
        /// </summary>
        public CheckedSymbol CheckedSymbol { get; set; }

        /// <summary>
        /// Gets or sets the symbol of the unchecked box.
        /// </summary>
        public UncheckedSymbol UncheckedSymbol { get; set; }

        /// <summary>
        /// Gets or sets the color of the symbol.
        /// </summary>
        public Color CheckColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the width of the symbol's lines, relative to the box.
        /// </summary>
        public float CheckWidthRatio { get; set; } = 1;

        /// <summary>
        /// Gets or sets whether nothing is printed when the box is unchecked.
        /// </summary>
        public bool HideIfUnchecked { get; set; }

        /// <summary>
        /// Gets or sets the data column that gives the value.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.DataColumnEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DataColumn { get; set; } = "";

        /// <summary>
        /// Gets or sets the expression that gives the value.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.ExpressionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Expression { get; set; } = "";

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public CheckBoxObject()
        {
            BaseName = "CheckBox";
        }
    }
}
