using System;
using System.Drawing;
using System.IO;
using System.Linq;
using FastReport;
using FastReport.Barcode;
using FastReport.Utils;
using QRCoder;
using Xunit;

namespace Enterprise.Tests
{
    public class BarcodeTests
    {
        /// <summary>
        /// The page is drawn at two bitmap pixels per report unit. IsDark multiplies by this, and
        /// sampling in 0.5-unit steps visits every pixel.
        /// </summary>
        private const float Scale = 2;

        // prepares the sales report with the barcode on a band and draws its first page as the preview does;
        // origin is the barcode's left top corner on the page
        private static Bitmap PrepareAndDraw(Action<Report> setup, out BarcodeObject barcode, out PointF origin)
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                Report report = ReportEngineTests.SalesReport(csv, 0);
                setup(report);
                Assert.True(report.Prepare());
                ReportPage page = report.PreparedPages.GetPage(0);
                barcode = page.AllObjects.OfType<BarcodeObject>().First();
                // Paper sizes are in millimeters. Units.Millimeters turns them into report units,
                // and Scale turns those into pixels.
                Bitmap bmp = new Bitmap((int)(page.PaperWidth * Units.Millimeters * Scale), (int)(page.PaperHeight * Units.Millimeters * Scale));
                using (Graphics g = Graphics.FromImage(bmp))
                using (GraphicCache cache = new GraphicCache())
                    ObjectPainter.DrawPage(page, new FRPaintEventArgs(g, Scale, Scale, cache));
                // AbsLeft and AbsTop count from the page margins, so the margins are added to get
                // a position on the drawn page.
                origin = new PointF(page.LeftMargin * Units.Millimeters + barcode.AbsLeft, page.TopMargin * Units.Millimeters + barcode.AbsTop);
                return bmp;
            }
            finally
            {
                // This runs even if Prepare fails. The prepared pages are already in memory, so
                // the CSV is no longer needed once drawn.
                File.Delete(csv);
            }
        }

        /// <summary>
        /// Coordinates are report units. They are truncated to a pixel, and anything under half
        /// brightness counts as a bar.
        /// </summary>
        private static bool IsDark(Bitmap bmp, float x, float y)
        {
            return bmp.GetPixel((int)(x * Scale), (int)(y * Scale)).GetBrightness() < 0.5f;
        }

        [Fact]
        public void PreparedCode128_DrawsDarkBarsWhereItsPatternHasThem()
        {
            BarcodeObject barcode;
            PointF origin;
            using (Bitmap bmp = PrepareAndDraw(report => ((DataBand)report.FindObject("Data1")).Objects.Add(
                new BarcodeObject() { Name = "Code", Left = 250, Height = 20, DataColumn = "Sales.Name" }), out barcode, out origin))
            {
                // the first row's name, the bars fitted to the object's width (1.25 px a module)
                Assert.Equal("Bob", barcode.Text);
                string pattern = barcode.Barcode.GetPattern();
                // Each pattern digit is an element width in modules. For example, "2111" is 5
                // modules, which is 6.25 units wide.
                Assert.Equal(pattern.Sum(c => c - '0') * 1.25f, barcode.Width, 3);
                float x = origin.X;
                // Five units down lies well inside the 20-unit-high bars.
                float y = origin.Y + 5;
                for (int i = 0; i < pattern.Length; i++)
                {
                    float width = (pattern[i] - '0') * 1.25f;
                    // Even elements are bars and odd ones are spaces. Sampling each element's
                    // middle keeps clear of the edges it shares with its neighbours.
                    Assert.True(IsDark(bmp, x + width / 2, y) == (i % 2 == 0), "element " + i);
                    x += width;
                }
            }
        }

        [Fact]
        public void QRCode_ModulesComeFromQRCoderForItsText()
        {
            const string vcard = "BEGIN:VCARD\r\nVERSION:3.0\r\nN:Lee;Ann\r\nFN:Ann Lee\r\nORG:Acme\r\nTEL;TYPE=WORK:+4930123\r\nURL:https://lee.org\r\nEND:VCARD";
            BarcodeObject barcode;
            PointF origin;
            using (Bitmap bmp = PrepareAndDraw(report =>
            {
                PageHeaderBand header = ((ReportPage)report.Pages[0]).PageHeader;
                header.Height = 200;
                header.Objects.Add(new BarcodeObject() { Name = "QR", Left = 350, Width = 200, Height = 200, Text = vcard,
                    Barcode = new BarcodeQR() { ErrorCorrection = QRCodeErrorCorrection.Q, QuietZone = false } });
            }, out barcode, out origin))
            {
                using (QRCodeData data = QRCodeGenerator.GenerateQrCode(vcard, QRCodeGenerator.ECCLevel.Q))
                {
                    // QRCoder's matrix has a quiet zone of 4 modules, which QuietZone = false leaves out
                    int count = data.ModuleMatrix.Count - 8;
                    // The object is square, so one size serves both rows and columns.
                    float size = barcode.Height / count;
                    for (int row = 0; row < count; row++)
                    {
                        // The +4 skips QRCoder's quiet zone. Each module is sampled at its centre.
                        for (int col = 0; col < count; col++)
                            Assert.True(IsDark(bmp, origin.X + (col + 0.5f) * size, origin.Y + (row + 0.5f) * size) == data.ModuleMatrix[row + 4][col + 4],
                                "module " + row + "," + col);
                    }
                }
            }
        }

        [Fact]
        public void EmptyText_PrintsTheNoDataTextAndNoBars()
        {
            BarcodeObject barcode;
            PointF origin;
            using (Bitmap bmp = PrepareAndDraw(report => ((DataBand)report.FindObject("Data1")).Objects.Add(
                new BarcodeObject() { Name = "Code", Left = 250, Width = 100, Height = 20, Text = "", AutoSize = false, NoDataText = "n/a" }), out barcode, out origin))
            {
                // the prepared copy keeps the empty text instead of a new barcode's default
                Assert.Equal("", barcode.Text);
                // Counts reddish pixels (R > 150, G < 100), which is what the no-data text leaves
                // when it is drawn.
                int red = 0;
                for (float x = origin.X; x < origin.X + barcode.Width; x += 0.5f)
                    for (float y = origin.Y; y < origin.Y + barcode.Height; y += 0.5f)
                    {
                        // No dark pixel is allowed anywhere inside the object's bounds.
                        Assert.False(IsDark(bmp, x, y), "bar at " + x + "," + y);
                        Color c = bmp.GetPixel((int)(x * Scale), (int)(y * Scale));
                        if (c.R > 150 && c.G < 100)
                            red++;
                    }
                // At least one red pixel proves that NoDataText was actually drawn, not just that
                // the bars were left out.
                Assert.True(red > 0);
            }
        }

        [Fact]
        public void Code128_TextOutsideCodeSetB_PrintsTheReasonInsteadOfBars()
        {
            BarcodeObject barcode;
            PointF origin;
            using (Bitmap bmp = PrepareAndDraw(report => ((DataBand)report.FindObject("Data1")).Objects.Add(
                new BarcodeObject() { Name = "Code", Left = 250, Width = 100, Height = 20, Text = "Caf\u00e9", AutoSize = false }), out barcode, out origin))
            {
                // the accented letter has no code in set B: the object says so in red instead of encoding something else
                Assert.Throws<FormatException>(() => barcode.Barcode.GetPattern());
                int red = 0;
                for (float x = origin.X; x < origin.X + barcode.Width; x += 0.5f)
                    for (float y = origin.Y; y < origin.Y + barcode.Height; y += 0.5f)
                    {
                        Color c = bmp.GetPixel((int)(x * Scale), (int)(y * Scale));
                        if (c.R > 150 && c.G < 100)
                            red++;
                    }
                // The red text shows that the refusal reached the page as a message.
                Assert.True(red > 0);
            }
        }
    }
}
