namespace FastReport.Design
{
    /// <summary>
    /// The interface of a designer plug-in: a tool window, a toolbar, a page designer or the designer form.
    /// </summary>
    public interface IDesignerPlugin
    {
        /// <summary>
        /// Gets the plug-in's name.
        /// </summary>
        string PluginName { get; }

        /// <summary>
        /// Saves the plug-in's state to the settings.
        /// </summary>
        void SaveState();

        /// <summary>
        /// Restores the plug-in's state from the settings.
        /// </summary>
        void RestoreState();

        /// <summary>
        /// Called when the designer's selection changes.
        /// </summary>
        void SelectionChanged();

        /// <summary>
        /// Called when the report changes and the plug-in has to refresh what it shows.
        /// </summary>
        void UpdateContent();

        /// <summary>
        /// Locks the plug-in while the designer reloads the report.
        /// </summary>
        void Lock();

        /// <summary>
        /// Unlocks the plug-in and refreshes it.
        /// </summary>
        void Unlock();

        /// <summary>
        /// Localizes the plug-in.
        /// </summary>
        void Localize();

        /// <summary>
        /// Gets the plug-in's page of the Options dialog, or null.
        /// </summary>
        FastReport.Forms.DesignerOptionsPage GetOptionsPage();

        /// <summary>
        /// Applies the designer's UI style.
        /// </summary>
        void UpdateUIStyle();
    }
}
