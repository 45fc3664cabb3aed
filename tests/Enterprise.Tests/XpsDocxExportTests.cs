using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using FastReport;
using FastReport.Export.OoXML;
using FastReport.Table;
using Xunit;

namespace Enterprise.Tests
{
    public class XpsDocxExportTests
    {
        // the sales report (two pages) with a title holding a line, a picture, a table and a rich text
        private static Report PreparedReport(string csv)
        {
            Report report = ReportEngineTests.SalesReport(csv, 60);
            ReportPage page = (ReportPage)report.Pages[0];
            // 120 high, enough for the rich text, which ends at 80 + 30 = 110
            page.ReportTitle = new ReportTitleBand() { Name = "Title1", Height = 120 };
            page.ReportTitle.Objects.Add(new LineObject() { Name = "Line1", Top = 2, Width = 300 });
            // one set pixel, so the picture is not blank
            Bitmap bmp = new Bitmap(20, 10);
            bmp.SetPixel(1, 1, Color.Red);
            // left at 320, clear of the 300-wide line
            page.ReportTitle.Objects.Add(new PictureObject() { Name = "Picture1", Left = 320, Width = 20, Height = 10, Image = bmp });
            TableObject table = new TableObject() { Name = "Table1", Top = 20 };
            table.ColumnCount = 2;
            table.RowCount = 2;
            // two diagonal cells; the other two stay empty
            table[0, 0].Text = "Cell A1";
            table[1, 1].Text = "Cell B2";
            page.ReportTitle.Objects.Add(table);
            page.ReportTitle.Objects.Add(new RichObject() { Name = "Rich1", Top = 80, Width = 300, Height = 30, Text = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0\fs20 Rich \b bold\b0  text\par}" });
            report.Prepare();
            return report;
        }

        private static XDocument Part(ZipArchive zip, string name)
        {
            // zip entry names carry no leading slash, while the package's part references do; a
            // missing part throws here
            using (Stream s = zip.GetEntry(name.TrimStart('/')).Open())
                return XDocument.Load(s);
        }

        [Fact]
        public void Xps_FixedDocumentSequenceLeadsToPagesWithTextsAndEmbeddedFonts()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                Report report = PreparedReport(csv);
                using (MemoryStream stream = new MemoryStream())
                {
                    new XPSExport().Export(report, stream);
                    // ToArray works even if the export closed the stream, and the copy is read
                    // from position 0
                    using (ZipArchive zip = new ZipArchive(new MemoryStream(stream.ToArray())))
                    {
                        XNamespace rels = "http://schemas.openxmlformats.org/package/2006/relationships";
                        XNamespace xps = "http://schemas.microsoft.com/xps/2005/06";
                        // follows the package chain: root relationships, the fixed document
                        // sequence, the document, then its pages
                        string seq = Part(zip, "_rels/.rels").Descendants(rels + "Relationship")
                            .First(r => r.Attribute("Type").Value.EndsWith("fixedrepresentation")).Attribute("Target").Value;
                        string doc = Part(zip, seq).Descendants(xps + "DocumentReference").Single().Attribute("Source").Value;
                        List<string> pages = Part(zip, doc).Descendants(xps + "PageContent").Select(p => p.Attribute("Source").Value).ToList();
                        // one page part per prepared page
                        Assert.Equal(report.PreparedPages.Count, pages.Count);

                        XDocument first = Part(zip, pages[0]);
                        // list entries are matched whole, so "A1" has to come out apart from
                        // "Cell"
                        List<string> texts = first.Descendants(xps + "Glyphs").Select(g => g.Attribute("UnicodeString").Value).ToList();
                        Assert.Contains("Sales,", texts);
                        Assert.Contains("A1", texts);
                        // the picture is a Path filled with an ImageBrush
                        Assert.Contains(first.Descendants(xps + "Path"), p => p.Descendants(xps + "ImageBrush").Any());
                        string font = first.Descendants(xps + "Glyphs").First().Attribute("FontUri").Value;
                        // the font is embedded as its own part, not just referenced
                        Assert.True(zip.GetEntry(font.TrimStart('/')).Length > 1000);
                        Assert.Contains("Sales, page 2", string.Join(" ", Part(zip, pages[1]).Descendants(xps + "Glyphs").Select(g => g.Attribute("UnicodeString").Value)));
                    }
                }
            }
            finally
            {
                File.Delete(csv);
            }
        }
    
        /// <summary>
        /// parts in a fixed order, content types, document, styles, which callers index by
        /// </summary>
        private static List<XDocument> DocxParts(Word2007Export export, Report report)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                export.Export(report, stream);
                using (ZipArchive zip = new ZipArchive(new MemoryStream(stream.ToArray())))
                    return new[] { "[Content_Types].xml", "word/document.xml", "word/styles.xml" }.Select(n => Part(zip, n)).ToList();
            }
        }

        [Fact]
        public void Docx_PartsParseTextsInRunsTableAsTable()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                Report report = PreparedReport(csv);
                XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
                List<XDocument> table = DocxParts(new Word2007Export(), report);
                Assert.Contains(table[0].Root.Elements(), e => (string)e.Attribute("PartName") == "/word/document.xml");
                Assert.Equal("styles", table[2].Root.Name.LocalName);
                XElement body = table[1].Root.Element(w + "body");
                // the default layout puts each prepared page in its own table
                Assert.Equal(report.PreparedPages.Count, body.Elements(w + "tbl").Count());
                string texts = string.Join(" ", body.Descendants(w + "t").Select(t => t.Value));
                Assert.Contains("Sales, page 1 of 2", texts);
                Assert.Contains("Cell B2", texts);
                Assert.NotEmpty(body.Descendants(w + "drawing"));
                Assert.Contains(body.Descendants(w + "tc"), c => c.Descendants(w + "t").Any(t => t.Value.Contains("Cell A1")));
                // the body's section properties have to be its last child
                Assert.Equal(w + "sectPr", body.Elements().Last().Name);

                // the frames layout: the texts (and the rich text's) in runs of text boxes, no table for the pages
                XElement layers = DocxParts(new Word2007Export() { MatrixBased = false }, report)[1].Root.Element(w + "body");
                Assert.Empty(layers.Elements(w + "tbl"));
                texts = string.Join(" ", layers.Descendants(w + "t").Select(t => t.Value));
                Assert.Contains("Sales, page 2 of 2", texts);
                Assert.Contains("bold", texts);
                // the rich text's runs keep the spaces between their words
                Assert.Contains(layers.Descendants(w + "t"), t => t.Value == "Rich " && (string)t.Attribute(XNamespace.Xml + "space") == "preserve");

                // the paragraphs layout: the cells' texts as paragraphs, a section for each page
                XElement paragraphs = DocxParts(new Word2007Export() { ParagraphBased = true }, report)[1].Root.Element(w + "body");
                Assert.Empty(paragraphs.Elements(w + "tbl"));
                // one section per prepared page
                Assert.Equal(report.PreparedPages.Count, paragraphs.Descendants(w + "sectPr").Count());
                Assert.Contains("Cell B2", string.Join(" ", paragraphs.Descendants(w + "t").Select(t => t.Value)));
            }
            finally
            {
                File.Delete(csv);
            }
        }
    
        [Fact]
        public void Preview_ExportMenuOffersXpsAndDocxWithOptionsForms()
        {
            using (FastReport.Preview.PreviewControl preview = new FastReport.Preview.PreviewControl())
            {
                // menu captions are compared as literal texts
                string[] items = preview.ExportMenu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                Assert.Contains("XPS file (*.xps)", items);
                Assert.Contains("Microsoft Word 2007 file (*.docx)", items);
            }
            Word2007Export export = new Word2007Export();
            using (FastReport.Forms.Word2007ExportForm form = new FastReport.Forms.Word2007ExportForm())
            {
                form.Init(export);
                form.Show();
                ((RadioButton)Controls(form).First(c => c is RadioButton && c.Text == "Frames")).Checked = true;
                ((Button)form.AcceptButton).PerformClick();
                form.Close();
            }
            Assert.False(export.MatrixBased);
            Assert.False(export.ParagraphBased);
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in Controls(c))
                    yield return child;
            }
        }
    }
}
