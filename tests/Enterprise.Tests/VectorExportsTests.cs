using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using FastReport;
using FastReport.Barcode;
using FastReport.Export;
using FastReport.Export.Dxf;
using FastReport.Export.Hpgl;
using FastReport.Export.LaTeX;
using FastReport.Export.Ppml;
using FastReport.Export.PS;
using FastReport.Export.Xaml;
using FastReport.Forms;
using FastReport.Table;
using FastReport.Utils;
using Xunit;

namespace Enterprise.Tests
{
    public class VectorExportsTests
    {
        private static Report report;

        // the sales report (two pages) with a title holding a text, a line, shapes, a picture and a table, and a barcode in the page header
        private static Report Prepared()
        {
            if (report != null)
                return report;
            string csv = ReportEngineTests.TempFile(".csv");
            report = ReportEngineTests.SalesReport(csv, 60);
            ReportPage page = (ReportPage)report.Pages[0];
            page.ReportTitle = new ReportTitleBand() { Name = "Title1", Height = 120 };
            page.ReportTitle.Objects.Add(new TextObject() { Name = "TitleText", Left = 400, Width = 200, Height = 20, Text = "Vector title" });
            page.ReportTitle.Objects.Add(new LineObject() { Name = "Line1", Top = 2, Width = 300 });
            page.ReportTitle.Objects.Add(new ShapeObject() { Name = "Shape1", Left = 320, Top = 20, Width = 40, Height = 30 });
            page.ReportTitle.Objects.Add(new ShapeObject() { Name = "Shape2", Left = 370, Top = 20, Width = 40, Height = 30, Shape = ShapeKind.Ellipse });
            Bitmap bmp = new Bitmap(20, 10);
            bmp.SetPixel(1, 1, Color.Red);
            page.ReportTitle.Objects.Add(new PictureObject() { Name = "Picture1", Left = 320, Top = 60, Width = 20, Height = 10, Image = bmp });
            TableObject table = new TableObject() { Name = "Table1", Top = 20 };
            table.ColumnCount = 2;
            table.RowCount = 2;
            table[0, 0].Text = "Cell A1";
            table[1, 1].Text = "Cell B2";
            table[0, 0].Border.Lines = BorderLines.All;
            page.ReportTitle.Objects.Add(table);
            page.PageHeader.Objects.Add(new BarcodeObject() { Name = "Barcode1", Left = 400, Width = 150, Height = 20, Text = "AB12" });
            report.Prepare();
            File.Delete(csv);
            return report;
        }

        private static string Run(ExportBase export)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                export.Export(Prepared(), stream);
                return Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF');
            }
        }

        private static int Count(string text, string what)
        {
            return Regex.Matches(text, Regex.Escape(what)).Count;
        }

        [Fact]
        public void PostScript_HeaderPagesAndTexts_OrCurvesWhenTextInCurves()
        {
            string ps = Run(new PSExport());
            Assert.StartsWith("%!PS-Adobe-3.0", ps);
            Assert.Equal(Prepared().PreparedPages.Count, Count(ps, "showpage"));
            Assert.Contains("(Vector title ) show", ps);
            // a table cell once: the table writes its cells
            Assert.Equal(1, Count(ps, "(Cell A1 ) show"));
            Assert.Contains(" 0 360 arc", ps);
            Assert.Contains("colorimage", ps);

            string curves = Run(new PSExport() { TextInCurves = true });
            Assert.DoesNotContain(") show", curves);
            Assert.Contains(" curveto", curves);
            Assert.Equal(Prepared().PreparedPages.Count, Count(curves, "showpage"));

            // a turned text is written in curves too
            Report turned = ObjectDrawingTests.ReportWith(new TextObject() { Text = "Up", Angle = 90 });
            turned.Prepare();
            using (MemoryStream stream = new MemoryStream())
            {
                new PSExport() { TextInCurves = true }.Export(turned, stream);
                Assert.Contains(" curveto", Encoding.UTF8.GetString(stream.ToArray()));
            }
        }

        [Fact]
        public void PostScript_PagesInDiffFiles_WritesAFilePerPage()
        {
            string file = ReportEngineTests.TempFile(".ps");
            PSExport export = new PSExport() { PagesInDiffFiles = true };
            try
            {
                export.Export(Prepared(), file);
                Assert.Equal(Prepared().PreparedPages.Count, export.GeneratedFiles.Count);
                foreach (string page in export.GeneratedFiles)
                {
                    string ps = File.ReadAllText(page);
                    Assert.StartsWith("%!PS-Adobe-3.0", ps);
                    Assert.Equal(1, Count(ps, "showpage"));
                }
                Assert.Contains("(Sales, page 2 of 2 ) show", File.ReadAllText(export.GeneratedFiles[1]));

                // to a stream alone, each later page is kept in a stream of its own
                PSExport toStream = new PSExport() { PagesInDiffFiles = true };
                using (MemoryStream stream = new MemoryStream())
                    toStream.Export(Prepared(), stream);
                Assert.Equal(toStream.GeneratedFiles.Count, toStream.GeneratedStreams.Count);
                Assert.DoesNotContain(null, toStream.GeneratedFiles);
                Assert.Contains("(Sales, page 2 of 2 ) show", new StreamReader(toStream.GeneratedStreams[1]).ReadToEnd());
            }
            finally
            {
                foreach (string page in export.GeneratedFiles)
                    File.Delete(page);
            }
        }

        [Fact]
        public void Ppml_IsXmlWithPpmlRootAndAPagePerPreparedPage()
        {
            XDocument doc = XDocument.Parse(Run(new PPMLExport()));
            XNamespace ppml = "urn://www.podi.org/ppml/ppml3";
            Assert.Equal(ppml + "PPML", doc.Root.Name);
            Assert.Equal(Prepared().PreparedPages.Count, doc.Descendants(ppml + "PAGE").Count());
            string firstPage = doc.Descendants(ppml + "PAGE").First().Descendants(ppml + "INTERNAL_DATA").Single().Value;
            Assert.Contains("(Cell A1 ) show", firstPage);
            Assert.DoesNotContain("Workbook", doc.ToString());
        }

        [Fact]
        public void Ppml_WatermarkOnTopWritesNoPageSizedFill()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            Report sales = ReportEngineTests.SalesReport(csv, 0);
            ((ReportPage)sales.Pages[0]).Watermark.Enabled = true;
            ((ReportPage)sales.Pages[0]).Watermark.Text = "DRAFT";
            sales.Prepare();
            File.Delete(csv);
            string ps;
            using (MemoryStream stream = new MemoryStream())
            {
                new PPMLExport().Export(sales, stream);
                ps = XDocument.Parse(Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF')).Descendants().Single(e => e.Name.LocalName == "INTERNAL_DATA").Value;
            }
            // the watermark's text after the page's texts, and no filled rectangle as high as the page hiding them
            Assert.True(ps.IndexOf("(DRAFT ) show") > ps.IndexOf("(1. Ann: 10 ) show"));
            foreach (Match fill in Regex.Matches(ps, @"[\d.-]+ ([\d.-]+) moveto\r?\n[\d.-]+ ([\d.-]+) lineto\r?\n.*\r?\n.*closepath\r?\n[\d. ]+setrgbcolor fill"))
                Assert.True(float.Parse(fill.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) - float.Parse(fill.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) < 800);
        }

        [Fact]
        public void PostScript_WritesTheWatermarkPictureIntoTheFileOverThePage()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            Report sales = ReportEngineTests.SalesReport(csv, 0);
            ((ReportPage)sales.Pages[0]).Watermark.Enabled = true;
            ((ReportPage)sales.Pages[0]).Watermark.Image = new Bitmap(40, 20);
            sales.Prepare();
            File.Delete(csv);
            string ps;
            using (MemoryStream stream = new MemoryStream())
            {
                new PSExport().Export(sales, stream);
                ps = Encoding.UTF8.GetString(stream.ToArray());
            }
            // the A4 page's picture at the page's origin, its JPEG data defined in the file and no file read
            Match picture = Regex.Match(ps, @"gsave\r\n0 0[.\d]* translate 595 842 scale 793 1122 8 \[793 0 0 -1122 0 1122\] (\w+) /DCTDecode filter");
            Assert.True(picture.Success);
            Assert.Matches("/" + picture.Groups[1].Value + @" <ffd8ff[0-9a-f]+ffd9> def", ps);
            Assert.DoesNotContain("(r) file", ps);
        }

        [Fact]
        public void Hpgl_StartsWithInitAndHoldsPenMovesAndLabels_AllPagesInOneFile()
        {
            string plot = Run(new HpglExport() { HasMultipleFiles = false });
            Assert.StartsWith("IN;", plot);
            Assert.Equal(1, Count(plot, "IN;"));
            Assert.Equal(Prepared().PreparedPages.Count - 1, Count(plot, "PG;"));
            Assert.Contains("PU", plot);
            Assert.Contains("PD", plot);
            // the page header's barcode label, once on each page
            Assert.Equal(Prepared().PreparedPages.Count, Count(plot, "LBAB12\x03"));
        }

        [Fact]
        public void Hpgl_StreamExportAfterAFileExport_StillWritesThePlot()
        {
            string file = ReportEngineTests.TempFile(".plt");
            HpglExport export = new HpglExport();
            try
            {
                export.Export(Prepared(), file);
            }
            finally
            {
                File.Delete(file);
                File.Delete(Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + "1.plt"));
            }
            export.FileName = "";
            Assert.StartsWith("IN;", Run(export));
        }

        [Fact]
        public void LaTeX_DocumentWithTextsAndMacrosOfMatchingArity()
        {
            string tex = Run(new LaTeXExport());
            Assert.Contains("\\documentclass", tex);
            Assert.Contains("Cell A1", tex);
            Assert.Contains("Sales, page 2 of 2", tex);
            Assert.EndsWith("\\end{document}\r\n", tex);
            Assert.Equal(Prepared().PreparedPages.Count, Count(tex, "\\begin{picture}"));
            // each macro uses no parameter beyond its declared count, each call passes seven groups
            foreach (Match m in Regex.Matches(tex, @"\\newcommand\\(\w+)\[(\d)\]\{(.*)\}"))
                Assert.DoesNotContain("#" + (int.Parse(m.Groups[2].Value) + 1), m.Groups[3].Value.Split(new[] { "\\def" }, StringSplitOptions.None)[0]);
            Match call = Regex.Match(tex, @"\\FRct[lrcj](\{[^{}]*\}){7}\r?\n");
            Assert.True(call.Success);
            // each line closes the groups it opens (a definition left open swallows the rest of the file)
            foreach (string line in tex.Split('\n'))
            {
                string code = Regex.Replace(line, @"\\\\|\\[{}%]", "");
                code = code.Contains("%") ? code.Substring(0, code.IndexOf('%')) : code;
                Assert.Equal(code.Count(c => c == '{'), code.Count(c => c == '}'));
            }
        }

        [Fact]
        public void Xaml_IsXmlWithTheTexts()
        {
            XDocument doc = XDocument.Parse(Run(new XamlExport()));
            XNamespace wpf = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
            Assert.Equal(wpf + "Page", doc.Root.Name);
            string[] texts = doc.Descendants(wpf + "TextBlock").Select(t => (string)t.Attribute("Text")).ToArray();
            Assert.Contains("Cell A1", texts);
            Assert.Contains("Sales, page 2 of 2", texts);
            Assert.Equal(Prepared().PreparedPages.Count, doc.Descendants(wpf + "Canvas").Count());
            // each element's style is one of the page's resources, made for its kind of element
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            var styles = doc.Root.Element(wpf + "Page.Resources").Elements(wpf + "Style").ToDictionary(st => (string)st.Attribute(x + "Key"), st => (string)st.Attribute("TargetType"));
            foreach (XElement e in doc.Descendants().Where(e => e.Attribute("Style") != null))
                Assert.Equal(e.Name.LocalName, styles[e.Attribute("Style").Value.Replace("{StaticResource ", "").TrimEnd('}')]);
        }

        [Fact]
        public void Dxf_SectionsEntitiesAndEof_ToStringRepeatable()
        {
            string dxf = Run(new DxfExport());
            string[] lines = dxf.Split('\n').Select(l => l.Trim()).ToArray();
            foreach (string section in new[] { "HEADER", "TABLES", "BLOCKS", "ENTITIES" })
                Assert.Contains(Enumerable.Range(1, lines.Length - 1), i => lines[i] == section && lines[i - 1] == "2");
            Assert.Contains("LINE", lines);
            Assert.Contains("TEXT", lines);
            Assert.Contains("Cell A1", lines);
            Assert.Equal("EOF", lines.Last(l => l != ""));

            DxfDocument doc = new DxfDocument();
            doc.DrawLine(0, 0, 10, 10, Color.Black, 1, LineStyle.Dash);
            string once = doc.ToString();
            Assert.Equal(once, doc.ToString());
            Assert.Contains("DASHED", once);
        }

        [Fact]
        public void Forms_SetTheOptionsAndTheMenuListsTheExports()
        {
            PSExport ps = new PSExport();
            using (PSExportForm form = new PSExportForm())
            {
                form.Init(ps);
                ((CheckBox)form.Controls.Find("cbTextInCurves", true)[0]).Checked = true;
                form.Show();
                form.DialogResult = DialogResult.OK;
                form.Close();
            }
            Assert.True(ps.TextInCurves);

            HpglExport hpgl = new HpglExport();
            using (HpglExportForm form = new HpglExportForm())
            {
                form.Init(hpgl);
                ((CheckBox)form.Controls.Find("cbSeparateFiles", true)[0]).Checked = false;
                ((ComboBox)form.Controls.Find("cbxFillMode", true)[0]).SelectedIndex = 1;
                form.Show();
                form.DialogResult = DialogResult.OK;
                form.Close();
            }
            Assert.False(hpgl.HasMultipleFiles);
            Assert.Equal(HpglFillMode.Border, hpgl.FillMode);

            Type[] listed = ExportsOptions.GetInstance().DefaultExports().Select(n => n.ExportType).ToArray();
            foreach (Type t in new[] { typeof(PSExport), typeof(PPMLExport), typeof(HpglExport), typeof(LaTeXExport), typeof(XamlExport), typeof(DxfExport) })
                Assert.Contains(t, listed);
        }
    }
}
