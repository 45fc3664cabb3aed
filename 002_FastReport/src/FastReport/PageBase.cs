namespace FastReport
{
    /// <summary>
    /// The base of report and dialog pages.
    /// </summary>
    public abstract partial class PageBase : ComponentBase
    {
        /// <summary>
        /// Gives a page just added by the designer its default settings.
        /// </summary>
        public virtual void SetDefaults()
        {
        }

        /// <summary>
        /// Initializes the page.
        /// </summary>
        protected PageBase()
        {
            BaseName = "Page";
            Flags &= ~(Flags.CanMove | Flags.CanResize | Flags.CanGroup | Flags.CanChangeParent | Flags.CanCopy);
        }
    }
}
