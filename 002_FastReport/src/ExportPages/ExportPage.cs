using System;
using System.Collections.Generic;
using ExportComponents;
using ExportStyles;
using FastReport;

namespace ExportPages
{
    /// <summary>
    /// The grid an export matrix lays report objects on: column and row positions (in pixels), the cells
    /// each object spans, the looks of the cells and where the prepared pages break.
    /// </summary>
    public partial class ExportPage
    {
        internal List<float> xs = new List<float>();
        internal List<float> ys = new List<float>();
        internal List<ExportComponent> components = new List<ExportComponent>();
        internal List<int[]> bounds = new List<int[]>();
        internal List<FontSource> styles = new List<FontSource>();
        internal List<float> pageBreaks = new List<float>();
        internal List<ReportPage> pages = new List<ReportPage>();
        internal int[,] cells;

        /// <summary>Gets the report.</summary>
        public Report Report { get; internal set; }

        /// <summary>Gets the number of column positions (columns + 1).</summary>
        public int Width
        {
            get { return xs.Count; }
        }

        /// <summary>Gets the number of row positions (rows + 1).</summary>
        public int Height
        {
            get { return ys.Count; }
        }

        /// <summary>Gets whether the first page is landscape.</summary>
        public bool Landscape
        {
            get { return pages[0].Landscape; }
        }

        /// <summary>Gets the first page's left margin in millimeters.</summary>
        public float LeftMargin
        {
            get { return pages[0].LeftMargin; }
        }

        /// <summary>Gets the first page's top margin in millimeters.</summary>
        public float TopMargin
        {
            get { return pages[0].TopMargin; }
        }

        /// <summary>Gets the first page's right margin in millimeters.</summary>
        public float RightMargin
        {
            get { return pages[0].RightMargin; }
        }

        /// <summary>Gets the first page's bottom margin in millimeters.</summary>
        public float BottomMargin
        {
            get { return pages[0].BottomMargin; }
        }

        /// <summary>Returns the left margin of a page of the grid, in millimeters.</summary>
        public float GetLeftMargin(int page)
        {
            return pages[page].LeftMargin;
        }

        /// <summary>Returns the top margin of a page of the grid, in millimeters.</summary>
        public float GetTopMargin(int page)
        {
            return pages[page].TopMargin;
        }

        /// <summary>Returns the right margin of a page of the grid, in millimeters.</summary>
        public float GetRightMargin(int page)
        {
            return pages[page].RightMargin;
        }

        /// <summary>Returns the bottom margin of a page of the grid, in millimeters.</summary>
        public float GetBottomMargin(int page)
        {
            return pages[page].BottomMargin;
        }

        /// <summary>Returns the position of a column edge.</summary>
        public float GetColumnX(int index)
        {
            return xs[index];
        }

        /// <summary>Returns the position of a row edge.</summary>
        public float GetRowY(int index)
        {
            return ys[index];
        }

        /// <summary>Returns the top of the page that follows the given page break, or float.MaxValue.</summary>
        public float GetPageBreakPosition(int index)
        {
            return index < pageBreaks.Count ? pageBreaks[index] : float.MaxValue;
        }

        /// <summary>Returns the index of the component covering the cell, or -1.</summary>
        public int GetCellIndex(int column, int row)
        {
            return cells[column, row];
        }

        /// <summary>Returns the first column and row of a component and the numbers of columns and rows it spans.</summary>
        public void GetCellBounds(int index, out int x, out int y, out int colSpan, out int rowSpan)
        {
            int[] b = bounds[index];
            x = b[0];
            y = b[1];
            colSpan = b[2];
            rowSpan = b[3];
        }

        /// <summary>Returns a component.</summary>
        public ExportComponent GetComponent(int index)
        {
            return components[index];
        }

        /// <summary>Returns the number of components.</summary>
        public int GetComponentCount()
        {
            return components.Count;
        }

        /// <summary>Returns a look of the cells.</summary>
        public FontSource GetStyle(int index)
        {
            return styles[index];
        }

        /// <summary>Returns the number of looks.</summary>
        public int GetStyleCount()
        {
            return styles.Count;
        }
    }
}
