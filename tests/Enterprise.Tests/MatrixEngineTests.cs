using System.Data;
using System.IO;
using System.Linq;
using AdvMatrixHeaders;
using FastReport;
using FastReport.AdvMatrix;
using FastReport.Data;
using FastReport.Matrix;
using FastReport.Table;
using Xunit;

namespace Enterprise.Tests
{
    public class MatrixEngineTests
    {
        // Sales: A 2020 10+5, A 2021 7, B 2020 1, B 2021 2, C 2021 30
        internal static Report SalesReport(ReportComponentBase matrix)
        {
            Report report = new Report();
            DataTable table = new DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Year", typeof(int));
            table.Columns.Add("Amount", typeof(int));
            // The rows are unordered and A 2020 appears twice, so the results show the matrix
            // grouping and summing on its own.
            foreach (object[] row in new[] { new object[] { "A", 2020, 10 }, new object[] { "B", 2021, 2 }, new object[] { "A", 2021, 7 },
                new object[] { "C", 2021, 30 }, new object[] { "A", 2020, 5 }, new object[] { "B", 2020, 1 } })
                table.Rows.Add(row);
            TableDataSource ds = new TableDataSource { Name = "Sales", Table = table };
            ds.InitSchema();
            report.Dictionary.DataSources.Add(ds);
            ReportPage page = new ReportPage { Name = "Page1" };
            report.Pages.Add(page);
            page.ReportTitle = new ReportTitleBand { Name = "ReportTitle1", Height = 100 };
            page.ReportTitle.Objects.Add(matrix);
            return report;
        }

        // an AdvMatrix as the designer lays it out: years (and a total) across, regions down, the cells' texts typed in
        private static AdvMatrixObject Adv(string dataCell, string totalCell)
        {
            AdvMatrixObject m = new AdvMatrixObject { Name = "Matrix1" };
            Report report = SalesReport(m);
            m.DataSource = report.GetDataSource("Sales");
            m.Data.Columns.Descriptor.Add(new HeaderDescriptor("[Sales.Year]"));
            m.Data.Columns.Descriptor.Add(new HeaderDescriptor { DisplayText = "Total" });
            m.Data.Rows.Descriptor.Add(new HeaderDescriptor("[Sales.Region]"));
            m.BuildTemplate();
            // [1, 1] is the cell under the years and [2, 1] the cell under Total. Both are in the
            // region row.
            m[1, 1].Text = dataCell;
            m[2, 1].Text = totalCell;
            return m;
        }

        private static string[] Row(TableBase t, int r)
        {
            // Cells are indexed column first: t[column, row].
            return Enumerable.Range(0, t.ColumnCount).Select(c => t[c, r].Text).ToArray();
        }

        private static TableResult Prepared(Report report)
        {
            Assert.True(report.Prepare());
            return report.PreparedPages.GetPage(0).AllObjects.OfType<TableResult>().Single();
        }

        [Fact]
        public void AdvMatrixPercentOfRowTotalAndRowTotalCells()
        {
            AdvMatrixObject m = Adv("[GetPercentOfRowTotal(Sum([Sales.Amount]))]", "[GetRowTotal(Sum([Sales.Amount]))]");
            TableResult t = Prepared(m.Report);
            Assert.Equal(new[] { "", "2020", "2021", "Total" }, Row(t, 0));
            // Row A totals 15 + 7 = 22, so its percents are 15 / 22 ≈ 0.682 and 7 / 22 ≈ 0.318.
            Assert.Equal(15.0 / 22, double.Parse(t[1, 1].Text), 6);
            Assert.Equal(7.0 / 22, double.Parse(t[2, 1].Text), 6);
            Assert.Equal("22", t[3, 1].Text);
            // C has no 2020 sale, so that cell is empty. Its 2021 value is 30 of 30, printed as
            // the fraction 1.
            Assert.Equal(new[] { "C", "", "1", "30" }, Row(t, 3));
        }

        [Fact]
        public void AdvMatrixWithAggregateCellsAsSavedPrepares()
        {
            AdvMatrixObject m = Adv("[Sum([Sales.Amount])]", "[Sum([Sales.Amount])]");
            string frx = m.Report.SaveToString();
            Assert.DoesNotContain("AllowExpressions", frx);
            Report loaded = new Report();
            loaded.LoadFromString(frx);
            ((TableDataSource)loaded.GetDataSource("Sales")).Table = ((TableDataSource)m.DataSource).Table;
            TableResult t = Prepared(loaded);
            Assert.Equal(new[] { "A", "15", "7", "22" }, Row(t, 1));
            Assert.Equal(new[] { "C", "", "30", "30" }, Row(t, 3));
        }

        [Fact]
        public void ClassicMatrixPreparesValuesWithTotals()
        {
            MatrixObject m = new MatrixObject { Name = "Matrix1" };
            Report report = SalesReport(m);
            m.DataSource = report.GetDataSource("Sales");
            m.Data.Columns.Add(new MatrixHeaderDescriptor("[Sales.Year]"));
            // The descending sort on region orders the rows C, B, A before the total row.
            m.Data.Rows.Add(new MatrixHeaderDescriptor("[Sales.Region]") { Sort = SortOrder.Descending });
            m.Data.Cells.Add(new MatrixCellDescriptor("[Sales.Amount]", MatrixAggregateFunction.Sum));
            m.BuildTemplate();
            TableResult t = Prepared(report);
            Assert.Equal(new[] { "", "2020", "2021", "Total" }, Row(t, 0));
            Assert.Equal(new[] { "C", "", "30", "30" }, Row(t, 1));
            Assert.Equal(new[] { "B", "1", "2", "3" }, Row(t, 2));
            Assert.Equal(new[] { "A", "15", "7", "22" }, Row(t, 3));
            // The column totals are 15 + 1 = 16 and 7 + 2 + 30 = 39, and the grand total is 16 +
            // 39 = 55.
            Assert.Equal(new[] { "Total", "16", "39", "55" }, Row(t, 4));
        }

        [Fact]
        public void ClassicMatrixRowHeaderWithPageBreakStartsEachValueOnANewPage()
        {
            MatrixObject m = new MatrixObject { Name = "Matrix1" };
            Report report = SalesReport(m);
            m.DataSource = report.GetDataSource("Sales");
            m.Data.Columns.Add(new MatrixHeaderDescriptor("[Sales.Year]"));
            m.Data.Rows.Add(new MatrixHeaderDescriptor("[Sales.Region]") { PageBreak = true });
            m.Data.Cells.Add(new MatrixCellDescriptor("[Sales.Amount]", MatrixAggregateFunction.Sum));
            m.BuildTemplate();
            Assert.True(report.Prepare());
            // Three regions give three pages. Page index 1 holds B.
            Assert.Equal(3, report.PreparedPages.Count);
            // each page repeats the column headers
            TableResult t = report.PreparedPages.GetPage(1).AllObjects.OfType<TableResult>().Single();
            Assert.Equal(new[] { "", "2020", "2021", "Total" }, Row(t, 0));
            Assert.Equal(new[] { "B", "1", "2", "3" }, Row(t, 1));
            t = report.PreparedPages.GetPage(2).AllObjects.OfType<TableResult>().Single();
            // The last page holds C and then the total row, after the repeated column headers.
            Assert.Equal(new[] { "Total", "16", "39", "55" }, Row(t, 2));
        }
        // the CSV file as "Sales" through the CSV connection: a Matrix summing the amounts, an AdvMatrix with their percent of the row total
        private static Report CsvSalesReport(string csv, string text)
        {
            File.WriteAllText(csv, text);
            Report report = new Report();
            TableDataSource sales = ReportEngineTests.AddSales(report, csv);
            ReportPage page = new ReportPage { Name = "Page1" };
            report.Pages.Add(page);
            page.ReportTitle = new ReportTitleBand { Name = "ReportTitle1", Height = 200 };
            MatrixObject m = new MatrixObject { Name = "Matrix1", DataSource = sales };
            page.ReportTitle.Objects.Add(m);
            m.Data.Columns.Add(new MatrixHeaderDescriptor("[Sales.Year]"));
            m.Data.Rows.Add(new MatrixHeaderDescriptor("[Sales.Region]"));
            m.Data.Cells.Add(new MatrixCellDescriptor("[Sales.Amount]", MatrixAggregateFunction.Sum));
            m.BuildTemplate();
            // Top = 100 puts the second matrix below the first, inside the 200-high title band.
            AdvMatrixObject a = new AdvMatrixObject { Name = "Matrix2", Top = 100, DataSource = sales };
            page.ReportTitle.Objects.Add(a);
            a.Data.Columns.Descriptor.Add(new HeaderDescriptor("[Sales.Year]"));
            a.Data.Columns.Descriptor.Add(new HeaderDescriptor { DisplayText = "Total" });
            a.Data.Rows.Descriptor.Add(new HeaderDescriptor("[Sales.Region]"));
            a.BuildTemplate();
            a[1, 1].Text = "[GetPercentOfRowTotal(Sum([Sales.Amount]))]";
            a[2, 1].Text = "[GetRowTotal(Sum([Sales.Amount]))]";
            return report;
        }

        private static TableResult Result(Report report, string name)
        {
            return report.PreparedPages.GetPage(0).AllObjects.OfType<TableResult>().Single(t => t.Name == name);
        }

        [Fact]
        public void MatrixAndAdvMatrixOverCsvFile_AddTheAmounts()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                // a row without an amount leaves the column numeric and counts as nothing
                Report report = CsvSalesReport(csv, "Region;Year;Amount\r\nEast;2022;120\r\nEast;2022;\r\nEast;2022;30\r\nEast;2023;50\r\nWest;2022;80\r\n");
                Assert.Equal(typeof(int), report.GetDataSource("Sales").Columns.FindByName("Amount").DataType);
                Assert.True(report.Prepare());
                // East 2022 is 120 + 30 = 150, and with 2023's 50 the total is 200.
                Assert.Equal(new[] { "East", "150", "50", "200" }, Row(Result(report, "Matrix1"), 1));
                TableResult t = Result(report, "Matrix2");
                // 150 / 200 = 0.75.
                Assert.Equal(0.75, double.Parse(t[1, 1].Text), 6);
                Assert.Equal("200", t[3, 1].Text);
            }
            finally
            {
                // The file is deleted in finally so it goes even when an assert fails.
                File.Delete(csv);
            }
        }

        [Fact]
        public void CsvColumnTypedInTheFrx_IsReadAsItsType()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                // a fraction makes the file's column Decimal; the .frx makes it Int32
                string frx = CsvSalesReport(csv, "Region;Year;Amount\r\nEast;2022;120\r\nEast;2022;30.4\r\n").SaveToString();
                string column = "<Column Name=\"Amount\" DataType=\"System.Decimal\"/>";
                Assert.Contains(column, frx);
                Report report = new Report();
                // Only the column's type in the report changes. The file still holds 30.4.
                report.LoadFromString(frx.Replace(column, "<Column Name=\"Amount\" DataType=\"System.Int32\"/>"));
                Assert.True(report.Prepare());
                // Read as Int32, 120 and 30.4 sum to 150. With a single year the row has only the
                // region, 2022 and Total.
                Assert.Equal(new[] { "East", "150", "150" }, Row(Result(report, "Matrix1"), 1));
            }
            finally
            {
                File.Delete(csv);
            }
        }
    }
}
