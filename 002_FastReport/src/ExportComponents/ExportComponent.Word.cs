using FastReport;
using FastReport.Utils;

namespace ExportComponents
{
    public partial class ExportComponent
    {
        private ReportComponentBase source;

        /// <summary>
        /// Gets the column of the grid the component starts in.
        /// </summary>
        public int x { get; internal set; }

        /// <summary>
        /// Gets whether the component is a rich text (its RTF is <see cref="RichText"/>, its <see cref="Text"/> the plain text).
        /// </summary>
        public bool IsRichText
        {
            get { return source is RichObject; }
        }

        /// <summary>
        /// Gets the RTF of a rich text.
        /// </summary>
        public string RichText
        {
            get { return source is RichObject ? ((RichObject)source).Text : null; }
        }

        /// <summary>
        /// Gets whether the text has simple HTML tags.
        /// </summary>
        public bool HasHtmlTags
        {
            get { return TextRenderType == TextRenderType.HtmlTags; }
        }

        /// <summary>
        /// Gets the paragraph settings of a text.
        /// </summary>
        public ParagraphFormat ParagraphFormat
        {
            get { return source is TextObject ? ((TextObject)source).ParagraphFormat : new ParagraphFormat(); }
        }

        /// <summary>
        /// Gets the pictures of the text's HTML tags.
        /// </summary>
        public InlineImageCache InlineImageCache
        {
            get { return source is TextObject ? ((TextObject)source).InlineImageCache : null; }
        }

        /// <summary>
        /// Gets the text's own tab stops; null when it uses the tab width.
        /// </summary>
        public float[] TabPositions
        {
            get { return null; }
        }
    }
}
