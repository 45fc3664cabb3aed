using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Biff8SharedStrings;
using CompoundDocument;
using FastReport;
using FastReport.Export;
using FastReport.Export.BIFF8;
using FastReport.Export.Odf;
using FastReport.Export.OoXML;
using SheetRecords;
using Xunit;

namespace Enterprise.Tests
{
    public class SpreadsheetExportsTests
    {
        private static readonly string[] Texts = { "Name", "Amount", "Apples", "Pears" };

        // a table of texts and numbers (Name/Amount, Apples 12.5, Pears 7) and a picture, prepared by the engine
        private static Report TableReport()
        {
            Report report = new Report();
            ReportPage page = new ReportPage() { Name = "Page1" };
            report.Pages.Add(page);
            page.ReportTitle = new ReportTitleBand() { Name = "Title", Height = 100 };
            // two columns of 100 px and rows of 20 px: i = 3 ("12.5") lands at left 100, top 20
            string[] cells = { "Name", "Amount", "Apples", "12.5", "Pears", "7" };
            for (int i = 0; i < cells.Length; i++)
                page.ReportTitle.Objects.Add(new TextObject() { Name = "T" + i, Left = i % 2 * 100, Top = i / 2 * 20, Width = 100, Height = 20, Text = cells[i] });
            Bitmap bitmap = new Bitmap(20, 20);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(Color.Red);
            // at left 250, past the text columns, so it gets a cell of its own
            page.ReportTitle.Objects.Add(new PictureObject() { Name = "Picture1", Left = 250, Width = 40, Height = 40, Image = bitmap });
            report.Prepare();
            return report;
        }

        private static byte[] Export(ExportBase export)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // each call builds and prepares a fresh report
                export.Export(TableReport(), stream);
                return stream.ToArray();
            }
        }

        [Fact]
        public void Excel97_MergedCellOverRowsAndColumnsHasOneRecordPerCell()
        {
            Report report = new Report();
            ReportPage page = new ReportPage() { Name = "Page1" };
            report.Pages.Add(page);
            page.ReportTitle = new ReportTitleBand() { Name = "Title", Height = 100 };
            // "Big" covers two columns (edges 0, 100, 200) and two rows (edges 0, 20, 40)
            page.ReportTitle.Objects.Add(new TextObject() { Name = "Big", Width = 200, Height = 40, Text = "Big" });
            page.ReportTitle.Objects.Add(new TextObject() { Name = "A", Top = 40, Width = 100, Height = 20, Text = "A" });
            page.ReportTitle.Objects.Add(new TextObject() { Name = "B", Left = 100, Top = 40, Width = 100, Height = 20, Text = "B" });
            page.ReportTitle.Objects.Add(new TextObject() { Name = "C", Left = 200, Width = 100, Height = 20, Text = "C" });
            page.ReportTitle.Objects.Add(new TextObject() { Name = "D", Left = 200, Top = 20, Width = 100, Height = 20, Text = "D" });
            report.Prepare();
            string path = Path.Combine(Path.GetTempPath(), "SpreadsheetExportsTests_" + System.Guid.NewGuid().ToString("N") + ".xls");
            using (FileStream fs = File.Create(path))
                new Excel97Export().Export(report, fs);
            try
            {
                CompoundFile file;
                using (FileStream fs = File.OpenRead(path))
                    file = new CompoundFile(fs);
                file.Load();
                file.SeekToSector(file.directoryStartSector);
                DirectoryEntry book = new DirectoryEntry();
                // the first directory entry is the root; it is read and dropped, and the second is
                // the workbook stream
                new DirectoryEntry().ReadFrom(file);
                book.ReadFrom(file);
                StreamHelper s = new Export.Excel.Biff8.BiffExportStream(file, book);
                // each cell of the sheet (row, column) written by one record: BLANK, MULBLANK, LABELSST, NUMBER or RK
                List<int> cells = new List<int>();
                // a record header (type and size) needs four more bytes
                while (s.Position + 4 <= s.Length)
                {
                    ushort type = s.ReadUInt16();
                    // the size counts the bytes after the 4-byte header, so next is where the
                    // following record starts
                    long next = s.ReadUInt16() + s.Position;
                    if (type == 0xBE || type == 0x201 || type == 0xFD || type == 0x203 || type == 0x27E)
                    {
                        int row = s.ReadUInt16(), column = s.ReadUInt16();
                        // only 0xBE spans columns; its last two bytes hold the last column, so it
                        // adds first to last, while the other types cover one column
                        s.Position = next - 2;
                        // the row goes in the high 16 bits and the column in the low ones: cell
                        // (1,1) is 65537
                        cells.AddRange(Enumerable.Range(column, type == 0xBE ? s.ReadUInt16() - column + 1 : 1).Select(c => row << 16 | c));
                    }
                    s.Position = next;
                }
                // cell (1,1) lies inside the merge of "Big" and still gets a record; Distinct
                // catches any cell written twice
                Assert.Contains(1 << 16 | 1, cells);
                Assert.Equal(cells.Count, cells.Distinct().Count());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Excel97_WorkbookStreamOfCompoundFileHoldsSheetAndSharedStrings()
        {
            string path = Path.Combine(Path.GetTempPath(), "SpreadsheetExportsTests_" + System.Guid.NewGuid().ToString("N") + ".xls");
            File.WriteAllBytes(path, Export(new Excel97Export()));
            try
            {
                // a file without a mini FAT names none in its header (ENDOFCHAIN), else readers refuse it
                byte[] header = File.ReadAllBytes(path);
                // offset 64 is the mini FAT sector count and 60 its first sector
                Assert.Equal(0, System.BitConverter.ToInt32(header, 64));
                Assert.Equal(-2, System.BitConverter.ToInt32(header, 60));
                CompoundFile file;
                using (FileStream fs = File.OpenRead(path))
                    file = new CompoundFile(fs);
                file.Load();
                file.SeekToSector(file.directoryStartSector);
                DirectoryEntry root = new DirectoryEntry();
                root.ReadFrom(file);
                DirectoryEntry book = new DirectoryEntry();
                book.ReadFrom(file);
                Assert.Equal(DirectoryEntry.ObjectKind.Root, root.ObjectType);
                Assert.Equal("Workbook", book.Name);

                StreamHelper s = new Export.Excel.Biff8.BiffExportStream(file, book);
                List<ushort> types = new List<ushort>();
                SharedStringTable sst = new SharedStringTable();
                // records up to the zeros that pad the stream to a full sector run
                while (s.Position < s.Length && (types.Count == 0 || types.Last() != 0))
                {
                    ushort type = s.ReadUInt16();
                    ushort size = s.ReadUInt16();
                    types.Add(type);
                    // SST records are read as string chunks, so the table can be inspected
                    // afterwards
                    if (type == 0xFC)
                        sst.ReadStringChunk(s, size);
                    else
                        s.Position += size;
                }
                // globals (BOF, BOUNDSHEET, drawing group, SST, EOF), then the sheet with its numbers, labels and picture
                Assert.Equal(0x809, types[0]);
                Assert.True(types.IndexOf(0x85) < types.IndexOf(0xEB) && types.IndexOf(0xEB) < types.IndexOf(0xFC) && types.IndexOf(0xFC) < types.IndexOf(10));
                Assert.Equal(0x809, types[types.IndexOf(10) + 1]);
                Assert.Equal(2, types.Count(t => t == 0x203));
                Assert.Equal(Texts.Length + 1, types.Count(t => t == 0xFD)); // the picture's cell holds an empty label
                Assert.Contains((ushort)0xEC, types);
                Assert.Equal(2, types.Count(t => t == 10));
                // the string list is private; reflection reads what the SST held
                System.Collections.ArrayList strings = (System.Collections.ArrayList)typeof(SharedStringTable).GetField("strings", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(sst);
                Assert.Equal(Texts, strings.Cast<string>().Where(t => t != "").ToArray());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Excel97_FatSectorsPast109AreListedInDifatSectors()
        {
            // an 8 MB stream needs 124 FAT sectors: 109 listed in the header, the rest in a DIFAT sector
            CompoundFile file = new CompoundFile();
            DirectoryEntry book = new DirectoryEntry("Workbook", DirectoryEntry.ObjectKind.Stream);
            Export.Excel.Biff8.BiffExportStream stream = new Export.Excel.Biff8.BiffExportStream(file, book);
            // 8,000,000 bytes are 15,625 sectors of 512, at 128 entries per FAT sector far more
            // than the 109 header slots
            byte[] data = new byte[8000000];
            new System.Random(1).NextBytes(data);
            stream.Write(data, 0, data.Length);
            stream.WriteToFile();
            file.Save();
            byte[] raw;
            using (MemoryStream ms = new MemoryStream())
            {
                file.ExportTo(ms);
                raw = ms.ToArray();
            }
            System.Array.Resize(ref raw, raw.Length + 512);
            System.Func<int, int> at = offset => System.BitConverter.ToInt32(raw, offset);
            // header offset 76 holds the first 109 FAT sector numbers
            List<int> fatSectors = Enumerable.Range(0, 109).Select(i => at(76 + i * 4)).ToList();
            // offset 68 holds the first DIFAT sector and offset 72 the DIFAT sector count
            int difat = at(68);
            // each DIFAT sector holds 127 FAT sector numbers, then the next DIFAT sector at byte
            // 508; file offsets add 512 for the header
            for (int k = 0; k < at(72); k++, difat = at(512 + difat * 512 + 508))
                fatSectors.AddRange(Enumerable.Range(0, 127).Select(i => at(512 + difat * 512 + i * 4)));
            // the chain after the last DIFAT sector must end in ENDOFCHAIN
            Assert.Equal(-2, difat);
            // offset 44 holds the FAT sector count; unused slots are negative
            Assert.Equal(at(44), fatSectors.Count(s => s >= 0));
            // a sector's FAT entry is entry sector % 128 of FAT sector sector / 128: sector 300 is
            // entry 44 of the third one
            System.Func<int, int> next = sector => at(512 + fatSectors[sector / 128] * 512 + sector % 128 * 4);
            // the FAT marks its own sectors with -3
            Assert.All(fatSectors.Where(s => s >= 0), s => Assert.Equal(-3, next(s)));
            MemoryStream read = new MemoryStream();
            // follows the workbook chain from its start sector until a negative entry
            for (int sector = (int)book.StartSector; sector >= 0; sector = next(sector))
                read.Write(raw, 512 + sector * 512, 512);
            // the last sector is padded, so only the written length is compared
            Assert.Equal(data, read.ToArray().Take(data.Length).ToArray());
        }

        private static XDocument Part(ZipArchive zip, string name)
        {
            using (Stream stream = zip.GetEntry(name).Open())
                return XDocument.Load(stream);
        }

        [Theory]
        [InlineData(OpenOfficeFormat.Spreadsheet, "spreadsheet", "table-cell")]
        [InlineData(OpenOfficeFormat.Writer, "text", "text")]
        public void OpenDocument_MimetypeStoredFirstAndContentHoldsTexts(OpenOfficeFormat format, string kind, string holder)
        {
            ODFExport export = format == OpenOfficeFormat.Spreadsheet ? (ODFExport)new ODSExport() : new ODTExport();
            byte[] data = Export(export);
            // the first local header: stored (method 0), named "mimetype", followed by the plain type
            Assert.Equal(0, data[8] | data[9] << 8);
            // the name starts at offset 30, after the fixed header, with the type right behind it:
            // 8 name bytes, then 35 plus the kind's length
            Assert.Equal("mimetype" + "application/vnd.oasis.opendocument." + kind, System.Text.Encoding.ASCII.GetString(data, 30, 8 + 35 + kind.Length));
            using (ZipArchive zip = new ZipArchive(new MemoryStream(data)))
            {
                XNamespace table = "urn:oasis:names:tc:opendocument:xmlns:table:1.0";
                XNamespace text = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";
                XNamespace office = "urn:oasis:names:tc:opendocument:xmlns:office:1.0";
                XDocument content = Part(zip, "content.xml");
                XElement body = content.Descendants(office + "body").Single().Elements().Single();
                Assert.Equal(kind, body.Name.LocalName);
                // only paragraphs directly inside a table cell (ODS) or a text element (ODT)
                // count; empty ones are dropped
                List<string> texts = body.Descendants(text + "p").Where(p => p.Parent.Name.LocalName == holder).Select(p => p.Value).Where(t => t != "").ToList();
                Assert.Equal(new[] { "Name", "Amount", "Apples", "12.5", "Pears", "7" }, texts);
                if (format == OpenOfficeFormat.Spreadsheet)
                    Assert.Equal("12.5", content.Descendants(table + "table-cell").Single(c => c.Value == "12.5").Attribute(office + "value").Value);
                // the picture is stored once under Pictures/
                Assert.Single(zip.Entries, e => e.FullName.StartsWith("Pictures/"));
                // these parts must exist and parse as XML
                Part(zip, "META-INF/manifest.xml");
                Part(zip, "styles.xml");
                Part(zip, "meta.xml");
            }
        }

        [Fact]
        public void Excel2007_SheetHoldsNumbersSharedStringsPictureAndFreezePane()
        {
            // PinX = 1 comes out as ySplit 1, a frozen top row
            using (ZipArchive zip = new ZipArchive(new MemoryStream(Export(new Excel2007Export() { PinX = 1 }))))
            {
                XNamespace main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
                Assert.Equal("Page1", Part(zip, "xl/workbook.xml").Descendants(main + "sheet").Single().Attribute("name").Value);
                Assert.NotNull(Part(zip, "[Content_Types].xml").Root);
                XDocument sheet = Part(zip, "xl/worksheets/sheet1.xml");
                List<string> strings = Part(zip, "xl/sharedStrings.xml").Descendants(main + "t").Select(t => t.Value).ToList();
                Dictionary<string, XElement> cells = sheet.Descendants(main + "c").Where(c => c.Element(main + "v") != null).ToDictionary(c => c.Attribute("r").Value);
                // text cells hold a shared-string index and t="s"; number cells have no t and hold
                // the value itself
                Assert.Equal("Apples", strings[int.Parse(cells["A2"].Element(main + "v").Value)]);
                Assert.Equal("s", cells["A2"].Attribute("t").Value);
                Assert.Null(cells["B2"].Attribute("t"));
                Assert.Equal("12.5", cells["B2"].Element(main + "v").Value);
                Assert.Equal(Texts, strings);
                XElement pane = sheet.Descendants(main + "pane").Single();
                Assert.Equal("1", pane.Attribute("ySplit").Value);
                Assert.Equal("frozen", pane.Attribute("state").Value);
                Assert.NotNull(zip.GetEntry("xl/media/image1.png"));
                Assert.NotNull(Part(zip, "xl/drawings/drawing1.xml").Root);
                Assert.NotNull(Part(zip, "xl/styles.xml").Root);
            }
        }

        private static object Field(object form, string name)
        {
            return form.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void Excel2007Form_SetsFreezePaneAndPrintFitAndExportsAreInPreviewMenu()
        {
            Excel2007Export export = new Excel2007Export();
            using (FastReport.Forms.Excel2007ExportForm form = new FastReport.Forms.Excel2007ExportForm())
            {
                form.Init(export);
                form.Show();
                ((System.Windows.Forms.RadioButton)Field(form, "rbFreezeTop")).Checked = true;
                ((System.Windows.Forms.ComboBox)Field(form, "cbPrintFit")).SelectedIndex = 2;
                form.DialogResult = System.Windows.Forms.DialogResult.OK;
                form.Close();
            }
            // "Freeze top" sets PinX to 1 and PinY to 0
            Assert.Equal(1, export.PinX);
            Assert.Equal(0, export.PinY);
            // entry 2 of the print-fit list is FitAllColumsOnOnePage
            Assert.Equal(Excel2007Export.PrintFitMode.FitAllColumsOnOnePage, export.PrintFit);
            using (FastReport.Preview.PreviewControl preview = new FastReport.Preview.PreviewControl())
            {
                string[] items = preview.ExportMenu.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().Select(i => i.Text).ToArray();
                Assert.Contains("OpenOffice Calc (ODS)...", items);
                Assert.Contains("OpenOffice Writer (ODT)...", items);
                Assert.Contains("Microsoft Excel 97 (XLS)...", items);
                Assert.Contains("Microsoft Excel 2007 (XLSX)...", items);
            }
        }

        [Fact]
        public void Biff8_FontHeightInTwipsBoldWeightAndHyperlinkMonikerLength()
        {
            TextObject text = new TextObject() { Font = new Font("Arial", 12, FontStyle.Bold) };
            FontRecords.FontRecord font = new FontRecords.FontRecord(new ExportStyles.FontSource(text), 8);
            // 12 pt x 20 = 240 twips; bold is weight 700
            Assert.Equal(240, font.Height);
            Assert.Equal(700, font.Weight);

            // HLINK: the URL moniker's length counts the UTF-16 bytes of the URL and its terminating zero
            StreamHelper s = new StreamHelper();
            new HyperlinkRecords.HyperlinkRecord("http://a.b").WriteHyperlink(s);
            // offset 2 holds the record size: the length less the 4-byte header
            s.Position = 2;
            Assert.Equal(s.Length - 4, s.ReadUInt16());
            // skips the record header (4), the cell range (8), a GUID (16), two option fields (8)
            // and the moniker GUID (16)
            s.Position = 4 + 8 + 16 + 8 + 16;
            Assert.Equal(("http://a.b".Length + 1) * 2, (int)s.ReadUInt32());
            // the URL closes the record
            Assert.Equal(s.Length, s.Position + ("http://a.b".Length + 1) * 2);
        }
    }
}
