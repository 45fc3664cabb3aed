namespace FastReport
{
    /// <summary>
    /// How reports run: whether progress and performance are shown.
    /// </summary>
    public class ReportSettings
    {
        /// <summary>Gets or sets whether the progress of preparing and exporting is shown.</summary>
        public bool ShowProgress { get; set; } = true;

        /// <summary>Gets or sets whether the time taken is written to the preview's status.</summary>
        public bool ShowPerformance { get; set; }
    }
}
