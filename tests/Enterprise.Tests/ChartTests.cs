using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FastReport;
using FastReport.Controls;
using FastReport.Data;
using FastReport.DataVisualization.Charting;
using FastReport.MSChart;
using Xunit;

namespace Enterprise.Tests
{
    public class ChartTests
    {
        private static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // a report over a CSV file with a chart in its title: one column series of the amounts by name
        private static Report ChartReport(string csv, out MSChartObject chart)
        {
            File.WriteAllText(csv, "Name;Amount\r\nAnn;10\r\nBob;5\r\nCid;7\r\n");
            Report report = new Report();
            TableDataSource sales = ReportEngineTests.AddSales(report, csv);
            ReportPage page = new ReportPage() { Name = "Page1" };
            report.Pages.Add(page);
            page.ReportTitle = new ReportTitleBand() { Name = "ReportTitle1", Height = 300 };
            chart = new MSChartObject() { Name = "Chart1", Width = 400, Height = 250, DataSource = sales };
            page.ReportTitle.Objects.Add(chart);
            chart.Chart.ChartAreas.Add("Default");
            chart.Chart.Legends.Add("Default");
            chart.Chart.Titles.Add(new Title() { Text = "Sales" });
            MSChartSeries series = chart.AddSeries(SeriesChartType.Column);
            series.XValue = "[Sales.Name]";
            series.YValue1 = "[Sales.Amount]";
            return report;
        }

        [Fact]
        public void ChartEditor_WritesItsChangesToTheChart()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                ChartReport(csv, out MSChartObject chart);
                Timer timer = new Timer() { Interval = 50 };
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.OfType<ChartEditor.ChartEditorForm>().FirstOrDefault(f => f.Visible);
                    if (form == null)
                        return;
                    timer.Dispose();
                    ChartEditor.ChartEditorControl editor = Get<ChartEditor.ChartEditorControl>(form, "editor");
                    // a template of the gallery, then the series, area, axis, legend and title
                    Get<ListBox>(editor, "stripLinesListBox").SelectedItem = "Berry";
                    Get<ComboBox>(editor, "seriesChartTypeCombo").SelectedItem = "Line";
                    Get<ColorComboBox>(editor, "seriesItemColorBox").SelectedItem = Color.Red;
                    editor.SetActivePageIndex(1);
                    Get<Button>(editor, "seriesNewButton").PerformClick();
                    Get<CheckBox>(editor, "area3DEnableCheck").Checked = true;
                    Get<TextBox>(editor, "axisTitleBox").Text = "Person";
                    editor.SetActivePageIndex(5);
                    Get<Button>(editor, "legendFontButton").PerformClick();
                    Get<TextBox>(editor, "seriesNameTextBox").Text = "Sales by person";
                    Get<Button>(form, "btnOk").PerformClick();
                };
                timer.Start();
                Assert.True(ChartEditor.ChartEditorForm.Edit(chart));

                Chart native = chart.Chart;
                Assert.Equal(Color.Thistle, native.BackColor);
                Assert.Equal(ChartColorPalette.Berry, native.Palette);
                Assert.Equal(SeriesChartType.Line, native.Series[0].ChartType);
                Assert.Equal(Color.Red.ToArgb(), native.Series[0].Color.ToArgb());
                Assert.Equal(2, native.Series.Count);
                Assert.Equal(2, chart.Series.Count);
                Assert.True(native.ChartAreas[0].Area3DStyle.Enable3D);
                Assert.Equal("Person", native.ChartAreas[0].AxisX.Title);
                Assert.Equal(Docking.Bottom, native.Legends[0].Docking);
                Assert.Equal(StringAlignment.Center, native.Legends[0].Alignment);
                Assert.Equal("Sales by person", native.Titles[0].Text);
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void ChartEditor_OpensOnAChartWithNoSettings()
        {
            Report report = new Report();
            report.LoadFromString("<Report><ReportPage Name=\"Page1\"><ReportTitleBand Name=\"ReportTitle1\" Height=\"300\">" +
                "<MSChartObject Name=\"Chart1\" Width=\"400\" Height=\"250\"/></ReportTitleBand></ReportPage></Report>");
            ObjectEditorsTests.OnOpen<ChartEditor.ChartEditorForm>(form => { }, "btnOk");
            Assert.True(ChartEditor.ChartEditorForm.Edit(report.FindObject("Chart1") as MSChartObject));
        }

        [Fact]
        public void SavedChart_ReloadsWithItsSeriesAreaLegendAndTitle()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            string frx = ReportEngineTests.TempFile(".frx");
            try
            {
                Report report = ChartReport(csv, out MSChartObject chart);
                chart.Chart.Series[0].ChartType = SeriesChartType.Pie;
                chart.Chart.Series[0].Color = Color.Orange;
                chart.Chart.ChartAreas[0].Area3DStyle.Enable3D = true;
                chart.Chart.ChartAreas[0].Area3DStyle.Rotation = 45;
                chart.Chart.ChartAreas[0].AxisY.Title = "Amount";
                chart.Chart.Legends[0].Docking = Docking.Left;
                chart.Chart.Titles[0].Font = new Font("Arial", 14, FontStyle.Bold);
                report.Save(frx);

                Report loaded = new Report();
                loaded.Load(frx);
                MSChartObject copy = (MSChartObject)loaded.FindObject("Chart1");
                Series series = copy.Chart.Series.FindByName("Series1");
                Assert.Equal(SeriesChartType.Pie, series.ChartType);
                Assert.Equal(Color.Orange.ToArgb(), series.Color.ToArgb());
                Assert.Equal("[Sales.Amount]", copy.Series[0].YValue1);
                Assert.Same(series, copy.Series[0].SeriesSettings);
                ChartArea area = copy.Chart.ChartAreas["Default"];
                Assert.True(area.Area3DStyle.Enable3D);
                Assert.Equal(45, area.Area3DStyle.Rotation);
                Assert.Equal(30, area.Area3DStyle.Inclination);
                Assert.Equal("Amount", area.AxisY.Title);
                Assert.Equal(Docking.Left, copy.Chart.Legends["Default"].Docking);
                Assert.Equal("Sales", copy.Chart.Titles[0].Text);
                Assert.Equal(14, copy.Chart.Titles[0].Font.Size);
                Assert.True(copy.Chart.Titles[0].Font.Bold);
                Assert.Equal(1, copy.Chart.ChartAreas.Count);
            }
            finally
            {
                File.Delete(csv);
                File.Delete(frx);
            }
        }

        [Fact]
        public void PreparedChart_TakesItsPointsFromTheData()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                Report report = ChartReport(csv, out MSChartObject chart);
                Assert.True(report.Prepare());
                MSChartObject prepared = report.PreparedPages.GetPage(0).AllObjects.OfType<MSChartObject>().Single();
                DataPointCollection points = prepared.Chart.Series[0].Points;
                Assert.Equal(new[] { "Ann", "Bob", "Cid" }, points.Select(p => p.AxisLabel).ToArray());
                Assert.Equal(new[] { 10.0, 5, 7 }, points.Select(p => p.YValues[0]).ToArray());
                // the design-time chart is left without points
                Assert.Empty(chart.Chart.Series[0].Points);
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void DeletedSeries_TakesItsChartSeriesAlong()
        {
            MSChartObject chart = new MSChartObject();
            MSChartSeries first = chart.AddSeries(SeriesChartType.Column);
            MSChartSeries second = chart.AddSeries(SeriesChartType.Line);
            first.Delete();
            Assert.Equal(1, chart.Chart.Series.Count);
            Assert.Same(second, chart.Series[0]);
            Assert.Equal(SeriesChartType.Line, second.SeriesSettings.ChartType);
        }

        [Fact]
        public void SeriesProperties_ThreeLineBreakColorIsPickedAsAColor()
        {
            Series series = new Series() { ChartType = SeriesChartType.ThreeLineBreak };
            using (Panel panel = new Panel())
            {
                ChartPropertyEditor.ChartPropertyPanelBuilder.BuildProperties(panel, series, null);
                panel.Controls.OfType<ColorComboBox>().Single(c => (string) c.Tag == "Color").SelectedItem = Color.Red;
                Assert.Equal(Color.Red.ToArgb(), ((Color) FastReport.Utils.Converter.FromString(typeof(Color), series["Color"])).ToArgb());
            }
        }
    }
}
