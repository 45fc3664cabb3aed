using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FastReport;
using FastReport.Export.Text;
using FastReport.Export.Zpl;
using FastReport.Forms;
using Xunit;

namespace Enterprise.Tests
{
    public class TextZplPdfExportTests
    {
        private static string Run(Func<Report, string> job, Action<Report> setup = null)
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                Report report = ReportEngineTests.SalesReport(csv, 0);
                if (setup != null)
                    setup(report);
                report.Prepare();
                return job(report);
            }
            finally
            {
                File.Delete(csv);
            }
        }

        private static string Export(FastReport.Export.ExportBase export, Report report, Encoding encoding)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                export.Export(report, stream);
                return encoding.GetString(stream.ToArray());
            }
        }

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void TextExport_LaysTextsInTheirColumnsWithFrames()
        {
            string text = Run(report =>
            {
                TextExport export = new TextExport() { TextFrames = true };
                string framed = Export(export, report, Encoding.UTF8);
                export.Frames = false;
                export.AvoidDataLoss = false;
                return framed + "\n#\n" + Export(export, report, Encoding.UTF8);
            }, report => ((TextObject)report.FindObject("NameText")).Border.Lines = BorderLines.All);
            string[] parts = text.Split('#');
            string[] framed = parts[0].Split(new[] { "\r\n" }, StringSplitOptions.None);
            // the page header at column 0, the framed data rows inside their boxes, one page ending with a form feed
            Assert.StartsWith("Sales, page 1 of 1", framed[0]);
            string ann = framed.First(l => l.Contains("1. Ann: 10"));
            Assert.Equal("|1. Ann: 10", ann.TrimEnd().Substring(0, 11));
            Assert.Contains(framed, l => Regex.IsMatch(l, @"^\+-+\+$"));
            Assert.Equal(1, parts[0].Count(c => c == '\f'));
            Assert.StartsWith("1. Ann: 10", parts[1].Split(new[] { "\r\n" }, StringSplitOptions.None).First(l => l.Contains("Ann")));
            Assert.DoesNotContain("+", parts[1]);
        }

        [Fact]
        public void TextExportForm_ShowsTheLivePreview()
        {
            string preview = Run(report =>
            {
                TextExport export = new TextExport();
                export.SetReport(report);
                using (TextExportForm form = new TextExportForm())
                {
                    form.Init(export);
                    return Field<TextBox>(form, "pb").Text + "|" + Field<Label>(form, "lbWarnings").Visible;
                }
            });
            Assert.Contains("Region West", preview);
            Assert.EndsWith("|False", preview);
        }

        [Fact]
        public void ZplExport_WritesOneLabelPerPageAndAFieldPerText()
        {
            string zpl = Run(report =>
            {
                ZplExport export = new ZplExport();
                using (ZplExportForm form = new ZplExportForm())
                {
                    form.Init(export);
                    Field<ComboBox>(form, "ComboBoxZplDensity").SelectedIndex = 3;
                    form.Show();
                    form.DialogResult = DialogResult.OK;
                    form.Close();
                }
                return Export(export, report, Encoding.UTF8);
            });
            Assert.Equal(1, Regex.Matches(zpl, @"\^XA").Count);
            Assert.EndsWith("^XZ\r\n", zpl);
            // 600 dpi: 210 mm wide, the header text at the margin (10 mm)
            Assert.Contains("^PW5040", zpl);
            Assert.Matches(@"\^FO240,240\^A0N,\d+,\d+\^FB\d+,\d+,0,L\^FH\^FDSales, page 1 of 1\^FS", zpl);
            Assert.Equal(14, Regex.Matches(zpl, @"\^FO\d+,\d+\^A0N.*?\^FD[^\^]+\^FS").Count);
        }
    }
}
