namespace FastReport.Format
{
    /// <summary>
    /// The value's own text.
    /// </summary>
    public class GeneralFormat : FormatBase
    {
        /// <inheritdoc/>
        public override string FormatValue(object value)
        {
            return value == null ? "" : value.ToString();
        }
    }
}
