namespace FastReport.Utils
{
    /// <summary>
    /// The designer's environment: its settings.
    /// </summary>
    public static class DesignerEnvironment
    {
        /// <summary>
        /// Gets the designer's settings.
        /// </summary>
        public static DesignerSettings DesignerSettings { get; } = new DesignerSettings();
    }
}
