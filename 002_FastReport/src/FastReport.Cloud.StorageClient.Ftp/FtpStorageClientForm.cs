using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Controls;
using FastReport.Utils;

namespace FastReport.Cloud.StorageClient.Ftp
{
    /// <summary>
    /// The form that sends a report to an FTP server: the file type, the server and the account, and the proxy.
    /// </summary>
    public class FtpStorageClientForm : CloudStorageClientForm
    {
        private TextBox tbFtpServer = new TextBox();
        private TextBox tbFtpUsername = new TextBox();
        private TextBox tbFtpPassword = new TextBox();
        private Label lbFtpServer = new Label();
        private Label lbFtpUsername = new Label();
        private Label lbFtpPassword = new Label();

        private XmlItem Settings
        {
            get { return Config.Root.FindItem("ExportSettings").FindItem("Ftp"); }
        }

        /// <inheritdoc/>
        protected override void Init()
        {
            base.Init();
            tbFtpServer.Text = Settings.GetProp("FtpServer");
            tbFtpUsername.Text = Settings.GetProp("FtpUsername");
            tbServer.Text = Settings.GetProp("ProxyServer");
            tbPort.Text = Settings.GetProp("ProxyPort");
            tbUsername.Text = Settings.GetProp("ProxyUsername");
            tbPassword.Text = Crypter.DecryptString(Settings.GetProp("ProxyPassword"));
        }

        /// <inheritdoc/>
        protected override bool Done()
        {
            if (!base.Done())
                return false;
            Settings.SetProp("FtpServer", tbFtpServer.Text);
            Settings.SetProp("FtpUsername", tbFtpUsername.Text);
            Settings.SetProp("ProxyServer", tbServer.Text);
            Settings.SetProp("ProxyPort", tbPort.Text);
            Settings.SetProp("ProxyUsername", tbUsername.Text);
            Settings.SetProp("ProxyPassword", Crypter.EncryptString(tbPassword.Text));
            return true;
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Export,CloudStorage,Ftp");
            Text = res.Get("");
            lbFtpServer.Text = res.Get("Server");
            lbFtpUsername.Text = res.Get("Username");
            lbFtpPassword.Text = res.Get("Password");
        }

        /// <inheritdoc/>
        protected override void btnOk_Click(object sender, EventArgs e)
        {
            if (!Done())
                return;
            Cursor = Cursors.WaitCursor;
            FtpStorageClient client = new FtpStorageClient(tbFtpServer.Text, tbFtpUsername.Text, tbFtpPassword.Text);
            client.ProxySettings = GetProxySettings();
            try
            {
                client.SaveReport(Report, Exports[cbFileType.SelectedIndex]);
            }
            catch (CloudStorageException ex)
            {
                MessageBox.Show(ex.Message, Res.Get("Messages,Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Initializes the form for the report.
        /// </summary>
        public FtpStorageClientForm(Report report)
            : base(report)
        {
            lbFtpServer.SetBounds(22, 42, 150, 20);
            tbFtpServer.SetBounds(178, 39, 220, 20);
            lbFtpUsername.SetBounds(22, 68, 150, 20);
            tbFtpUsername.SetBounds(178, 65, 220, 20);
            lbFtpPassword.SetBounds(22, 94, 150, 20);
            tbFtpPassword.SetBounds(178, 91, 220, 20);
            tbFtpServer.Name = "tbFtpServer";
            tbFtpUsername.Name = "tbFtpUsername";
            tbFtpPassword.Name = "tbFtpPassword";
            tbFtpPassword.UseSystemPasswordChar = true;
            pgFile.Controls.AddRange(new Control[] { lbFtpServer, tbFtpServer, lbFtpUsername, tbFtpUsername, lbFtpPassword, tbFtpPassword });
            pageControl1 = new PageControl();
            pageControl1.Controls.Add(pgFile);
            pageControl1.Controls.Add(pgProxy);
            pageControl1.SelectorWidth = 100;
            pageControl1.SetBounds(12, 12, 512, 130);
            btnOk.Location = new Point(368, 150);
            btnCancel.Location = new Point(449, 150);
            btnOk.Click += btnOk_Click;
            Controls.Add(pageControl1);
            ClientSize = new Size(536, 185);
            UIUtils.CheckRTL(this);
        }
    }
}
