using System.IO;

namespace FastReport.Import
{
    /// <summary>
    /// The base of the classes that load a report of another program's format into a <see cref="Report"/>.
    /// </summary>
    public class ImportBase
    {
        /// <summary>
        /// Gets or sets the report that is loaded.
        /// </summary>
        public Report Report { get; set; }

        /// <summary>
        /// Loads the report from a file.
        /// </summary>
        public virtual void LoadReport(Report report, string filename)
        {
            using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                LoadReport(report, stream);
            }
        }

        /// <summary>
        /// Loads the report from a stream.
        /// </summary>
        public virtual void LoadReport(Report report, Stream stream)
        {
            Report = report;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportBase"/> class.
        /// </summary>
        public ImportBase()
        {
        }
    }
}
