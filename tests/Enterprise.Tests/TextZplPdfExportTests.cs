using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FastReport;
using FastReport.Export.Pdf;
using FastReport.Export.Text;
using FastReport.Export.Zpl;
using FastReport.Forms;
using FastReport.Preview;
using Xunit;

namespace Enterprise.Tests
{
    public class TextZplPdfExportTests
    {
        /// <summary>
        /// Applies setup before Prepare so its changes reach the prepared pages. The job runs
        /// inside the try, so the CSV exists for the whole run and is deleted even if the job
        /// throws.
        /// </summary>
        private static string Run(Func<Report, string> job, Action<Report> setup = null, int extraRows = 0)
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                Report report = ReportEngineTests.SalesReport(csv, extraRows);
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

        internal static string Export(FastReport.Export.ExportBase export, Report report, Encoding encoding)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                export.Export(report, stream);
                return encoding.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Reads a private instance field by name. A renamed field makes GetField return null, and
        /// the call then fails with NullReferenceException.
        /// </summary>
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
                // The same export object runs a second time without frames. The split on '#' below
                // works only while neither output contains '#'.
                export.Frames = false;
                export.AvoidDataLoss = false;
                return framed + "\n#\n" + Export(export, report, Encoding.UTF8);
            }, report => ((TextObject)report.FindObject("NameText")).Border.Lines = BorderLines.All);
            string[] parts = text.Split('#');
            string[] framed = parts[0].Split(new[] { "\r\n" }, StringSplitOptions.None);
            // the page header at column 0, the framed data rows inside their boxes, one page ending with a form feed
            Assert.StartsWith("Sales, page 1 of 1", framed[0]);
            string ann = framed.First(l => l.Contains("1. Ann: 10"));
            // Eleven characters: the frame's '|' followed by the ten of "1. Ann: 10".
            Assert.Equal("|1. Ann: 10", ann.TrimEnd().Substring(0, 11));
            Assert.Contains(framed, l => Regex.IsMatch(l, @"^\+-+\+$"));
            // One form feed means one page.
            Assert.Equal(1, parts[0].Count(c => c == '\f'));
            Assert.StartsWith("1. Ann: 10", parts[1].Split(new[] { "\r\n" }, StringSplitOptions.None).First(l => l.Contains("Ann")));
            Assert.DoesNotContain("+", parts[1]);
        }

        [Fact]
        public void TextExportForm_FromThePreviewShowsTheLivePreview()
        {
            string preview = Run(report =>
            {
                string shown = null;
                // The test relies on control.Export not returning while the form is open. This
                // WinForms timer ticks on the same thread's message loop every 50 ms until the
                // form appears, reads it once, disposes itself and closes the form.
                Timer timer = new Timer() { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    TextExportForm form = Application.OpenForms.OfType<TextExportForm>().FirstOrDefault();
                    if (form == null)
                        return;
                    timer.Dispose();
                    shown = Field<TextBox>(form, "pb").Text + "|" + Field<ToolStripStatusLabel>(form, "lblWidth").Text;
                    form.Close();
                };
                timer.Start();
                using (PreviewControl control = new PreviewControl())
                {
                    control.AddPreviewTab(report, "Sales");
                    // the form saves by itself: closed, the preview writes nothing
                    Assert.Null(control.Export(new TextExport()));
                }
                return shown;
            });
            Assert.Contains("Region West", preview);
            // the optimal scale fits the longest text (18 characters and its frame in 300 px) into 190 mm of page width
            Assert.EndsWith("|48", preview);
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
                    // Index 3 is the density the asserts below treat as 600 dpi.
                    Field<ComboBox>(form, "ComboBoxZplDensity").SelectedIndex = 3;
                    form.Show();
                    // The options reach the export only by closing with DialogResult OK, as the
                    // asserts rely on.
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

        private static string Pdf(PDFExport export, int extraRows = 0)
        {
            // Code page 28591 maps every byte to one char, so string offsets equal file byte
            // offsets, as Contents and the ByteRange check need.
            return Run(report => Export(export, report, Encoding.GetEncoding(28591)), null, extraRows);
        }

        // the inflated content streams of the file
        internal static string Contents(string pdf)
        {
            StringBuilder result = new StringBuilder();
            // The pattern depends on the exact spacing the exporter writes, including the two
            // spaces after "<<".
            foreach (Match m in Regex.Matches(pdf, @"<<  /Filter /FlateDecode /Length (\d+) >>\nstream\n"))
            {
                // Skips the 2-byte zlib header and drops it together with the 4-byte Adler-32
                // trailer, leaving raw deflate data. For example, /Length 106 gives 100 bytes to
                // inflate.
                byte[] data = Encoding.GetEncoding(28591).GetBytes(pdf.Substring(m.Index + m.Length + 2, int.Parse(m.Groups[1].Value) - 6));
                using (DeflateStream inflate = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress))
                using (StreamReader reader = new StreamReader(inflate, Encoding.GetEncoding(28591)))
                    result.Append(reader.ReadToEnd());
            }
            return result.ToString();
        }

        [Fact]
        public void PdfExport_WritesAPagePerPreparedPageWithTextsAndInfo()
        {
            PDFExport export = new PDFExport();
            using (PDFExportForm form = new PDFExportForm())
            {
                form.Init(export);
                Field<TextBox>(form, "edTitle").Text = "Sales";
                Field<TextBox>(form, "edAuthor").Text = "Ann (West)";
                Field<CheckBox>(form, "cbEmbeddingFonts").Checked = false;
                form.Show();
                form.DialogResult = DialogResult.OK;
                form.Close();
            }
            // Sixty extra rows push the report onto a second page.
            string pdf = Pdf(export, 60);
            Assert.StartsWith("%PDF-1.7\n", pdf);
            Assert.Equal(2, Regex.Matches(pdf, @"/Type /Page ").Count);
            string contents = Contents(pdf);
            Assert.Contains("(Sales, page 1 of 2) Tj", contents);
            Assert.Contains("(Sales, page 2 of 2) Tj", contents);
            Assert.Contains("(1. Ann: 10) Tj", contents);
            // Parentheses inside a PDF string are escaped with a backslash, so the author is
            // written as "Ann \(West\)".
            Assert.Matches(@"/Title \(Sales\) /Author \(Ann \\\(West\\\)\)", pdf);
            Assert.DoesNotContain("/Encrypt", pdf);
            Assert.EndsWith("%%EOF\n", pdf);
        }

        [Fact]
        public void PdfExport_EncryptsWithPasswordsButNotForPdfA()
        {
            string pdf = Pdf(new PDFExport() { EmbeddingFonts = false, Title = "Sales", UserPassword = "user", AllowCopy = false });
            Assert.Matches(@"/Encrypt \d+ 0 R", pdf);
            Assert.Contains("/Filter /Standard /V 2 /R 3 /Length 128", pdf);
            // permissions: all but copying (bit 5)
            Assert.Contains("/P -532 ", pdf);
            // With encryption on, strings such as the title are stored encrypted, so the plain
            // word never appears.
            Assert.DoesNotContain("Sales", pdf);
            // PDF/A-1b disallows encryption, so the password is ignored and fonts are embedded.
            pdf = Pdf(new PDFExport() { PdfCompliance = PDFExport.PdfStandard.PdfA_1b, UserPassword = "user" });
            Assert.StartsWith("%PDF-1.4", pdf);
            Assert.DoesNotContain("/Encrypt", pdf);
            Assert.Contains("<pdfaid:part>1</pdfaid:part><pdfaid:conformance>B</pdfaid:conformance>", pdf);
            Assert.Contains("/FontFile2", pdf);
        }

        [Fact]
        public void PdfExport_DefaultOptionsDrawBarcodeBarsWithTheirModuleWidths()
        {
            string contents = Contents(Run(report => Export(new PDFExport(), report, Encoding.GetEncoding(28591)),
                report => ((ReportPage)report.Pages[0]).PageHeader.Objects.Add(new FastReport.Barcode.BarcodeObject() { Name = "Code", Left = 400, Height = 40, Text = "AB12" })));
            // Code 128 set B of "AB12": start, A, B, 1, 2, check character 19, stop; 1.25 px (0.9375 pt) a module
            string pattern = "211214" + "111323" + "131123" + "123221" + "223211" + "221132" + "2331112";
            MatchCollection bars = Regex.Matches(Regex.Match(contents, @"0 0 0 rg ((?:[\d.]+ ){4}re )+f").Value, @"([\d.]+) [\d.]+ ([\d.]+) [\d.]+ re ");
            // The pattern has 43 digits alternating bar and space widths. Bars sit at the even
            // indexes, giving (43 + 1) / 2 = 22 rectangles.
            Assert.Equal((pattern.Length + 1) / 2, bars.Count);
            float left = float.Parse(bars[0].Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            // modules sums the widths of all elements before index i. Each bar's offset from the
            // first bar is therefore modules × 0.9375 pt.
            for (int i = 0, modules = 0; i < pattern.Length; modules += pattern[i] - '0', i++)
            {
                if (i % 2 != 0)
                    continue;
                Match bar = bars[i / 2];
                Assert.Equal(modules * 0.9375, float.Parse(bar.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) - left, 1);
                Assert.Equal((pattern[i] - '0') * 0.9375, float.Parse(bar.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture), 0.011);
            }
        }

        [Fact]
        public void PdfExport_DefaultOptionsDrawQRModulesThatMeet()
        {
            string contents = Contents(Run(report => Export(new PDFExport(), report, Encoding.GetEncoding(28591)),
                report => ((ReportPage)report.Pages[0]).PageHeader.Objects.Add(new FastReport.Barcode.BarcodeObject() { Name = "QR", Left = 400, Width = 200, Height = 200,
                    Text = "AB12", Barcode = new FastReport.Barcode.BarcodeQR() { QuietZone = false } })));
            // 21 x 21 modules of 9.52 px in one path: each module's far edge is its neighbour's near edge, so 22 column and 22 row boundaries
            List<decimal[]> modules = Regex.Matches(Regex.Match(contents, @"0 0 0 rg ((?:[\d.]+ ){4}re )+f").Value, @"([\d.]+) ([\d.]+) ([\d.]+) ([\d.]+) re ").Cast<Match>()
                .Select(m => Enumerable.Range(1, 4).Select(i => decimal.Parse(m.Groups[i].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray()).ToList();
            // decimal adds the written figures exactly. A gap or overlap between neighbours would
            // add distinct edges beyond 21 + 1.
            Assert.Equal(22, modules.Select(r => r[0]).Concat(modules.Select(r => r[0] + r[2])).Distinct().Count());
            Assert.Equal(22, modules.Select(r => r[1]).Concat(modules.Select(r => r[1] + r[3])).Distinct().Count());
        }

        [Fact]
        public void PdfExport_DrawsTheWatermarkTextOverOrUnderThePage()
        {
            foreach (bool onTop in new[] { true, false })
            {
                string pdf = Run(report => Export(new PDFExport() { EmbeddingFonts = false }, report, Encoding.GetEncoding(28591)), report =>
                {
                    Watermark watermark = ((ReportPage)report.Pages[0]).Watermark;
                    watermark.Enabled = true;
                    watermark.Text = "DRAFT";
                    watermark.ShowTextOnTop = onTop;
                });
                string contents = Contents(pdf);
                // turned up the page's diagonal, the default text fill's alpha (40) as its opacity, over the texts or under them
                Assert.Matches(@"q /GS40 gs\nq 0\.5878 0\.809 -0\.809 0\.5878 [\d.]+ [\d.-]+ cm .*BT /F\d+ 60 Tf .*\n1 0 0 1 [\d.]+ [\d.]+ Tm \(DRAFT\) Tj\nET Q\nQ", contents);
                // Content drawn later in the stream lies on top, so stream order decides over or
                // under.
                Assert.Equal(onTop, contents.IndexOf("(DRAFT) Tj") > contents.IndexOf("(1. Ann: 10) Tj"));
                // Alpha 40 as opacity: 40 / 255 ≈ 0.16.
                Assert.Contains("/ExtGState << /GS40 << /ca 0.16 >> >>", pdf);
            }
        }

        [Fact]
        public void PdfExport_SignsWithACertificate()
        {
            // A unique directory keeps the key and certificate files of parallel or repeated runs
            // apart.
            string dir = Path.Combine(Path.GetTempPath(), "PdfSign_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // a self-signed certificate in a PKCS#12 file that Mono reads (3DES, SHA-1 MAC)
                string pfx = Path.Combine(dir, "cert.pfx");
                foreach (string args in new[] {
                    "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=Signer -keyout key.pem -out cert.pem",
                    "pkcs12 -export -inkey key.pem -in cert.pem -out cert.pfx -passout pass:secret -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1" })
                {
                    // Needs openssl on the PATH. Reading stderr to the end before WaitForExit
                    // keeps a full pipe from blocking the child process.
                    using (Process openssl = Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true }))
                    {
                        openssl.StandardError.ReadToEnd();
                        openssl.WaitForExit();
                    }
                }
                string pdf = Pdf(new PDFExport()
                {
                    EmbeddingFonts = false,
                    IsDigitalSignEnable = true,
                    DigitalSignCertificatePath = pfx,
                    DigitalSignCertificatePassword = "secret",
                    DigitalSignReason = "Approved"
                });
                Assert.Matches(@"/Annots \[\d+ 0 R\]", pdf);
                Assert.Matches(@"/FT /Sig .* /T \(Signature1\)", pdf);
                Assert.Contains("/SubFilter /adbe.pkcs7.detached", pdf);
                Assert.Contains("/Reason (Approved)", pdf);
                // The signed bytes are [0, a) and [b, b + c). The hex /Contents value sits between
                // them.
                Match m = Regex.Match(pdf, @"/ByteRange \[0 +(\d+) +(\d+) +(\d+)\] /Contents <([0-9A-F]+)>");
                int[] range = { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value) };
                // The second range must reach the end of the file.
                Assert.Equal(pdf.Length, range[1] + range[2]);
                byte[] bytes = Encoding.GetEncoding(28591).GetBytes(pdf.Substring(0, range[0]) + pdf.Substring(range[1]));
                // the DER sequence (30 82 length) at the start of the zero-padded hex
                string hex = m.Groups[4].Value;
                // Hex characters 4 to 7 hold the two-byte DER length, and the 4 header bytes are
                // added to it. For example, 3082 05A0 gives 4 + 1440 = 1444 bytes, leaving out the
                // zero padding.
                byte[] signature = new byte[4 + Convert.ToInt32(hex.Substring(4, 4), 16)];
                for (int i = 0; i < signature.Length; i++)
                    signature[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
                // Detached: the signed content is supplied here, not inside the signature.
                SignedCms cms = new SignedCms(new ContentInfo(bytes), true);
                cms.Decode(signature);
                // true checks the signature alone, without building a chain for the self-signed
                // certificate.
                cms.CheckSignature(true);
                Assert.Equal("CN=Signer", cms.SignerInfos[0].Certificate.Subject);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
