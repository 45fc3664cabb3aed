using System.Collections.Generic;

namespace FastReport.RichTextParser
{
    /// <summary>
    /// A parsed RTF document: its fonts, colors and pages of content.
    /// </summary>
    public class RichDocument
    {
        /// <summary>The fonts of the font table, by index.</summary>
        public List<RFont> font_list = new List<RFont>();

        /// <summary>The colors of the color table, by index.</summary>
        public List<System.Drawing.Color> color_list = new List<System.Drawing.Color>();

        /// <summary>The pages of content.</summary>
        public List<Page> pages = new List<Page>();
    }
}
