using System;
using System.Drawing;
using System.IO;
using FastReport;
using FastReport.Barcode;
using FastReport.Data;
using FastReport.Table;
using FastReport.Utils;
using Xunit;

namespace Enterprise.Tests
{
    public class ReportCoreTests
    {
        /// <summary>
        /// The "{0}" in Picture1's Image attribute is a placeholder, filled with base64 image text
        /// before loading. Text1 sets both Style and its own Font, so the round trip has to keep
        /// each of them separately.
        /// </summary>
        private const string Frx =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<Report ReportInfo.Name=""Sales"" ReportInfo.Author=""Ann"">
  <Styles>
    <Style Name=""Title"" Font=""Arial, 14pt, style=Bold"" Fill.Color=""LightYellow""/>
  </Styles>
  <Dictionary>
    <TableDataSource Name=""Customers"" ReferenceName=""Data.Customers"" TableName=""Customers"">
      <Column Name=""CustomerID"" DataType=""System.Int32""/>
      <Column Name=""CompanyName"" DataType=""System.String""/>
    </TableDataSource>
    <Parameter Name=""MinTotal"" DataType=""System.Decimal"" Expression=""100""/>
  </Dictionary>
  <ReportPage Name=""Page1"" Landscape=""true"" PaperWidth=""297"" PaperHeight=""210"">
    <ReportTitleBand Name=""ReportTitle1"" Width=""1047"" Height=""37.8"">
      <TextObject Name=""Text1"" Width=""300"" Height=""28"" Text=""Customers"" Style=""Title"" HorzAlign=""Center"" Font=""Arial, 14pt, style=Bold""/>
      <PictureObject Name=""Picture1"" Left=""400"" Width=""50"" Height=""30"" Image=""{0}""/>
    </ReportTitleBand>
    <DataBand Name=""Data1"" Top=""41.8"" Width=""1047"" Height=""18.9"" DataSource=""Customers"">
      <TextObject Name=""Text2"" Width=""200"" Height=""18.9"" Text=""[Customers.CompanyName]"" Border.Lines=""All""/>
      <LineObject Name=""Line1"" Left=""210"" Width=""100"" Diagonal=""true"" EndCap.Style=""Arrow""/>
      <ShapeObject Name=""Shape1"" Left=""320"" Width=""40"" Height=""18.9"" Shape=""Ellipse"" Fill=""LinearGradientFill"" Fill.StartColor=""Red""/>
      <BarcodeObject Name=""Barcode1"" Left=""370"" Width=""120"" Height=""18.9"" Text=""[Customers.CustomerID]"" Barcode=""BarcodeQR"" Barcode.ErrorCorrection=""H""/>
    </DataBand>
    <PageFooterBand Name=""PageFooter1"" Top=""64.7"" Width=""1047"" Height=""56.7"">
      <TableObject Name=""Table1"">
        <TableColumn Name=""Column1"" Width=""100""/>
        <TableColumn Name=""Column2"" Width=""80""/>
        <TableRow Name=""Row1"">
          <TableCell Name=""Cell1"" Text=""Total"" ColSpan=""2""/>
          <TableCell Name=""Cell2""/>
        </TableRow>
        <TableRow Name=""Row2"" Height=""20"">
          <TableCell Name=""Cell3"" Text=""[MinTotal]""/>
          <TableCell Name=""Cell4""/>
        </TableRow>
      </TableObject>
    </PageFooterBand>
  </ReportPage>
</Report>";

        /// <summary>
        /// Builds a 3x2 bitmap with one red pixel at (1, 1). Checking that one pixel after loading
        /// also checks that columns and rows were not swapped, which a single-colour image could
        /// not show.
        /// </summary>
        private static string PictureBase64()
        {
            using (Bitmap bmp = new Bitmap(3, 2))
            {
                bmp.SetPixel(1, 1, Color.Red);
                // The bitmap is converted inside the using block, while it has not yet been
                // disposed.
                return Converter.ToString(bmp);
            }
        }

        [Fact]
        public void FrxRoundTrip_KeepsObjectsPropertiesDataAndParameters()
        {
            // A GUID in the file name keeps tests that run at the same time from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), "ReportCoreTests_" + Guid.NewGuid().ToString("N") + ".frx");
            try
            {
                // The "{0}" placeholder is replaced before writing, so the loaded report has a
                // real image.
                File.WriteAllText(file, Frx.Replace("{0}", PictureBase64()));
                Report report = new Report();
                report.Load(file);

                // change it in code
                TextObject text1 = (TextObject)report.FindObject("Text1");
                // The CRLF checks that multi-line text survives both saving and loading.
                text1.Text = "All customers\r\nby name";
                DataBand data1 = (DataBand)report.FindObject("Data1");
                TextObject added = new TextObject();
                added.Name = "Text3";
                added.Left = 500;
                added.Text = "[Customers.CustomerID]";
                // Setting Parent is enough to put the new object on the band; the reloaded report
                // must show it under Data1.
                added.Parent = data1;
                ((TableObject)report.FindObject("Table1")).ColumnCount = 3;
                report.Dictionary.Parameters.FindByName("MinTotal").Expression = "250";
                report.Save(file);

                Report loaded = new Report();
                loaded.Load(file);

                Assert.Equal("Sales", loaded.ReportInfo.Name);
                Assert.Equal("Ann", loaded.ReportInfo.Author);
                ReportPage page = (ReportPage)loaded.Pages[0];
                Assert.True(page.Landscape);
                Assert.Equal(297f, page.PaperWidth);
                Assert.NotNull(page.ReportTitle);
                Assert.NotNull(page.PageFooter);
                // Color.Name is "LightYellow" only while the colour keeps its named form through
                // the load.
                Assert.Equal("LightYellow", ((SolidFill)loaded.Styles[loaded.Styles.IndexOf("Title")].Fill).Color.Name);

                TextObject text = (TextObject)loaded.FindObject("Text1");
                Assert.Same(page.ReportTitle, text.Parent);
                Assert.Equal("All customers\r\nby name", text.Text);
                Assert.Equal(HorzAlign.Center, text.HorzAlign);
                Assert.Equal(FontStyle.Bold, text.Font.Style);
                Assert.Equal(14f, text.Font.Size);
                Assert.Equal("Title", text.Style);

                Bitmap picture = (Bitmap)((PictureObject)loaded.FindObject("Picture1")).Image;
                Assert.Equal(new Size(3, 2), picture.Size);
                Assert.Equal(Color.Red.ToArgb(), picture.GetPixel(1, 1).ToArgb());

                DataBand data = (DataBand)loaded.FindObject("Data1");
                // The title and the footer are held in their own properties, so the data band is
                // the first entry of Bands.
                Assert.Same(page.Bands[0], data);
                Assert.Equal(BorderLines.All, ((TextObject)loaded.FindObject("Text2")).Border.Lines);
                Assert.Same(data, loaded.FindObject("Text3").Parent);
                LineObject line = (LineObject)loaded.FindObject("Line1");
                Assert.True(line.Diagonal);
                Assert.Equal(CapStyle.Arrow, line.EndCap.Style);
                ShapeObject shape = (ShapeObject)loaded.FindObject("Shape1");
                Assert.Equal(ShapeKind.Ellipse, shape.Shape);
                Assert.Equal(Color.Red, ((LinearGradientFill)shape.Fill).StartColor);
                BarcodeObject barcode = (BarcodeObject)loaded.FindObject("Barcode1");
                Assert.Equal(QRCodeErrorCorrection.H, ((BarcodeQR)barcode.Barcode).ErrorCorrection);
                Assert.Equal("[Customers.CustomerID]", barcode.Text);

                TableObject table = (TableObject)loaded.FindObject("Table1");
                Assert.Equal(3, table.ColumnCount);
                Assert.Equal(2, table.RowCount);
                Assert.Equal("Total", table[0, 0].Text);
                // Cell1 spans two columns, so its width is 100 + 80 = 180.
                Assert.Equal(180f, table[0, 0].Width);
                Assert.Equal("[MinTotal]", table[0, 1].Text);
                // The indexer is [column, row], so table[2, 1] is the third column of the second
                // row. That cell exists only because of the added column.
                Assert.Equal(new Point(2, 1), table[2, 1].Address);

                TableDataSource customers = (TableDataSource)loaded.GetDataSource("Customers");
                Assert.Same(customers, data.DataSource);
                Assert.Equal("Data.Customers", customers.ReferenceName);
                Assert.Equal(2, customers.Columns.Count);
                Assert.Equal(typeof(string), customers.Columns.FindByName("CompanyName").DataType);
                Parameter parameter = loaded.Dictionary.Parameters.FindByName("MinTotal");
                Assert.Equal(typeof(decimal), parameter.DataType);
                Assert.Equal("250", parameter.Expression);
            }
            finally
            {
                // Runs even when an assert fails, so no temp file is left behind.
                File.Delete(file);
            }
        }

        [Fact]
        public void Load_ReadsGzipCompressedFrx()
        {
            Report report = new Report();
            using (MemoryStream zipped = new MemoryStream())
            {
                // leaveOpen is true, so disposing the GZip stream writes the gzip footer without
                // closing the memory stream. The inner using must end before the stream is rewound
                // and read.
                using (System.IO.Compression.GZipStream zip = new System.IO.Compression.GZipStream(zipped, System.IO.Compression.CompressionMode.Compress, true))
                {
                    // The image placeholder is emptied, so no picture data is needed.
                    byte[] frx = System.Text.Encoding.UTF8.GetBytes(Frx.Replace("{0}", ""));
                    zip.Write(frx, 0, frx.Length);
                }
                // Without rewinding, Load would start reading at the end of the stream.
                zipped.Position = 0;
                report.Load(zipped);
            }
            Assert.Equal("Customers", ((TextObject)report.FindObject("Text1")).Text);
        }

        [Fact]
        public void DataConnections_CreateTablesFromCsvAndJson()
        {
            string csv = Path.Combine(Path.GetTempPath(), "ReportCoreTests_" + Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                // Semicolon-separated, with "Ann" in quotes; the quotes must be stripped (see the
                // "Ann" check).
                File.WriteAllText(csv, "Id;Name\r\n1;\"Ann\"\r\n2;Bob\r\n");
                CsvConnectionStringBuilder builder = new CsvConnectionStringBuilder();
                builder.CsvFile = csv;
                // The first line becomes the column names, which is why only 2 data rows are
                // expected.
                builder.FieldNamesInFirstString = true;
                CsvDataConnection connection = new CsvDataConnection();
                connection.ConnectionString = builder.ToString();
                connection.CreateAllTables();
                TableDataSource table = (TableDataSource)connection.Tables[0];
                Assert.Equal("Name", table.Columns[1].Name);
                Assert.Equal("Ann", table.Table.Rows[0]["Name"]);
                Assert.Equal(2, table.Table.Rows.Count);
            }
            finally
            {
                File.Delete(csv);
            }

            FastReport.Data.JsonConnection.JsonDataSourceConnectionStringBuilder json = new FastReport.Data.JsonConnection.JsonDataSourceConnectionStringBuilder();
            // The second order has no "total", so its cell must come back as DBNull.
            json.Json = "{\"orders\": [{\"id\": 1, \"total\": 2.5}, {\"id\": 2}]}";
            FastReport.Data.JsonConnection.JsonDataSourceConnection jsonConnection = new FastReport.Data.JsonConnection.JsonDataSourceConnection();
            jsonConnection.ConnectionString = json.ToString();
            jsonConnection.CreateAllTables();
            TableDataSource orders = (TableDataSource)jsonConnection.Tables[0];
            Assert.Equal("orders", orders.Name);
            Assert.Equal(2, orders.Table.Rows.Count);
            Assert.Equal(DBNull.Value, orders.Table.Rows[1]["total"]);
        }

        [Fact]
        public void ResGet_ReadsEnglishLocale_AndMarksUnknownKeys()
        {
            Assert.Equal("Document map", Res.Get("Misc,DocumentMap"));
            Assert.Equal("Hide page info", new MyRes("Viewer,Sidebar,DocumentMapOptions").Get("HidePageInfo"));
            // An unknown key comes back as the key plus " *". TryGet returns the bare key instead.
            Assert.Equal("Misc,NoSuchKey *", Res.Get("Misc,NoSuchKey"));
            Assert.False(Res.StringExists("Misc,NoSuchKey"));
            Assert.Equal("Misc,NoSuchKey", Res.TryGet("Misc,NoSuchKey"));
        }

        [Fact]
        public void Config_WrittenAndReadBackFromItsFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ReportCoreTests_" + Guid.NewGuid().ToString("N"));
            // Config.Folder is static, so it is restored in finally to keep it from leaking into
            // other tests.
            string saved = Config.Folder;
            try
            {
                Config.Folder = folder;
                Config.Root.FindItem("Designer").FindItem("AutoSave").SetProp("Interval", "7");
                Config.RightToLeft = true;
                Config.SaveSettings();
                Assert.True(File.Exists(Path.Combine(folder, "FastReport.config")));

                // Assigning the folder again is expected to read the saved file back. The asserts
                // below only pass if it does.
                Config.Folder = folder;
                Assert.Equal("7", Config.Root.FindItem("Designer").FindItem("AutoSave").GetProp("Interval"));
                Assert.True(Config.RightToLeft);
            }
            finally
            {
                Config.Folder = saved;
                // The folder may not exist if saving failed before creating it.
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
    }
}
