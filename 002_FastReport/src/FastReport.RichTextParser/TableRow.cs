using System.Collections.Generic;

namespace FastReport.RichTextParser
{
    /// <summary>
    /// A row of a table: its height and the content of its cells.
    /// </summary>
    public class TableRow
    {
        /// <summary>The height in twips.</summary>
        public int height;

        /// <summary>The cells' content.</summary>
        public List<RichObjectSequence> cells = new List<RichObjectSequence>();

        /// <summary>The right edges of the cells, in twips.</summary>
        public List<int> cellx = new List<int>();
    }
}
