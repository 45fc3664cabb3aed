using FastReport;
using FastReport.Design;

namespace DesignerControls
{
    /// <summary>
    /// The base of the designers shown in the pages panel: a report page, a dialog page, the script.
    /// </summary>
    public class PageDesignerControl : DesignerControlBase
    {
        /// <summary>
        /// Gets or sets the page being designed; null for the script.
        /// </summary>
        public virtual PageBase Page { get; set; }

        /// <summary>
        /// Gets or sets the zoom.
        /// </summary>
        public virtual float Zoom { get; set; } = 1;

        /// <summary>
        /// Refills the designer's object list from the page.
        /// </summary>
        public virtual void FillObjects(bool resetZoom)
        {
            // The list is cleared even when Page is null, so the script designer leaves it empty.
            Designer.Objects.Clear();
            if (Page == null)
                return;
            // The page goes in first, followed by every object on it.
            Designer.Objects.Add(Page);
            foreach (Base obj in Page.AllObjects)
                Designer.Objects.Add(obj);
        }

        /// <summary>
        /// Called when the designer is shown.
        /// </summary>
        public virtual void PageActivated()
        {
            // The selection is kept when it is the page itself or an object on this page. When it
            // is empty or belongs to another page, the page is selected instead. && binds tighter
            // than ||.
            if (Page != null && (Designer.SelectedObjects.Count == 0 || Designer.SelectedObjects[0].Page != Page && Designer.SelectedObjects[0] != Page))
            {
                Designer.SelectedObjects.Clear();
                Designer.SelectedObjects.Add(Page);
            }
        }

        /// <summary>
        /// Called when another designer is shown.
        /// </summary>
        public virtual void PageDeactivated()
        {
        }

        /// <summary>
        /// Cancels inserting an object.
        /// </summary>
        public virtual void CancelPaste()
        {
        }

        /// <summary>
        /// Gets a value indicating that an object is being inserted.
        /// </summary>
        public virtual bool IsInsertingObject()
        {
            // The base never inserts. ActiveReportView answers from the designer's insertion
            // object.
            return false;
        }

        /// <summary>
        /// Zooms the page to the window's width.
        /// </summary>
        public virtual void ZoomPageWidth()
        {
        }

        /// <summary>
        /// Zooms the whole page into the window.
        /// </summary>
        public virtual void ZoomWholePage()
        {
        }

        /// <summary>
        /// Gets a value indicating whether this designer's own undo has steps (the script editor).
        /// </summary>
        public virtual bool CanUndo()
        {
            // The base has no undo of its own, so the designer's shared undo applies. Overrides
            // answer for their own history.
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether this designer's own redo has steps.
        /// </summary>
        public virtual bool CanRedo()
        {
            return false;
        }

        /// <summary>
        /// Undoes this designer's own last change.
        /// </summary>
        public virtual void Undo()
        {
        }

        /// <summary>
        /// Redoes this designer's own undone change.
        /// </summary>
        public virtual void Redo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageDesignerControl"/> class.
        /// </summary>
        public PageDesignerControl(Designer designer) : base(designer)
        {
        }
    }
}
