namespace FastReport.RichTextParser
{
    /// <summary>
    /// A run of text in one format.
    /// </summary>
    public class Run
    {
        /// <summary>The run's format.</summary>
        public RunFormat format;

        /// <summary>The text.</summary>
        public string text = "";
    }
}
