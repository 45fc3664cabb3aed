/*
 * Shows a dialog that picks an export format and proxy settings, then uploads the report to
 * Dropbox through a DropboxStorageClient. FillExportSettings fills the format combo box and the
 * exports list side by side, and loads the saved token and proxy fields from Config. On OK,
 * SaveExportParameters checks the port and writes the settings back. The proxy is then applied and
 * a token is obtained if none exists. The save is attempted, and after a failure a new token is
 * requested and the save is retried once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Controls;
using FastReport.Forms;
using FastReport.Utils;

namespace FastReport.Cloud.StorageClient.Dropbox
{
    public class DropboxStorageClientForm : BaseDialogForm
    {
        private DropboxStorageClient client;
        /// <summary>
        /// Runs parallel to cbFormat.Items: combo index i uses exports[i], and entry 0 is null,
        /// standing for the native format.
        /// </summary>
        private List<Export.ExportBase> exports;
        private Report report;
        private System.ComponentModel.IContainer components;
        private PageControl pageControl;
        private PageControlPage tpReport;
        private PageControlPage tpProxy;
        private ComboBox cbFormat;
        private Label lbFormat;
        private Button btnAdvanced;
        private Label lbColon;
        private Label lbProxyPassword;
        private Label lbProxyUsername;
        private Label lbProxyServer;
        private TextBox txtProxyUsername;
        private TextBox txtProxyPort;
        private TextBox txtProxyServer;
        private TextBox txtProxyPassword;

        /// <summary>
        /// InitializeComponent must run before Localize and FillExportSettings, which both use the
        /// controls. A non-empty saved token later replaces accessToken.
        /// </summary>
        public DropboxStorageClientForm(string accessToken, Report report)
        {
            this.client = new DropboxStorageClient(accessToken);
            this.report = report;
            this.InitializeComponent();
            this.Localize();
            FillExportSettings();
            Utils.UIUtils.CheckRTL(this);
        }

        private void FillExportSettings()
        {
            this.exports = new List<Export.ExportBase>();
            List<Utils.ObjectInfo> items = new List<Utils.ObjectInfo>();
            Utils.RegisteredObjects.Exports.EnumItems(items);
            // The native entry is paired with a null export so both lists keep the same indexes.
            cbFormat.Items.Add(Res.Get("Export,CloudStorage,Native"));
            exports.Add(null);

            foreach (Utils.ObjectInfo item in items)
            {
                // Items without a type get neither a combo entry nor an export, so indexes stay
                // aligned.
                if (item.Object != null)
                {
                    cbFormat.Items.Add(Res.TryGet(item.Text));
                    exports.Add(Activator.CreateInstance(item.Object) as Export.ExportBase);
                }
            }

            // Choosing index 0 raises SelectedIndexChanged, which keeps Advanced disabled.
            cbFormat.SelectedIndex = 0;

            Utils.XmlItem xi = Config.Root.FindItem("ExportSettings").FindItem("Dropbox");
            string accessToken = xi.GetProp("AccessToken");
            if (!string.IsNullOrEmpty(accessToken))
            {
                client.AccessToken = accessToken;
            }
            txtProxyServer.Text = xi.GetProp("ProxyServer");
            txtProxyPort.Text = xi.GetProp("ProxyPort");
            txtProxyUsername.Text = xi.GetProp("ProxyUsername");
            // The password is stored encrypted and decrypted here. SaveExportParameters encrypts
            // it again.
            txtProxyPassword.Text = Crypter.DecryptString(xi.GetProp("ProxyPassword"));
        }

        /// <summary>
        /// An empty string counts as valid. Any other string is valid only if Convert.ToInt32
        /// parses it: "8080" passes, while "abc" or "99999999999" throws and returns false.
        /// </summary>
        private bool ValidatePort(string s)
        {
            if (!string.IsNullOrEmpty(s))
            {
                try
                {
                    Convert.ToInt32(s);
                }
                catch
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// On a bad port it shows an error, focuses the port box and returns false before writing
        /// anything. Otherwise it stores the client's current token and the proxy fields.
        /// </summary>
        private bool SaveExportParameters()
        {
            if (!string.IsNullOrEmpty(txtProxyPort.Text))
            {
                if (!ValidatePort(txtProxyPort.Text))
                {
                    FRMessageBox.Error(Res.Get("Export,Cloud,PortError"));
                    txtProxyPort.Focus();
                    return false;
                }
            }

            Utils.XmlItem xi = Config.Root.FindItem("ExportSettings").FindItem("Dropbox");
            xi.SetProp("AccessToken", client.AccessToken);
            xi.SetProp("ProxyServer", txtProxyServer.Text);
            xi.SetProp("ProxyPort", txtProxyPort.Text);
            xi.SetProp("ProxyUsername", txtProxyUsername.Text);
            xi.SetProp("ProxyPassword", Crypter.EncryptString(txtProxyPassword.Text));

            return true;
        }

        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Export,CloudStorage");
            this.Text = res.Get("");
            tpReport.Text = res.Get("Common");
            tpProxy.Text = res.Get("ProxySettings");
            lbFormat.Text = res.Get("Format");
            btnAdvanced.Text = res.Get("Advanced");
            lbProxyServer.Text = res.Get("ProxyServer");
            lbProxyUsername.Text = res.Get("ProxyUsername");
            lbProxyPassword.Text = res.Get("ProxyPassword");
        }

        /// <summary>
        /// The native format has no export object to configure, so Advanced is enabled only for
        /// other formats.
        /// </summary>
        private void cbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnAdvanced.Enabled = cbFormat.SelectedIndex != 0;
        }

        private void btnAdvanced_Click(object sender, EventArgs e)
        {
            Export.ExportBase export = exports[cbFormat.SelectedIndex];
            export.SetReport(report);
            export.ShowDialog();
        }

        /// <summary>
        /// Closing with OK saves the settings again, which keeps a token obtained during btnOk. A
        /// bad port cancels the close.
        /// </summary>
        private void DropboxStorageClientForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && !SaveExportParameters())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// btnOk has DialogResult None, so the form stays open until this handler sets the result
        /// itself.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!SaveExportParameters())
                return;
            this.Cursor = Cursors.WaitCursor;

            // A proxy is set only when a server is given. An empty port becomes 0, and a non-empty
            // one has already passed ValidatePort.
            if (!string.IsNullOrEmpty(txtProxyServer.Text)) 
            {
                int port = 0;
                if (!string.IsNullOrEmpty(txtProxyPort.Text))
                {
                    port = Convert.ToInt32(txtProxyPort.Text);
                }
                client.ProxySettings = new CloudProxySettings(ProxyType.Http, txtProxyServer.Text, port, txtProxyUsername.Text, txtProxyPassword.Text);
            }
            // With no token, the user is asked for one before the first save.
            if (string.IsNullOrEmpty(client.AccessToken))
            {
                ApplicationInfoForm form = new ApplicationInfoForm();
                form.ShowDialog();
                client.AccessToken = form.AccessToken;
            }
            bool isSavedReport = false;
            // The first failure is swallowed so the retry below can run.
            try
            {
                client.SaveReport(report, exports[cbFormat.SelectedIndex]);
                isSavedReport = true;
            }
            catch
            {
            }
            if (!isSavedReport)
            {
                // means that access token was invalid or expired, move flow to Oauth again
                ApplicationInfoForm form = new ApplicationInfoForm();
                form.ShowDialog();
                client.AccessToken = form.AccessToken;
                // The second failure is shown to the user and leaves isSavedReport false.
                try
                {
                    client.SaveReport(report, exports[cbFormat.SelectedIndex]);
                    isSavedReport = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Res.Get("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Close raises FormClosing, which saves the settings again when the result is OK.
            this.DialogResult = isSavedReport ? DialogResult.OK : DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out two pages: format choice and proxy fields. It also hooks the OK, Advanced,
        /// combo and FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.pageControl = new PageControl();
            this.tpReport = new PageControlPage();
            this.btnAdvanced = new Button();
            this.cbFormat = new ComboBox();
            this.lbFormat = new Label();
            this.tpProxy = new PageControlPage();
            this.txtProxyPassword = new TextBox();
            this.txtProxyUsername = new TextBox();
            this.txtProxyPort = new TextBox();
            this.txtProxyServer = new TextBox();
            this.lbColon = new Label();
            this.lbProxyPassword = new Label();
            this.lbProxyUsername = new Label();
            this.lbProxyServer = new Label();
            this.pageControl.SuspendLayout();
            this.tpReport.SuspendLayout();
            this.tpProxy.SuspendLayout();
            this.SuspendLayout();
            //
            // btnOk
            //
            this.btnOk.DialogResult = DialogResult.None;
            this.btnOk.Location = new Point(368, 138);
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            //
            // btnCancel
            //
            this.btnCancel.Location = new Point(449, 138);
            //
            // pageControl
            //
            this.pageControl.Controls.Add(this.tpReport);
            this.pageControl.Controls.Add(this.tpProxy);
            this.pageControl.HighlightPageIndex = -1;
            this.pageControl.Location = new Point(12, 12);
            this.pageControl.Name = "pageControl";
            this.pageControl.SelectorWidth = 100;
            this.pageControl.Size = new Size(512, 120);
            this.pageControl.TabIndex = 19;
            this.pageControl.Text = "pageControl";
            //
            // tpReport
            //
            this.tpReport.BackColor = SystemColors.Window;
            this.tpReport.Controls.Add(this.btnAdvanced);
            this.tpReport.Controls.Add(this.cbFormat);
            this.tpReport.Controls.Add(this.lbFormat);
            this.tpReport.Dock = DockStyle.Fill;
            this.tpReport.Location = new Point(100, 1);
            this.tpReport.Name = "tpReport";
            this.tpReport.Size = new Size(411, 118);
            this.tpReport.TabIndex = 0;
            this.tpReport.Text = "Common";
            //
            // btnAdvanced
            //
            this.btnAdvanced.Enabled = false;
            this.btnAdvanced.Location = new Point(313, 40);
            this.btnAdvanced.Name = "btnAdvanced";
            this.btnAdvanced.Size = new Size(85, 23);
            this.btnAdvanced.TabIndex = 2;
            this.btnAdvanced.Text = "Advanced";
            this.btnAdvanced.UseVisualStyleBackColor = true;
            this.btnAdvanced.Click += new EventHandler(this.btnAdvanced_Click);
            //
            // cbFormat
            //
            this.cbFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFormat.FormattingEnabled = true;
            this.cbFormat.Location = new Point(178, 13);
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.Size = new Size(220, 21);
            this.cbFormat.TabIndex = 1;
            this.cbFormat.SelectedIndexChanged += new EventHandler(this.cbFormat_SelectedIndexChanged);
            //
            // lbFormat
            //
            this.lbFormat.AutoSize = true;
            this.lbFormat.Location = new Point(22, 16);
            this.lbFormat.Name = "lbFormat";
            this.lbFormat.Size = new Size(54, 13);
            this.lbFormat.TabIndex = 0;
            this.lbFormat.Text = "Format";
            //
            // tpProxy
            //
            this.tpProxy.BackColor = SystemColors.Window;
            this.tpProxy.Controls.Add(this.txtProxyPassword);
            this.tpProxy.Controls.Add(this.txtProxyUsername);
            this.tpProxy.Controls.Add(this.txtProxyPort);
            this.tpProxy.Controls.Add(this.txtProxyServer);
            this.tpProxy.Controls.Add(this.lbColon);
            this.tpProxy.Controls.Add(this.lbProxyPassword);
            this.tpProxy.Controls.Add(this.lbProxyUsername);
            this.tpProxy.Controls.Add(this.lbProxyServer);
            this.tpProxy.Dock = DockStyle.Fill;
            this.tpProxy.Location = new Point(100, 1);
            this.tpProxy.Name = "tpProxy";
            this.tpProxy.Size = new Size(411, 118);
            this.tpProxy.TabIndex = 1;
            this.tpProxy.Text = "ProxySettings";
            //
            // txtProxyPassword
            //
            this.txtProxyPassword.Location = new Point(126, 83);
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.Size = new Size(200, 20);
            this.txtProxyPassword.TabIndex = 7;
            this.txtProxyPassword.UseSystemPasswordChar = true;
            //
            // txtProxyUsername
            //
            this.txtProxyUsername.Location = new Point(126, 57);
            this.txtProxyUsername.Name = "txtProxyUsername";
            this.txtProxyUsername.Size = new Size(200, 20);
            this.txtProxyUsername.TabIndex = 6;
            //
            // txtProxyPort
            //
            this.txtProxyPort.Location = new Point(349, 13);
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.Size = new Size(50, 20);
            this.txtProxyPort.TabIndex = 5;
            //
            // txtProxyServer
            //
            this.txtProxyServer.Location = new Point(126, 13);
            this.txtProxyServer.Name = "txtProxyServer";
            this.txtProxyServer.Size = new Size(200, 20);
            this.txtProxyServer.TabIndex = 4;
            //
            // lbColon
            //
            this.lbColon.AutoSize = true;
            this.lbColon.Location = new Point(332, 16);
            this.lbColon.Name = "lbColon";
            this.lbColon.Size = new Size(11, 13);
            this.lbColon.TabIndex = 3;
            this.lbColon.Text = ":";
            //
            // lbProxyPassword
            //
            this.lbProxyPassword.AutoSize = true;
            this.lbProxyPassword.Location = new Point(22, 86);
            this.lbProxyPassword.Name = "lbProxyPassword";
            this.lbProxyPassword.Size = new Size(57, 13);
            this.lbProxyPassword.TabIndex = 2;
            this.lbProxyPassword.Text = "Password";
            //
            // lbProxyUsername
            //
            this.lbProxyUsername.AutoSize = true;
            this.lbProxyUsername.Location = new Point(22, 60);
            this.lbProxyUsername.Name = "lbProxyUsername";
            this.lbProxyUsername.Size = new Size(59, 13);
            this.lbProxyUsername.TabIndex = 1;
            this.lbProxyUsername.Text = "Username";
            //
            // lbProxyServer
            //
            this.lbProxyServer.AutoSize = true;
            this.lbProxyServer.Location = new Point(22, 16);
            this.lbProxyServer.Name = "lbProxyServer";
            this.lbProxyServer.Size = new Size(43, 13);
            this.lbProxyServer.TabIndex = 0;
            this.lbProxyServer.Text = "Server";
            //
            // DropboxStorageClientForm
            //
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(536, 173);
            this.Controls.Add(this.pageControl);
            this.Name = "DropboxStorageClientForm";
            this.Text = "Dropbox";
            this.FormClosing += new FormClosingEventHandler(this.DropboxStorageClientForm_FormClosing);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.pageControl, 0);
            this.pageControl.ResumeLayout(false);
            this.tpReport.ResumeLayout(false);
            this.tpReport.PerformLayout();
            this.tpProxy.ResumeLayout(false);
            this.tpProxy.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
