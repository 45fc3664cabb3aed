using System.Collections.Generic;

namespace FastReport.RichTextParser
{
    /// <summary>
    /// A table: its columns and rows.
    /// </summary>
    public class Table
    {
        /// <summary>The columns.</summary>
        public List<Column> columns = new List<Column>();

        /// <summary>The rows.</summary>
        public List<TableRow> rows = new List<TableRow>();
    }
}
