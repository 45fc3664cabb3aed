namespace FastReport.RichTextParser
{
    /// <summary>
    /// A paragraph, a table or a picture of a sequence.
    /// </summary>
    public class RichObject
    {
        /// <summary>The kinds of objects.</summary>
        public enum Type
        {
            /// <summary>A paragraph.</summary>
            Paragraph,
            /// <summary>A table.</summary>
            Table,
            /// <summary>A picture.</summary>
            Picture
        }

        /// <summary>The kind of the object.</summary>
        public Type type;

        /// <summary>The paragraph, when the object is one.</summary>
        public Paragraph pargraph;

        /// <summary>The table, when the object is one.</summary>
        public Table table;
    }
}
