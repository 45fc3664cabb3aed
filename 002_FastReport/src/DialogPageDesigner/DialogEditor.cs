using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FastReport;
using FastReport.Design;
using FastReport.Dialog;
using FastReport.Utils;
using DesignerControls;

namespace DialogPageDesigner
{
    /// <summary>
    /// The designer of a dialog page: shows the dialog form with its caption, size and controls; a click selects a control
    /// (or inserts the one chosen on the objects toolbar), a drag moves it, Delete removes it.
    /// </summary>
    public class DialogEditor : PageDesignerControl
    {
        private DialogControl dragged;
        private Point lastPoint;
        private bool moved;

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

        // the view point of the top left corner of the form's client area, where its controls stand
        private static Point GetClientOrigin(DialogPage page)
        {
            // Half the width the frame adds, on the assumption that the left and right borders are
            // equal: a form 300 wide with a client width of 284 gives 8.
            int border = (page.Form.Width - page.Form.ClientSize.Width) / 2;
            // The form is drawn at (20, 20). The client area starts one border in from the left
            // and below the caption and top border, which is the height minus the client height
            // minus a bottom border as wide as the side ones: height 200, client 161 and border 8
            // give y = 20 + 31 = 51.
            return new Point(20 + border, 20 + page.Form.Height - page.Form.ClientSize.Height - border);
        }

        // the control's bounds in the form's client area
        private static Rectangle GetBounds(DialogControl c)
        {
            Rectangle r = c.Control.Bounds;
            // A child's Bounds are relative to its container, so each parent's location is added
            // up the chain.
            for (DialogControl parent = c.Parent as DialogControl; parent != null; parent = parent.Parent as DialogControl)
                r.Offset(parent.Control.Location);
            return r;
        }

        // the innermost control at the point of the form's client area; the first of a collection is in front
        private static DialogControl FindControlAt(ReportComponentCollection controls, Point p)
        {
            foreach (Base obj in controls)
            {
                DialogControl c = obj as DialogControl;
                if (c != null && GetBounds(c).Contains(p))
                    return FindControlAt(c.Controls, p) ?? c;
            }
            return null;
        }

        // draws the controls as they show on the form, back to front, each with the controls it holds over it
        private static void DrawControls(Bitmap bitmap, ReportComponentCollection controls)
        {
            // Runs from last to first so the first control is drawn last and ends up in front,
            // matching the hit order of FindControlAt.
            for (int i = controls.Count - 1; i >= 0; i--)
            {
                DialogControl c = controls[i] as DialogControl;
                if (c == null)
                    continue;
                Rectangle r = GetBounds(c);
                // Hidden or empty controls are skipped together with everything they hold.
                if (!c.Visible || r.Width <= 0 || r.Height <= 0)
                    continue;
                c.Control.DrawToBitmap(bitmap, r);
                // Children are drawn after their container so they cover it.
                DrawControls(bitmap, c.Controls);
            }
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DialogPage page = Page as DialogPage;
            if (page == null)
                return;
            Rectangle rect = new Rectangle(20, 20, (int)page.Width, (int)page.Height);
            Point origin = GetClientOrigin(page);
            e.Graphics.FillRectangle(SystemBrushes.Control, rect);
            // The caption band runs from the top of the form down to the client origin.
            e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, rect.X, rect.Y, rect.Width, origin.Y - rect.Y);
            e.Graphics.DrawString(page.Text, DrawUtils.DefaultFont, SystemBrushes.ActiveCaptionText, rect.X + 4, rect.Y + 5);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, rect);
            Size client = page.Form.ClientSize;
            // A bitmap cannot be created with a zero size, so a form with no client area gets no
            // controls drawn.
            if (client.Width > 0 && client.Height > 0)
                using (Bitmap bitmap = new Bitmap(client.Width, client.Height))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                        g.Clear(page.Form.BackColor);
                    DrawControls(bitmap, page.Controls);
                    e.Graphics.DrawImage(bitmap, origin);
                }
            using (Pen pen = new Pen(SystemColors.Highlight))
            {
                pen.DashStyle = DashStyle.Dot;
                // The selection can hold the page itself or objects of other pages; only this
                // page's controls get a frame.
                foreach (Base obj in Designer.SelectedObjects)
                    if (obj is DialogControl && obj.Page == page)
                    {
                        Rectangle r = GetBounds(obj as DialogControl);
                        r.Offset(origin);
                        e.Graphics.DrawRectangle(pen, r.X - 2, r.Y - 2, r.Width + 3, r.Height + 3);
                        foreach (Point corner in new Point[] { r.Location, new Point(r.Right, r.Top), new Point(r.Right, r.Bottom), new Point(r.Left, r.Bottom) })
                        {
                            e.Graphics.FillRectangle(Brushes.White, corner.X - 3, corner.Y - 3, 6, 6);
                            e.Graphics.DrawRectangle(Pens.Black, corner.X - 3, corner.Y - 3, 6, 6);
                        }
                    }
            }
        }

        /// <inheritdoc/>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Takes the focus so Delete reaches OnKeyDown.
            Focus();
            DialogPage page = Page as DialogPage;
            if (page == null || Designer.IsLocked || e.Button != MouseButtons.Left)
                return;
            Point origin = GetClientOrigin(page);
            // Same coordinate space as GetBounds: the form's client area.
            Point p = new Point(e.X - origin.X, e.Y - origin.Y);
            DialogControl target = FindControlAt(page.Controls, p);
            ObjectInfo info = Designer.InsertionObject;
            if (info != null && typeof(DialogControl).IsAssignableFrom(info.Object))
            {
                // Insertion mode ends with this click even when it lands outside the client area
                // and nothing is inserted.
                Designer.InsertionObject = null;
                if (new Rectangle(Point.Empty, page.Form.ClientSize).Contains(p))
                    InsertControl(info.Object, target, p);
                return;
            }
            Designer.SelectedObjects.Clear();
            // A click on empty form space selects the page.
            Designer.SelectedObjects.Add(target != null ? (Base)target : page);
            Designer.SelectionChanged(null);
            // Dragging works on deltas, so lastPoint stays in view coordinates.
            dragged = target;
            lastPoint = e.Location;
            moved = false;
        }

        // puts a new control of the type at the point, in the group box or panel there or else on the form
        private void InsertControl(Type type, DialogControl target, Point p)
        {
            DialogControl c = (DialogControl)Activator.CreateInstance(type);
            // Falls back to the page when there is no control under the point or it cannot hold
            // the new one.
            Base parent = target != null && target.CanContain(c) ? (Base)target : Page;
            Point location = parent is DialogControl ? GetBounds(parent as DialogControl).Location : Point.Empty;
            // The position is relative to the chosen parent and never negative.
            c.Left = Math.Max(0, p.X - location.X);
            c.Top = Math.Max(0, p.Y - location.Y);
            c.Parent = parent;
            c.CreateUniqueName();
            if (c.Control is ButtonBase || c.Control is Label || c.Control is GroupBox)
                c.Text = c.Name;
            c.OnBeforeInsert(0);
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(c);
            Designer.SetModified(this, "Insert");
            Designer.SelectionChanged(null);
            // "Change" is only recorded when the editor reports a change; the insert is already
            // recorded either way.
            if (DesignerEnvironment.DesignerSettings.EditAfterInsert && ObjectEditors.HasEditor(c) && ObjectEditors.Invoke(c))
                Designer.SetModified(this, "Change");
            Refresh();
        }

        /// <inheritdoc/>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = Designer.InsertionObject != null ? Cursors.Cross : Cursors.Default;
            // Moves happen only while a control picked by the mouse-down is held; repeated events
            // at the same point are ignored.
            if (dragged == null || e.Button != MouseButtons.Left || e.Location == lastPoint)
                return;
            dragged.Left += e.X - lastPoint.X;
            dragged.Top += e.Y - lastPoint.Y;
            lastPoint = e.Location;
            moved = true;
            Refresh();
        }

        /// <inheritdoc/>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A drag is recorded once, on release, not on every move.
            if (moved)
                Designer.SetModified(this, "Move");
            dragged = null;
            moved = false;
        }

        /// <inheritdoc/>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && !Designer.IsLocked)
                Designer.cmdDelete.Invoke();
        }

        /// <inheritdoc/>
        public override void SelectionChanged()
        {
            Refresh();
        }

        /// <inheritdoc/>
        public override void UpdateContent()
        {
            Refresh();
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
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
        }
    }
}
