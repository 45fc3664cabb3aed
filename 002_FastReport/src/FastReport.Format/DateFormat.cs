namespace FastReport.Format
{
    /// <summary>
    /// A date, by a .NET date format string.
    /// </summary>
    public class DateFormat : CustomFormat
    {
        /// <summary>
        /// Initializes the short date format.
        /// </summary>
        public DateFormat()
        {
            Format = "d";
        }

        /// <inheritdoc/>
        public override string GetSampleValue()
        {
            return FormatValue(new System.DateTime(2007, 11, 30, 13, 30, 0));
        }
    }
}
