using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using FastReport.Forms;
using FastReport.Preview;
using FastReport.Utils;
using Xunit;

namespace Enterprise.Tests
{
    public class PreviewTests
    {
        // runs the action on the first dialog that opens, then closes it with OK
        private static void OnDialog(Action<Form> action)
        {
            // A WinForms timer ticks on the UI thread, so it keeps firing while a modal ShowDialog
            // pumps messages. Queue this before the call that opens the dialog, since that call
            // does not return until the dialog closes.
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Only modal forms match, so a window opened with Show, like the preview or
                // designer, is skipped.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                // Stopped before the action runs, so only the first dialog found is handled, even
                // if the action pumps messages.
                timer.Dispose();
                action(dialog);
                ((Button)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested children too and takes the first match. Throws
            // IndexOutOfRangeException when the name is not found.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static int CountColored(ReportPage page)
        {
            // Quarter scale keeps the scan small: 200 × 283 is 56,600 pixels, and 283/200 is near
            // the 297/210 proportion of a portrait page.
            using (Bitmap bmp = new Bitmap(200, 283))
            using (Graphics g = Graphics.FromImage(bmp))
            using (GraphicCache cache = new GraphicCache())
            {
                ObjectPainter.DrawPage(page, new FRPaintEventArgs(g, 0.25f, 0.25f, cache));
                int count = 0;
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        Color c = bmp.GetPixel(x, y);
                        // Only strongly red pixels count, so black text, grey lines and a white
                        // page add nothing.
                        if (c.R > 150 && c.G < 100 && c.B < 100)
                            count++;
                    }
                return count;
            }
        }

        [Fact]
        public void Preview_FindsTextsSavesAndOpensPages()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            string fpx = ReportEngineTests.TempFile(".fpx");
            try
            {
                Report report = ReportEngineTests.SalesReport(csv, 60);
                report.Prepare();
                using (PreviewForm form = new PreviewForm(report))
                {
                    form.Show();
                    PreviewControl preview = form.Preview;
                    Assert.Equal(2, preview.PageCount);
                    Assert.True(preview.Find("row59", false, false));
                    // PageNo counts from 1: a match on the second of two pages gives 2.
                    Assert.Equal(2, preview.PageNo);
                    Assert.False(preview.FindNext("row59", false, false));
                    Assert.False(preview.Find("Row5", false, true));
                    preview.PageNo = 1;
                    Assert.True(preview.Find("Eve", true, true));
                    Assert.Equal(1, preview.PageNo);

                    preview.Save(fpx);
                    // The second page is dropped from memory, so a count of 2 after Load shows the
                    // pages came back from the file.
                    report.PreparedPages.RemovePage(1);
                    preview.Load(fpx);
                    Assert.Equal(2, preview.PageCount);
                    Assert.Contains("Total 60", ReportEngineTests.Texts(report.PreparedPages.GetPage(1)));
                }
            }
            finally
            {
                // File.Delete does not throw for a missing file, so this also holds when the test
                // fails before Save.
                File.Delete(csv);
                File.Delete(fpx);
            }
        }

        [Fact]
        public void Preview_WatermarkAndPageSetupChangeThePreparedPage()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                Report report = ReportEngineTests.SalesReport(csv, 0);
                report.Prepare();
                using (PreviewForm form = new PreviewForm(report))
                {
                    form.Show();
                    // Taken before any watermark exists; it is asserted to be 0 below.
                    int before = CountColored(report.PreparedPages.GetPage(0));
                    OnDialog(dialog =>
                    {
                        Find<CheckBox>(dialog, "enabledCheckBox").Checked = true;
                        Find<ComboBox>(dialog, "cbWMText").Text = "DRAFT";
                    });
                    form.Preview.EditWatermark();
                    ReportPage page = report.PreparedPages.GetPage(0);
                    Assert.Equal("DRAFT", page.Watermark.Text);
                    // A red fill lets the watermark's pixels pass CountColored's test. It is
                    // stored with ModifyPage before the page is fetched again.
                    page.Watermark.TextFill = new SolidFill(Color.Red);
                    report.PreparedPages.ModifyPage(0, page);
                    Assert.Equal(0, before);
                    Assert.True(CountColored(report.PreparedPages.GetPage(0)) > 50);

                    OnDialog(dialog =>
                    {
                        Find<CheckBox>(dialog, "cbLandscape").Checked = true;
                        Find<NumericUpDown>(dialog, "nud2").Value = 25;
                    });
                    form.Preview.PageSetup();
                    page = report.PreparedPages.GetPage(0);
                    Assert.True(page.Landscape);
                    // Landscape makes the 297 mm side the width.
                    Assert.Equal(297f, page.PaperWidth);
                    Assert.Equal(25f, page.LeftMargin);
                }
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void Designer_PageSetupOpensPageSetupFormAndAppliesIt()
        {
            Report report = new Report();
            ReportPage page = new ReportPage();
            report.Pages.Add(page);
            using (FastReport.Design.StandardDesigner.DesignerForm form = new FastReport.Design.StandardDesigner.DesignerForm())
            {
                form.Designer.Report = report;
                form.Show();
                // Lets the shown designer handle its pending messages before the command runs.
                Application.DoEvents();
                Form opened = null;
                OnDialog(d => { opened = d; Find<RadioButton>(d, "rbLandscape").Checked = true; Find<TextBox>(d, "tbLeftMargin").Text = "5"; });
                // Blocks until the page-setup dialog closes; the handler queued above fills it in
                // and clicks OK.
                form.Designer.cmdPageSetup.Invoke();
                Assert.IsType<PageSetupDialogs.PageSetupForm>(opened);
                Assert.True(page.Landscape);
                // Compared to 0 decimal places.
                Assert.Equal(297, page.PaperWidth, 0);
                Assert.Equal(5, page.LeftMargin);
                Assert.True(form.Designer.Modified);
            }
        }

        [Fact]
        public void Preview_WideWindowShowsTheWholeCenteredPage()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                Report report = ReportEngineTests.SalesReport(csv, 0);
                report.Prepare();
                using (PreviewForm form = new PreviewForm(report))
                {
                    form.Show();
                    form.Size = new Size(1800, 900);
                    Application.DoEvents();
                    // First control with that type name, in depth-first order.
                    Control canvas = AllControls(form).First(c => c.GetType().Name == "DoubleBufferedPanel");
                    // the page is centered in the view: the canvas it is drawn on must reach its right edge
                    int pageWidth = (int)Math.Round(report.PreparedPages.GetPage(0).PaperWidth * Units.Millimeters);
                    // The view must be wide enough that a centred page lies well to the right of a
                    // canvas only one page wide.
                    Assert.True(canvas.Parent.ClientSize.Width > 2 * pageWidth);
                    // A centred page ends at (W + pageWidth) / 2 for a client width W, with 20
                    // pixels of slack. For example, W = 1600 and a page of 800 need a canvas at
                    // least 1190 wide.
                    Assert.True(canvas.Width >= (canvas.Parent.ClientSize.Width - 20 + pageWidth) / 2);
                }
            }
            finally
            {
                File.Delete(csv);
            }
        }

        /// <summary>
        /// Depth-first, each control before its children.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c))
                    yield return child;
            }
        }

        [Fact]
        public void Preview_ExportMenuListsExports()
        {
            using (PreviewControl preview = new PreviewControl())
            {
                // Each item's Tag holds the export Type it creates.
                ToolStripItem[] items = preview.ExportMenu.DropDownItems.Cast<ToolStripItem>().ToArray();
                Assert.Contains("Recorded (*.rec)", items.Select(i => i.Text));
                // each item makes an export that writes a file of its type, none the base of another
                Type[] types = items.Select(i => (Type)i.Tag).ToArray();
                foreach (Type type in types)
                {
                    // Activator needs a public parameterless constructor on every export type held
                    // in a Tag.
                    Assert.NotEqual("", ((FastReport.Export.ExportBase)Activator.CreateInstance(type)).FileFilter);
                    Assert.DoesNotContain(types, t => t.IsSubclassOf(type));
                }
            }
        }
    }
}
