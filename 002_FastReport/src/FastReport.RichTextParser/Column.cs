namespace FastReport.RichTextParser
{
    /// <summary>
    /// A column of a table.
    /// </summary>
    public class Column
    {
        /// <summary>Gets or sets the width in twips.</summary>
        public int Width { get; set; }
    }
}
