namespace FastReport
{
    /// <summary>
    /// The base of objects that can be split across pages.
    /// </summary>
    public class BreakableComponent : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets whether the object can be split across pages.
        /// </summary>
        public bool CanBreak { get; set; } = true;

        /// <inheritdoc/>
        public override ContextMenuBase GetContextMenu()
        {
            return new BreakableComponentMenu(Report.Designer);
        }
    }
}
