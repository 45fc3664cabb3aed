using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Design;
using FastReport.Dialog;
using FastReport.Utils;
using Y124uxo4l0uMHyHRH6N;

namespace VcBtNXIJ8ITVgyvI24k
{
    /// <summary>
    /// The designer of a dialog page: shows the dialog form with its caption and size.
    /// </summary>
    public class DialogEditor : PageDesignerControl
    {
        /// <summary>
        /// Forgets the designer's own changes.
        /// </summary>
        public void ResetModified()
        {
        }

        /// <summary>
        /// Passes pending changes to the report.
        /// </summary>
        public void CommitChanges()
        {
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DialogPage page = Page as DialogPage;
            if (page == null)
                return;
            Rectangle rect = new Rectangle(20, 20, (int)page.Width, (int)page.Height);
            e.Graphics.FillRectangle(SystemBrushes.Control, rect);
            e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, rect.X, rect.Y, rect.Width, 24);
            e.Graphics.DrawString(page.Text, DrawUtils.DefaultFont, SystemBrushes.ActiveCaptionText, rect.X + 4, rect.Y + 5);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, rect);
        }

        /// <inheritdoc/>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(Page);
            Designer.SelectionChanged(null);
        }

        /// <inheritdoc/>
        public override FastReport.Forms.DesignerOptionsPage GetOptionsPage()
        {
            return new EditorOptionsPages.TabSettingsPage(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogEditor"/> class.
        /// </summary>
        public DialogEditor(Designer designer) : base(designer)
        {
            BackColor = SystemColors.AppWorkspace;
            DoubleBuffered = true;
        }
    }
}
