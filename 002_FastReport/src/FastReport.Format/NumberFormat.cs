using System;
using System.Globalization;

namespace FastReport.Format
{
    /// <summary>
    /// A number with the given digits and separators, or those of the current culture.
    /// </summary>
    public class NumberFormat : FormatBase
    {
        /// <summary>
        /// Gets or sets whether the current culture's settings are used.
        /// </summary>
        public bool UseLocale { get; set; } = true;

        /// <summary>
        /// Gets or sets the number of decimal digits.
        /// </summary>
        public int DecimalDigits { get; set; } = 2;

        /// <summary>
        /// Gets or sets the decimal separator.
        /// </summary>
        public string DecimalSeparator { get; set; } = ".";

        /// <summary>
        /// Gets or sets the group separator.
        /// </summary>
        public string GroupSeparator { get; set; } = ",";

        /// <summary>
        /// Gets or sets the pattern of negative numbers (as NumberFormatInfo.NumberNegativePattern).
        /// </summary>
        public int NegativePattern { get; set; } = 1;

        /// <summary>
        /// Returns the number format settings to use.
        /// </summary>
        private NumberFormatInfo GetFormatInfo()
        {
            NumberFormatInfo info = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            if (!UseLocale)
            {
                info.NumberDecimalDigits = info.CurrencyDecimalDigits = info.PercentDecimalDigits = DecimalDigits;
                // no separator ("") is written as a NUL character, which FormatValue takes out
                info.NumberDecimalSeparator = info.CurrencyDecimalSeparator = info.PercentDecimalSeparator = DecimalSeparator == "" ? "\0" : DecimalSeparator;
                info.NumberGroupSeparator = info.CurrencyGroupSeparator = info.PercentGroupSeparator = GroupSeparator;
                ApplyPatterns(info);
            }
            return info;
        }

        /// <summary>
        /// Sets the symbols and patterns of the kind.
        /// </summary>
        protected virtual void ApplyPatterns(NumberFormatInfo info)
        {
            info.NumberNegativePattern = NegativePattern;
        }

        /// <summary>
        /// Returns the .NET format string of the kind.
        /// </summary>
        protected virtual string GetFormatString()
        {
            return "n";
        }

        /// <inheritdoc/>
        public override string FormatValue(object value)
        {
            if (value == null || value is DBNull)
                return "";
            NumberFormatInfo info = GetFormatInfo();
            int digits = UseLocale ? info.NumberDecimalDigits : DecimalDigits;
            return String.Format(info, "{0:" + GetFormatString() + digits.ToString() + "}", value).Replace("\0", "");
        }

        /// <inheritdoc/>
        public override string GetSampleValue()
        {
            return FormatValue(-12345m);
        }
    }
}
