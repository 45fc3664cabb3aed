using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Format;

namespace FastReport
{
    /// <summary>
    /// The base of objects that print a text with expressions in brackets.
    /// </summary>
    public class TextObjectBase : BreakableComponent, ISearchable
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
        [Editor(typeof(FormatEditors.FormatEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public FormatBase Format { get; set; } = new GeneralFormat();

        /// <summary>
        /// Gets the formats of the object's expressions (the first is <see cref="Format"/>).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FormatCollection Formats
        {
            get { return new FormatCollection { Format }; }
        }

        /// <summary>
        /// Returns the expressions in the object's text.
        /// </summary>
        public string[] GetExpressions()
        {
            string[] brackets = Brackets.Split(',');
            return FastReport.Code.CodeUtils.GetExpressions(Text, brackets[0], brackets[1]).ToArray();
        }

        /// <inheritdoc/>
        public CharacterRange[] SearchText(string text, bool matchCase, bool wholeWord)
        {
            List<CharacterRange> result = new List<CharacterRange>();
            StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            int pos = 0;
            while (text.Length > 0 && (pos = Text.IndexOf(text, pos, comparison)) >= 0)
            {
                int end = pos + text.Length;
                if (!wholeWord || ((pos == 0 || !Char.IsLetterOrDigit(Text[pos - 1])) && (end == Text.Length || !Char.IsLetterOrDigit(Text[end]))))
                    result.Add(new CharacterRange(pos, text.Length));
                pos = end;
            }
            return result.Count > 0 ? result.ToArray() : null;
        }
    }
}
