using System.ComponentModel;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// A page of a report: paper size and margins, columns, watermark and the bands.
    /// </summary>
    public partial class ReportPage : PageBase
    {
        private ReportTitleBand reportTitle;
        private PageHeaderBand pageHeader;
        private ColumnHeaderBand columnHeader;
        private ReportSummaryBand reportSummary;
        private ColumnFooterBand columnFooter;
        private PageFooterBand pageFooter;
        private OverlayBand overlay;

        /// <summary>
        /// Gets or sets the paper width, in millimeters.
        /// </summary>
        public float PaperWidth { get; set; } = 210;

        /// <summary>
        /// Gets or sets the paper height, in millimeters.
        /// </summary>
        public float PaperHeight { get; set; } = 297;

        /// <summary>
        /// Gets or sets the printer's paper kind number (0 = custom).
        /// </summary>
        public int RawPaperSize { get; set; }

        /// <summary>
        /// Gets or sets whether the page is landscape.
        /// </summary>
        public bool Landscape { get; set; }

        /// <summary>
        /// Gets or sets the left margin, in millimeters.
        /// </summary>
        public float LeftMargin { get; set; } = 10;

        /// <summary>
        /// Gets or sets the top margin, in millimeters.
        /// </summary>
        public float TopMargin { get; set; } = 10;

        /// <summary>
        /// Gets or sets the right margin, in millimeters.
        /// </summary>
        public float RightMargin { get; set; } = 10;

        /// <summary>
        /// Gets or sets the bottom margin, in millimeters.
        /// </summary>
        public float BottomMargin { get; set; } = 10;

        /// <summary>
        /// Gets or sets whether the left and right margins swap on even pages.
        /// </summary>
        public bool MirrorMargins { get; set; }

        /// <summary>
        /// Gets or sets the printer's duplex mode.
        /// </summary>
        public System.Drawing.Printing.Duplex Duplex { get; set; } = System.Drawing.Printing.Duplex.Default;

        /// <summary>
        /// Gets or sets the printer's paper source of the first page.
        /// </summary>
        public int FirstPageSource { get; set; } = 7;

        /// <summary>
        /// Gets or sets the printer's paper source of the pages between the first and the last.
        /// </summary>
        public int OtherPagesSource { get; set; } = 7;

        /// <summary>
        /// Gets or sets the printer's paper source of the last page.
        /// </summary>
        public int LastPageSource { get; set; } = 7;

        /// <summary>
        /// Gets or sets whether the page grows in height with its contents.
        /// </summary>
        public bool UnlimitedHeight { get; set; }

        /// <summary>
        /// Gets or sets whether the page grows in width with its contents.
        /// </summary>
        public bool UnlimitedWidth { get; set; }

        /// <summary>
        /// Gets or sets the extra width of the page in the designer.
        /// </summary>
        public bool ExtraDesignWidth { get; set; }

        /// <summary>
        /// Gets or sets whether the report title is printed before the page header.
        /// </summary>
        public bool TitleBeforeHeader { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the page starts on an odd page.
        /// </summary>
        public bool StartOnOddPage { get; set; }

        /// <summary>
        /// Gets or sets whether the page numbering starts again on this page.
        /// </summary>
        public bool ResetPageNumber { get; set; }

        /// <summary>
        /// Gets or sets whether the page is printed on the last page of the previous one.
        /// </summary>
        public bool PrintOnPreviousPage { get; set; }

        /// <summary>
        /// Gets the page columns.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PageColumns Columns { get; private set; } = new PageColumns();

        /// <summary>
        /// Gets or sets the page border.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Border Border { get; set; } = new Border();

        /// <summary>
        /// Gets or sets the page fill.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FillBase Fill { get; set; } = new SolidFill(System.Drawing.Color.White);

        /// <summary>
        /// Gets or sets the watermark.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(WatermarkEditors.WatermarkEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Watermark Watermark { get; set; } = new Watermark();

        /// <summary>
        /// Gets the width of the printable area, in pixels.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float Width
        {
            get { return (PaperWidth - LeftMargin - RightMargin) * Units.Millimeters; }
            set { }
        }

        /// <summary>
        /// Gets the height of the printable area, in pixels.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float Height
        {
            get { return (PaperHeight - TopMargin - BottomMargin) * Units.Millimeters; }
            set { }
        }

        /// <summary>
        /// Gets the paper width in pixels.
        /// </summary>
        [Browsable(false)]
        public float WidthInPixels
        {
            get { return (UnlimitedWidth ? UnlimitedWidthValue / Units.Millimeters : PaperWidth) * Units.Millimeters; }
        }

        /// <summary>
        /// Gets the paper height in pixels.
        /// </summary>
        [Browsable(false)]
        public float HeightInPixels
        {
            get { return PaperHeight * Units.Millimeters; }
        }

        /// <summary>
        /// Gets or sets the width, in pixels, an unlimited-width page grew to when prepared.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float UnlimitedWidthValue { get; set; }

        /// <summary>
        /// Gets whether the page is being prepared by the engine.
        /// </summary>
        [Browsable(false)]
        public bool IsRunning { get; private set; }

        /// <summary>
        /// Sets whether the page is being prepared by the engine.
        /// </summary>
        public void SetRunning(bool value)
        {
            IsRunning = value;
        }

        /// <summary>
        /// Gives the bands the width of the printable area.
        /// </summary>
        public void UpdateBandsWidth()
        {
            foreach (Base obj in AllObjects)
            {
                if (obj is BandBase)
                    ((BandBase)obj).Width = Width;
            }
        }

        /// <summary>
        /// Gets or sets the report title band.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReportTitleBand ReportTitle
        {
            get { return reportTitle; }
            set { SetBand(ref reportTitle, value); }
        }

        /// <summary>
        /// Gets or sets the page header band.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PageHeaderBand PageHeader
        {
            get { return pageHeader; }
            set { SetBand(ref pageHeader, value); }
        }

        /// <summary>
        /// Gets or sets the column header band.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColumnHeaderBand ColumnHeader
        {
            get { return columnHeader; }
            set { SetBand(ref columnHeader, value); }
        }

        /// <summary>
        /// Gets the data and group bands.
        /// </summary>
        [Browsable(false)]
        public BandCollection Bands { get; private set; }

        /// <summary>
        /// Gets or sets the report summary band.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReportSummaryBand ReportSummary
        {
            get { return reportSummary; }
            set { SetBand(ref reportSummary, value); }
        }

        /// <summary>
        /// Gets or sets the column footer band.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColumnFooterBand ColumnFooter
        {
            get { return columnFooter; }
            set { SetBand(ref columnFooter, value); }
        }

        /// <summary>
        /// Gets or sets the page footer band.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PageFooterBand PageFooter
        {
            get { return pageFooter; }
            set { SetBand(ref pageFooter, value); }
        }

        /// <summary>
        /// Gets or sets the overlay band.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OverlayBand Overlay
        {
            get { return overlay; }
            set { SetBand(ref overlay, value); }
        }

        private void SetBand<T>(ref T band, T value) where T : BandBase
        {
            if (band == value)
                return;
            if (band != null && band.Parent == this)
                band.SetParent(null);
            band = value;
            if (value != null)
            {
                if (value.Parent != null && value.Parent != this)
                    value.Parent.RemoveChild(value);
                value.SetParent(this);
            }
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            if (TitleBeforeHeader)
            {
                list.Add(reportTitle);
                list.Add(pageHeader);
            }
            else
            {
                list.Add(pageHeader);
                list.Add(reportTitle);
            }
            list.Add(columnHeader);
            foreach (BandBase band in Bands)
                list.Add(band);
            list.Add(reportSummary);
            list.Add(columnFooter);
            list.Add(pageFooter);
            list.Add(overlay);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is ReportTitleBand || child is PageHeaderBand || child is ColumnHeaderBand ||
                child is DataBand || child is GroupHeaderBand || child is ReportSummaryBand ||
                child is ColumnFooterBand || child is PageFooterBand || child is OverlayBand;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            if (child is ReportTitleBand)
                ReportTitle = (ReportTitleBand)child;
            else if (child is PageHeaderBand)
                PageHeader = (PageHeaderBand)child;
            else if (child is ColumnHeaderBand)
                ColumnHeader = (ColumnHeaderBand)child;
            else if (child is DataBand || child is GroupHeaderBand)
                Bands.Add(child);
            else if (child is ReportSummaryBand)
                ReportSummary = (ReportSummaryBand)child;
            else if (child is ColumnFooterBand)
                ColumnFooter = (ColumnFooterBand)child;
            else if (child is PageFooterBand)
                PageFooter = (PageFooterBand)child;
            else if (child is OverlayBand)
                Overlay = (OverlayBand)child;
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            if (child == reportTitle)
                ReportTitle = null;
            else if (child == pageHeader)
                PageHeader = null;
            else if (child == columnHeader)
                ColumnHeader = null;
            else if (child == reportSummary)
                ReportSummary = null;
            else if (child == columnFooter)
                ColumnFooter = null;
            else if (child == pageFooter)
                PageFooter = null;
            else if (child == overlay)
                Overlay = null;
            else
                Bands.Remove(child);
        }

        /// <inheritdoc/>
        public override int GetChildOrder(Base child)
        {
            return Bands.IndexOf(child);
        }

        /// <inheritdoc/>
        public override void SetChildOrder(Base child, int order)
        {
            int oldOrder = Bands.IndexOf(child);
            if (oldOrder == -1 || oldOrder == order)
                return;
            if (order > Bands.Count)
                order = Bands.Count;
            Bands.RemoveAt(oldOrder);
            Bands.Insert(order > oldOrder ? order - 1 : order, child);
            child.SetParent(this);
        }

        /// <summary>
        /// Initializes an A4 page.
        /// </summary>
        public ReportPage()
        {
            Bands = new BandCollection(this);
        }
    }
}
