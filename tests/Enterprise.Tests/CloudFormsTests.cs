using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using App.Reporting.Hub;
using App.Reporting.Session;
using AppSettings;
using CloudAuth;
using CloudDataSourceServices;
using FastReport;
using FastReport.Auth;
using FastReport.Cloud.FastReport;
using FastReport.Cloud.FastReport.Models.DataSource;
using FastReport.Data;
using FastReport.Forms;
using FastReport.Utils;
using ReportBrowserDialogs;
using Stubs.CloudServer;
using Xunit;

namespace Enterprise.Tests
{
    public class CloudFormsTests : IDisposable
    {
        private readonly CloudServer server = new CloudServer("test-key");

        public CloudFormsTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server.Start(port);
            Config.Folder = Path.Combine(Path.GetTempPath(), "fr-cloud-forms-tests");
            FRCloudOptions.Instance.SetServerUrl("http://127.0.0.1:" + port);
            AuthService.Instance.Settings.Host = "http://127.0.0.1:" + port;
            AuthService.Instance.User.ApiKey = "test-key";
        }

        public void Dispose()
        {
            server.Stop();
        }

        private static void WhenFormOpens(string typeName, Action<Form> act)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
                if (form == null)
                    return;
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        private static void Name(string name)
        {
            WhenFormOpens("NameDialog", d => { ((NameDialog)d).SetName(name); ((NameDialog)d).btnOk.PerformClick(); });
        }

        private static string MessageOf(Form box)
        {
            return box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)).FirstOrDefault(t => t != null && t != box.Text);
        }

        internal static void AnswerMessage(string button, Action<string> message = null)
        {
            WhenFormOpens("MessageBoxForm", box =>
            {
                message?.Invoke(MessageOf(box));
                Controls(box).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            });
        }

        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in Controls(c))
                    yield return child;
            }
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        private static ReportBrowserForm Browser(EditMode mode, Report report)
        {
            AppEnvironment.SetOpenMode(OpenMode.Template);
            ReportBrowserForm form = new ReportBrowserForm { OpenMode = mode, Report = report };
            Assert.True(form.TryConnect(new ReportServiceHub(AuthService.Instance)));
            form.Show();
            return form;
        }

        private static void Select(ReportBrowserForm form, string name)
        {
            ListView list = Find<ListView>(form, "listView");
            list.SelectedItems.Clear();
            list.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
            Call(form, "listView_MouseClick", list, null);
        }

        private static string[] Listed(ReportBrowserForm form)
        {
            return Find<ListView>(form, "listView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void BrowserMakesFolderSavesSearchesSortsRenamesOpensAndDeletes()
        {
            Report report = new Report();
            report.ReportInfo.Name = "Invoice";
            ReportBrowserForm form = Browser(EditMode.Save, report);
            Name("Sales");
            Find<Button>(form, "bNewFolder").PerformClick();
            Assert.Equal(new[] { "Sales" }, Listed(form));
            Select(form, "Sales");
            Find<Button>(form, "bUpp").PerformClick();
            Find<TextBox>(form, "textName").Text = "Invoice";
            Find<Button>(form, "bOpen").PerformClick();
            Assert.Equal("Invoice", form.SavedFile.Name);

            report.ReportInfo.Name = "Bill, the longer one";
            form = Browser(EditMode.Save, report);
            Select(form, "Sales");
            Find<Button>(form, "bUpp").PerformClick();
            Find<TextBox>(form, "textName").Text = "Bill";
            Find<Button>(form, "bOpen").PerformClick();

            form = Browser(EditMode.Open, null);
            Select(form, "Sales");
            Find<Button>(form, "bUpp").PerformClick();
            Assert.Equal(new[] { "Bill", "Invoice" }, Listed(form));
            Call(form, "listView_ColumnClick", null, new ColumnClickEventArgs(3));
            Assert.Equal(new[] { "Invoice", "Bill" }, Listed(form));
            form.Controls.Find("search", true)[0].Text = "inv";
            Call(form, "searchBox_Search", null, EventArgs.Empty);
            Assert.Equal(new[] { "Invoice" }, Listed(form));

            Select(form, "Invoice");
            Name("Invoice 2024");
            Find<Button>(form, "bRename").PerformClick();
            Assert.Equal(new[] { "Invoice 2024" }, Listed(form));
            Select(form, "Invoice 2024");
            AnswerMessage("Yes");
            Find<Button>(form, "bDelete").PerformClick();
            Assert.Empty(Listed(form));

            form.Controls.Find("search", true)[0].Text = "";
            Call(form, "searchBox_Search", null, EventArgs.Empty);
            Select(form, "Bill");
            Find<Button>(form, "bOpen").PerformClick();
            Assert.Equal("Bill.frx", form.Result.FileName);
            Report opened = new Report();
            opened.Load(form.Result.GetStream());
            Assert.Equal("Bill, the longer one", opened.ReportInfo.Name);
        }

        [Fact]
        public void ExpiredWorkspaceShowsTheTariffMessageAndKeepsTheCurrentOne()
        {
            ReportBrowserForm form = Browser(EditMode.Open, null);
            ComboBox board = Find<ComboBox>(form, "comboBoard");
            string message = null;
            AnswerMessage("OK", m => message = m);
            board.SelectedIndex = board.Items.IndexOf("Expired");
            Assert.Equal(Res.Get("CloudBrowser,TariffExpired"), message);
            Assert.Equal("Main", ReportSession.GetWorkspace().Name);
            form.Close();
        }

        [Fact]
        public void CloudDataSourceIsPickedIntoAConnectionAndSavedBack()
        {
            ReportSession.Setup(new ReportServiceHub(AuthService.Instance), OpenMode.Reports);
            CloudDataSourceService.Create(new CloudDataSourceInfo
            {
                Name = "Northwind",
                ConnectionType = DataSourceConnectionType.MSSQL,
                ConnectionString = "Data Source=db;Initial Catalog=Northwind",
                GroupId = ReportSession.GetWorkspace().Id
            });
            WhenFormOpens("CloudDataSourceForm", f =>
            {
                ListView list = Find<ListView>(f, "listConections");
                list.Items[0].Selected = true;
                Call(f, "OnItemClick", list, null);
                Call(f, "OnOk", null, null);
                f.Close();
            });
            DataConnectionBase connection = ReportAccess.PickCloudDataSource();
            Assert.IsType<MsSqlDataConnection>(connection);
            Assert.Equal("Data Source=db;Initial Catalog=Northwind", connection.ConnectionString);

            connection.ConnectionString = "Data Source=db2";
            AnswerMessage("OK");
            ReportAccess.SaveCloudDataSource(connection);
            Assert.Equal("Data Source=db2", CloudDataSourceService.Get(connection.CloudId).ConnectionString);

            // a new connection keeps the id of the data source its first save creates
            MsSqlDataConnection fresh = new MsSqlDataConnection() { Name = "Fresh", ConnectionString = "Data Source=db3" };
            AnswerMessage("OK");
            ReportAccess.SaveCloudDataSource(fresh);
            Assert.Equal("Data Source=db3", CloudDataSourceService.Get(fresh.CloudId).ConnectionString);
        }

        [Fact]
        public void AuthFormSignsInShowsTheAccountAndSignsOut()
        {
            // xdg-open stands in for the browser: it leaves the address, which the test follows with its redirects
            string bin = Path.Combine(Path.GetTempPath(), "fr-cloud-forms-browser");
            string address = Path.Combine(bin, "address.txt");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + address + ".tmp\" && mv \"" + address + ".tmp\" \"" + address + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            Action follow = () =>
            {
                File.Delete(address);
                System.Threading.Tasks.Task.Run(() =>
                {
                    for (int i = 0; i < 200 && !File.Exists(address); i++)
                        System.Threading.Thread.Sleep(50);
                    WebRequest.Create(File.ReadAllText(address).Trim()).GetResponse().Close();
                });
            };

            using (AuthForm form = new AuthForm())
            {
                form.Show();
                Button signIn = Find<Button>(form, "pichLabel");
                follow();
                signIn.PerformClick();
                Assert.Equal("Cloud User", Find<Label>(form, "tusernNameLabel").Text);
                Assert.Equal("user@example.com", Find<Label>(form, "userEmailLabel").Text);
                Assert.False(signIn.Visible);

                follow();
                Call(form, "SignOutLink_Click", null, EventArgs.Empty);
                Assert.False(AuthService.Instance.User.IsAuthenticated);
                Assert.True(signIn.Visible);
            }
        }

        [Fact]
        public void RefusedKeyIsFollowedByTheSignInFormWhoseRightKeyOpensTheBrowser()
        {
            AuthService.Instance.User.ApiKey = "wrong-key";
            string message = null;
            bool browserOpened = false;
            AnswerMessage("OK", m => message = m);
            WhenFormOpens("AuthForm", f => { Find<TextBox>(f, "apiTextBox").Text = "test-key"; ((AuthForm)f).btnOk.PerformClick(); });
            WhenFormOpens("ReportBrowserForm", f => { browserOpened = true; f.Close(); });
            ReportAccess.LoadTemplate();
            Assert.Equal(Res.Get("CloudBrowser,Unauthorized"), message);
            Assert.True(browserOpened);
        }

        [Fact]
        public void DesignerSavesTheReportToTheCloudOpensItBackAndSavesItInPlace()
        {
            using (FastReport.Design.StandardDesigner.DesignerForm form = new FastReport.Design.StandardDesigner.DesignerForm())
            {
                Report report = new Report();
                report.ReportInfo.Name = "Orders";
                form.Designer.Report = report;
                form.Show();
                Application.DoEvents();
                WhenFormOpens("ReportBrowserForm", f => { Find<TextBox>(f, "textName").Text = "Orders"; Find<Button>(f, "bOpen").PerformClick(); });
                form.Designer.cmdSaveToCloudCommand.Invoke();

                WhenFormOpens("ReportBrowserForm", f => { Select((ReportBrowserForm)f, "Orders"); Find<Button>(f, "bOpen").PerformClick(); });
                form.Designer.cmdOpenViaCloud.Invoke();
                Assert.True(form.Designer.Report.IsCloudReport());
                Assert.Equal("Orders", form.Designer.Report.ReportInfo.Name);

                form.Designer.Report.ReportInfo.Name = "Orders 2";
                form.Designer.Modified = true;
                form.Designer.cmdSave.Invoke();
                string folderId = ReportSession.GetWorkspace().TemplatesFolder.FolderId;
                CloudFiles.CloudFile saved = CloudTemplates.CloudTemplateStore.GetFiles(folderId, null).Files.Single();
                Report reread = new Report();
                reread.Load(CloudTemplates.CloudTemplateStore.DownloadFile(saved.Id).Stream);
                Assert.Equal("Orders 2", reread.ReportInfo.Name);
                form.Designer.Modified = false;
            }
        }
    }
}
