using System.Drawing;
using FastReport.Utils;

namespace FastReport
{
    public partial class TextObject
    {
        /// <summary>
        /// Gets the outline drawn around the text's characters.
        /// </summary>
        public TextOutline TextOutline { get; private set; } = new TextOutline();

        /// <summary>
        /// Gets or sets the pictures of the text's HTML tags.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public InlineImageCache InlineImageCache { get; set; }

        /// <summary>
        /// Gets the paragraph settings: first line indent and line spacing.
        /// </summary>
        public ParagraphFormat ParagraphFormat { get; set; } = new ParagraphFormat();

        /// <summary>
        /// Returns the text's HTML reader for the rectangle, with sizes scaled.
        /// </summary>
        public HtmlTextRenderer GetHtmlTextRenderer(IGraphics g, float scale, float fontScale, RectangleF rect, StringFormat format)
        {
            return new HtmlTextRenderer(Text, g, Font.FontFamily, Font.Size * fontScale, Font.Style, TextColor, TextColor, rect, false, format,
                HorzAlign, VertAlign, ParagraphFormat.MultipleScale(scale), ForceJustify, scale, fontScale, InlineImageCache, false, false);
        }

        /// <summary>
        /// Returns the string format the text is drawn with: alignment, wrapping, clipping and the given flags.
        /// </summary>
        public StringFormat GetStringFormat(GraphicCache cache, StringFormatFlags flags)
        {
            StringFormat format = new StringFormat(flags);
            format.Alignment = HorzAlign == HorzAlign.Center ? StringAlignment.Center : HorzAlign == HorzAlign.Right ? StringAlignment.Far : StringAlignment.Near;
            format.LineAlignment = VertAlign == VertAlign.Center ? StringAlignment.Center : VertAlign == VertAlign.Bottom ? StringAlignment.Far : StringAlignment.Near;
            if (!WordWrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            if (!Clip)
                format.FormatFlags |= StringFormatFlags.NoClip;
            if (RightToLeft)
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            return format;
        }
    }
}
