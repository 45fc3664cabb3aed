using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using FastReport.Forms;
using FastReport.Table;
using FastReport.Utils;
using ReportXmlExport;

namespace FastReport.Export.Xaml
{
    /// <summary>
    /// Exports the prepared pages to a XAML page (a WPF Page holding one Canvas a page, stacked in a scroll viewer).
    /// Pictures are saved as PNG files beside the XAML file.
    /// </summary>
    public class XamlExport : ExportBase
    {
        private PageXmlWriter writer;
        private int pageIndex;
        private int imageCount;
        private float marginLeft;
        private float marginTop;

        /// <summary>
        /// Gets or sets whether the pages are wrapped in a scroll viewer.
        /// </summary>
        public bool Embedded { get; set; } = true;

        /// <inheritdoc/>
        public override bool ShowDialog()
        {
            using (BaseExportForm form = new BaseExportForm() { Text = Res.Get("Export,Xaml") })
                return form.ShowDialog(this);
        }

        /// <inheritdoc/>
        protected override string GetFileFilter()
        {
            return new MyRes("FileFilters").Get("XamlFile");
        }

        /// <inheritdoc/>
        protected override void Start()
        {
            using (ReportPage page = GetPage(0))
            {
                writer = new PageXmlWriter(Report.ReportInfo.Name, Pages.Length, "White",
                    ExportUtils.GetPageWidth(page) * Units.Millimeters, ExportUtils.GetPageHeight(page) * Units.Millimeters, Embedded);
            }
            pageIndex = 0;
            imageCount = 0;
        }

        /// <inheritdoc/>
        protected override void ExportPageBegin(ReportPage page)
        {
            writer.AddColumns(pageIndex);
            marginLeft = page.LeftMargin * Units.Millimeters;
            marginTop = page.TopMargin * Units.Millimeters;
        }

        /// <inheritdoc/>
        protected override void ExportBand(BandBase band)
        {
            foreach (Base obj in band.ForEachAllConvectedObjects(this))
            {
                if (obj is ReportComponentBase)
                    ExportObject((ReportComponentBase)obj, marginLeft, marginTop);
            }
        }

        private void ExportObject(ReportComponentBase obj, float left, float top)
        {
            if (obj is CellularTextObject)
                obj = ((CellularTextObject)obj).GetTable();
            if (obj is RichObject)
                obj = ((RichObject)obj).ToTextObject();
            if (obj is TableCell)
                return;
            if (obj is TableBase)
            {
                TableBase table = (TableBase)obj;
                float y = 0;
                for (int i = 0; i < table.RowCount; i++)
                {
                    float x = 0;
                    for (int j = 0; j < table.ColumnCount; j++)
                    {
                        TableCell cell = table[j, i];
                        if (!table.IsInsideSpan(cell))
                            ExportText(cell, table.AbsLeft + x + left, table.AbsTop + y + top);
                        x += table.Columns[j].Width;
                    }
                    y += table.Rows[i].Height;
                }
            }
            else if (obj is TextObject)
                ExportText((TextObject)obj, obj.AbsLeft + left, obj.AbsTop + top);
            else if (obj is LineObject)
                writer.AddLine(obj.AbsLeft + left, obj.AbsTop + top, obj.AbsLeft + left + obj.Width, obj.AbsTop + top + obj.Height,
                    ExportUtils.GetHtmlColor(obj.Border.Color), obj.Border.Width);
            else if (obj is ShapeObject)
                ExportShape((ShapeObject)obj, obj.AbsLeft + left, obj.AbsTop + top);
            else if (obj is PictureObject && ((PictureObject)obj).Image != null)
                ExportPicture((PictureObject)obj, obj.AbsLeft + left, obj.AbsTop + top);
        }

        private static string GetFill(FillBase fill)
        {
            Color color = ExportUtils.GetFillColor(fill);
            return color.A == 0 ? null : ExportUtils.GetHtmlColor(color);
        }

        private void ExportText(TextObject obj, float left, float top)
        {
            Border b = obj.Border;
            GlassFill glass = obj.Fill as GlassFill;
            writer.AddTextObject(left, top, obj.Width, obj.Height, obj.HorzAlign.ToString(), obj.VertAlign.ToString(),
                ExportUtils.GetHtmlColor(b.Color), b.Width, b.LeftLine.Width, b.TopLine.Width, b.RightLine.Width, b.BottomLine.Width,
                b.LeftLine.Style.ToString(), b.TopLine.Style.ToString(), b.RightLine.Style.ToString(), b.BottomLine.Style.ToString(),
                ExportUtils.GetHtmlColor(b.LeftLine.Color), ExportUtils.GetHtmlColor(b.TopLine.Color), ExportUtils.GetHtmlColor(b.RightLine.Color), ExportUtils.GetHtmlColor(b.BottomLine.Color),
                b.Shadow, ExportUtils.GetHtmlColor(b.ShadowColor), b.ShadowWidth, GetFill(obj.Fill), b.Lines.ToString(),
                obj.Text, obj.Font.SizeInPoints, ExportUtils.GetHtmlColor(obj.TextColor), obj.Font.Name, obj.Font.Bold, obj.Font.Italic, obj.Font.Underline,
                obj.Padding.Left, obj.Padding.Top, obj.Padding.Right, obj.Padding.Bottom, obj.WordWrap, glass != null, glass == null ? null : ExportUtils.GetHtmlColor(glass.Color));
        }

        private void ExportShape(ShapeObject shape, float left, float top)
        {
            string color = ExportUtils.GetHtmlColor(shape.Border.Color);
            string fill = GetFill(shape.Fill);
            switch (shape.Shape)
            {
                case ShapeKind.Rectangle:
                    writer.AddEllipse(left, top, shape.Width, shape.Height, color, shape.Border.Width, fill, false);
                    break;
                case ShapeKind.RoundRectangle:
                    writer.AddEllipse(left, top, shape.Width, shape.Height, color, shape.Border.Width, fill, true);
                    break;
                case ShapeKind.Ellipse:
                    writer.AddRectangle(left, top, shape.Width, shape.Height, color, shape.Border.Width, fill);
                    break;
                case ShapeKind.Triangle:
                    writer.AddPath(left, top, shape.Width, shape.Height, color, shape.Border.Width, fill);
                    break;
                case ShapeKind.Diamond:
                    writer.AddRoundedPath(left, top, shape.Width, shape.Height, color, shape.Border.Width, fill);
                    break;
            }
        }

        private void ExportPicture(PictureObject picture, float left, float top)
        {
            if (string.IsNullOrEmpty(FileName))
                return;
            string name = Path.GetFileNameWithoutExtension(FileName) + imageCount++;
            string file = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(FileName)), name + ".png");
            picture.Image.Save(file, ImageFormat.Png);
            GeneratedFiles.Add(file);
            writer.AddParameter(name, "png", left, top, picture.Width, picture.Height);
        }

        /// <inheritdoc/>
        protected override void ExportPageEnd(ReportPage page)
        {
            pageIndex++;
        }

        /// <inheritdoc/>
        protected override void Finish()
        {
            writer.SaveToStream(Stream);
        }
    }
}
