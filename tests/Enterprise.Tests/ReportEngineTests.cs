using System;
using System.Collections.Generic;
using System.IO;
using FastReport;
using FastReport.Data;
using FastReport.Utils;
using Xunit;

namespace Enterprise.Tests
{
    public class ReportEngineTests
    {
        // a report over a CSV file: groups by region and city, a data band per sale, a total per region
        internal static Report SalesReport(string csv, int extraRows)
        {
            // Five base rows: East totals 5 + 1 = 6, West totals 10 + 7 + 3 = 20. Each extra row
            // is North/Pori with Amount 1, so 60 extra rows give "Total 60".
            string text = "Region;City;Name;Amount\r\nWest;Lyon;Ann;10\r\nEast;Oslo;Bob;5\r\nWest;Nice;Cid;7\r\nWest;Lyon;Dan;3\r\nEast;Oslo;Eve;1\r\n";
            for (int i = 0; i < extraRows; i++)
                text += "North;Pori;Row" + i + ";1\r\n";
            File.WriteAllText(csv, text);
            Report report = new Report();
            TableDataSource sales = AddSales(report, csv);

            ReportPage page = new ReportPage();
            page.Name = "Page1";
            report.Pages.Add(page);
            page.PageHeader = new PageHeaderBand() { Name = "PageHeader1", Height = 20 };
            page.PageHeader.Objects.Add(new TextObject() { Name = "Head", Width = 300, Height = 20, Text = "Sales, page [Page#] of [TotalPages#]" });
            page.PageFooter = new PageFooterBand() { Name = "PageFooter1", Height = 20 };
            page.PageFooter.Objects.Add(new TextObject() { Name = "Foot", Width = 300, Height = 20, Text = "[PageN]" });
            GroupHeaderBand region = new GroupHeaderBand() { Name = "GroupRegion", Height = 20, Condition = "[Sales.Region]" };
            region.Objects.Add(new TextObject() { Name = "RegionText", Width = 200, Height = 20, Text = "Region [Sales.Region]" });
            GroupHeaderBand city = new GroupHeaderBand() { Name = "GroupCity", Height = 20, Condition = "[Sales.City]" };
            city.Objects.Add(new TextObject() { Name = "CityText", Width = 200, Height = 20, Text = "City [Sales.City]" });
            DataBand data = new DataBand() { Name = "Data1", Height = 20, DataSource = sales };
            data.Objects.Add(new TextObject() { Name = "NameText", Width = 200, Height = 20, Text = "[Row#]. [Sales.Name]: [Sales.Amount]" });
            // Nesting is region, then city, then data rows. The data band hangs off the inner
            // group, not the page.
            region.NestedGroup = city;
            city.Data = data;
            region.GroupFooter = new GroupFooterBand() { Name = "RegionFooter", Height = 20 };
            region.GroupFooter.Objects.Add(new TextObject() { Name = "TotalText", Width = 200, Height = 20, Text = "Total [RegionTotal]" });
            page.Bands.Add(region);
            // The total adds Amount once per printed data row and prints in the region footer, so
            // it covers one region at a time.
            report.Dictionary.Totals.Add(new Total() { Name = "RegionTotal", Expression = "[Sales.Amount]", Evaluator = data, PrintOn = region.GroupFooter });
            return report;
        }

        // the CSV file's table as the report's data source "Sales", through a CSV connection
        internal static TableDataSource AddSales(Report report, string csv)
        {
            CsvConnectionStringBuilder builder = new CsvConnectionStringBuilder();
            builder.CsvFile = csv;
            builder.FieldNamesInFirstString = true;
            CsvDataConnection connection = new CsvDataConnection();
            connection.Name = "Connection1";
            connection.ConnectionString = builder.ToString();
            report.Dictionary.Connections.Add(connection);
            connection.CreateAllTables();
            TableDataSource sales = (TableDataSource)connection.Tables[0];
            // Renamed so that the "[Sales.…]" expressions resolve.
            sales.Name = "Sales";
            return sales;
        }

        /// <summary>
        /// Collects text in the order of AllObjects, which the tests use as print order.
        /// </summary>
        internal static List<string> Texts(ReportPage page)
        {
            List<string> result = new List<string>();
            foreach (Base obj in page.AllObjects)
            {
                if (obj is TextObject)
                    result.Add(((TextObject)obj).Text);
            }
            return result;
        }

        internal static string TempFile(string ext)
        {
            return Path.Combine(Path.GetTempPath(), "ReportEngineTests_" + Guid.NewGuid().ToString("N") + ext);
        }

        [Fact]
        public void Prepare_GroupsRowsAndTotalsInOrder()
        {
            string csv = TempFile(".csv");
            try
            {
                Report report = SalesReport(csv, 0);
                Assert.True(report.Prepare());
                Assert.Equal(1, report.PreparedPages.Count);
                // Groups come out in ascending order (East before West, Lyon before Nice), not in
                // file order. [Row#] restarts in each city group.
                Assert.Equal(new[] {
                    "Sales, page 1 of 1",
                    "Region East", "City Oslo", "1. Bob: 5", "2. Eve: 1", "Total 6",
                    "Region West", "City Lyon", "1. Ann: 10", "2. Dan: 3", "City Nice", "1. Cid: 7", "Total 20", "Page 1" },
                    Texts(report.PreparedPages.GetPage(0)).ToArray());
                // bands are stacked one under the other
                ReportPage page = report.PreparedPages.GetPage(0);
                Assert.Equal(20f, page.Bands[1].Top);
                // Every band is 20 high and the page header is band 0, so band n has Top 20 * n.
                // "Total 20" is band 12, at 240.
                Assert.Equal(240f, page.Bands[12].Top);
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void Prepare_BreaksFullPageAndRepeatsPageHeader()
        {
            string csv = TempFile(".csv");
            try
            {
                // 65 data rows plus their group bands do not fit on one page, so a second page is
                // needed.
                Report report = SalesReport(csv, 60);
                report.Prepare();
                Assert.Equal(2, report.PreparedPages.Count);
                List<string> second = Texts(report.PreparedPages.GetPage(1));
                Assert.Equal("Sales, page 2 of 2", second[0]);
                Assert.Contains("Total 60", second);
                Assert.Equal("Page 2", second[second.Count - 1]);
                // the page footer sits at the bottom of the printable area; the data bands stop above it
                ReportPage first = report.PreparedPages.GetPage(0);
                BandBase footer = first.Bands[first.Bands.Count - 1];
                // The footer is 20 high, so its Top is the page height minus 20.
                Assert.Equal(first.Height - 20, footer.Top, 2);
                Assert.True(first.Bands[first.Bands.Count - 2].Bottom <= footer.Top);
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void Prepare_CompilesExpressionsWithReportFunctionsAndFilters()
        {
            string csv = TempFile(".csv");
            try
            {
                Report report = SalesReport(csv, 0);
                DataBand data = (DataBand)report.FindObject("Data1");
                // The match text must equal the generated script's line breaks and indentation
                // exactly. Otherwise Replace changes nothing and the handler is not added.
                report.ScriptText = report.ScriptText.Replace("public class ReportScript\r\n  {\r\n",
                    "public class ReportScript\r\n  {\r\n    private void Data1_BeforePrint(object sender, EventArgs e) { NameText.Text = \"#[Sales.Name]\"; }\r\n");
                data.BeforePrintEvent = "Data1_BeforePrint";
                // Every name has three letters, so only Eve is dropped. East's total becomes 5.
                data.Filter = "[Sales.Name] != \"Eve\" && [Sales.Name].Length == 3";
                ((TextObject)report.FindObject("Head")).Text = "[ToWords(123.45, \"USD\")] / [ToRoman(1994)] / [2 + 3]";
                report.Prepare();
                List<string> texts = Texts(report.PreparedPages.GetPage(0));
                Assert.Equal("one hundred twenty-three dollars and forty-five cents / MCMXCIV / 5", texts[0]);
                Assert.Contains("#Bob", texts);
                Assert.DoesNotContain("#Eve", texts);
                Assert.Contains(RegisteredObjects.Functions, m => m.Name == "ToWords");
                Assert.Contains("Total 5", texts);
                // The result 1m means the data source is still on the last printed row, Cid, whose
                // Amount is 7.
                Assert.Equal(1m, report.Calc("[Sales.Amount] == 7 ? 1m : 7m"));
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void Prepare_PrintsChildOverlayAndSubreportBands()
        {
            string csv = TempFile(".csv");
            try
            {
                Report report = SalesReport(csv, 0);
                ReportPage page = (ReportPage)report.Pages[0];
                // Removes the group bands, so only the title, its child, the summary and the
                // subreport print data.
                page.Bands.Clear();
                page.ReportTitle = new ReportTitleBand() { Name = "Title", Height = 20 };
                page.ReportTitle.Child = new ChildBand() { Name = "TitleChild", Height = 20 };
                page.ReportTitle.Child.Objects.Add(new TextObject() { Name = "ChildText", Width = 100, Height = 20, Text = "child" });
                page.Overlay = new OverlayBand() { Name = "Overlay1", Height = 20 };
                page.Overlay.Objects.Add(new TextObject() { Name = "OverlayText", Width = 100, Height = 20, Text = "overlay [SubCount]" });
                ReportPage sub = new ReportPage() { Name = "Page2" };
                report.Pages.Add(sub);
                DataBand subData = new DataBand() { Name = "SubData", Height = 20, DataSource = report.GetDataSource("Sales"), Filter = "[Sales.Region] == \"East\"" };
                subData.Objects.Add(new TextObject() { Name = "SubText", Width = 100, Height = 20, Text = "[Sales.Name]" });
                sub.Bands.Add(subData);
                // Counts SubData's rows; the East filter leaves Bob and Eve, hence "overlay 2".
                report.Dictionary.Totals.Add(new Total() { Name = "SubCount", TotalType = TotalType.Count, Evaluator = subData });
                page.ReportSummary = new ReportSummaryBand() { Name = "Summary", Height = 20 };
                // The subreport's Left of 50 becomes the Left of the bands it prints.
                page.ReportSummary.Objects.Add(new SubreportObject() { Name = "Subreport1", Left = 50, Width = 100, Height = 20, ReportPage = sub });
                report.Prepare();
                Assert.Equal(1, report.PreparedPages.Count);
                ReportPage prepared = report.PreparedPages.GetPage(0);
                Assert.Equal(new[] { "child", "Sales, page 1 of 1", "Bob", "Eve", "Page 1", "overlay 2" }, Texts(prepared).ToArray());
                // Index 4 comes after the title, its child, the page header and the summary. Top
                // 60 is three 20-high bands above it, and Left 50 comes from the subreport.
                BandBase bob = prepared.Bands[4];
                Assert.Equal(new System.Drawing.PointF(50, 60), new System.Drawing.PointF(bob.Left, bob.Top));
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void Prepare_FillsTableCellsFromTheRow()
        {
            string csv = TempFile(".csv");
            try
            {
                Report report = SalesReport(csv, 0);
                DataBand data = (DataBand)report.FindObject("Data1");
                data.Objects.Clear();
                FastReport.Table.TableObject table = new FastReport.Table.TableObject() { Name = "Table1", ColumnCount = 1, RowCount = 1 };
                table[0, 0].Text = "[Sales.Name]";
                data.Objects.Add(table);
                report.Prepare();
                List<string> texts = Texts(report.PreparedPages.GetPage(0));
                Assert.Contains("Ann", texts);
                Assert.Contains("Eve", texts);
                // The placeholder must be gone, so every cell was evaluated per row rather than
                // copied.
                Assert.DoesNotContain("[Sales.Name]", texts);
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void Prepare_GivesCheckBoxesAndGaugesTheValuesOfTheirExpressions()
        {
            string csv = TempFile(".csv");
            try
            {
                Report report = SalesReport(csv, 0);
                DataBand data = (DataBand)report.FindObject("Data1");
                // Objects[0] is NameText, and these become [1] and [2]; the indexes read below
                // depend on this order.
                data.Objects.Add(new CheckBoxObject() { Name = "Check1", Left = 200, Width = 20, Height = 20, Expression = "Convert.ToInt32([Sales.Amount]) > 5" });
                data.Objects.Add(new FastReport.Gauge.Linear.LinearGauge() { Name = "Gauge1", Left = 220, Width = 100, Height = 20, Expression = "[Sales.Amount]" });
                report.Prepare();
                List<double> values = new List<double>();
                foreach (BandBase band in report.PreparedPages.GetPage(0).Bands)
                {
                    // Skips headers, footers and group bands, which hold no gauge.
                    if (band.Name != "Data1")
                        continue;
                    double value = ((FastReport.Gauge.GaugeObject)band.Objects[2]).Value;
                    Assert.Equal(value > 5, ((CheckBoxObject)band.Objects[1]).Checked);
                    values.Add(value);
                }
                // Amounts in print order: East/Oslo Bob 5 and Eve 1, then West/Lyon Ann 10 and Dan
                // 3, then Nice Cid 7.
                Assert.Equal(new double[] { 5, 1, 10, 3, 7 }, values.ToArray());
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void SavePrepared_LoadPrepared_RoundTrip()
        {
            string csv = TempFile(".csv");
            string fpx = TempFile(".fpx");
            try
            {
                Report report = SalesReport(csv, 60);
                report.Prepare();
                report.SavePrepared(fpx);
                Report loaded = new Report();
                loaded.LoadPrepared(fpx);
                Assert.Equal(2, loaded.PreparedPages.Count);
                Assert.Equal(Texts(report.PreparedPages.GetPage(1)), Texts(loaded.PreparedPages.GetPage(1)));
                // On page 2 the last band is the page footer, so the one before it must be the
                // region's group footer.
                Assert.IsType<GroupFooterBand>(loaded.PreparedPages.GetPage(1).Bands[loaded.PreparedPages.GetPage(1).Bands.Count - 2]);
            }
            finally
            {
                File.Delete(csv);
                File.Delete(fpx);
            }
        }
    }
}
