using System;

namespace FastReport.Format
{
    /// <summary>
    /// A .NET format string.
    /// </summary>
    public class CustomFormat : FormatBase
    {
        /// <summary>
        /// Gets or sets the format string.
        /// </summary>
        public string Format { get; set; } = "";

        /// <inheritdoc/>
        public override string FormatValue(object value)
        {
            return String.Format("{0:" + Format + "}", value);
        }
    }
}
