using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using FastReport;
using FastReport.Export;
using FastReport.Cloud.StorageClient.Ftp;
using FastReport.Preview;
using FastReport.Utils;
using Stubs.CloudServer;
using Xunit;

namespace Enterprise.Tests
{
    public class CloudStorageTests : IDisposable
    {
        private readonly CloudServer server = new CloudServer("test-key");
        private readonly Report report;
        private readonly byte[] prepared;

        // a format the test reads back: the names of the bands
        private class BandNamesExport : ExportBase
        {
            protected override string GetFileFilter()
            {
                return "Text file (*.txt)|*.txt";
            }

            protected override void ExportBand(BandBase band)
            {
                byte[] line = Encoding.UTF8.GetBytes(band.Name + "\n");
                Stream.Write(line, 0, line.Length);
            }
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public CloudStorageTests()
        {
            int port = FreePort();
            server.Start(port);
            Config.Folder = Path.Combine(Path.GetTempPath(), "fr-storage-tests");
            Config.Root.FindItem("Cloud").SetProp("StorageServerUrl", "http://127.0.0.1:" + port);
            report = ReportEngineTests.SalesReport(ReportEngineTests.TempFile(".csv"), 0);
            report.Prepare();
            using (MemoryStream ms = new MemoryStream())
            {
                report.SavePrepared(ms);
                prepared = ms.ToArray();
            }
        }

        public void Dispose()
        {
            server.Stop();
        }

        // clicks the item of the preview's Send to cloud menu; fills the form it opens and clicks OK
        private void SendFromPreview(string item, Action<Form> fill)
        {
            using (Form host = new Form())
            {
                PreviewControl preview = new PreviewControl { Dock = DockStyle.Fill };
                host.Controls.Add(preview);
                host.Show();
                preview.AddPreviewTab(report, "Report");
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (dialog == null)
                        return;
                    timer.Dispose();
                    fill(dialog);
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                timer.Start();
                preview.CloudMenu.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
            }
        }

        private static void Fill(Form form, string name, string text)
        {
            form.Controls.Find(name, true)[0].Text = text;
        }

        [Fact]
        public void Ftp_UploadFromThePreviewLandsOnServer_RefusedLoginGivesMessage()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fr-ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            int port = FreePort();
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -w -d " + folder + " -u user -P secret")
                { UseShellExecute = false, RedirectStandardError = true });
            try
            {
                for (int i = 0; i < 100; i++)
                {
                    try
                    {
                        new TcpClient("127.0.0.1", port).Close();
                        break;
                    }
                    catch (SocketException)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
                SendFromPreview("FTP", f =>
                {
                    Fill(f, "tbFtpServer", "127.0.0.1:" + port);
                    Fill(f, "tbFtpUsername", "user");
                    Fill(f, "tbFtpPassword", "secret");
                });
                Assert.Equal(prepared, File.ReadAllBytes(Path.Combine(folder, "Report.fpx")));
                using (MemoryStream ms = new MemoryStream())
                {
                    new BandNamesExport().Export(report, ms);
                    new FtpStorageClient("127.0.0.1:" + port, "user", "secret").SaveReport(report, new BandNamesExport());
                    Assert.Contains("Data", File.ReadAllText(Path.Combine(folder, "Report.txt")));
                    Assert.Equal(ms.ToArray(), File.ReadAllBytes(Path.Combine(folder, "Report.txt")));
                }
                CloudStorageException error = Assert.Throws<CloudStorageException>(() => new FtpStorageClient("127.0.0.1:" + port, "user", "wrong").SaveReport(report, null));
                Assert.Equal(Res.Get("Export,Cloud,FtpUploadError,ProtocolError"), error.Message);
            }
            finally
            {
                ftp.Kill();
            }
        }

        [Fact]
        public void FastCloud_RefusedLoginGivesMessage()
        {
            string message = null;
            CloudFormsTests.AnswerMessage("OK", m => message = m);
            SendFromPreview("FastCloud", f =>
            {
                Fill(f, "tbName", "user@example.com");
                Fill(f, "tbPassword", "wrong-key");
            });
            Assert.Contains("(400) Bad Request", message);
            Assert.Null(server.GetStoredFile("FastCloud", "Report.fpx"));
        }

        [Fact]
        public void DropboxGoogleDriveAndFastCloud_UploadFromThePreview()
        {
            // the Dropbox token made in its app console: the stand-in takes its API key for one
            Config.Root.FindItem("ExportSettings").FindItem("Dropbox").SetProp("AccessToken", "test-key");
            SendFromPreview("Dropbox", f => { });
            Assert.Equal(prepared, server.GetStoredFile("Dropbox", "Report.fpx"));

            // no Google token yet: the browser form signs in and the code is exchanged for a token
            XmlItem google = Config.Root.FindItem("ExportSettings").FindItem("GoogleDrive");
            google.SetProp("ClientId", "app");
            google.SetProp("ClientSecret", "secret");
            SendFromPreview("Google Drive", f => { });
            Assert.Equal(prepared, server.GetStoredFile("GoogleDrive", "Report.fpx"));
            Assert.NotEqual("", google.GetProp("AccessToken"));

            SendFromPreview("FastCloud", f =>
            {
                Fill(f, "tbName", "user@example.com");
                Fill(f, "tbPassword", "test-key");
            });
            Assert.Equal(prepared, server.GetStoredFile("FastCloud", "Report.fpx"));
            Assert.Equal("user@example.com", Config.Root.FindItem("Cloud").FindItem("FastCloudImportExport").GetProp("FastCloudEmail"));
            // the password is kept encrypted, and the form shows it again
            Assert.DoesNotContain("test-key", Config.Root.FindItem("Cloud").FindItem("FastCloudImportExport").GetProp("FastCloudPassword"));
            string password = null;
            SendFromPreview("FastCloud", f => password = f.Controls.Find("tbPassword", true)[0].Text);
            Assert.Equal("test-key", password);
        }
    }
}
