using System.Collections.Generic;

namespace FastReport.RichTextParser
{
    /// <summary>
    /// Paragraphs and tables one after another: a page's or a table cell's content.
    /// </summary>
    public class RichObjectSequence
    {
        /// <summary>The paragraphs and tables.</summary>
        public List<RichObject> objects = new List<RichObject>();
    }
}
