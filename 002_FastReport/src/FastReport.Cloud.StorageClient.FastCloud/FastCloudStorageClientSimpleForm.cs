/*
 * Shows a dialog that collects cloud account credentials and optional HTTP proxy settings, then
 * uploads the report given to the constructor. Init creates the storage client and fills the
 * fields from the Cloud/FastCloudImportExport config section, decrypting both stored passwords. On
 * OK, the handler checks the proxy port and sets proxy settings on the client. It then requests an
 * access token and saves the report, showing any CloudStorageException in a message box. Finally
 * it writes the fields back to the config with passwords encrypted and closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using FastReport.Cloud.StorageClient.FastCloud;
using FastReport.Utils;

namespace FastReport.Cloud.StorageClient.FastCloud
{
    /// <summary>
    /// Represents a simple form for uploading report to cloud storage. Designed to use while user does not has access token.
    /// </summary>
    public class FastCloudStorageClientSimpleForm : global::FastReport.Forms.BaseDialogForm
    {
        #region private members

        /// <summary>
        /// The report passed to the constructor, handed to SaveReport in btnOk_Click.
        /// </summary>
        Report report;
        /// <summary>
        /// Created in Init and reused by btnOk_Click, which sets its proxy settings and requests
        /// the token on it.
        /// </summary>
        FastCloudStorageClient client;
        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lProxyHost;
        private System.Windows.Forms.Label lUser;
        private System.Windows.Forms.Label lProxyPort;
        private System.Windows.Forms.Label lProxyPassword;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox tbPoxyPort;
        private System.Windows.Forms.TextBox tbProxyPassword;
        private System.Windows.Forms.TextBox tbProxyUser;
        private System.Windows.Forms.TextBox tbProxyHost;
        private System.Windows.Forms.GroupBox proxyGroupBox;
        private System.Windows.Forms.Label lPassword;
        private System.Windows.Forms.Label lUserName;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.TextBox tbName;
        
        #endregion
        
        #region constructors

        /// <summary>
        /// Creates a new instance of the <see cref="FastCloudStorageClientSimpleForm"/> class with default settings.
        /// </summary>
        /// <param name="report">Report which will be uploaded to the cloud storage</param>
        public FastCloudStorageClientSimpleForm(Report report)
        {
            this.report = report;
            
            // Must run before Localize and Init, because both write to controls that are created
            // here.
            InitializeComponent();
            
            this.Localize();
            
            this.Init();

            // Fix RTL
            UIUtils.CheckRTL(this);
        }

        /// <summary>
        /// Checks that the value string can be converted to an int without an error.
        /// </summary>
        /// <param name="value">Value string</param>
        /// <returns>Returns true if value string can be converted to int</returns>
        private bool IsNumberInt(string value)
        {
            // Check that the value string can be converted to an int without an error
            if (!string.IsNullOrEmpty(value))
            {
                // Null or empty text skips the conversion and counts as valid, so an empty port
                // passes. For example, "8080" returns true, while "80a" (format error) or
                // "99999999999" (overflow) is caught and returns false.
                try
                {
                    Convert.ToInt32(value);

                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Make CloudProxySettings from settings manager
        /// </summary>
        /// <returns>Proxy settings object </returns>
        private CloudProxySettings GetProxySetting()
        {
            // Stays null when the host box is empty, meaning the client gets no proxy.
            CloudProxySettings proxySettings = null;

            // If server proxy is not empty
            if (!String.IsNullOrEmpty(tbProxyHost.Text))
            {
                int port = 0;
                if (!string.IsNullOrEmpty(tbPoxyPort.Text))
                {
                    // btnOk_Click has already checked this text with IsNumberInt when a host is
                    // set; an empty port gives 0.
                    port = Convert.ToInt32(tbPoxyPort.Text);
                }
                // The proxy type is fixed to HTTP; only host, port, user and password come from
                // the form.
                proxySettings = new CloudProxySettings(ProxyType.Http, this.tbProxyHost.Text,
                                                      port,
                                                      tbProxyUser.Text,
                                                      tbProxyPassword.Text);
            }
            return proxySettings;
        }

        /// <summary>
        /// Loads saved settings from config item and fills fields of simple form
        /// </summary>
        private void Init()
        {
            if (client == null)
            {
                // The null check keeps a client that already exists instead of replacing it.
                client = new FastCloudStorageClient();
            }
            var section = Config.Root.FindItem("Cloud").FindItem("FastCloudImportExport");

            tbName.Text = section.GetProp("FastCloudEmail");
            // Passwords are stored encrypted in the config and decrypted here; StoreSettings
            // encrypts them again with the same keys.
            tbPassword.Text = Crypter.DecryptString(section.GetProp("FastCloudPassword"));
            tbProxyHost.Text = section.GetProp("ProxyHost");
            tbPoxyPort.Text = section.GetProp("ProxyPort");
            tbProxyUser.Text = section.GetProp("ProxyUser");
            tbProxyPassword.Text = Crypter.DecryptString(section.GetProp("ProxyPassword"));


            // If access token is not empty, authorization was successful and was saved, we will set the IsUserAuthorized flag to true
            if (!string.IsNullOrEmpty(client.AccessToken)) client.IsUserAuthorized = true;
        }

        /// <summary>
        /// Saved settings in config item from fields of simple form
        /// </summary>
        private bool StoreSettings()
        {
            // Writes the same keys that Init reads, so the next dialog shows these values. The
            // method always returns true, and its caller ignores the result.
            var section = Config.Root.FindItem("Cloud").FindItem("FastCloudImportExport");
            section.SetProp("FastCloudEmail", tbName.Text);
            section.SetProp("FastCloudPassword", Crypter.EncryptString(tbPassword.Text));
            section.SetProp("ProxyHost", tbProxyHost.Text);
            section.SetProp("ProxyPort", tbPoxyPort.Text);
            section.SetProp("ProxyUser", tbProxyUser.Text);
            section.SetProp("ProxyPassword", Crypter.EncryptString(tbProxyPassword.Text));
            return true;
        }

        /// <summary>
        /// Localize form
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Cloud,ImportExport,FastCloud,SimpleForm");
            // The empty key reads the form title from the resource branch opened above.
            this.Text = res.Get("");
            groupBox1.Text = res.Get("ProxyFieldSetTitle");
            lUserName.Text = res.Get("FastCloudEmail");
            lPassword.Text = res.Get("FastCloudPassword");
        }
        #endregion

        #region methods

        /// <summary>
        /// OK button event handler. When clicked, all settings will be stored in settings manager and authentication and uploading is starting
        /// </summary>
        void btnOk_Click(object sender, EventArgs e)
        {
            // The port is checked only when a host is given, since GetProxySetting ignores the
            // port otherwise. Returning here leaves the dialog open because btnOk has no automatic
            // DialogResult.
            if (!string.IsNullOrEmpty(tbProxyHost.Text) && !IsNumberInt(tbPoxyPort.Text))
            {
                FRMessageBox.Error(Res.Get("Cloud,ImportExport,FastCloud,SettingsErrors,MustInt"));
                return;
            }
            // All actions will be processed with waiting cursor
            this.Cursor = Cursors.WaitCursor;
            // Make proxy settings from settings manager
            client.ProxySettings = GetProxySetting();
            // Save the report to FastCloud
            try
            {
                // Make the request to get the access token
                client.GetAccessToken(tbName.Text, tbPassword.Text);
                // Runs only if GetAccessToken did not throw.
                client.SaveReport(report, null);
            }
            catch (CloudStorageException ex)
            {
                // Show error message
                MessageBox.Show(ex.Message, Res.Get("Cloud,ImportExport,FastCloud,Exception"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached after a successful upload or after a CloudStorageException was shown; any
            // other exception leaves this method before the settings are stored.
            DialogResult = DialogResult.OK;
            StoreSettings();
            this.Close();
        }
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container's components before the base form is disposed.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion
        #region InitializeComponent

        private void InitializeComponent()
        {
            lProxyHost = new System.Windows.Forms.Label();
            lUser = new System.Windows.Forms.Label();
            lProxyPort = new System.Windows.Forms.Label();
            lProxyPassword = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            tbPoxyPort = new System.Windows.Forms.TextBox();
            tbProxyPassword = new System.Windows.Forms.TextBox();
            tbProxyUser = new System.Windows.Forms.TextBox();
            tbProxyHost = new System.Windows.Forms.TextBox();
            proxyGroupBox = new System.Windows.Forms.GroupBox();
            lPassword = new System.Windows.Forms.Label();
            lUserName = new System.Windows.Forms.Label();
            tbPassword = new System.Windows.Forms.TextBox();
            tbName = new System.Windows.Forms.TextBox();
            groupBox1.SuspendLayout();
            proxyGroupBox.SuspendLayout();
            this.SuspendLayout();
            btnOk.DialogResult = DialogResult.None;
            btnOk.Location = new System.Drawing.Point(326, 241);
            btnOk.Click += new System.EventHandler(btnOk_Click);
            btnCancel.Location = new System.Drawing.Point(407, 241);
            lProxyHost.AutoSize = true;
            lProxyHost.Location = new System.Drawing.Point(22, 25);
            lProxyHost.Name = "lPassword";
            lProxyHost.Size = new System.Drawing.Size(43, 13);
            lProxyHost.TabIndex = 1;
            lProxyHost.Text = "Host:";
            lUser.AutoSize = true;
            lUser.Location = new System.Drawing.Point(22, 60);
            lUser.Name = "lUserName";
            lUser.Size = new System.Drawing.Size(59, 13);
            lUser.TabIndex = 2;
            lUser.Text = "Username:";
            lProxyPort.AutoSize = true;
            lProxyPort.Location = new System.Drawing.Point(389, 25);
            lProxyPort.Name = "lDomain";
            lProxyPort.Size = new System.Drawing.Size(11, 13);
            lProxyPort.TabIndex = 3;
            lProxyPort.Text = ":";
            lProxyPassword.AutoSize = true;
            lProxyPassword.Location = new System.Drawing.Point(22, 86);
            lProxyPassword.Name = "lUser";
            lProxyPassword.Size = new System.Drawing.Size(57, 13);
            lProxyPassword.TabIndex = 4;
            lProxyPassword.Text = "Password:";
            groupBox1.Controls.Add(tbPoxyPort);
            groupBox1.Controls.Add(tbProxyPassword);
            groupBox1.Controls.Add(tbProxyUser);
            groupBox1.Controls.Add(tbProxyHost);
            groupBox1.Controls.Add(lProxyHost);
            groupBox1.Controls.Add(lUser);
            groupBox1.Controls.Add(lProxyPassword);
            groupBox1.Controls.Add(lProxyPort);
            groupBox1.Location = new System.Drawing.Point(12, 112);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(470, 120);
            groupBox1.TabIndex = 5;
            groupBox1.TabStop = false;
            groupBox1.Text = "Proxy";
            tbPoxyPort.Location = new System.Drawing.Point(406, 22);
            tbPoxyPort.Name = "tbPoxyPort";
            tbPoxyPort.Size = new System.Drawing.Size(50, 20);
            tbPoxyPort.TabIndex = 8;
            tbProxyPassword.Location = new System.Drawing.Point(103, 83);
            tbProxyPassword.Name = "tbProxyPassword";
            tbProxyPassword.Size = new System.Drawing.Size(280, 20);
            tbProxyPassword.TabIndex = 7;
            tbProxyPassword.UseSystemPasswordChar = true;
            tbProxyUser.Location = new System.Drawing.Point(103, 57);
            tbProxyUser.Name = "tbProxyUser";
            tbProxyUser.Size = new System.Drawing.Size(280, 20);
            tbProxyUser.TabIndex = 6;
            tbProxyHost.Location = new System.Drawing.Point(103, 22);
            tbProxyHost.Name = "tbProxyHost";
            tbProxyHost.Size = new System.Drawing.Size(280, 20);
            tbProxyHost.TabIndex = 5;
            proxyGroupBox.Controls.Add(lPassword);
            proxyGroupBox.Controls.Add(lUserName);
            proxyGroupBox.Controls.Add(tbPassword);
            proxyGroupBox.Controls.Add(tbName);
            proxyGroupBox.Location = new System.Drawing.Point(12, 17);
            proxyGroupBox.Name = "proxyGroupBox";
            proxyGroupBox.Size = new System.Drawing.Size(470, 84);
            proxyGroupBox.TabIndex = 6;
            proxyGroupBox.TabStop = false;
            proxyGroupBox.Text = "Cloud server";
            lPassword.AutoSize = true;
            lPassword.Location = new System.Drawing.Point(22, 51);
            lPassword.Name = "lProxyPort";
            lPassword.Size = new System.Drawing.Size(57, 13);
            lPassword.TabIndex = 3;
            lPassword.Text = "Username:";
            lUserName.AutoSize = true;
            lUserName.Location = new System.Drawing.Point(22, 25);
            lUserName.Name = "lProxyHost";
            lUserName.Size = new System.Drawing.Size(35, 13);
            lUserName.TabIndex = 2;
            lUserName.Text = "Host:";
            tbPassword.Location = new System.Drawing.Point(103, 48);
            tbPassword.Name = "tbPassword";
            tbPassword.Size = new System.Drawing.Size(280, 20);
            tbPassword.TabIndex = 1;
            tbPassword.UseSystemPasswordChar = true;
            tbName.Location = new System.Drawing.Point(103, 22);
            tbName.Name = "tbName";
            tbName.Size = new System.Drawing.Size(280, 20);
            tbName.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(494, 276);
            this.Controls.Add(proxyGroupBox);
            this.Controls.Add(groupBox1);
            this.Name = "FastCloudStorageClientSimpleForm";
            this.Text = "FastCloud Connection";
            this.Controls.SetChildIndex(btnOk, 0);
            this.Controls.SetChildIndex(btnCancel, 0);
            this.Controls.SetChildIndex(groupBox1, 0);
            this.Controls.SetChildIndex(proxyGroupBox, 0);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            proxyGroupBox.ResumeLayout(false);
            proxyGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
