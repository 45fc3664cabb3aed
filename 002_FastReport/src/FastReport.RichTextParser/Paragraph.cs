using System.Collections.Generic;

namespace FastReport.RichTextParser
{
    /// <summary>
    /// A paragraph: its format and its runs of text.
    /// </summary>
    public class Paragraph
    {
        /// <summary>The paragraph's format.</summary>
        public ParagraphFormat format = new ParagraphFormat();

        /// <summary>The runs of text.</summary>
        public List<Run> runs = new List<Run>();
    }
}
