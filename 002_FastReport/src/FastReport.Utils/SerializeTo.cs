namespace FastReport.Utils
{
    /// <summary>
    /// Where an object is being written to.
    /// </summary>
    public enum SerializeTo
    {
        /// <summary>A report file.</summary>
        Report,
        /// <summary>The clipboard.</summary>
        Clipboard,
        /// <summary>The designer's undo buffer.</summary>
        Undo,
        /// <summary>Prepared pages.</summary>
        Preview
    }
}
