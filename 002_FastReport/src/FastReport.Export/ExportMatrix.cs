using System;
using System.Collections.Generic;
using ExportComponents;
using ExportPages;
using ExportStyles;

namespace FastReport.Export
{
    /// <summary>
    /// Lays the objects of prepared pages on a grid for table-like exports (spreadsheets, word processors):
    /// the pages are stacked, the edges of the objects give the columns and rows.
    /// </summary>
    public class ExportMatrix
    {
        private ExportPage page = new ExportPage();
        private float offsetY;

        /// <summary>
        /// Gets or sets whether only the objects of data bands are laid on the grid.
        /// </summary>
        public bool DataOnly { get; set; }

        /// <summary>
        /// Adds the objects of a prepared page below those of the pages added before.
        /// </summary>
        public void AddPage(ReportPage reportPage)
        {
            page.Report = reportPage.Report;
            if (page.pages.Count > 0)
                page.pageBreaks.Add(offsetY);
            page.pages.Add(reportPage);
            float bottom = offsetY;
            foreach (Base obj in reportPage.AllObjects)
            {
                ReportComponentBase c = obj as ReportComponentBase;
                if (c == null || c is BandBase || !c.Visible || !c.Exportable)
                    continue;
                if (DataOnly && !(c.Parent is DataBand))
                    continue;
                ExportComponent component = new ExportComponent(c, c.AbsLeft, c.AbsTop + offsetY);
                int style = page.styles.IndexOf(component.Style);
                if (style < 0)
                {
                    style = page.styles.Count;
                    page.styles.Add(component.Style);
                }
                component.SetStyleIndex(style);
                page.components.Add(component);
                bottom = Math.Max(bottom, component.Top + component.Height);
            }
            offsetY = Math.Max(bottom, offsetY + reportPage.Height);
        }

        private static int AddEdge(List<float> edges, float value)
        {
            for (int i = 0; i < edges.Count; i++)
            {
                if (Math.Abs(edges[i] - value) < 0.5f)
                    return i;
            }
            edges.Add(value);
            return edges.Count - 1;
        }

        private static int FindEdge(List<float> edges, float value)
        {
            for (int i = 0; i < edges.Count; i++)
            {
                if (Math.Abs(edges[i] - value) < 0.5f)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Builds the grid of the pages added and returns it.
        /// </summary>
        public ExportPage Prepare()
        {
            page.xs.Clear();
            page.ys.Clear();
            AddEdge(page.xs, 0);
            AddEdge(page.ys, 0);
            foreach (ExportComponent c in page.components)
            {
                AddEdge(page.xs, c.Left);
                AddEdge(page.xs, c.Left + c.Width);
                AddEdge(page.ys, c.Top);
                AddEdge(page.ys, c.Top + c.Height);
            }
            page.xs.Sort();
            page.ys.Sort();
            page.cells = new int[page.xs.Count, page.ys.Count];
            for (int i = 0; i < page.xs.Count; i++)
                for (int j = 0; j < page.ys.Count; j++)
                    page.cells[i, j] = -1;
            page.bounds.Clear();
            for (int n = 0; n < page.components.Count; n++)
            {
                ExportComponent c = page.components[n];
                int x = FindEdge(page.xs, c.Left);
                int y = FindEdge(page.ys, c.Top);
                int colSpan = Math.Max(1, FindEdge(page.xs, c.Left + c.Width) - x);
                int rowSpan = Math.Max(1, FindEdge(page.ys, c.Top + c.Height) - y);
                page.bounds.Add(new int[] { x, y, colSpan, rowSpan });
                c.x = x;
                for (int i = x; i < x + colSpan; i++)
                    for (int j = y; j < y + rowSpan; j++)
                        page.cells[i, j] = n;
            }
            return page;
        }
    }
}
