namespace FastReport.Format
{
    /// <summary>
    /// A time, by a .NET time format string.
    /// </summary>
    public class TimeFormat : CustomFormat
    {
        /// <summary>
        /// Initializes the short time format.
        /// </summary>
        public TimeFormat()
        {
            Format = "t";
        }

        /// <inheritdoc/>
        public override string GetSampleValue()
        {
            return FormatValue(new System.DateTime(2007, 11, 30, 13, 30, 0));
        }
    }
}
