namespace ExportPages
{
    public partial class ExportPage
    {
        /// <summary>
        /// Gets or sets how rows keep their height in word processors: "exact" or "atLeast".
        /// </summary>
        public string RowHeightRule { get; set; } = "exact";

        /// <summary>
        /// Returns the paper width of the page, in millimeters.
        /// </summary>
        public float GetPageWidth(int page)
        {
            return FastReport.Export.ExportUtils.GetPageWidth(pages[page]);
        }

        /// <summary>
        /// Returns the paper height of the page, in millimeters.
        /// </summary>
        public float GetPageHeight(int page)
        {
            return FastReport.Export.ExportUtils.GetPageHeight(pages[page]);
        }
    }
}
