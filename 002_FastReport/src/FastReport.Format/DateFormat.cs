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
    }
}
