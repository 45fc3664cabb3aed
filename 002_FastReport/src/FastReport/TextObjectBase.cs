using System.ComponentModel;
using System.Windows.Forms;
using FastReport.Format;

namespace FastReport
{
    /// <summary>
    /// The base of objects that print a text with expressions in brackets.
    /// </summary>
    public class TextObjectBase : BreakableComponent
    {
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public virtual string Text { get; set; } = "";

        /// <summary>
        /// Gets or sets whether expressions in brackets are calculated.
        /// </summary>
        public bool AllowExpressions { get; set; } = true;

        /// <summary>
        /// Gets or sets the brackets of expressions, as "open,close".
        /// </summary>
        public string Brackets { get; set; } = "[,]";

        /// <summary>
        /// Gets or sets the padding of the text.
        /// </summary>
        public Padding Padding { get; set; } = new Padding(2, 0, 2, 0);

        /// <summary>
        /// Gets or sets whether zero values are printed as empty text.
        /// </summary>
        public bool HideZeros { get; set; }

        /// <summary>
        /// Gets or sets a value printed as empty text.
        /// </summary>
        public string HideValue { get; set; } = "";

        /// <summary>
        /// Gets or sets the text printed for null values.
        /// </summary>
        public string NullValue { get; set; } = "";

        /// <summary>
        /// Gets or sets the format of the values.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FormatBase Format { get; set; } = new GeneralFormat();
    }
}
