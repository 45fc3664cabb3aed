namespace FastReport
{
    /// <summary>
    /// A named style of a report.
    /// </summary>
    public class Style : StyleBase
    {
        /// <summary>
        /// Gets or sets the style name.
        /// </summary>
        public string Name { get; set; } = "";
    }
}
