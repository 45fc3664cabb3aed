namespace FastReport.RichTextParser
{
    /// <summary>
    /// An entry of the RTF font table.
    /// </summary>
    public class RFont
    {
        /// <summary>Gets or sets the font's name.</summary>
        public string FontName { get; set; } = "";
    }
}
