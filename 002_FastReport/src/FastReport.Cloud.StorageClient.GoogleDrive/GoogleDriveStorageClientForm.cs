/*
 * Lets the user send a prepared report to a cloud storage client, and keeps the client's
 * connection settings between runs. Init reads the client id, client secret, auth code,
 * authorization flag, access token and proxy fields from one nested configuration item, and Done
 * writes the same keys back. When OK is pressed, the settings are saved first. The user then
 * authorizes in a browser dialog if needed, and the report is uploaded. If the upload throws,
 * authorization and upload are tried once more before an error is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FastReport.Cloud.StorageClient.SkyDrive;
using FastReport.Controls;
using FastReport.Forms;
using FastReport.Utils;
using Localization4;

namespace FastReport.Cloud.StorageClient.GoogleDrive
{
    /// <summary>
    /// Represents a form of the Wizard for sending prepared reports to the Google Drive.
    /// </summary>
    public class GoogleDriveStorageClientForm : CloudStorageClientForm
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleDriveStorageClientForm"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GoogleDriveStorageClientForm()
		{
            // The client is created before InitializeComponent, so the client field is set by the
            // time Init, Done or the OK handler read it.
            client = new GoogleDriveStorageClient();
            InitializeComponent();
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleDriveStorageClientForm"/> class with the specified report and client authorization information.
        /// </summary>
        /// <param name="clientInfo">Information about the client authorization.</param>
        /// <param name="report">Report to send.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GoogleDriveStorageClientForm(ClientInfo clientInfo, Report report)
			: base(report)
		{
            // Init can still replace this client's Id and Secret with stored values.
            client = new GoogleDriveStorageClient(clientInfo);
            InitializeComponent();
		}

        /// <summary>
        /// Method that bundles the call to <see cref="FastReport.Utils.Config.Root.FindItem(System.String)" qualify="true"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init()
		{
			base.Init();
			// Init and Done look up the same nested item, so what Done writes is exactly what the
			// next Init reads.
			var xmlItem = Config.Root.FindItem(StringTable.GetString(190678)).FindItem(StringTable.GetString(190496));
			var clientId = xmlItem.GetProp(StringTable.GetString(190576));
			var clientSecret = xmlItem.GetProp(StringTable.GetString(190596));
			// Stored credentials replace the client's only when both are non-empty. Otherwise the
			// constructor-supplied values stay.
			if (!string.IsNullOrEmpty(clientId) && !string.IsNullOrEmpty(clientSecret))
			{
				client.ClientInfo.Id = clientId;
				client.ClientInfo.Secret = clientSecret;
			}
			client.AuthCode = xmlItem.GetProp(StringTable.GetString(254098));
			var userAuthorized = xmlItem.GetProp(StringTable.GetString(254118));
			// A missing flag counts as not authorized. Convert.ToBoolean parses the "True"/"False"
			// text that Done writes with bool.ToString.
			if (string.IsNullOrEmpty(userAuthorized))
			{
				client.IsUserAuthorized = false;
			}
			else
			{
				client.IsUserAuthorized = Convert.ToBoolean(userAuthorized);
			}
			var accessToken = xmlItem.GetProp(StringTable.GetString(190652));
			// An empty stored token leaves the client's current token in place.
			if (!string.IsNullOrEmpty(accessToken))
			{
				client.AccessToken = accessToken;
			}
			tbServer.Text = xmlItem.GetProp(StringTable.GetString(47240));
			tbPort.Text = xmlItem.GetProp(StringTable.GetString(254154));
			tbUsername.Text = xmlItem.GetProp(StringTable.GetString(47256));
			// The password is kept encrypted in the configuration and shown decrypted. Done
			// encrypts it again before storing it.
			tbPassword.Text = Crypter.DecryptString(xmlItem.GetProp(StringTable.GetString(26712)));
        }

        /// <summary>
        /// Method that bundles the call to <see cref="FastReport.Utils.Config.Root.FindItem(System.String)" qualify="true"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool Done()
		{
			// When base.Done rejects the input, nothing is written and false is returned, so
			// btnOk_Click stops before any upload.
			if (base.Done())
			{
				var xmlItem = Config.Root.FindItem(StringTable.GetString(190678)).FindItem(StringTable.GetString(190496));
				xmlItem.SetProp(StringTable.GetString(190576), client.ClientInfo.Id);
				xmlItem.SetProp(StringTable.GetString(190596), client.ClientInfo.Secret);
				xmlItem.SetProp(StringTable.GetString(254098), client.AuthCode);
				xmlItem.SetProp(StringTable.GetString(254118), client.IsUserAuthorized.ToString());
				xmlItem.SetProp(StringTable.GetString(190652), client.AccessToken);
				xmlItem.SetProp(StringTable.GetString(47240), tbServer.Text);
				xmlItem.SetProp(StringTable.GetString(254154), tbPort.Text);
				xmlItem.SetProp(StringTable.GetString(47256), tbUsername.Text);
				xmlItem.SetProp(StringTable.GetString(26712), Crypter.EncryptString(tbPassword.Text));
				return true;
			}
			return false;
        }

        /// <summary>
        /// Performs initialization of all visual components in a chosen language.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Localize()
		{
			base.Localize();
			// The caption is replaced by a localized resource, overriding the text set in
			// InitializeComponent.
			var myRes = new MyRes(StringTable.GetString(256978));
			Text = myRes.Get("");
        }

        /// <summary>
        /// Event handler of the button <see cref="FastReport.Forms.BaseDialogForm.btnOk" qualify="true"/> press event.
        /// </summary>
        /// <param name="sender">OK button.</param>
        /// <param name="e">Event arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void btnOk_Click(object sender, EventArgs e)
		{
			// Settings are persisted before authorization, so they are saved even if the upload
			// later fails.
			if (!Done())
				return;
			Cursor = Cursors.WaitCursor;
			// The browser dialog returns an auth code, which GetAccessToken then exchanges for a
			// token. The flag is set true after the dialog closes.
			if (!client.IsUserAuthorized || string.IsNullOrEmpty(client.AccessToken))
			{
				var webBrowserForm = new WebBrowserForm(client.GetAuthorizationUrl());
				webBrowserForm.ShowDialog();
				client.AuthCode = webBrowserForm.AuthCode;
				client.IsUserAuthorized = true;
				client.GetAccessToken();
			}
			// Proxy settings are applied after authorization and before the save.
			client.ProxySettings = GetProxySettings();
			var saved = false;
			try
			{
				// The selected file type index picks the matching export. Any exception here is
				// swallowed, and the retry below runs.
				client.SaveReport(Report, Exports[cbFileType.SelectedIndex]);
				saved = true;
			}
			catch
			{
			}
			if (!saved)
			{
				// The retry runs authorization without checking the flag or the token, so a stored
				// token that no longer works is replaced. Proxy settings are then set again.
				var webBrowserForm = new WebBrowserForm(client.GetAuthorizationUrl());
				webBrowserForm.ShowDialog();
				client.AuthCode = webBrowserForm.AuthCode;
				client.IsUserAuthorized = true;
				client.GetAccessToken();
				client.ProxySettings = GetProxySettings();
				try
				{
					client.SaveReport(Report, Exports[cbFileType.SelectedIndex]);
					saved = true;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, Res.Get(StringTable.GetString(192022)), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			// The result is OK only when one of the two saves succeeded. The form closes either
			// way.
			DialogResult = saved ? DialogResult.OK : DialogResult.Cancel;
			Close();
        }

        /// <summary>
        /// Disposes of the resources (other than memory) used by the <see cref="T:System.Windows.Forms.Form" />.
        /// </summary>
        /// <param name="disposing"><see langword="true" /> to release both managed and unmanaged resources; <see langword="false" /> to release only unmanaged resources.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
		{
			// Standard dispose pattern: the container is released only on explicit disposal, never
			// from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
        }

        /// <summary>
        /// Places the base form's pgFile and pgProxy pages into a page control and wires the OK
        /// button. Layout is suspended while the controls are set up, and the child indexes are
        /// then reordered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
		{
			pageControl1 = new PageControl();
			pgFile.SuspendLayout();
			pgProxy.SuspendLayout();
			pageControl1.SuspendLayout();
			SuspendLayout();
			pageControl1.Controls.Add(pgFile);
			pageControl1.Controls.Add(pgProxy);
			pageControl1.HighlightPageIndex = -1;
			pageControl1.Location = new Point(12, 12);
			pageControl1.Name = StringTable.GetString(47276);
			pageControl1.SelectorWidth = 100;
			pageControl1.Size = new Size(512, 120);
			pageControl1.TabIndex = 19;
			pageControl1.Text = StringTable.GetString(47276);
			btnOk.Click += btnOk_Click;
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(536, 173);
			Controls.Add(pageControl1);
			Name = StringTable.GetString(257016);
			Text = StringTable.GetString(257076);
			Controls.SetChildIndex(btnCancel, 0);
			Controls.SetChildIndex(btnOk, 0);
			Controls.SetChildIndex(pageControl1, 0);
			pgFile.ResumeLayout(false);
			pgFile.PerformLayout();
			pgProxy.ResumeLayout(false);
			pgProxy.PerformLayout();
			pageControl1.ResumeLayout(false);
			ResumeLayout(false);
        }

        /// <summary>
        /// The client is shared by Init, Done and btnOk_Click.
        /// </summary>
        private GoogleDriveStorageClient client;

        private IContainer components;
    }
}
