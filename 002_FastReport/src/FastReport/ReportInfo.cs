using System;
using System.ComponentModel;
using System.Drawing;

namespace FastReport
{
    /// <summary>
    /// Describes a report: its name, author, version and a picture.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ReportInfo
    {
        /// <summary>
        /// Gets or sets the report name.
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// Gets or sets the report author.
        /// </summary>
        public string Author { get; set; } = "";

        /// <summary>
        /// Gets or sets the report description.
        /// </summary>
        public string Description { get; set; } = "";

        /// <summary>
        /// Gets or sets the report version.
        /// </summary>
        public string Version { get; set; } = "";

        /// <summary>
        /// Gets or sets when the report was created.
        /// </summary>
        public DateTime Created { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets when the report was last changed.
        /// </summary>
        public DateTime Modified { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets the report picture.
        /// </summary>
        public Image Picture { get; set; }

        /// <summary>
        /// Gets or sets whether a picture of the first page is saved with the report.
        /// </summary>
        public bool SavePreviewPicture { get; set; }
    }
}
