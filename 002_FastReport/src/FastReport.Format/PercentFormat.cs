namespace FastReport.Format
{
    /// <summary>
    /// A percentage (the value times 100).
    /// </summary>
    public class PercentFormat : NumberFormat
    {
        /// <summary>
        /// Gets or sets the percent symbol.
        /// </summary>
        public string PercentSymbol { get; set; } = "%";

        /// <summary>
        /// Gets or sets the pattern of positive values (as NumberFormatInfo.PercentPositivePattern).
        /// </summary>
        public int PositivePattern { get; set; } = 1;

        /// <inheritdoc/>
        protected override string GetFormatString()
        {
            return "p";
        }

        /// <inheritdoc/>
        protected override void ApplyPatterns(System.Globalization.NumberFormatInfo info)
        {
            info.PercentSymbol = PercentSymbol;
            info.PercentPositivePattern = PositivePattern;
            info.PercentNegativePattern = NegativePattern;
        }

        /// <summary>
        /// Initializes the format.
        /// </summary>
        public PercentFormat()
        {
            NegativePattern = 1;
        }

        /// <inheritdoc/>
        public override string GetSampleValue()
        {
            return FormatValue(1.23m);
        }
    }
}
