using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using FastReport.Dialog;
using FastReport.Import.StimulSoft;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// dialog pages shown during Prepare, answered from the form's Shown event
    /// </summary>
    public class DialogPageTests
    {
        /// <summary>
        /// a report in the imported format: a dialog with a text box and an OK button giving OK,
        /// and a title text that prints the text box's value in braces
        /// </summary>
        private const string Mrt = @"<?xml version=""1.0"" encoding=""utf-8""?>
<StiSerializer version=""1.02"" type=""Net"" application=""StiReport"">
  <Dictionary Ref=""1"" type=""Dictionary"" isKey=""true""><Databases isList=""true"" count=""0"" /></Dictionary>
  <Pages isList=""true"" count=""2"">
    <Form1 Ref=""2"" type=""Dialog"" isKey=""true"">
      <Components isList=""true"" count=""2"">
        <TextBox1 Ref=""3"" type=""MultiLine"" isKey=""true""><ClientRectangle>8,8,200,40</ClientRectangle><Name>TextBox1</Name></TextBox1>
        <ButtonOk Ref=""4"" type=""ButtonImage"" isKey=""true""><ClientRectangle>8,60,80,24</ClientRectangle><DialogResult>OK</DialogResult><Name>ButtonOk</Name><Text>OK</Text></ButtonOk>
      </Components>
      <Margins>0,0,300,140</Margins><Name>Form1</Name><Text>Who?</Text>
    </Form1>
    <Page1 Ref=""5"" type=""Page"" isKey=""true"">
      <Components isList=""true"" count=""1"">
        <ReportTitleBand1 Ref=""6"" type=""ReportTitleBand"" isKey=""true"">
          <ClientRectangle>0,0,19,2</ClientRectangle>
          <Components isList=""true"" count=""1"">
            <Text1 Ref=""7"" type=""Text"" isKey=""true""><ClientRectangle>0,0,10,1</ClientRectangle><Conditions isList=""true"" count=""0"" /><Name>Text1</Name><Text>Hello {TextBox1.Text}</Text></Text1>
          </Components>
          <Name>ReportTitleBand1</Name>
        </ReportTitleBand1>
      </Components>
      <Guid>5c1d</Guid><Margins>1,1,1,1</Margins><Name>Page1</Name><PageHeight>29.7</PageHeight><PageWidth>21</PageWidth><PaperSize>A4</PaperSize>
    </Page1>
  </Pages>
  <ReferencedAssemblies isList=""true"" count=""1""><value>System.Dll</value></ReferencedAssemblies>
  <ReportAlias>Report</ReportAlias><ReportName>Greeting</ReportName><ReportUnit>Centimeters</ReportUnit>
  <Script>namespace Reports { public class Report : StiReport { } }</Script><ScriptLanguage>CSharp</ScriptLanguage>
  <Styles isList=""true"" count=""0"" />
</StiSerializer>";

        // a new dialog page (its default OK and Cancel buttons) with a text box and a check box, and a report page
        // that prints them; saved as .frx and loaded back, as the program reads it
        private static Report DialogReport()
        {
            Report report = new Report();
            DialogPage dialog = new DialogPage() { Name = "Form1" };
            report.Pages.Add(dialog);
            // adds the dialog's default OK and Cancel buttons
            dialog.SetDefaults();
            dialog.AddChild(new TextBoxControl() { Name = "TextBox1", Left = 8, Top = 8 });
            dialog.AddChild(new CheckBoxControl() { Name = "CheckBox1", Left = 8, Top = 40 });
            ReportPage page = new ReportPage() { Name = "Page1" };
            report.Pages.Add(page);
            page.ReportTitle = new ReportTitleBand() { Name = "ReportTitle1", Height = 20 };
            // with "Ann" typed and the box checked, this prints "Ann, True"
            page.ReportTitle.Objects.Add(new TextObject() { Name = "Text1", Width = 300, Height = 20, Text = "[TextBox1.Text], [CheckBox1.Checked]" });
            using (MemoryStream stream = new MemoryStream())
            {
                // saved and loaded back, so the test runs the dialog as read from a .frx
                report.Save(stream);
                stream.Position = 0;
                Report loaded = new Report();
                loaded.Load(stream);
                return loaded;
            }
        }

        // the user's part: when the dialog shows, types into its controls and clicks the button with the given text
        internal static void AnswerDialog(Report report, Action<DialogPage> type, string button)
        {
            // throws unless the report has exactly one dialog page
            DialogPage dialog = report.Pages.OfType<DialogPage>().Single();
            // subscribed before Prepare; the handler runs when Prepare shows the form
            dialog.Form.Shown += (s, e) =>
            {
                type(dialog);
                // exactly one button must carry that text
                dialog.Form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                // a button that gives no result leaves the form open: close it rather than wait
                if (dialog.Form.DialogResult == DialogResult.None)
                    dialog.Form.Close();
            };
        }

        [Fact]
        public void Prepare_DialogClosedByOk_PrintsWhatWasTyped()
        {
            Report report = DialogReport();
            AnswerDialog(report, d =>
            {
                d.Form.Controls.OfType<TextBox>().Single().Text = "Ann";
                d.Form.Controls.OfType<CheckBox>().Single().Checked = true;
            }, "OK");
            Assert.True(report.Prepare());
            Assert.Contains("Ann, True", ReportEngineTests.Texts(report.PreparedPages.GetPage(0)));
        }

        [Fact]
        public void Prepare_DialogClosedByCancel_ReturnsFalse()
        {
            Report report = DialogReport();
            AnswerDialog(report, d => d.Form.Controls.OfType<TextBox>().Single().Text = "Ann", "Cancel");
            // cancelling the dialog stops Prepare before any page is prepared
            Assert.False(report.Prepare());
            Assert.Equal(0, report.PreparedPages.Count);
        }

        [Fact]
        public void Prepare_ImportedMrtDialog_OkByItsButtonPrintsText()
        {
            // a unique name per run; the finally block deletes the file even when an assert fails
            string mrt = Path.Combine(Path.GetTempPath(), "DialogPageTests_" + Guid.NewGuid().ToString("N") + ".mrt");
            File.WriteAllText(mrt, Mrt);
            try
            {
                Report report = new Report();
                // the importer reads from a path, so the text is written to a file first
                new StimulSoftImport().LoadReport(report, mrt);
                AnswerDialog(report, d => d.Form.Controls.OfType<TextBox>().Single().Text = "Ann", "OK");
                Assert.True(report.Prepare());
                Assert.Contains("Hello Ann", ReportEngineTests.Texts(report.PreparedPages.GetPage(0)));
            }
            finally
            {
                File.Delete(mrt);
            }
        }
    }
}
