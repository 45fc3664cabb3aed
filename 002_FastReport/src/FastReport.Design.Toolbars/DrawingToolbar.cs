using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;

namespace FastReport.Design.Toolbars
{
    /// <summary>
    /// The objects toolbar: a button for each registered report object and dialog control; the next click on the page inserts it.
    /// </summary>
    public class DrawingToolbar : DesignerToolbarBase
    {
        /// <inheritdoc/>
        public override void UpdateContent()
        {
            base.UpdateContent();
            foreach (BaseItem item in Items)
            {
                // the dialog controls show with a dialog page active, the report objects with any other page
                bool control = typeof(FastReport.Dialog.DialogControl).IsAssignableFrom((item.Tag as ObjectInfo).Object);
                item.Visible = control == (Designer.ActivePage is FastReport.Dialog.DialogPage);
                (item as ButtonItem).Enabled = control ? item.Visible : Designer.ActivePage is ReportPage;
                (item as ButtonItem).Checked = Designer.InsertionObject == item.Tag;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DrawingToolbar"/> class.
        /// </summary>
        public DrawingToolbar(Designer designer) : base(designer)
        {
            Name = "DrawingToolbar";
            Text = Res.Get("Designer,Toolbar,Objects");
            foreach (ObjectInfo info in RegisteredObjects.Objects)
            {
                if (!typeof(ReportComponentBase).IsAssignableFrom(info.Object))
                    continue;
                ObjectInfo current = info;
                ButtonItem button = AddButton(info.ImageIndex, "Objects," + info.Object.Name.Replace("Object", ""), (s, e) => designer.InsertionObject = current);
                button.Tag = info;
            }
            Localize();
        }
    }
}
