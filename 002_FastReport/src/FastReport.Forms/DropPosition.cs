namespace FastReport.Forms
{
    /// <summary>
    /// Where a dragged node lands relative to the node under the mouse.
    /// </summary>
    public enum DropPosition
    {
        /// <summary>Before the node.</summary>
        Above,
        /// <summary>Into the node, as its child.</summary>
        Into,
        /// <summary>After the node.</summary>
        Below
    }
}
