namespace FastReport.Design
{
    /// <summary>
    /// The base of the designer's plug-ins that save a report in another program's format;
    /// the designer's Save As lists their filters.
    /// </summary>
    public abstract class ExportPlugin : FilePlugin
    {
        /// <summary>
        /// Saves the report to a file.
        /// </summary>
        public abstract void SaveReport(Report report, string filename);

        /// <summary>
        /// Initializes a plug-in without a designer.
        /// </summary>
        protected ExportPlugin()
        {
        }

        /// <summary>
        /// Initializes a plug-in of the designer.
        /// </summary>
        protected ExportPlugin(Designer designer) : base(designer)
        {
        }
    }
}
