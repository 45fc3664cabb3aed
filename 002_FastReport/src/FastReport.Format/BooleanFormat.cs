namespace FastReport.Format
{
    /// <summary>
    /// A boolean, as one of two texts.
    /// </summary>
    public class BooleanFormat : FormatBase
    {
        /// <summary>
        /// Gets or sets the text of true.
        /// </summary>
        public string TrueText { get; set; } = "True";

        /// <summary>
        /// Gets or sets the text of false.
        /// </summary>
        public string FalseText { get; set; } = "False";

        /// <inheritdoc/>
        public override string FormatValue(object value)
        {
            if (value is bool)
                return (bool)value ? TrueText : FalseText;
            return value == null ? "" : value.ToString();
        }

        /// <inheritdoc/>
        public override string GetSampleValue()
        {
            return FormatValue(false);
        }
    }
}
