namespace FastReport
{
    /// <summary>
    /// An object that has an editor dialog.
    /// </summary>
    public interface IHasEditor
    {
        /// <summary>
        /// Shows the editor; returns true if the object was changed.
        /// </summary>
        bool InvokeEditor();
    }
}
