using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FastReport.Forms;
using FastReport.Utils;
using Localization4;

namespace FastReport.Cloud.StorageClient.GoogleDrive
{
    /// <summary>
    /// Represents a form with a browser control.
    /// </summary>
    public class WebBrowserForm : BaseDialogForm
    {

        /// <summary>
        /// Gets the authorization code.
        /// </summary>
        public string AuthCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return authCode; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebBrowserForm"/> class with the specified url.
        /// </summary>
        /// <param name="url">Url to authorization.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebBrowserForm(string url)
		{
            InitializeComponent();
			// The URL is only stored here. Navigation waits for Shown, so the form is on screen
			// before the page loads.
			this.url = url;
			authCode = "";
			webBrowser.Navigated += WebBrowser_Navigated;
			UIUtils.CheckRTL(this);
        }

        /// <summary>
        /// Event handler of form shown event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WebBrowserForm_Shown(object sender, EventArgs e)
		{
			// The code is the text between the marker and the next separator. Both are passed to
			// Regex.Split as patterns, so any metacharacters in them act as regex syntax.
			if (Type.GetType("Mono.Runtime") != null)
			{
				// Mono's WebBrowser can't show the page: the form reads the page itself and takes the code from it
				var text = new System.Net.WebClient().DownloadString(url);
				if (text.Contains(StringTable.GetString(253848)))
					authCode = Regex.Split(Regex.Split(text, StringTable.GetString(253848))[1], StringTable.GetString(47928))[0];
				Close();
				return;
			}
			// On this path the code is picked up in WebBrowser_Navigated or when OK is pressed.
			webBrowser.Navigate(url);
        }

        /// <summary>
        /// Event handler of the OK button click event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OkButton_Click(object sender, EventArgs e)
		{
			// If the marker is not on the current page, authCode stays as it was, and the caller
			// gets "" when no code was found.
			if (webBrowser.DocumentText.Contains(StringTable.GetString(253848)))
			{
				authCode = Regex.Split(Regex.Split(webBrowser.DocumentText, StringTable.GetString(253848))[1], StringTable.GetString(47928))[0];
			}
        }

        /// <summary>
        /// Event handler of web browser navigation completed event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WebBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
		{
			// Every navigation checks the page, and the form closes as soon as a code appears, so
			// the user need not press OK.
			if (webBrowser.DocumentText.Contains(StringTable.GetString(253848)))
			{
				authCode = Regex.Split(Regex.Split(webBrowser.DocumentText, StringTable.GetString(253848))[1], StringTable.GetString(47928))[0];
				Close();
			}
        }

        /// <summary>
        /// Disposes of the resources (other than memory) used by the <see cref="T:System.Windows.Forms.Form" />.
        /// </summary>
        /// <param name="disposing"><see langword="true" /> to release both managed and unmanaged resources; <see langword="false" /> to release only unmanaged resources.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
        }

        /// <summary>
        /// The browser is anchored on all sides and the form starts maximized, so the page fills
        /// the screen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
		{
			webBrowser = new WebBrowser();
			SuspendLayout();
			btnOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			btnOk.Location = new Point(296, 247);
			btnOk.Click += OkButton_Click;
			btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			btnCancel.Location = new Point(377, 247);
			webBrowser.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			webBrowser.Location = new Point(0, 0);
			webBrowser.MinimumSize = new Size(20, 20);
			webBrowser.Name = StringTable.GetString(253760);
			webBrowser.ScriptErrorsSuppressed = true;
			webBrowser.Size = new Size(464, 241);
			webBrowser.TabIndex = 0;
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(464, 282);
			Controls.Add(webBrowser);
			Name = StringTable.GetString(253862);
			Text = StringTable.GetString(253822);
			WindowState = FormWindowState.Maximized;
			Shown += WebBrowserForm_Shown;
			Controls.SetChildIndex(btnCancel, 0);
			Controls.SetChildIndex(btnOk, 0);
			Controls.SetChildIndex(webBrowser, 0);
			ResumeLayout(false);
		}

        private string url;

        /// <summary>
        /// This stays "" when the form is closed or cancelled before a code is found.
        /// </summary>
        private string authCode;

        private IContainer components;

        private WebBrowser webBrowser;
    }
}
