namespace FastReport.Design
{
    /// <summary>
    /// What the designer's user may not do.
    /// </summary>
    public class DesignerRestrictions
    {
        /// <summary>
        /// Gets or sets a value indicating that the report's data can't be edited.
        /// </summary>
        public bool DontEditData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether new connections and dictionaries may not be added.
        /// </summary>
        public bool DontCreateData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that the report's script can't be edited.
        /// </summary>
        public bool DontEditCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that a report can't be created.
        /// </summary>
        public bool DontCreateReport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that a report can't be loaded.
        /// </summary>
        public bool DontLoadReport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that a report can't be saved.
        /// </summary>
        public bool DontSaveReport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that the report can't be previewed.
        /// </summary>
        public bool DontPreviewReport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that pages can't be added, copied or deleted.
        /// </summary>
        public bool DontCreatePage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that pages can't be deleted.
        /// </summary>
        public bool DontDeletePage { get; set; }
    }
}
