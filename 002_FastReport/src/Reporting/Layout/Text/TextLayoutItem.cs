/*
 * Item that shows a clickable text label. SyncHeight measures the text with the host font to set
 * Width and the text height used for centering. A click hands the item itself to the host's
 * OnItemClick.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Reporting.Layout.Text
{
    /// <summary>
    /// The overflow item containing a text.
    /// </summary>
    internal class TextLayoutItem : Reporting.Layout.Base.LayoutItemBase
    {
        private int textHeight;         private string text;         private object tag;
        #region Public Properties

        public string Text {
            get {
                return text;
            }
            set {
                text = value;
            }
        }

        public object Tag {
            get {
                return tag;
            }
            set {
                tag = value;
            }
        }

        #endregion // Public Properties

        internal override void SyncHeight()        {
            Size size = TextRenderer.MeasureText(Text, GetHost().Font);
            Width = size.Width;
            textHeight = size.Height;
            Height = GetHost().Height;
        }

        internal override void PaintBackground(System.Drawing.Graphics g)        {
            base.PaintBackground(g);
            // Centers the text vertically: Height 24 and a measured height of 15 give Top + 4,
            // since integer division drops the half pixel. Right-to-left hosts get right-to-left
            // text formatting.
            TextRenderer.DrawText(g, Text, GetHost().Font, new System.Drawing.Point(Left, (Top + ((Height - textHeight) / 2))), GetHost().ForeColor, GetHost().RightToLeft == System.Windows.Forms.RightToLeft.Yes ? TextFormatFlags.RightToLeft : TextFormatFlags.Default);
        }

        internal override void OnClick()        {
            GetHost().OnItemClick(this);
        }
    }
}
