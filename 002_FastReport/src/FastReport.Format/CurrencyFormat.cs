using System.Globalization;

namespace FastReport.Format
{
    /// <summary>
    /// A money amount.
    /// </summary>
    public class CurrencyFormat : NumberFormat
    {
        /// <summary>
        /// Gets or sets the currency symbol.
        /// </summary>
        public string CurrencySymbol { get; set; } = "$";

        /// <summary>
        /// Gets or sets the pattern of positive amounts (as NumberFormatInfo.CurrencyPositivePattern).
        /// </summary>
        public int PositivePattern { get; set; }

        /// <inheritdoc/>
        protected override string GetFormatString()
        {
            return "c";
        }

        /// <inheritdoc/>
        protected override void ApplyPatterns(NumberFormatInfo info)
        {
            info.CurrencySymbol = CurrencySymbol;
            info.CurrencyPositivePattern = PositivePattern;
            info.CurrencyNegativePattern = NegativePattern;
        }

        /// <summary>
        /// Initializes the format.
        /// </summary>
        public CurrencyFormat()
        {
            NegativePattern = 0;
        }
    }
}
