using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using App.Layout;
using FastReport;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;
using PreviewSearch;
using PreviewUI;

namespace PreviewPanels
{
    /// <summary>
    /// The view of a preview tab: its prepared pages laid out in rows by a <see cref="LayoutCollection"/>, drawn at
    /// the zoom, scrolled to the current page; with an outline of the pages and printing.
    /// </summary>
    internal class PreviewPanel : TabControlPanel
    {
        private PreviewTab tab;
        private PreviewSearcher searcher;
        private LayoutCollection layout = new LayoutCollection();
        private Panel canvas = new DoubleBufferedPanel();
        private Panel view = new Panel();
        private TreeView outline = new TreeView();
        private int currentPage = 1;
        private float zoom = 1;

        private class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel()
            {
                DoubleBuffered = true;
            }
        }

        /// <summary>Gets or sets the zoom (0.25 .. 5).</summary>
        public float Zoom
        {
            get { return zoom; }
            set
            {
                zoom = Math.Max(0.25f, Math.Min(5, value));
                RefreshPages();
            }
        }

        /// <summary>Gets whether the tab has no pages to show.</summary>
        public bool Disabled
        {
            get { return tab.GetPreparedPages() == null || tab.GetPreparedPages().Count == 0; }
        }

        /// <summary>Returns the running search, or null.</summary>
        public PreviewSearcher GetSearcher()
        {
            return searcher;
        }

        /// <summary>Sets the running search.</summary>
        public void SetSearcher(PreviewSearcher value)
        {
            searcher = value;
        }

        /// <summary>Returns the current page number (1-based).</summary>
        public int GetCurrentPage()
        {
            return currentPage;
        }

        /// <summary>Shows the page with the given number (kept within the pages).</summary>
        public void SetCurrentPage(int value)
        {
            currentPage = Math.Max(1, Math.Min(GetPageCount(), value));
            Rectangle bounds = layout.GetItemBounds(currentPage - 1);
            if (bounds != Rectangle.Empty)
                view.AutoScrollPosition = new Point(0, bounds.Top - 10);
            canvas.Invalidate();
        }

        /// <summary>Returns the number of pages.</summary>
        public int GetPageCount()
        {
            return tab.GetPreparedPages() == null ? 0 : tab.GetPreparedPages().Count;
        }

        private SizeF PageSize(int index)
        {
            ReportPage page = tab.GetPreparedPages().GetPage(index);
            return new SizeF(page.PaperWidth * Units.Millimeters, page.PaperHeight * Units.Millimeters);
        }

        /// <summary>Lays the pages out again at the zoom and fills the outline.</summary>
        public void RefreshPages()
        {
            layout.Clear();
            outline.Nodes.Clear();
            for (int i = 0; i < GetPageCount(); i++)
            {
                layout.AddPage(PageSize(i), zoom);
                outline.Nodes.Add(String.Format(Res.Get("Misc,PageN"), i + 1)).Tag = i + 1;
            }
            layout.ArrangeRows(Math.Max(view.ClientSize.Width - 20, 100), new Point(10, 10));
            // the pages are centered in the view: the canvas reaches their right edge, or they are cut at the content width
            Size size = layout.GetContentSize(new Point(10, 10));
            for (int i = 0; i < GetPageCount(); i++)
                size.Width = Math.Max(size.Width, layout.GetItemBounds(i).Right + 10);
            canvas.Size = size;
            canvas.Invalidate();
        }

        /// <summary>Scrolls to a point (in pixels of the page) of the page with the given number.</summary>
        public void ScrollToObject(int pageNo, PointF point)
        {
            currentPage = pageNo;
            Rectangle bounds = layout.GetItemBounds(pageNo - 1);
            ReportPage page = tab.GetPreparedPages().GetPage(pageNo - 1);
            int y = bounds.Top + (int)((point.Y + page.TopMargin * Units.Millimeters) * zoom);
            view.AutoScrollPosition = new Point(0, Math.Max(0, y - view.ClientSize.Height / 2));
        }

        /// <summary>Prepares the report again and shows the new pages.</summary>
        public void ReloadPreview()
        {
            tab.Report.Prepare();
            RefreshPages();
            SetCurrentPage(currentPage);
        }

        /// <summary>Draws the pages again.</summary>
        public void RenderPreview()
        {
            canvas.Invalidate();
        }

        /// <summary>Prints the pages through the system's print dialog.</summary>
        public void PrintPages()
        {
            using (PrintDocument doc = new PrintDocument())
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.Document = doc;
                dialog.AllowSomePages = true;
                doc.PrinterSettings.FromPage = 1;
                doc.PrinterSettings.ToPage = GetPageCount();
                if (dialog.ShowDialog() == DialogResult.OK)
                    Print(doc);
            }
        }

        /// <summary>Prints the pages of the document's page range.</summary>
        public void Print(PrintDocument doc)
        {
            int page = doc.PrinterSettings.PrintRange == PrintRange.SomePages ? doc.PrinterSettings.FromPage - 1 : 0;
            int last = doc.PrinterSettings.PrintRange == PrintRange.SomePages ? doc.PrinterSettings.ToPage - 1 : GetPageCount() - 1;
            doc.QueryPageSettings += (s, e) =>
            {
                ReportPage p = tab.GetPreparedPages().GetPage(page);
                e.PageSettings.Landscape = p.Landscape;
            };
            doc.PrintPage += (s, e) =>
            {
                e.Graphics.PageUnit = GraphicsUnit.Pixel;
                float scale = e.Graphics.DpiX / 96f;
                using (GraphicCache cache = new GraphicCache())
                    ObjectPainter.DrawPage(tab.GetPreparedPages().GetPage(page), new FRPaintEventArgs(e.Graphics, scale, scale, cache));
                page++;
                e.HasMorePages = page <= last;
            };
            doc.Print();
        }

        /// <summary>Shows or hides the outline of the pages.</summary>
        public void ShowTools()
        {
            outline.Visible = !outline.Visible;
        }

        private void Canvas_Paint(object sender, PaintEventArgs e)
        {
            using (GraphicCache cache = new GraphicCache())
            {
                for (int i = 0; i < GetPageCount(); i++)
                {
                    Rectangle bounds = layout.GetItemBounds(i);
                    if (!bounds.IntersectsWith(e.ClipRectangle))
                        continue;
                    e.Graphics.TranslateTransform(bounds.Left, bounds.Top);
                    ObjectPainter.DrawPage(tab.GetPreparedPages().GetPage(i), new FRPaintEventArgs(e.Graphics, zoom, zoom, cache));
                    e.Graphics.ResetTransform();
                    using (Pen pen = new Pen(i + 1 == currentPage ? Color.SteelBlue : Color.Gray))
                        e.Graphics.DrawRectangle(pen, bounds);
                }
            }
        }

        private void Canvas_MouseDown(object sender, MouseEventArgs e)
        {
            int index = layout.HitTest(e.X, e.Y);
            if (index >= 0)
            {
                currentPage = index + 1;
                ClickButton(index, e.Location);
                canvas.Invalidate();
            }
        }

        // a matrix's sort or collapse button under the mouse is clicked: the matrix is built again on the prepared page
        private void ClickButton(int index, Point location)
        {
            Rectangle bounds = layout.GetItemBounds(index);
            ReportPage page = tab.GetPreparedPages().GetPage(index);
            PointF point = new PointF((location.X - bounds.Left) / zoom - page.LeftMargin * Units.Millimeters,
                (location.Y - bounds.Top) / zoom - page.TopMargin * Units.Millimeters);
            foreach (Base obj in page.AllObjects)
            {
                FastReport.AdvMatrix.MatrixButton button = obj as FastReport.AdvMatrix.MatrixButton;
                if (button != null && button.AbsBounds.Contains(point))
                {
                    button.OnClick(EventArgs.Empty);
                    return;
                }
            }
        }

        /// <summary>
        /// Initializes the view of a preview tab.
        /// </summary>
        public PreviewPanel(PreviewTab tab)
        {
            this.tab = tab;
            view.Dock = DockStyle.Fill;
            view.AutoScroll = true;
            view.BackColor = SystemColors.AppWorkspace;
            canvas.Location = new Point(0, 0);
            canvas.Paint += Canvas_Paint;
            canvas.MouseDown += Canvas_MouseDown;
            view.Controls.Add(canvas);
            view.Resize += (s, e) => RefreshPages();
            outline.Dock = DockStyle.Left;
            outline.Width = 150;
            outline.Visible = false;
            outline.AfterSelect += (s, e) => SetCurrentPage((int)e.Node.Tag);
            Controls.Add(view);
            Controls.Add(outline);
            RefreshPages();
        }
    }
}
