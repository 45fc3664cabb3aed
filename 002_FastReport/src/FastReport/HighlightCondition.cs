using System.ComponentModel;
namespace FastReport
{
    /// <summary>
    /// A condition of a text object's highlight: the look applied when the expression is true.
    /// </summary>
    public class HighlightCondition : StyleBase
    {
        /// <summary>
        /// Gets or sets the condition's expression.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.ExpressionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Expression { get; set; } = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="HighlightCondition"/> class.
        /// </summary>
        public HighlightCondition()
        {
            ApplyBorder = false;
            ApplyFill = false;
            ApplyFont = false;
        }
    }
}
