using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using FastReport;
using FastReport.Export.Pdf;
using FastReport.Gauge.Linear;
using FastReport.Gauge.Radial;
using FastReport.Gauge.Simple;
using FastReport.Gauge.Simple.Progress;
using FastReport.Map;
using FastReport.SVG;
using FastReport.Utils;
using Xunit;

namespace Enterprise.Tests
{
    public class ObjectDrawingTests
    {
        // a report whose title band holds the object at (10, 10)
        internal static Report ReportWith(ReportComponentBase obj)
        {
            Report report = new Report();
            ReportPage page = new ReportPage() { Name = "Page1" };
            report.Pages.Add(page);
            page.ReportTitle = new ReportTitleBand() { Name = "ReportTitle1", Height = 300 };
            obj.Name = "Object1";
            obj.Bounds = new RectangleF(10, 10, 200, 100);
            page.ReportTitle.Objects.Add(obj);
            return report;
        }

        // the first prepared page drawn at scale 1, as the preview draws it
        private static Bitmap DrawPrepared(Report report)
        {
            Assert.True(report.Prepare());
            ReportPage page = report.PreparedPages.GetPage(0);
            Bitmap bmp = new Bitmap((int)(page.PaperWidth * Units.Millimeters), (int)(page.PaperHeight * Units.Millimeters));
            using (Graphics g = Graphics.FromImage(bmp))
            using (GraphicCache cache = new GraphicCache())
                ObjectPainter.DrawPage(page, new FRPaintEventArgs(g, 1, 1, cache));
            return bmp;
        }

        // the bounds of the pixels that are not white inside the object's box (10, 10, 200, 100 in the title band)
        private static Rectangle Ink(Bitmap bmp, out int count)
        {
            int margin = (int)(10 * Units.Millimeters);
            int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
            count = 0;
            for (int y = margin + 10; y < margin + 110; y++)
                for (int x = margin + 10; x < margin + 210; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    if (c.R > 200 && c.G > 200 && c.B > 200)
                        continue;
                    count++;
                    left = System.Math.Min(left, x);
                    top = System.Math.Min(top, y);
                    right = System.Math.Max(right, x);
                    bottom = System.Math.Max(bottom, y);
                }
            return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        public static IEnumerable<object[]> Kinds()
        {
            yield return new object[] { "CheckBox" };
            yield return new object[] { "SVG" };
            yield return new object[] { "LinearGauge" };
            yield return new object[] { "RadialGauge" };
            yield return new object[] { "SimpleGauge" };
            yield return new object[] { "SimpleProgressGauge" };
            yield return new object[] { "Map" };
            yield return new object[] { "Subreport" };
        }

        private static ReportComponentBase Create(string kind, out Report report)
        {
            switch (kind)
            {
                case "CheckBox":
                    report = ReportWith(new CheckBoxObject());
                    break;
                case "SVG":
                    report = ReportWith(new SVGObject() { SVGString = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"20\" height=\"10\"><circle cx=\"10\" cy=\"5\" r=\"4\" fill=\"blue\"/></svg>" });
                    break;
                case "LinearGauge":
                    report = ReportWith(new LinearGauge() { Value = 40 });
                    break;
                case "RadialGauge":
                    report = ReportWith(new RadialGauge() { Value = 40 });
                    break;
                case "SimpleGauge":
                    report = ReportWith(new SimpleGauge() { Value = 40 });
                    break;
                case "SimpleProgressGauge":
                    report = ReportWith(new SimpleProgressGauge() { Value = 40 });
                    break;
                case "Map":
                    MapObject map = new MapObject();
                    MapLayer layer = new MapLayer() { Name = "Layer1" };
                    layer.Shapes.Add(new KeyValuePair<int, List<double[]>>(5, new List<double[]>() { new double[] { 0, 40, 20, 60, 30, 45, 0, 40 } }));
                    map.Layers.Add(layer);
                    report = ReportWith(map);
                    break;
                default:
                    SubreportObject subreport = new SubreportObject();
                    report = ReportWith(subreport);
                    ReportPage sub = new ReportPage() { Name = "Page2" };
                    report.Pages.Add(sub);
                    DataBand data = new DataBand() { Name = "SubData", Height = 40, RowCount = 1 };
                    data.Objects.Add(new TextObject() { Name = "SubText", Width = 150, Height = 40, Text = "Subreport", Font = new Font("Arial", 20) });
                    sub.Bands.Add(data);
                    subreport.ReportPage = sub;
                    return subreport;
            }
            return (ReportComponentBase)report.FindObject("Object1");
        }

        [Theory]
        [MemberData(nameof(Kinds))]
        public void PreparedObjectDrawsInItsBox(string kind)
        {
            Create(kind, out Report report);
            using (Bitmap bmp = DrawPrepared(report))
            {
                Ink(bmp, out int count);
                Assert.True(count > 30, kind + ": " + count + " pixels drawn");
            }
        }

        [Fact]
        public void ZipCodeDrawsTheSegmentsOfItsDigits()
        {
            ZipCodeObject zip = new ZipCodeObject();
            Report report = ReportWith(zip);
            string[] digits = { "257", "0268", "0378", "1235", "01356", "34567" };
            // the middles of the nine segments, in segment widths and half heights
            float[,] middles = { { 0.5f, 0 }, { 0, 0.5f }, { 1, 0.5f }, { 0.5f, 1 }, { 0, 1.5f }, { 1, 1.5f }, { 0.5f, 2 }, { 0.5f, 0.5f }, { 0.5f, 1.5f } };
            float origin = 10 * Units.Millimeters + 10;
            using (Bitmap bmp = DrawPrepared(report))
            {
                for (int i = 0; i < digits.Length; i++)
                {
                    float left = origin + i * zip.Spacing;
                    float top = origin + zip.SegmentHeight / 4;
                    StringBuilder on = new StringBuilder();
                    for (int s = 0; s < 9; s++)
                    {
                        if (bmp.GetPixel((int)(left + middles[s, 0] * zip.SegmentWidth), (int)(top + middles[s, 1] * zip.SegmentHeight / 2)).R < 100)
                            on.Append(s);
                    }
                    Assert.Equal(digits[i], on.ToString());
                    Assert.True(bmp.GetPixel((int)(left + zip.SegmentWidth / 2), (int)(origin + 2)).R < 100, "marker " + i);
                }
            }
        }

        [Fact]
        public void CellularTextDrawsAndExportsItsCells()
        {
            CellularTextObject text = new CellularTextObject() { Text = "HELLO" };
            Report report = ReportWith(text);
            text.Height = 20;
            int origin = (int)System.Math.Round(10 * Units.Millimeters + 10);
            using (Bitmap bmp = DrawPrepared(report))
            {
                for (int i = 0; i <= 5; i++)
                    Assert.True(bmp.GetPixel(origin + i * 20, origin + 10).R < 100, "cell line " + i);
                Assert.True(bmp.GetPixel(origin + 6 * 20, origin + 10).R > 200);
            }
            string pdf = TextZplPdfExportTests.Contents(TextZplPdfExportTests.Export(new PDFExport() { EmbeddingFonts = false }, report, Encoding.GetEncoding(28591)));
            Assert.Matches(@"\(H\) Tj[\s\S]*\(E\) Tj[\s\S]*\(L\) Tj[\s\S]*\(L\) Tj[\s\S]*\(O\) Tj", pdf);
        }

        [Fact]
        public void CellularTextDrawsTheCellsOfItsBoxOnly()
        {
            // as inserted: 94.5 x 18.9, its text its name; one row of five cells, nothing below the box
            CellularTextObject text = new CellularTextObject() { Text = "CellularText1" };
            Report report = ReportWith(text);
            text.Bounds = new RectangleF(10, 10, 94.5f, 18.9f);
            FastReport.Table.TableBase table = text.GetTable();
            Assert.Equal(1, table.RowCount);
            Assert.Equal("Cellu", string.Concat(Enumerable.Range(0, table.ColumnCount).Select(x => table[x, 0].Text)));
            using (Bitmap bmp = DrawPrepared(report))
                Assert.InRange(Ink(bmp, out int count).Bottom, 0, 10 * Units.Millimeters + 10 + 18.9f + 2);
        }

        [Fact]
        public void TextWithAngleIsDrawnAndExportedTurned()
        {
            TextObject text = new TextObject() { Text = "WWWWW", Angle = 90, HorzAlign = HorzAlign.Center, VertAlign = VertAlign.Center };
            Report report = ReportWith(text);
            using (Bitmap bmp = DrawPrepared(report))
            {
                Rectangle ink = Ink(bmp, out int count);
                Assert.True(ink.Height > ink.Width * 2, ink.ToString());
            }
            string pdf = TextZplPdfExportTests.Export(new PDFExport() { EmbeddingFonts = false }, report, Encoding.GetEncoding(28591));
            Assert.Matches(@"q 0 -1 1 0 [\d.-]+ [\d.-]+ cm [^\n]*BT /F1 [\d.]+ Tf [^\n]*\n1 0 0 1 [\d.-]+ [\d.-]+ Tm \(WWWWW\) Tj", TextZplPdfExportTests.Contents(pdf));
        }
    }
}
