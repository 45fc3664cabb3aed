using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Editor
{
    /// <summary>
    /// The script editor: a text box that places its caret by column and line.
    /// </summary>
    public class SyntaxEdit : TextBox
    {
        /// <summary>
        /// Gets or sets the caret position: X is the column and Y the line, both from 0.
        /// </summary>
        public Point Position
        {
            get
            {
                int line = GetLineFromCharIndex(SelectionStart);
                return new Point(SelectionStart - GetFirstCharIndexFromLine(line), line);
            }
            set
            {
                int start = GetFirstCharIndexFromLine(value.Y);
                if (start < 0)
                    start = TextLength;
                SelectionStart = start + value.X;
                SelectionLength = 0;
                ScrollToCaret();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SyntaxEdit"/> class.
        /// </summary>
        public SyntaxEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
            AcceptsTab = true;
            Font = new Font(FontFamily.GenericMonospace, 10);
        }
    }
}
