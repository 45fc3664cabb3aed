// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// A label that renders text markup: &lt;b&gt;bold&lt;/b&gt; and &lt;br/&gt; line breaks; other tags are skipped.
    /// </summary>
    public class LabelX : Control
    {
        /// <summary>Creates an empty label.</summary>
        public LabelX()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
            AntiAlias = true;
        }

        /// <summary>Gets or sets whether text is anti-aliased.</summary>
        public bool AntiAlias { get; set; }

        /// <summary>Gets or sets the left padding.</summary>
        public int PaddingLeft { get; set; }

        /// <summary>Gets or sets the right padding.</summary>
        public int PaddingRight { get; set; }

        /// <summary>Gets or sets the top padding.</summary>
        public int PaddingTop { get; set; }

        /// <summary>Gets or sets the vertical alignment of the text.</summary>
        public StringAlignment TextLineAlignment { get; set; }

        /// <summary>Gets or sets whether &amp; marks a mnemonic.</summary>
        public bool UseMnemonic { get; set; }

        /// <summary>Gets or sets whether long lines wrap.</summary>
        public bool WordWrap { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            using (Graphics g = CreateGraphics())
            {
                int width = proposedSize.Width > 0 ? proposedSize.Width : int.MaxValue;
                Size size = Render(g, width - PaddingLeft - PaddingRight, 0, false);
                return new Size(proposedSize.Width > 0 ? proposedSize.Width : size.Width + PaddingLeft + PaddingRight, size.Height + PaddingTop);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.TextRenderingHint = AntiAlias ? TextRenderingHint.AntiAlias : TextRenderingHint.SystemDefault;
            int width = ClientSize.Width - PaddingLeft - PaddingRight;
            int top = PaddingTop;
            if (TextLineAlignment != StringAlignment.Near)
            {
                int free = ClientSize.Height - PaddingTop - Render(e.Graphics, width, 0, false).Height;
                top += TextLineAlignment == StringAlignment.Center ? free / 2 : free;
            }
            Render(e.Graphics, width, top, true);
        }

        private Size Render(Graphics g, int width, int top, bool draw)
        {
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.SingleLine | (UseMnemonic ? 0 : TextFormatFlags.NoPrefix);
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                int x = 0;
                int y = top;
                int lineHeight = Font.Height;
                int maxWidth = 0;
                bool isBold = false;
                foreach (string token in Regex.Split(Text ?? "", @"(<[^>]*>|\s+)"))
                {
                    if (token.Length == 0)
                        continue;
                    string tag = token.StartsWith("<") ? token.ToLowerInvariant().Replace(" ", "") : null;
                    // Only line-break and bold tags take effect in this stub. DotNetBar's markup
                    // also renders others, such as italic and font tags, which are skipped here.
                    if (tag == "<br/>" || tag == "<br>" || token == "\n" || (token.Trim().Length == 0 && token.Contains("\n")))
                    {
                        x = 0;
                        y += lineHeight;
                    }
                    else if (tag == "<b>" || tag == "</b>")
                        isBold = tag == "<b>";
                    else if (tag == null)
                    {
                        Font font = isBold ? bold : Font;
                        string word = token.Trim().Length == 0 ? " " : WebUtility.HtmlDecode(token);
                        int w = TextRenderer.MeasureText(g, word, font, Size.Empty, flags).Width;
                        if (WordWrap && x > 0 && x + w > width && word != " ")
                        {
                            x = 0;
                            y += lineHeight;
                        }
                        if (x == 0 && word == " ")
                            continue;
                        if (draw)
                            TextRenderer.DrawText(g, word, font, new Point(PaddingLeft + x, y), ForeColor, flags);
                        x += w;
                        maxWidth = Math.Max(maxWidth, x);
                    }
                }
                return new Size(maxWidth, y - top + (x > 0 ? lineHeight : 0));
            }
        }
    }
}
