using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using FastReport.Design.ExportPlugins.FR3;
using FastReport;
using FastReport.Data;
using FastReport.Import.StimulSoft;
using FastReport.Matrix;
using FastReport.Table;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// imports a Stimulsoft MRT report (CSV data, text, picture, cross-tab, table) and checks the
    /// result and its FR3, report-dump and FRX saves, both directly and through the designer's
    /// dialogs
    /// </summary>
    public class ReportImportSaveTests
    {
        /// <summary>
        /// sizes are centimeters (ReportUnit) and become 37.8 px per cm, so Text1's 10 x 1 turns
        /// into 378 x 37.8; WriteMrt replaces {CSV} and {PNG}; Row1's TotalGuid links it to the row
        /// total rt1
        /// </summary>
        private const string Mrt = @"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>
<StiSerializer version=""1.02"" type=""Net"" application=""StiReport"">
  <Dictionary Ref=""1"" type=""Dictionary"" isKey=""true"">
    <Databases isList=""true"" count=""1"">
      <People Ref=""2"" type=""Stimulsoft.Report.Dictionary.StiCsvDatabase"" isKey=""true"">
        <Alias>People</Alias><CodePage>65001</CodePage><Name>People</Name>
        <PathData>{CSV}</PathData><Separator>;</Separator>
      </People>
    </Databases>
  </Dictionary>
  <Pages isList=""true"" count=""1"">
    <Page1 Ref=""3"" type=""Page"" isKey=""true"">
      <Components isList=""true"" count=""2"">
        <ReportTitleBand1 Ref=""4"" type=""ReportTitleBand"" isKey=""true"">
          <ClientRectangle>0,0.4,19,2</ClientRectangle>
          <Components isList=""true"" count=""2"">
            <Text1 Ref=""5"" type=""Text"" isKey=""true"">
              <Border>All;Red;2;Dash;False;4;Black</Border><Brush>[255:255:0]</Brush>
              <ClientRectangle>0,0,10,1</ClientRectangle><Font>Arial,14,Bold</Font>
              <HorAlignment>Center</HorAlignment><Margins>0,0,0,0</Margins><Name>Text1</Name>
              <Conditions isList=""true"" count=""0"" /><Text>People &amp; places</Text><TextBrush>Blue</TextBrush>
              <TextFormat Ref=""6"" type=""NumberFormat"" isKey=""true"" /><Type>Expression</Type>
            </Text1>
            <Image1 Ref=""7"" type=""Image"" isKey=""true"">
              <ClientRectangle>12,0,2,2</ClientRectangle><Image>{PNG}</Image><Name>Image1</Name><Stretch>True</Stretch>
            </Image1>
            <CrossTab1 Ref=""20"" type=""Stimulsoft.Report.CrossTab.StiCrossTab"" isKey=""true"">
              <ClientRectangle>0,1,6,1.5</ClientRectangle><DataSourceName>People</DataSourceName><Name>CrossTab1</Name>
              <Components isList=""true"" count=""4"">
              <CrossTab1_RowTotal1 Ref=""0"" type=""Stimulsoft.Report.CrossTab.StiCrossRowTotal"" isKey=""true""><ClientRectangle>0,1,2,0.5</ClientRectangle><Conditions isList=""true"" count=""0"" /><Name>CrossTab1_RowTotal1</Name><Guid>rt1</Guid><Text>All people</Text></CrossTab1_RowTotal1>
              <CrossTab1_Row1 Ref=""0"" type=""Stimulsoft.Report.CrossTab.StiCrossRow"" isKey=""true""><ClientRectangle>0,0.5,2,0.5</ClientRectangle><Conditions isList=""true"" count=""0"" /><Name>CrossTab1_Row1</Name><ShowTotal>True</ShowTotal><Text>{People.Name}</Text><TotalGuid>rt1</TotalGuid><Value>{People.Name}</Value></CrossTab1_Row1>
              <CrossTab1_Column1 Ref=""0"" type=""Stimulsoft.Report.CrossTab.StiCrossColumn"" isKey=""true""><ClientRectangle>2,0,2,0.5</ClientRectangle><Conditions isList=""true"" count=""0"" /><Name>CrossTab1_Column1</Name><ShowTotal>False</ShowTotal><Text>{People.City}</Text><Value>{People.City}</Value></CrossTab1_Column1>
              <CrossTab1_Sum1 Ref=""0"" type=""Stimulsoft.Report.CrossTab.StiCrossSummary"" isKey=""true""><ClientRectangle>2,0.5,2,0.5</ClientRectangle><Conditions isList=""true"" count=""0"" /><Name>CrossTab1_Sum1</Name><Summary>Count</Summary><Text>0</Text><Value>{People.Name}</Value></CrossTab1_Sum1>
              </Components>
            </CrossTab1>
          </Components>
          <Name>ReportTitleBand1</Name>
        </ReportTitleBand1>
        <DataPeople Ref=""8"" type=""DataBand"" isKey=""true"">
          <ClientRectangle>0,3.2,19,1.6</ClientRectangle>
          <Components isList=""true"" count=""1"">
            <Table1 Ref=""9"" type=""Stimulsoft.Report.Components.Table.StiTable"" isKey=""true"">
              <ClientRectangle>0,0,8,1.6</ClientRectangle><ColumnCount>2</ColumnCount>
              <Components isList=""true"" count=""4"">
                <Table1_Cell1 Ref=""10"" type=""TableCell"" isKey=""true""><ClientRectangle>0,0,3,0.8</ClientRectangle><Conditions isList=""true"" count=""0"" /><JoinCells isList=""true"" count=""0"" /><Name>Table1_Cell1</Name><Text>Name</Text></Table1_Cell1>
                <Table1_Cell2 Ref=""11"" type=""TableCell"" isKey=""true""><ClientRectangle>3,0,5,0.8</ClientRectangle><Conditions isList=""true"" count=""0"" /><JoinCells isList=""true"" count=""0"" /><Name>Table1_Cell2</Name><Text>City</Text></Table1_Cell2>
                <Table1_Cell3 Ref=""12"" type=""TableCell"" isKey=""true""><ClientRectangle>0,0.8,3,0.8</ClientRectangle><Conditions isList=""true"" count=""0"" /><JoinCells isList=""true"" count=""0"" /><Name>Table1_Cell3</Name><Text>{People.Name}</Text></Table1_Cell3>
                <Table1_Cell4 Ref=""13"" type=""TableCell"" isKey=""true""><ClientRectangle>3,0.8,5,0.8</ClientRectangle><Conditions isList=""true"" count=""0"" /><JoinCells isList=""true"" count=""0"" /><Name>Table1_Cell4</Name><Text>{People.City}</Text></Table1_Cell4>
              </Components>
              <HeaderRowsCount>1</HeaderRowsCount><Name>Table1</Name><RowCount>2</RowCount>
            </Table1>
          </Components>
          <DataSourceName>People</DataSourceName><Name>DataPeople</Name>
        </DataPeople>
      </Components>
      <Guid>0b2f4c1e9d</Guid><Margins>1,1,1.5,1.5</Margins><Name>Page1</Name>
      <PageHeight>29.7</PageHeight><PageWidth>21</PageWidth><PaperSize>A4</PaperSize>
    </Page1>
  </Pages>
  <ReferencedAssemblies isList=""true"" count=""1""><value>System.Dll</value></ReferencedAssemblies>
  <ReportAlias>Report</ReportAlias><ReportDescription>People list</ReportDescription>
  <ReportName>PeopleReport</ReportName><ReportUnit>Centimeters</ReportUnit>
  <Script>namespace Reports { public class Report : StiReport { } }</Script><ScriptLanguage>CSharp</ScriptLanguage>
  <Styles isList=""true"" count=""0"" />
</StiSerializer>";

        private static string TempFolder()
        {
            // a fresh folder per call, so tests running in parallel never share files
            string folder = Path.Combine(Path.GetTempPath(), "ImportSave" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string WriteMrt()
        {
            string folder = TempFolder();
            string csv = Path.Combine(folder, "People.csv");
            // semicolon-separated to match the Separator of the MRT database; two data rows,
            // Ann/Oslo and Bob/Rome, which the cross-tab test counts
            File.WriteAllText(csv, "Name;City\nAnn;Oslo\nBob;Rome\n");
            string png;
            // 4 x 3 pixels, so the imported picture's size shows the image data came through
            using (Bitmap bmp = new Bitmap(4, 3))
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                png = Convert.ToBase64String(ms.ToArray());
            }
            string mrt = Path.Combine(folder, "people.mrt");
            File.WriteAllText(mrt, Mrt.Replace("{CSV}", csv).Replace("{PNG}", png));
            return mrt;
        }

        private static Report ImportMrt()
        {
            Report report = new Report();
            new StimulSoftImport().LoadReport(report, WriteMrt());
            return report;
        }

        // answers the file dialog (file type containing typePart, then the file name) and message boxes (Yes)
        internal static System.Windows.Forms.Timer AnswerDialogs(string file, string typePart)
        {
            // polls every 100 ms; the WinForms timer fires on the UI thread, also while a modal
            // dialog runs its own message loop, so it reaches dialogs opened by the call under
            // test; disposing it with using stops it
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // a snapshot, since clicking closes forms and changes OpenForms while it is
                // enumerated
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    List<Control> controls = All(form).ToList();
                    // the file-type box is whichever combo box lists an entry containing typePart;
                    // forms without one only get their Yes buttons clicked
                    ComboBox types = controls.OfType<ComboBox>().FirstOrDefault(c => c.Items.Cast<object>().Any(i => i.ToString().Contains(typePart)));
                    if (types != null)
                    {
                        types.SelectedIndex = types.Items.Cast<object>().ToList().FindIndex(i => i.ToString().Contains(typePart));
                        // the file-name box is another combo box of exactly the ComboBox type;
                        // derived combo boxes are skipped
                        controls.OfType<ComboBox>().First(c => c != types && c.GetType() == typeof(ComboBox)).Text = file;
                        controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                    }
                    // a mnemonic puts an ampersand in the text ("&Yes"), so it is removed before
                    // comparing
                    foreach (Button button in controls.OfType<Button>().Where(b => b.Text.Replace("&", "") == "Yes"))
                        button.PerformClick();
                }
            };
            timer.Start();
            return timer;
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // depth-first, each control before its children
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                    yield return child;
            }
        }

        [Fact]
        public void MrtTableWithTwoDataRowsGetsOneSubreport()
        {
            string mrt = WriteMrt();
            // appends a second data row (cells 5 and 6 at top 1.6 cm); both rows must land in one
            // subreport table, not one subreport each
            File.WriteAllText(mrt, File.ReadAllText(mrt).Replace("</Table1_Cell4>", "</Table1_Cell4>" +
                "<Table1_Cell5 Ref=\"14\" type=\"TableCell\" isKey=\"true\"><ClientRectangle>0,1.6,3,0.8</ClientRectangle><Conditions isList=\"true\" count=\"0\" /><JoinCells isList=\"true\" count=\"0\" /><Name>Table1_Cell5</Name><Text>{People.Name}</Text></Table1_Cell5>" +
                "<Table1_Cell6 Ref=\"15\" type=\"TableCell\" isKey=\"true\"><ClientRectangle>3,1.6,5,0.8</ClientRectangle><Conditions isList=\"true\" count=\"0\" /><JoinCells isList=\"true\" count=\"0\" /><Name>Table1_Cell6</Name><Text>{People.City}</Text></Table1_Cell6>"));
            Report report = new Report();
            new StimulSoftImport().LoadReport(report, mrt);
            // Single fails on zero or several subreports
            SubreportObject sub = report.AllObjects.OfType<SubreportObject>().Single();
            TableObject table = (TableObject)sub.ReportPage.Bands[0].ChildObjects[0];
            Assert.Equal(2, table.RowCount);
        }

        [Fact]
        public void MrtImportBuildsPagesBandsObjectsAndData()
        {
            Report report = ImportMrt();
            Assert.Equal("PeopleReport", report.Name);
            Assert.Equal("People list", report.ReportInfo.Description);
            Assert.Contains("public class Report : StiReport", report.ScriptText);
            // the MRT script is kept and a ReportScript class is appended after it, with CRLF line
            // breaks
            Assert.EndsWith("public class ReportScript\r\n  {\r\n  }\r\n}\r\n", report.ScriptText);

            ReportPage page = (ReportPage)report.FindObject("Page1");
            MatrixObject matrix = (MatrixObject)report.FindObject("CrossTab1");
            Assert.Equal("{People.Name}", matrix.Data.Rows[0].Expression);
            Assert.True(matrix.Data.Rows[0].Totals);
            Assert.Equal("{People.City}", matrix.Data.Columns[0].Expression);
            Assert.False(matrix.Data.Columns[0].Totals);
            Assert.Equal(MatrixAggregateFunction.Count, matrix.Data.Cells[0].Function);
            Assert.Equal("All people", matrix.Data.Rows[0].TemplateTotalCell.Text);
            // the total cell sits in column 0, row 2, below the column header row and the data row
            Assert.Same(matrix[0, 2], matrix.Data.Rows[0].TemplateTotalCell);
            // the 21 cm page width becomes 210 mm; margins 1,1,1.5,1.5 give left 10 and bottom 15
            Assert.Equal(210, page.PaperWidth, 1);
            Assert.Equal(10, page.LeftMargin, 0);
            Assert.Equal(15, page.BottomMargin, 0);

            // the 2 cm title height is 2 x 37.8 = 75.6 px
            Assert.Equal(75.6f, page.ReportTitle.Height, 1);
            TextObject text = (TextObject)report.FindObject("Text1");
            Assert.Same(page.ReportTitle, text.Parent);
            Assert.Equal("People & places", text.Text);
            Assert.Equal(new RectangleF(0, 0, 378, 37.8f), text.Bounds);
            Assert.Equal(14, text.Font.Size);
            Assert.True(text.Font.Bold);
            Assert.Equal(HorzAlign.Center, text.HorzAlign);
            Assert.Equal(Color.Blue.ToArgb(), text.TextColor.ToArgb());
            // the MRT brush [255:255:0] is yellow
            Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), text.FillColor.ToArgb());
            Assert.Equal(BorderLines.All, text.Border.Lines);
            Assert.Equal(LineStyle.Dash, text.Border.Style);
            Assert.Equal(2, text.Border.Width);
            Assert.IsType<FastReport.Format.NumberFormat>(text.Format);

            PictureObject picture = (PictureObject)report.FindObject("Image1");
            // the 12 cm left edge is 453.6 px
            Assert.Equal(12 * 37.8f, picture.Left, 1);
            Assert.Equal(new Size(4, 3), picture.Image.Size);

            CsvDataConnection csv = (CsvDataConnection)report.Dictionary.Connections[0];
            Assert.Equal(";", new CsvConnectionStringBuilder(csv.ConnectionString).Separator);
            DataBand data = (DataBand)page.Bands[0];
            Assert.Equal("People", data.DataSource.Name);
            // columns come from the CSV header line, Name and City
            Assert.Equal(2, data.DataSource.Columns.Count);

            TableObject header = (TableObject)report.FindObject("Table1");
            Assert.Same(data, header.Parent);
            // only the header row stays in the band's table; the data rows move to a subreport
            // named after the table
            Assert.Equal(1, header.RowCount);
            Assert.Equal("City", header[1, 0].Text);
            // Cell2's 5 cm width is 189 px
            Assert.Equal(189, header.Columns[1].Width, 1);
            SubreportObject sub = (SubreportObject)report.FindObject("SubReportTable1");
            TableObject table = (TableObject)sub.ReportPage.Bands[0].ChildObjects[0];
            Assert.Equal("{People.City}", table[1, 0].Text);
            Assert.Equal("{,}", table[1, 0].Brackets);
        }
    
        [Fact]
        public void Fr3SaveIsWellFormedWithInvariantSizes()
        {
            Report report = ImportMrt();
            // the ampersand and quotes must come out escaped in the attribute, else XDocument.Load
            // fails or the value differs
            report.ReportInfo.Author = "Ann & \"Bob\"";
            string file = Path.Combine(TempFolder(), "people.fr3");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German culture writes 75,6; the asserts expect points, so sizes must be formatted
            // invariantly
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                new FR3ExportPlugin().SaveReport(report, file);
            }
            finally
            {
                // restored in finally, so a failed save does not leave later tests in the German
                // culture
                Thread.CurrentThread.CurrentCulture = culture;
            }
            XElement root = XDocument.Load(file).Root;
            Assert.Equal("TfrReport", root.Name.LocalName);
            Assert.Equal("Ann & \"Bob\"", root.Element("Info").Element("Report").Attribute("Author").Value);
            XElement page = root.Element("TfrPageObject");
            Assert.Equal("210", page.Attribute("PaperWidth").Value);
            XElement title = page.Element("TfrTitleObject");
            Assert.Equal("75.6", title.Attribute("Height").Value);
            XElement text = title.Elements("TfrTextObject").Single(e => e.Attribute("Name").Value == "Text1");
            Assert.Equal("378", text.Attribute("Width").Value);
            Assert.Equal("37.8", text.Attribute("Height").Value);
            Assert.Equal("People & places", text.Attribute("Text").Value);
            // 14 pt at 96 dpi is 18.67 px, rounded to 19 and written negative
            Assert.Equal("-19", text.Attribute("Font.Height").Value);
            // the color is stored blue-green-red: yellow (R 255, G 255, B 0) gives 0x00FFFF =
            // 65535
            Assert.Equal("65535", text.Attribute("FillColor").Value);
            // the picture's 2 cm width
            Assert.Equal("75.6", title.Elements("TfrPictureObject").Single().Attribute("Width").Value);
            XElement table = page.Element("TfrMasterObject").Element("TfrTableObject");
            Assert.Equal(new[] { "Name", "City" }, table.Element("TfrTableRow").Elements("TfrTableCell").Select(c => c.Attribute("Text").Value));
        }

        [Fact]
        public void ReportDumpSavesPageOneAsManagedTable()
        {
            Report report = ImportMrt();
            // quotes, an ampersand and a less-than sign check escaping in both attribute and
            // element text
            report.ReportInfo.Description = "Say \"hi\" & go";
            ((TextObject)report.FindObject("Text1")).Text = "a < b & c";
            string file = Path.Combine(TempFolder(), "people.xml");
            // the dump plugin shows a save dialog; AnswerDialogs picks the *.xml type and the file
            // name
            using (AnswerDialogs(file, "*.xml"))
                new ReportExport.ReportDumpPlugin().SaveReport(report, file);

            XElement root = XDocument.Load(file).Root;
            Assert.Equal("ManagedTable", root.Name.LocalName);
            Assert.Equal("Say \"hi\" & go", root.Attribute("Description").Value);
            // A4 in millimeters; Text1's 10 x 1 cm gives 100mm x 10mm, the table columns of 3 and
            // 5 cm give 30 and 50
            Assert.Equal("210mm", root.Element("GLWidth").Value);
            Assert.Equal("297mm", root.Element("GLHeight").Value);
            XElement labels = root.Element("ReportHeaders").Element("TLabels");
            XElement label = labels.Elements("TLabel").Single(e => e.Attribute("Name").Value == "Text1");
            Assert.Equal("a < b & c", label.Element("Text").Value);
            Assert.Equal("100mm", label.Element("Width").Value);
            Assert.Equal("10mm", label.Element("Height").Value);
            Assert.Equal("Image1", labels.Element("TLabelImage").Attribute("Name").Value);
            XElement table = root.Element("ReportBody").Element("TLabels").Element("ManageableTable");
            Assert.Equal("Table1", table.Attribute("Name").Value);
            // widths carry an "mm" suffix and are parsed invariantly, so the test does not depend
            // on the machine culture
            float[] widths = table.Element("Columns").Elements("Column").Select(c => float.Parse(c.Element("Width").Value.Replace("mm", ""), CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(30, widths[0], 2);
            Assert.Equal(50, widths[1], 2);
        }

        [Fact]
        public void MrtCrossTabPreparesFromItsCsvSource()
        {
            Report report = ImportMrt();
            Assert.True(report.Prepare());
            TableResult t = report.PreparedPages.GetPage(0).AllObjects.OfType<TableResult>().Single(r => r.Name == "CrossTab1");
            // t[column, row]: row 0 holds the cities, row 1 Ann (one in Oslo, none in Rome), row 2
            // Bob, row 3 the totals with one per city
            Assert.Equal(new[] { "", "Oslo", "Rome" }, Enumerable.Range(0, 3).Select(c => t[c, 0].Text));
            Assert.Equal(new[] { "Ann", "1", "" }, Enumerable.Range(0, 3).Select(c => t[c, 1].Text));
            Assert.Equal(new[] { "All people", "1", "1" }, Enumerable.Range(0, 3).Select(c => t[c, 3].Text));
        }

        [Fact]
        public void MrtWithCsvSourceSavedAsFrxOpensAgain()
        {
            string mrt = WriteMrt();
            string folder = Path.GetDirectoryName(mrt);
            FastReport.Utils.Config.Folder = folder;
            string frx = Path.Combine(folder, "saved.frx");
            using (FastReport.Design.StandardDesigner.DesignerForm form = new FastReport.Design.StandardDesigner.DesignerForm())
            {
                form.Designer.Report = new Report();
                form.Show();
                // lets the shown form handle its pending messages before the commands run
                Application.DoEvents();
                using (AnswerDialogs(mrt, "*.mrt"))
                    form.Designer.cmdOpen.Invoke();
                using (AnswerDialogs(frx, "*.frx"))
                    form.Designer.cmdSaveAs.Invoke();
                // cleared, so Close does not ask to save the report
                form.Designer.Modified = false;
                form.Close();
            }
            Report report = new Report();
            report.Load(frx);
            DataBand data = report.AllObjects.OfType<DataBand>().First();
            Assert.IsType<TableDataSource>(data.DataSource);
            // after reloading, the band is bound to the connection's own table, the same instance
            Assert.Same(report.Dictionary.Connections[0].Tables[0], data.DataSource);
            Assert.Equal("People", data.DataSource.Name);
        }

        [Fact]
        public void DesignerOpensMrtAndSavesAsFr3AndDump()
        {
            string mrt = WriteMrt();
            string folder = Path.GetDirectoryName(mrt);
            FastReport.Utils.Config.Folder = folder;
            using (FastReport.Design.StandardDesigner.DesignerForm form = new FastReport.Design.StandardDesigner.DesignerForm())
            {
                form.Designer.Report = new Report();
                form.Show();
                Application.DoEvents();
                using (AnswerDialogs(mrt, "*.mrt"))
                    form.Designer.cmdOpen.Invoke();
                Report report = form.Designer.Report;
                Assert.Equal("People & places", ((TextObject)report.FindObject("Text1")).Text);
                // the imported report takes the MRT name with an .frx extension
                Assert.Equal(Path.Combine(folder, "people.frx"), report.FileName);

                string fr3 = Path.Combine(folder, "people.fr3");
                using (AnswerDialogs(fr3, "*.fr3"))
                    form.Designer.cmdSaveAs.Invoke();
                string dump = Path.Combine(folder, "people.xml");
                using (AnswerDialogs(dump, "*.xml"))
                    form.Designer.cmdSaveAs.Invoke();
                // saving as FR3 or as a dump leaves the report's file name unchanged
                Assert.Equal(Path.Combine(folder, "people.frx"), report.FileName);
                Assert.Equal("TfrReport", XDocument.Load(fr3).Root.Name.LocalName);
                Assert.Equal("ManagedTable", XDocument.Load(dump).Root.Name.LocalName);
                form.Designer.Modified = false;
                form.Close();
            }
        }
    }
}
