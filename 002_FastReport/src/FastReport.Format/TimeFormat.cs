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
    }
}
