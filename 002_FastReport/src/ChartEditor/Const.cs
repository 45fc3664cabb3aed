namespace ChartEditor
{
    /// <summary>
    /// Names the chart editor compares with.
    /// </summary>
    internal static class Const
    {
        /// <summary>
        /// The name a legend or title is docked to when it is docked to no chart area (MS Chart's "NotSet").
        /// </summary>
        public const string NoName = "NotSet";
    }
}
