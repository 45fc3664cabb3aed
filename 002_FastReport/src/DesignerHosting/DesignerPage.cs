using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FastReport;
using FastReport.Design;
using FastReport.Design.ToolWindows;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;

namespace DesignerHosting
{
    /// <summary>
    /// The page view: paints the page's bands and objects and lets the mouse select, move, resize and insert them.
    /// </summary>
    public class DesignerPage : Panel
    {
        private const int Margin0 = 10;
        private readonly ActiveReportView view;
        private enum Mode { None, Move, Resize, RubberBand }
        private Mode mode;
        private int handle;
        private PointF lastPoint;
        private PointF startPoint;
        private PointF moveRest;
        private bool moved;
        private RectangleF rubberBand;
        private Point lastScroll;
        private readonly GraphicCache cache = new GraphicCache();

        /// <summary>
        /// Gets or sets a value indicating whether the page view shows the selected object's name and bounds.
        /// </summary>
        public static bool ShowMessage { get; set; }

        /// <summary>Occurs when the view is scrolled.</summary>
        public event EventHandler AutoScrollPositionChanged;

        /// <summary>
        /// Gets the designer.
        /// </summary>
        public Designer Designer
        {
            get { return view.Designer; }
        }

        /// <summary>
        /// Gets the page being designed.
        /// </summary>
        public ReportPage Page
        {
            get { return view.Page as ReportPage; }
        }

        /// <summary>
        /// Gets the guides of the page's bands and the objects that stick to them.
        /// </summary>
        public WorkspaceGuides Guides { get; private set; }

        /// <summary>
        /// Gets or sets the bar style of the view.
        /// </summary>
        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        /// <summary>
        /// Gets or sets the color of the area around the page.
        /// </summary>
        public FastReport.DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme Office2007ColorTable { get; set; }

        /// <summary>
        /// Gets the screen point of the page's top left corner.
        /// </summary>
        public Point Offset
        {
            get { return new Point(AutoScrollPosition.X + Margin0, AutoScrollPosition.Y + Margin0); }
        }

        /// <summary>
        /// Gets a value indicating that the designer is locked.
        /// </summary>
        public bool IsLocked()
        {
            return Page == null || Designer.IsLocked;
        }

        /// <summary>
        /// Gets the bands of the page in the order they are shown.
        /// </summary>
        public List<BandBase> GetBands()
        {
            List<BandBase> bands = new List<BandBase>();
            if (Page != null)
                foreach (Base c in Page.AllObjects)
                    if (c is BandBase)
                        bands.Add(c as BandBase);
            return bands;
        }

        /// <summary>
        /// Lays the bands out one under another and sizes the scroll area.
        /// </summary>
        public void UpdateLayout()
        {
            if (Page == null)
                return;
            float top = 0;
            foreach (BandBase band in GetBands())
            {
                top += DesignerEnvironment.DesignerSettings.ClassicView ? BandBase.GetHeaderHeight() : 4;
                band.Left = 0;
                band.Top = top;
                band.Width = Page.Width;
                top += band.Height;
            }
            float zoom = Designer.ZoomDpi;
            AutoScrollMinSize = new Size((int)(Page.Width * zoom) + Margin0 * 2, (int)(Math.Max(top, 100) * zoom) + Margin0 * 2);
            Refresh();
            view.RefreshRulers();
        }

        /// <summary>
        /// Gets the bounds of an object in page pixels.
        /// </summary>
        public static RectangleF GetBounds(ComponentBase c)
        {
            if (c is BandBase || !(c is ReportComponentBase) || (c as ReportComponentBase).Band == null)
                return c.Bounds;
            BandBase band = (c as ReportComponentBase).Band;
            return new RectangleF(band.Left + c.AbsLeft - band.AbsLeft, band.Top + c.AbsTop - band.AbsTop, c.Width, c.Height);
        }

        private float Snap(float value)
        {
            float size = DesignerEnvironment.DesignerSettings.GridOptions.SnapSize;
            return DesignerEnvironment.DesignerSettings.SnapToGrid ? (float)Math.Round(value / size) * size : value;
        }

        private static string ToUnits(float pixels)
        {
            PageUnits units = DesignerEnvironment.DesignerSettings.GridOptions.GetUnits();
            float size = units == PageUnits.Millimeters ? Units.Millimeters : units == PageUnits.Centimeters ? Units.Centimeters :
                units == PageUnits.Inches ? Units.Inches : Units.HundrethsOfInch;
            return Converter.ToString(pixels / size, typeof(UnitDisplayFormat));
        }

        private PointF ToPage(Point p)
        {
            float zoom = Designer.ZoomDpi;
            return new PointF((p.X - Offset.X) / zoom, (p.Y - Offset.Y) / zoom);
        }

        private BandBase FindBandAt(float y)
        {
            foreach (BandBase band in GetBands())
                if (y >= band.Top - (DesignerEnvironment.DesignerSettings.ClassicView ? BandBase.GetHeaderHeight() : 4) && y < band.Bottom)
                    return band;
            return null;
        }

        private static RectangleF GetSmartTagBounds(ComponentBase c)
        {
            RectangleF r = GetBounds(c);
            return new RectangleF(r.Right - 8, r.Top - 10, 8, 8);
        }

        private SmartTagBase FindSmartTagAt(PointF p)
        {
            if (Designer.SelectedObjects.Count != 1 || !(Designer.SelectedObjects[0] is ReportComponentBase))
                return null;
            ComponentBase c = Designer.SelectedObjects[0] as ComponentBase;
            return GetSmartTagBounds(c).Contains(p) ? c.GetSmartTag() : null;
        }

        private static FastReport.Table.TableCell FindCellAt(FastReport.Table.TableBase table, PointF p)
        {
            RectangleF b = GetBounds(table);
            foreach (FastReport.Table.TableRow row in table.Rows)
                for (int i = 0; i < row.Count; i++)
                {
                    FastReport.Table.TableCell cell = row[i];
                    if (new RectangleF(b.Left + cell.Left, b.Top + row.Top, cell.Width, cell.Height).Contains(p))
                        return cell;
                }
            return null;
        }

        private ReportComponentBase FindObjectAt(PointF p)
        {
            List<BandBase> bands = GetBands();
            for (int i = bands.Count - 1; i >= 0; i--)
                for (int j = bands[i].Objects.Count - 1; j >= 0; j--)
                {
                    ReportComponentBase c = bands[i].Objects[j] as ReportComponentBase;
                    RectangleF r = GetBounds(c);
                    r.Inflate(2, 2);
                    if (r.Contains(p))
                        return c;
                }
            return null;
        }

        private RectangleF[] GetHandles(RectangleF r)
        {
            float s = 3 / Designer.ZoomDpi;
            float cx = r.Left + r.Width / 2;
            float cy = r.Top + r.Height / 2;
            PointF[] points = new PointF[] { new PointF(r.Left, r.Top), new PointF(cx, r.Top), new PointF(r.Right, r.Top),
                new PointF(r.Right, cy), new PointF(r.Right, r.Bottom), new PointF(cx, r.Bottom),
                new PointF(r.Left, r.Bottom), new PointF(r.Left, cy) };
            RectangleF[] result = new RectangleF[8];
            for (int i = 0; i < 8; i++)
                result[i] = new RectangleF(points[i].X - s, points[i].Y - s, s * 2 + 1, s * 2 + 1);
            return result;
        }

        private int FindHandleAt(PointF p)
        {
            if (Designer.SelectedObjects.Count != 1 || !(Designer.SelectedObjects[0] is ReportComponentBase) || Designer.SelectedObjects[0] is BandBase)
                return -1;
            RectangleF[] handles = GetHandles(GetBounds(Designer.SelectedObjects[0] as ComponentBase));
            for (int i = 0; i < handles.Length; i++)
            {
                RectangleF r = handles[i];
                r.Inflate(2, 2);
                if (r.Contains(p))
                    return i;
            }
            return -1;
        }

        private void Select(Base obj, bool add)
        {
            if (!add)
                Designer.SelectedObjects.Clear();
            if (Designer.SelectedObjects.Contains(obj))
            {
                if (add)
                    Designer.SelectedObjects.Remove(obj);
            }
            else
                Designer.SelectedObjects.Add(obj);
            if (Designer.SelectedObjects.Count == 0)
                Designer.SelectedObjects.Add(Page);
            Designer.SelectionChanged(null);
        }

        private void InsertObject(PointF p)
        {
            ObjectInfo info = Designer.InsertionObject;
            Designer.InsertionObject = null;
            ReportComponentBase obj = InsertObject(info.Object, p, null);
            if (obj != null && DesignerEnvironment.DesignerSettings.EditAfterInsert && ObjectEditors.HasEditor(obj) && ObjectEditors.Invoke(obj))
            {
                Designer.SetModified(view, "Change");
                UpdateLayout();
            }
        }

        // puts a new object of the type on the band at the point; a text object shows the text, or its name
        private ReportComponentBase InsertObject(Type type, PointF p, string text)
        {
            BandBase band = FindBandAt(p.Y);
            if (band == null)
                return null;
            ReportComponentBase obj = Activator.CreateInstance(type) as ReportComponentBase;
            obj.Left = Snap(Math.Max(0, p.X));
            obj.Top = Snap(Math.Max(0, p.Y - band.Top));
            obj.Width = Units.Centimeters * 2.5f;
            obj.Height = obj is LineObject ? 0 : obj is TextObject ? Units.Centimeters * 0.5f : Units.Centimeters * 2;
            obj.Parent = band;
            obj.CreateUniqueName();
            obj.OnBeforeInsert(0);
            if (obj is TextObject)
                (obj as TextObject).Text = text ?? obj.Name;
            band.FixHeight();
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(obj);
            Designer.SetModified(view, "Insert");
            Designer.SelectionChanged(null);
            UpdateLayout();
            return obj;
        }

        /// <inheritdoc/>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (IsLocked() || e.Button != MouseButtons.Left)
                return;
            PointF p = ToPage(e.Location);
            SmartTagBase smartTag = FindSmartTagAt(p);
            if (smartTag != null)
            {
                smartTag.Show(this, e.Location);
                return;
            }
            startPoint = lastPoint = p;
            moveRest = PointF.Empty;
            moved = false;
            if (Designer.InsertionObject != null)
            {
                InsertObject(p);
                return;
            }
            bool add = (ModifierKeys & (Keys.Shift | Keys.Control)) != 0;
            handle = FindHandleAt(p);
            if (handle != -1 && !add)
            {
                mode = Mode.Resize;
                return;
            }
            ReportComponentBase obj = FindObjectAt(p);
            if (obj != null)
            {
                if (Designer.FormatPainter && Designer.SelectedObjects.Count == 1 && Designer.SelectedObjects[0] is ReportComponentBase source && source != obj)
                {
                    obj.AssignFormat(source);
                    Designer.FormatPainter = false;
                    Designer.SetModified(view, "Change");
                }
                if (add || !Designer.SelectedObjects.Contains(obj))
                    Select(obj, add);
                mode = Mode.Move;
                return;
            }
            BandBase band = FindBandAt(p.Y);
            Select(band != null ? (Base)band : Page, false);
            mode = Mode.RubberBand;
            rubberBand = new RectangleF(p, SizeF.Empty);
        }

        /// <inheritdoc/>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsLocked())
                return;
            PointF p = ToPage(e.Location);
            if (e.Button == MouseButtons.None)
            {
                int h = FindHandleAt(p);
                Cursor = Designer.InsertionObject != null ? Cursors.Cross : h == 0 || h == 4 ? Cursors.SizeNWSE : h == 2 || h == 6 ? Cursors.SizeNESW :
                    h == 1 || h == 5 ? Cursors.SizeNS : h == 3 || h == 7 ? Cursors.SizeWE : Cursors.Default;
                ComponentBase c = Designer.SelectedObjects.Count == 1 ? Designer.SelectedObjects[0] as ComponentBase : null;
                Designer.ShowStatus(ToUnits(p.X) + "; " + ToUnits(p.Y), c != null ? ToUnits(c.Width) + "; " + ToUnits(c.Height) : "", c != null ? c.Name : "", "");
                return;
            }
            if (e.Button != MouseButtons.Left)
                return;
            if (mode == Mode.RubberBand)
            {
                rubberBand = RectangleF.FromLTRB(Math.Min(startPoint.X, p.X), Math.Min(startPoint.Y, p.Y), Math.Max(startPoint.X, p.X), Math.Max(startPoint.Y, p.Y));
                Refresh();
                return;
            }
            float dx = p.X - lastPoint.X + moveRest.X;
            float dy = p.Y - lastPoint.Y + moveRest.Y;
            float sdx = Snap(dx);
            float sdy = Snap(dy);
            moveRest = new PointF(dx - sdx, dy - sdy);
            lastPoint = p;
            if (sdx == 0 && sdy == 0)
                return;
            if (mode == Mode.Move)
                MoveSelection(sdx, sdy);
            else if (mode == Mode.Resize)
                ResizeSelection(sdx, sdy);
        }

        /// <summary>
        /// Moves the selected objects by the distance.
        /// </summary>
        public void MoveSelection(float dx, float dy)
        {
            foreach (Base obj in Designer.SelectedObjects)
            {
                ReportComponentBase c = obj as ReportComponentBase;
                if (c == null || c is BandBase || !c.HasFlag(Flags.CanMove) || c.HasRestriction(Restrictions.DontMove))
                    continue;
                c.Left += dx;
                c.Top += dy;
                moved = true;
            }
            Refresh();
        }

        private void ResizeSelection(float dx, float dy)
        {
            ReportComponentBase c = Designer.SelectedObjects[0] as ReportComponentBase;
            if (!c.HasFlag(Flags.CanResize) || c.HasRestriction(Restrictions.DontResize))
                return;
            if (handle == 0 || handle == 6 || handle == 7)
            {
                c.Left += dx;
                c.Width -= dx;
            }
            if (handle == 2 || handle == 3 || handle == 4)
                c.Width += dx;
            if (handle == 0 || handle == 1 || handle == 2)
            {
                c.Top += dy;
                c.Height -= dy;
            }
            if (handle == 4 || handle == 5 || handle == 6)
                c.Height += dy;
            if (!(c is LineObject))
            {
                c.Width = Math.Max(c.Width, 0);
                c.Height = Math.Max(c.Height, 0);
            }
            moved = true;
            Refresh();
        }

        /// <inheritdoc/>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (IsLocked())
                return;
            if (e.Button == MouseButtons.Right)
            {
                PointF p = ToPage(e.Location);
                ReportComponentBase obj = FindObjectAt(p);
                Base target = obj is FastReport.Table.TableBase && !Designer.SelectedObjects.Contains(obj) ? FindCellAt(obj as FastReport.Table.TableBase, p) : null;
                target = target ?? (obj != null ? obj : FindBandAt(p.Y) != null ? (Base)FindBandAt(p.Y) : Page);
                if (!Designer.SelectedObjects.Contains(target))
                    Select(target, false);
                ContextMenuBase menu = Designer.SelectedObjects[0].GetContextMenu();
                if (menu != null)
                    menu.Show(this, e.Location);
                return;
            }
            if (mode == Mode.RubberBand && rubberBand.Width > 2 && rubberBand.Height > 2)
            {
                List<Base> found = new List<Base>();
                foreach (BandBase band in GetBands())
                    foreach (ReportComponentBase c in band.Objects)
                        if (GetBounds(c).IntersectsWith(rubberBand))
                            found.Add(c);
                if (found.Count > 0)
                {
                    Designer.SelectedObjects.Clear();
                    Designer.SelectedObjects.AddRange(found);
                    Designer.SelectionChanged(null);
                }
                rubberBand = RectangleF.Empty;
                Refresh();
            }
            else if (moved)
            {
                foreach (Base obj in Designer.SelectedObjects)
                    if (obj is ReportComponentBase && (obj as ReportComponentBase).Band != null)
                        (obj as ReportComponentBase).Band.FixHeight();
                Designer.SetModified(view, mode == Mode.Resize ? "Size" : "Move");
                UpdateLayout();
            }
            mode = Mode.None;
            rubberBand = RectangleF.Empty;
        }

        /// <inheritdoc/>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (IsLocked())
                return;
            ReportComponentBase obj = FindObjectAt(ToPage(e.Location));
            if (obj != null && ObjectEditors.Invoke(obj))
            {
                Designer.SetModified(view, "Change");
                UpdateLayout();
            }
        }

        /// <inheritdoc/>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            PointF p = ToPage(PointToClient(new Point(drgevent.X, drgevent.Y)));
            drgevent.Effect = !IsLocked() && DictionaryWindow.DragDataHelper.GetDragItems(drgevent) != null && FindBandAt(p.Y) != null ?
                DragDropEffects.Move : DragDropEffects.None;
        }

        /// <inheritdoc/>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            DictionaryWindow.DraggedItem item = DictionaryWindow.DragDataHelper.GetLastDragItem(drgevent);
            if (IsLocked() || item == null)
                return;
            InsertObject(typeof(TextObject), ToPage(PointToClient(new Point(drgevent.X, drgevent.Y))), "[" + item.text + "]");
        }

        /// <inheritdoc/>
        protected override bool IsInputKey(Keys keyData)
        {
            return (keyData & Keys.KeyCode) >= Keys.Left && (keyData & Keys.KeyCode) <= Keys.Down || base.IsInputKey(keyData);
        }

        /// <inheritdoc/>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (IsLocked())
                return;
            if (e.KeyCode == Keys.Delete)
            {
                Designer.cmdDelete.Invoke();
                return;
            }
            float step = e.Control ? 1 : DesignerEnvironment.DesignerSettings.GridOptions.SnapSize;
            float dx = e.KeyCode == Keys.Left ? -step : e.KeyCode == Keys.Right ? step : 0;
            float dy = e.KeyCode == Keys.Up ? -step : e.KeyCode == Keys.Down ? step : 0;
            if (dx == 0 && dy == 0)
                return;
            moved = false;
            if (e.Shift && Designer.SelectedObjects.Count == 1 && Designer.SelectedObjects[0] is ReportComponentBase && !(Designer.SelectedObjects[0] is BandBase))
            {
                handle = 4;
                ResizeSelection(dx, dy);
            }
            else
                MoveSelection(dx, dy);
            if (moved)
                Designer.SetModified(view, e.Shift ? "Size" : "Move");
        }

        /// <inheritdoc/>
        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            CheckScroll();
        }

        /// <inheritdoc/>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            CheckScroll();
        }

        private void CheckScroll()
        {
            if (AutoScrollPosition != lastScroll)
            {
                lastScroll = AutoScrollPosition;
                Refresh();
                if (AutoScrollPositionChanged != null)
                    AutoScrollPositionChanged(this, EventArgs.Empty);
            }
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Page == null)
                return;
            Graphics g = e.Graphics;
            float zoom = Designer.ZoomDpi;
            g.TranslateTransform(Offset.X, Offset.Y);
            g.ScaleTransform(zoom, zoom);
            List<BandBase> bands = GetBands();
            float bottom = bands.Count > 0 ? bands[bands.Count - 1].Bottom : 100;
            g.FillRectangle(Brushes.White, 0, 0, Page.Width, bottom);
            foreach (BandBase band in bands)
                DrawBand(g, band);
            foreach (BandBase band in bands)
                foreach (ReportComponentBase c in band.Objects)
                    DrawObject(g, c);
            using (Pen pen = new Pen(Color.CornflowerBlue, 1 / zoom))
                foreach (float guide in Page.Guides)
                    g.DrawLine(pen, guide, 0, guide, bottom);
            DrawSelection(g);
            if (!rubberBand.IsEmpty)
                using (Pen pen = new Pen(Color.Blue, 1 / zoom))
                {
                    pen.DashStyle = DashStyle.Dash;
                    g.DrawRectangle(pen, rubberBand.X, rubberBand.Y, rubberBand.Width, rubberBand.Height);
                }
            g.ResetTransform();
            if (ShowMessage && Designer.SelectedObjects.Count == 1 && Designer.SelectedObjects[0] is ComponentBase)
            {
                ComponentBase c = Designer.SelectedObjects[0] as ComponentBase;
                g.DrawString(c.Name + " " + GetBounds(c).ToString(), DrawUtils.DefaultFont, SystemBrushes.ControlText, 2, ClientSize.Height - 16);
            }
        }

        private void DrawBand(Graphics g, BandBase band)
        {
            float header = BandBase.GetHeaderHeight();
            if (DesignerEnvironment.DesignerSettings.ClassicView)
                band.DrawBandHeader(g, new RectangleF(0, band.Top - header, band.Width, header), true);
            if (DesignerEnvironment.DesignerSettings.ShowGrid)
            {
                float size = DesignerEnvironment.DesignerSettings.GridOptions.SnapSize;
                for (float y = 0; y < band.Height; y += size)
                    for (float x = 0; x < band.Width; x += size)
                        g.FillRectangle(Brushes.Silver, x, band.Top + y, 1 / Designer.ZoomDpi, 1 / Designer.ZoomDpi);
            }
            using (Pen pen = new Pen(Color.Silver, 1 / Designer.ZoomDpi))
                g.DrawRectangle(pen, 0, band.Top, band.Width, band.Height);
            if (band.Guides != null)
                using (Pen pen = new Pen(Color.CornflowerBlue, 1 / Designer.ZoomDpi))
                    foreach (float guide in band.Guides)
                        g.DrawLine(pen, 0, band.Top + guide, band.Width, band.Top + guide);
        }

        private void DrawObject(Graphics g, ReportComponentBase c)
        {
            RectangleF r = GetBounds(c);
            float zoom = Designer.ZoomDpi;
            GraphicsState state = g.Save();
            g.ResetTransform();
            g.TranslateTransform(Offset.X + (r.X - c.AbsLeft) * zoom, Offset.Y + (r.Y - c.AbsTop) * zoom);
            FRPaintEventArgs e = new FRPaintEventArgs(g, zoom, zoom, cache);
            c.Draw(e);
            FastReport.Table.TableBase table = c as FastReport.Table.TableBase;
            if (table != null)
                foreach (FastReport.Table.TableRow row in table.Rows)
                    for (int i = 0; i < row.Count; i++)
                        if (!table.IsInsideSpan(row[i]))
                        {
                            row[i].Draw(e);
                            RectangleF b = row[i].AbsBounds;
                            if (!row[i].HasBorder)
                                using (Pen pen = new Pen(Color.Gainsboro))
                                    g.DrawRectangle(pen, b.X * zoom, b.Y * zoom, b.Width * zoom, b.Height * zoom);
                        }
            g.Restore(state);
            if (!c.HasBorder && !(c is LineObject) && !(c is ShapeObject))
                using (Pen pen = new Pen(Color.Gainsboro, 1 / zoom))
                    g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
        }

        private void DrawSelection(Graphics g)
        {
            foreach (Base obj in Designer.SelectedObjects)
            {
                ComponentBase c = obj as ComponentBase;
                if (c == null || c is PageBase || c.Page != Page)
                    continue;
                RectangleF r = GetBounds(c);
                using (Pen pen = new Pen(SystemColors.Highlight, 1 / Designer.ZoomDpi))
                {
                    pen.DashStyle = DashStyle.Dot;
                    g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                }
                if (c is BandBase)
                    continue;
                if (Designer.SelectedObjects.Count == 1 && c.GetSmartTag() != null)
                {
                    RectangleF t = GetSmartTagBounds(c);
                    g.FillRectangle(Brushes.White, t);
                    g.DrawRectangle(SystemPens.ControlDark, t.X, t.Y, t.Width, t.Height);
                    g.FillPolygon(Brushes.Black, new PointF[] { new PointF(t.Left + 2, t.Top + 3), new PointF(t.Right - 2, t.Top + 3), new PointF(t.Left + 4, t.Bottom - 2) });
                }
                foreach (RectangleF h in GetHandles(r))
                {
                    g.FillRectangle(Brushes.White, h);
                    using (Pen pen = new Pen(Color.Black, 1 / Designer.ZoomDpi))
                        g.DrawRectangle(pen, h.X, h.Y, h.Width, h.Height);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerPage"/> class.
        /// </summary>
        public DesignerPage(ActiveReportView view)
        {
            this.view = view;
            Guides = new WorkspaceGuides(this);
            AutoScroll = true;
            DoubleBuffered = true;
            BackColor = SystemColors.AppWorkspace;
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
            AllowDrop = true;
        }
    }
}
