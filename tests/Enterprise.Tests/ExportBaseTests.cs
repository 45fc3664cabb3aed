using System.Collections.Generic;
using System.IO;
using ExportPages;
using FastReport;
using FastReport.Export;
using FastReport.Utils;
using Xunit;

namespace Enterprise.Tests
{
    public class ExportBaseTests
    {
        /// <summary>
        /// records each call; Finish writes the record as one comma-separated line into the
        /// export's stream
        /// </summary>
        public class RecordingExport : ExportBase
        {
            public List<string> Calls = new List<string>();

            protected override void Start() { Calls.Add("Start"); }
            protected override void ExportPageBegin(ReportPage page) { Calls.Add("Page " + Report.PreparedPages.Count); }
            protected override void ExportBand(BandBase band) { Calls.Add(band.Name); }
            protected override void ExportPageEnd(ReportPage page) { Calls.Add("End"); }
            /// <summary>
            /// WriteLine ends the record with a line break, which the test trims off
            /// </summary>
            protected override void Finish() { ExportUtils.WriteLine(Stream, string.Join(",", Calls)); }
            protected override string GetFileFilter() { return "Recorded (*.rec)|*.rec"; }
        }

        [Fact]
        public void Export_WritesChosenPagesBandByBand()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                Report report = ReportEngineTests.SalesReport(csv, 60);
                report.Prepare();
                // "2-" means from page 2 to the last page
                RecordingExport export = new RecordingExport() { PageRange = PageRange.PageNumbers, PageNumbers = "2-" };
                using (MemoryStream stream = new MemoryStream())
                {
                    export.Export(report, stream);
                    string[] calls = System.Text.Encoding.UTF8.GetString(stream.ToArray()).Trim().Split(',');
                    // only the first three and last three calls are checked, so the bands in
                    // between may change
                    Assert.Equal(new[] { "Start", "Page 2", "PageHeader1" }, new[] { calls[0], calls[1], calls[2] });
                    Assert.Equal(new[] { "RegionFooter", "PageFooter1", "End" }, new[] { calls[calls.Length - 3], calls[calls.Length - 2], calls[calls.Length - 1] });
                }
                // the options are written like report objects: only those that differ from a new export's
                using (FRWriter writer = new FRWriter())
                using (MemoryStream stream = new MemoryStream())
                {
                    writer.Write(export);
                    writer.Save(stream);
                    string xml = System.Text.Encoding.UTF8.GetString(stream.ToArray());
                    Assert.Contains("PageRange=\"PageNumbers\"", xml);
                    // Zoom keeps its default, so it isn't written
                    Assert.DoesNotContain("Zoom", xml);
                }
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void ExportMatrix_LaysObjectsOnGridWithPageBreaks()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                Report report = ReportEngineTests.SalesReport(csv, 60);
                report.Prepare();
                ExportMatrix matrix = new ExportMatrix();
                // both pages go into one matrix, with a page break between them
                matrix.AddPage(report.PreparedPages.GetPage(0));
                matrix.AddPage(report.PreparedPages.GetPage(1));
                ExportPage page = matrix.Prepare();
                // columns at 0, 200 (texts) and 300 (the page header's text)
                Assert.Equal(3, page.Width);
                Assert.Equal(300f, page.GetColumnX(2));
                int first = page.GetCellIndex(0, 0);
                int x, y, colSpan, rowSpan;
                page.GetCellBounds(first, out x, out y, out colSpan, out rowSpan);
                // the text at the top-left spans two grid columns
                Assert.Equal(2, colSpan);
                Assert.Equal("Sales, page 1 of 2", page.GetComponent(first).Text);
                // the second page's title is in the first row at or below the page break
                Assert.Equal("Sales, page 2 of 2", page.GetComponent(page.GetCellIndex(0, 0 + FirstRowAt(page, page.GetPageBreakPosition(0)))).Text);
                // all objects share one style
                Assert.Equal(1, page.GetStyleCount());
            }
            finally
            {
                File.Delete(csv);
            }
        }

        /// <summary>
        /// index of the first row whose Y is not above y; for rows at 0, 20 and 40 and y = 30 it
        /// returns 2
        /// </summary>
        private static int FirstRowAt(ExportPage page, float y)
        {
            int row = 0;
            while (page.GetRowY(row) < y)
                row++;
            return row;
        }
    }
}
