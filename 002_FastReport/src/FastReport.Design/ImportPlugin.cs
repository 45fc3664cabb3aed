namespace FastReport.Design
{
    /// <summary>
    /// The base of the designer's plug-ins that load a report of another program's format;
    /// the designer's Open lists their filters.
    /// </summary>
    public abstract class ImportPlugin : IDesignerPlugin
    {
        /// <summary>
        /// Gets the designer.
        /// </summary>
        public Designer Designer { get; private set; }

        /// <summary>
        /// Gets or sets the report being loaded.
        /// </summary>
        public Report Report { get; protected set; }

        /// <summary>
        /// Gets the file dialog's filter of the format, such as "StimulSoft report (*.mrt)|*.mrt".
        /// </summary>
        public string Filter
        {
            get { return GetFilter(); }
        }

        /// <inheritdoc/>
        public string PluginName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Returns the file dialog's filter of the format.
        /// </summary>
        protected abstract string GetFilter();

        /// <summary>
        /// Loads the report from a file.
        /// </summary>
        public abstract void LoadReport(Report report, string filename);

        /// <inheritdoc/>
        public void SaveState()
        {
        }

        /// <inheritdoc/>
        public void RestoreState()
        {
        }

        /// <inheritdoc/>
        public void SelectionChanged()
        {
        }

        /// <inheritdoc/>
        public void UpdateContent()
        {
        }

        /// <inheritdoc/>
        public void Lock()
        {
        }

        /// <inheritdoc/>
        public void Unlock()
        {
        }

        /// <inheritdoc/>
        public void Localize()
        {
        }

        /// <inheritdoc/>
        public FastReport.Forms.DesignerOptionsPage GetOptionsPage()
        {
            return null;
        }

        /// <inheritdoc/>
        public void UpdateUIStyle()
        {
        }

        /// <summary>
        /// Initializes a plug-in without a designer.
        /// </summary>
        protected ImportPlugin()
        {
        }

        /// <summary>
        /// Initializes a plug-in of the designer.
        /// </summary>
        protected ImportPlugin(Designer designer)
        {
            Designer = designer;
        }
    }
}
