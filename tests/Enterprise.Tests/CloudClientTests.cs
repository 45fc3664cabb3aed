using System;
using System.Drawing;
using System.Windows.Forms;
using Reporting.Controls;
using Reporting.Layout.Text;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using App.Reporting.Folders;
using App.Reporting.Hub;
using App.Reporting.Session;
using Catalog;
using CloudAccounts;
using CloudDataSourceServices;
using CloudFiles;
using CloudTemplates;
using DataSourceConnectionRequests;
using DataSourceNameRequests;
using FastReport.Auth;
using FastReport.Cloud.FastReport;
using FastReport.Cloud.FastReport.Models.DataSource;
using FastReport.Utils;
using Labels;
using Stubs.CloudServer;
using FileListing;
using ExportModels;
using Xunit;

namespace Enterprise.Tests
{
    public class CloudClientTests : IDisposable
    {
        /// <summary>
        /// The stub server accepts only this key. BadKey test relies on any other key being
        /// refused.
        /// </summary>
        private readonly CloudServer server = new CloudServer("test-key");
        private readonly string url;

        public CloudClientTests()
        {
            // Port 0 makes the OS pick a free port. The probe is stopped so the stub server can
            // bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server.Start(port);
            url = "http://127.0.0.1:" + port;
            Config.Folder = Path.Combine(Path.GetTempPath(), "fr-cloud-tests");
            FRCloudOptions.Instance.SetServerUrl(url);
        }

        public void Dispose()
        {
            // xUnit builds a new instance for each test, so every test gets its own server, which
            // is stopped here.
            server.Stop();
        }

        private static AuthService KeyAuth(string key)
        {
            AuthService auth = new AuthService();
            auth.User.ApiKey = key;
            return auth;
        }

        /// <summary>
        /// This helper hides System.IO.File inside the class, which is why the file calls are fully
        /// qualified. Each 'x' is one UTF-8 byte, so Content holds size bytes.
        /// </summary>
        private static ReportBase File(string name, int size)
        {
            return new ReportBase { Name = name, Content = Encoding.UTF8.GetBytes(new string('x', size)) };
        }

        [Fact]
        public void SignInThroughBrowserGivesBearerAccessAndSignOutResets()
        {
            // xdg-open stands in for the browser: it leaves the address for the test, which follows its redirects
            string bin = Path.Combine(Path.GetTempPath(), "fr-cloud-browser");
            string address = Path.Combine(bin, "address.txt");
            Directory.CreateDirectory(bin);
            string open = Path.Combine(bin, "xdg-open");
            // The script writes to a temp file and then renames it, so the test never reads a
            // half-written address.
            System.IO.File.WriteAllText(open, "#!/bin/sh\necho \"$1\" > \"" + address + ".tmp\" && mv \"" + address + ".tmp\" \"" + address + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + open).WaitForExit();
            // Putting the folder first on PATH makes this script the xdg-open that is found. The
            // script is a shell script, so this test needs a Unix-like system.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            Action<Action> browse = action =>
            {
                System.IO.File.Delete(address);
                System.Threading.Tasks.Task task = System.Threading.Tasks.Task.Run(action);
                // Waits up to 200 × 50 ms = 10 s for the address.
                for (int i = 0; i < 200 && !System.IO.File.Exists(address); i++)
                    System.Threading.Thread.Sleep(50);
                // Requesting the address and following its redirects completes the sign-in or
                // sign-out the task waits on.
                WebRequest.Create(System.IO.File.ReadAllText(address).Trim()).GetResponse().Close();
                // Wait rethrows any exception from the sign-in or sign-out call.
                task.Wait();
            };

            AuthService auth = new AuthService();
            auth.Settings.Host = url;
            browse(auth.SignIn);
            Assert.True(auth.User.IsAuthenticated);
            Assert.Equal("Cloud User", auth.User.DisplayName);
            Assert.Equal("user@example.com", auth.User.DisplayEmail);
            // The token must last more than 50 minutes from now.
            Assert.True(auth.User.ExpiresIn > DateTime.Now.AddMinutes(50));
            Assert.True(auth.CanRefresh);
            Assert.True(auth.Refresh());
            Assert.Equal("ws-main", new CloudAccountClient(auth).GetAccountInfo().DefaultSubscription);

            browse(auth.SignOut);
            Assert.False(auth.User.IsAuthenticated);
        }

        [Fact]
        public void ReportsAreFiledListedRenamedDownloadedAndDeleted()
        {
            ReportSession.Setup(new ReportServiceHub(KeyAuth("test-key")), OpenMode.Reports);
            Assert.Equal("Main", ReportSession.GetWorkspace().Name);
            Assert.Equal(2, ReportSession.GetShards().Count);

            CloudFile folder = CloudTemplateStore.CreateFolder(ReportSession.GetWorkspace().ReportsFolder.FolderId, new CatalogItem { Name = "Sales" });
            CloudFile big = CloudTemplateStore.Upload(folder.Id, File("b-big.frx", 30));
            CloudTemplateStore.Upload(folder.Id, File("a-small.frx", 10));
            CloudTemplateStore.Upload(folder.Id, File("c-other.frx", 20));

            QueryOptions.QueryOptions options = new QueryOptions.QueryOptions();
            options.SetSortOrder(FileSortField.Size);
            options.Desc = true;
            options.SetLimit(2);
            FileListing.FileListPage page = CloudTemplateStore.GetFiles(folder.Id, options);
            // Count is the total of all three files, even though the limit of 2 caps the page.
            Assert.Equal(3, page.Count);
            Assert.Equal(new[] { "b-big.frx", "c-other.frx" }, page.Files.Select(f => f.Name));
            // Offset 2 skips the two largest files and leaves the smallest.
            options.SetOffset(2);
            Assert.Equal("a-small.frx", CloudTemplateStore.GetFiles(folder.Id, options).Files.Single().Name);

            options = new QueryOptions.QueryOptions();
            options.SetFilter("small");
            Assert.Equal("a-small.frx", CloudTemplateStore.GetFiles(folder.Id, options).Files.Single().Name);

            Assert.Equal("renamed.frx", CloudTemplateStore.Rename(big, new NamedItem { Name = "renamed.frx" }).Name);
            // Renaming keeps the file's id, so the download still works through the old object.
            Assert.Equal(new string('x', 30), Encoding.UTF8.GetString(CloudTemplateStore.DownloadFile(big.Id).Stream.ToArray()));

            CloudTemplateStore.Delete(big);
            Assert.Equal(2, CloudTemplateStore.GetFiles(folder.Id, null).Count);
            CloudTemplateStore.Delete(folder);
            // Deleting the folder removes it from the reports folder, which leaves that folder
            // empty.
            Assert.Equal(0, CloudTemplateStore.GetFiles(ReportSession.GetWorkspace().ReportsFolder.FolderId, null).Count);
        }

        [Fact]
        public void TemplatesAreKeptInTheTemplatesStore()
        {
            ReportSession.Setup(new ReportServiceHub(KeyAuth("test-key")), OpenMode.Template);
            string folderId = ReportSession.GetWorkspace().TemplatesFolder.FolderId;
            CloudFile template = CloudTemplateStore.Upload(folderId, File("invoice.frx", 5));
            Assert.Equal(FileKind.File, template.Type);
            Assert.Equal("invoice.frx", CloudTemplateStore.GetFiles(folderId, null).Files.Single().Name);
            Assert.Equal(5, CloudTemplateStore.DownloadFile(template.Id).Stream.Length);
        }

        [Fact]
        public void DataSourceKeepsItsConnectionString()
        {
            ReportSession.Setup(new ReportServiceHub(KeyAuth("test-key")), OpenMode.Reports);
            CloudDataSourceInfo created = CloudDataSourceService.Create(new CloudDataSourceInfo
            {
                Name = "Northwind",
                ConnectionType = DataSourceConnectionType.MSSQL,
                ConnectionString = "Data Source=db;Initial Catalog=Northwind",
                GroupId = ReportSession.GetWorkspace().Id
            });
            CloudDataSourceService.UpdateConnection(created.ConnectionId, new DataSourceConnectionUpdate { ConnectionString = "Data Source=db2" });
            CloudDataSourceService.UpdateName(created.ConnectionId, new DataSourceNameUpdate { Name = "Orders" });

            CloudDataSourceInfo read = CloudDataSourceService.GetDataSources(new DataSourceQuery()).Items.Single();
            Assert.Equal("Orders", read.Name);
            Assert.Equal(DataSourceConnectionType.MSSQL, read.ConnectionType);
            Assert.Equal("Data Source=db2", CloudDataSourceService.Get(created.ConnectionId).ConnectionString);
        }

        [Fact]
        public void BadKeyIsRefusedAndExpiredTariffAnswers402()
        {
            WebException refused = Assert.Throws<WebException>(() => new FolderCatalog(KeyAuth("wrong")).GetWorkspaces());
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);

            ReportSession.Setup(new ReportServiceHub(KeyAuth("test-key")), OpenMode.Reports);
            Workspaces.Workspace expired = ReportSession.GetShards().Single(w => w.Id == server.ExpiredWorkspaceId);
            WebException unpaid = Assert.Throws<WebException>(() => CloudTemplateStore.GetFiles(expired.ReportsFolder.FolderId, null));
            Assert.Equal(HttpStatusCode.PaymentRequired, ((HttpWebResponse)unpaid.Response).StatusCode);
        }

        private sealed class PathBar : HostControl
        {
            public void ClickAt(int x)
            {
                // Clicks halfway down the bar, at the given x.
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, Height / 2, 0));
            }
        }

        [Fact]
        public void PathBarRaisesFolderClicksAndPutsFirstFoldersInTheDropDown()
        {
            using (PathBar bar = new PathBar { Size = new Size(1000, 26) })
            {
                foreach (string name in new[] { "Reports", "Sales", "2024" })
                    bar.GetItems().Add(new TextLayoutItem { Text = name, Tag = name });
                bar.RefreshItems();
                Assert.Equal(string.Join(Path.DirectorySeparatorChar.ToString(), "Reports", "Sales", "2024"), bar.Path);

                object clicked = null;
                bar.AddItemClickHandler((s, e) => clicked = ((TextLayoutItem)s).Tag);
                // One pixel inside the second item's left edge hits that item and not its
                // neighbour.
                bar.ClickAt(bar.GetItems()[1].Left + 1);
                Assert.Equal("Sales", clicked);
                Assert.Empty(bar.GetOverflowItems());

                // At 60 pixels only the last folder stays visible. The first folders move to the
                // drop-down in order.
                bar.Width = 60;
                Assert.Equal(new[] { "Reports", "Sales" }, bar.GetOverflowItems().Select(i => i.Text));
            }
        }
    }
}
