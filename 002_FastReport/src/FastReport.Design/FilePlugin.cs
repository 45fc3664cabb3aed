namespace FastReport.Design
{
    /// <summary>
    /// The base of the designer's plug-ins that load or save a report in another program's format.
    /// </summary>
    public abstract class FilePlugin : IDesignerPlugin
    {
        /// <summary>
        /// Gets the designer.
        /// </summary>
        public Designer Designer { get; private set; }

        /// <summary>
        /// Gets or sets the report being loaded or saved.
        /// </summary>
        public Report Report { get; protected set; }

        /// <summary>
        /// Gets the file dialog's filter of the format, such as "FastReport 3 report (*.fr3)|*.fr3".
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
        protected FilePlugin()
        {
        }

        /// <summary>
        /// Initializes a plug-in of the designer.
        /// </summary>
        protected FilePlugin(Designer designer)
        {
            Designer = designer;
        }
    }
}
