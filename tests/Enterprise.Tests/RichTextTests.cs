using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using FastReport;
using FastReport.Export.OoXML;
using FastReport.Export.Pdf;
using FastReport.Utils;
using ZipArchive = System.IO.Compression.ZipArchive;
using Xunit;

namespace Enterprise.Tests
{
    public class RichTextTests
    {
        [Fact]
        public void RichObject_PrintsItsWordsInThePreparedPagePdfAndDocx()
        {
            Report report = new Report();
            ReportPage page = new ReportPage() { Name = "Page1" };
            report.Pages.Add(page);
            page.ReportTitle = new ReportTitleBand() { Name = "Title1", Height = 60 };
            page.ReportTitle.Objects.Add(new RichObject() { Name = "Rich1", Width = 300, Height = 40,
                Text = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}{\colortbl ;\red255\green0\blue0;}\f0\fs20 Rich \b bold\b0  and \cf1 red\cf0  words\par Second line\par}" });
            page.ReportTitle.Objects.Add(new RichObject() { Name = "Rich2", Left = 400, Width = 200, Height = 40,
                Text = @"{\rtf1\ansi\trowd\cellx1000\cellx3500\intbl Narrow\cell Wide\cell\row}" });
            report.Prepare();

            // the preview draws the runs in their colors: the red word inside the object's box below the page margins
            using (Bitmap bmp = new Bitmap(400, 100))
            using (Graphics g = Graphics.FromImage(bmp))
            using (GraphicCache cache = new GraphicCache())
            {
                ObjectPainter.DrawPage(report.PreparedPages.GetPage(0), new FRPaintEventArgs(g, 1, 1, cache));
                int red = 0;
                for (int x = 38; x < 338; x++)
                    for (int y = 38; y < 78; y++)
                    {
                        Color c = bmp.GetPixel(x, y);
                        if (c.R > 150 && c.G < 100 && c.B < 100)
                            red++;
                    }
                Assert.True(red > 10);
            }

            // the PDF writes the plain text, a line a paragraph
            using (MemoryStream stream = new MemoryStream())
            {
                new PDFExport() { EmbeddingFonts = false }.Export(report, stream);
                string contents = TextZplPdfExportTests.Contents(Encoding.GetEncoding(28591).GetString(stream.ToArray()));
                Assert.Contains("(Rich bold and red words) Tj", contents);
                Assert.Contains("(Second line) Tj", contents);
            }

            // the DOCX table holds the words
            using (MemoryStream stream = new MemoryStream())
            {
                new Word2007Export().Export(report, stream);
                using (ZipArchive zip = new ZipArchive(new MemoryStream(stream.ToArray())))
                using (Stream part = zip.GetEntry("word/document.xml").Open())
                {
                    XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
                    string texts = string.Join(" ", XDocument.Load(part).Descendants(w + "t").Select(t => t.Value));
                    Assert.Contains("Rich bold and red words", texts);
                    Assert.Contains("Second line", texts);
                }
            }

            // laid out by bands, the rich table's cells are as wide as their columns
            using (MemoryStream stream = new MemoryStream())
            {
                new Word2007Export() { MatrixBased = false }.Export(report, stream);
                using (ZipArchive zip = new ZipArchive(new MemoryStream(stream.ToArray())))
                using (Stream part = zip.GetEntry("word/document.xml").Open())
                {
                    XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
                    XElement row = XDocument.Load(part).Descendants(w + "tr").Last(r => r.Descendants(w + "t").Any(t => t.Value.Contains("Narrow")));
                    Assert.Equal(new[] { "1000", "2500" }, row.Elements(w + "tc").Select(c => (string) c.Element(w + "tcPr").Element(w + "tcW").Attribute(w + "w")));
                }
            }
        }
    }
}
