using System.Drawing;
using System.Text;
using FastReport.Forms;
using FastReport.Table;
using FastReport.Utils;

namespace FastReport.Export.Dxf
{
    /// <summary>
    /// Exports the prepared pages to a DXF drawing: lines, borders, shapes and texts in millimeters, the pages placed one under another.
    /// </summary>
    public class DxfExport : ExportBase
    {
        private DxfDocument document;
        private float pageTop;
        private float marginLeft;
        private float marginTop;
        private int pageIndex;

        /// <inheritdoc/>
        public override bool ShowDialog()
        {
            using (BaseExportForm form = new BaseExportForm() { Text = Res.Get("Export,Dxf") })
                return form.ShowDialog(this);
        }

        /// <inheritdoc/>
        protected override string GetFileFilter()
        {
            return new MyRes("FileFilters").Get("DxfFile");
        }

        /// <inheritdoc/>
        protected override void Start()
        {
            document = new DxfDocument();
            document.Name = Report.ReportInfo.Name;
            pageIndex = 0;
            pageTop = 0;
        }

        /// <inheritdoc/>
        protected override void ExportPageBegin(ReportPage page)
        {
            if (pageIndex > 0)
                pageTop -= 10;
            marginLeft = page.LeftMargin;
            marginTop = page.TopMargin;
            float width = ExportUtils.GetPageWidth(page);
            float height = ExportUtils.GetPageHeight(page);
            document.DrawPolylineCore(0, pageTop - height, new PointF[] { new PointF(0, 0), new PointF(width, 0), new PointF(width, height), new PointF(0, height) },
                new byte[4], Color.Silver, 0, LineStyle.Solid, true);
        }

        private float X(float px)
        {
            return marginLeft + px / Units.Millimeters;
        }

        private float Y(float px)
        {
            return pageTop - marginTop - px / Units.Millimeters;
        }

        /// <inheritdoc/>
        protected override void ExportBand(BandBase band)
        {
            foreach (Base obj in band.ForEachAllConvectedObjects(this))
            {
                ReportComponentBase c = obj as ReportComponentBase;
                if (c is CellularTextObject)
                    c = ((CellularTextObject)c).GetTable();
                if (c is RichObject)
                    c = ((RichObject)c).ToTextObject();
                if (c == null || c is TableCell)
                    continue;
                if (c is TableBase)
                    ExportTable((TableBase)c);
                else if (c is TextObject)
                    ExportText((TextObject)c, c.AbsLeft, c.AbsTop);
                else if (c is LineObject)
                    document.DrawLine(X(c.AbsLeft), Y(c.AbsTop), X(c.AbsLeft + c.Width), Y(c.AbsTop + c.Height), c.Border.Color, c.Border.Width / Units.Millimeters, c.Border.Style);
                else if (c is ShapeObject)
                    ExportShape((ShapeObject)c);
                else
                    ExportBorder(c.Border, c.AbsLeft, c.AbsTop, c.Width, c.Height);
            }
        }

        private void ExportTable(TableBase table)
        {
            float y = 0;
            for (int i = 0; i < table.RowCount; i++)
            {
                float x = 0;
                for (int j = 0; j < table.ColumnCount; j++)
                {
                    TableCell cell = table[j, i];
                    if (!table.IsInsideSpan(cell))
                        ExportText(cell, table.AbsLeft + x, table.AbsTop + y);
                    x += table.Columns[j].Width;
                }
                y += table.Rows[i].Height;
            }
        }

        private void ExportText(TextObject obj, float left, float top)
        {
            Color fill = ExportUtils.GetFillColor(obj.Fill);
            if (fill.A > 0)
                document.DrawRectangle(X(left), Y(top + obj.Height), obj.Width / Units.Millimeters, obj.Height / Units.Millimeters, fill);
            ExportBorder(obj.Border, left, top, obj.Width, obj.Height);
            if (string.IsNullOrEmpty(obj.Text))
                return;
            float height = obj.Font.SizeInPoints * 25.4f / 72f;
            float lineHeight = obj.Font.GetHeight() / Units.Millimeters;
            string[] lines = obj.Text.Replace("\r", "").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                float baseline = Y(top + obj.Padding.Top) - height - i * lineHeight;
                document.Entities.AddText(X(left + obj.Padding.Left), baseline, height, lines[i], obj.TextColor);
            }
        }

        private void ExportBorder(Border border, float left, float top, float width, float height)
        {
            if ((border.Lines & BorderLines.Left) != 0)
                document.DrawLine(X(left), Y(top), X(left), Y(top + height), border.LeftLine.Color, border.LeftLine.Width / Units.Millimeters, border.LeftLine.Style);
            if ((border.Lines & BorderLines.Top) != 0)
                document.DrawLine(X(left), Y(top), X(left + width), Y(top), border.TopLine.Color, border.TopLine.Width / Units.Millimeters, border.TopLine.Style);
            if ((border.Lines & BorderLines.Right) != 0)
                document.DrawLine(X(left + width), Y(top), X(left + width), Y(top + height), border.RightLine.Color, border.RightLine.Width / Units.Millimeters, border.RightLine.Style);
            if ((border.Lines & BorderLines.Bottom) != 0)
                document.DrawLine(X(left), Y(top + height), X(left + width), Y(top + height), border.BottomLine.Color, border.BottomLine.Width / Units.Millimeters, border.BottomLine.Style);
        }

        private void ExportShape(ShapeObject shape)
        {
            float w = shape.Width / Units.Millimeters;
            float h = shape.Height / Units.Millimeters;
            PointF[] points;
            if (shape.Shape == ShapeKind.Triangle)
                points = new PointF[] { new PointF(w / 2, h), new PointF(w, 0), new PointF(0, 0) };
            else if (shape.Shape == ShapeKind.Diamond)
                points = new PointF[] { new PointF(w / 2, h), new PointF(w, h / 2), new PointF(w / 2, 0), new PointF(0, h / 2) };
            else if (shape.Shape == ShapeKind.Ellipse)
            {
                points = new PointF[72];
                for (int i = 0; i < points.Length; i++)
                {
                    double angle = i * System.Math.PI * 2 / points.Length;
                    points[i] = new PointF(w / 2 + (float)System.Math.Cos(angle) * w / 2, h / 2 + (float)System.Math.Sin(angle) * h / 2);
                }
            }
            else
                points = new PointF[] { new PointF(0, 0), new PointF(w, 0), new PointF(w, h), new PointF(0, h) };
            float x = X(shape.AbsLeft);
            float y = Y(shape.AbsTop + shape.Height);
            Color fill = ExportUtils.GetFillColor(shape.Fill);
            if (fill.A > 0)
                document.AddPolyline(x, y, points, new byte[0], fill);
            document.DrawPolyline(x, y, points, new byte[0], shape.Border.Color, shape.Border.Width / Units.Millimeters, shape.Border.Style);
        }

        /// <inheritdoc/>
        protected override void ExportPageEnd(ReportPage page)
        {
            pageTop -= ExportUtils.GetPageHeight(page);
            pageIndex++;
        }

        /// <inheritdoc/>
        protected override void Finish()
        {
            byte[] bytes = Encoding.UTF8.GetBytes(document.ToString());
            Stream.Write(bytes, 0, bytes.Length);
        }
    }
}
