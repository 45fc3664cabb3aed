namespace FastReport.Utils
{
    /// <summary>
    /// The designer's settings that other parts of the program read.
    /// </summary>
    public class DesignerSettings
    {
        /// <summary>
        /// Gets or sets whether a prepared page edited in the designer is shifted up by the band caption's height.
        /// </summary>
        public bool ShiftOverlay { get; set; } = true;
    }
}
