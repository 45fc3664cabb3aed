namespace FastReport.Design
{
    /// <summary>
    /// The base of the designer's plug-ins that load a report of another program's format;
    /// the designer's Open lists their filters.
    /// </summary>
    public abstract class ImportPlugin : FilePlugin
    {
        /// <summary>
        /// Loads the report from a file.
        /// </summary>
        public abstract void LoadReport(Report report, string filename);

        /// <summary>
        /// Initializes a plug-in without a designer.
        /// </summary>
        protected ImportPlugin()
        {
        }

        /// <summary>
        /// Initializes a plug-in of the designer.
        /// </summary>
        protected ImportPlugin(Designer designer) : base(designer)
        {
        }
    }
}
