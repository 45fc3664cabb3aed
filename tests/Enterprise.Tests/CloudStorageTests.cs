using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using FastReport;
using FastReport.Cloud.StorageClient.Dropbox;
using FastReport.Cloud.StorageClient.FastCloud;
using FastReport.Cloud.StorageClient.Ftp;
using FastReport.Cloud.StorageClient.GoogleDrive;
using FastReport.Cloud.StorageClient.SkyDrive;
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

        // shows the form, fills it and clicks OK, as the preview's Send to cloud menu opens it
        private static void Send(Form form, Action<Form> fill)
        {
            using (form)
            {
                form.Show();
                fill(form);
                ((Button)form.AcceptButton).PerformClick();
            }
        }

        [Fact]
        public void Ftp_UploadLandsOnServer_RefusedLoginGivesMessage()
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
                new FtpStorageClient("127.0.0.1:" + port, "user", "secret").SaveReport(report, null);
                Assert.Equal(prepared, File.ReadAllBytes(Path.Combine(folder, "Report.fpx")));
                CloudStorageException error = Assert.Throws<CloudStorageException>(() => new FtpStorageClient("127.0.0.1:" + port, "user", "wrong").SaveReport(report, null));
                Assert.Equal(Res.Get("Export,Cloud,FtpUploadError,ProtocolError"), error.Message);
            }
            finally
            {
                ftp.Kill();
            }
        }

        [Fact]
        public void DropboxGoogleDriveAndFastCloudForms_UploadTheReport()
        {
            // the Dropbox token made in its app console: the stand-in takes its API key for one
            Config.Root.FindItem("ExportSettings").FindItem("Dropbox").SetProp("AccessToken", "test-key");
            Send(new DropboxStorageClientForm("", report), f => { });
            Assert.Equal(prepared, server.GetStoredFile("Dropbox", "Report.fpx"));

            // no Google token yet: the browser form signs in and the code is exchanged for a token
            XmlItem google = Config.Root.FindItem("ExportSettings").FindItem("GoogleDrive");
            google.SetProp("ClientId", "app");
            google.SetProp("ClientSecret", "secret");
            Send(new GoogleDriveStorageClientForm(new ClientInfo("", "", ""), report), f => { });
            Assert.Equal(prepared, server.GetStoredFile("GoogleDrive", "Report.fpx"));
            Assert.NotEqual("", google.GetProp("AccessToken"));

            Send(new FastCloudStorageClientSimpleForm(report), f =>
            {
                f.Controls.Find("tbName", true)[0].Text = "user@example.com";
                f.Controls.Find("tbPassword", true)[0].Text = "test-key";
            });
            Assert.Equal(prepared, server.GetStoredFile("FastCloud", "Report.fpx"));
            Assert.Equal("user@example.com", Config.Root.FindItem("Cloud").FindItem("FastCloudImportExport").GetProp("FastCloudEmail"));
        }
    }
}
