using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using FastReport.Cloud.StorageClient.GoogleDrive;
using FastReport.Forms;
using FastReport.Utils;

namespace FastReport.Cloud.StorageClient.Dropbox
{
    /// <summary>
    /// Asks for the Dropbox application's key and secret, signs the user in with them (OAuth code flow)
    /// and gets the access token.
    /// </summary>
    public class ApplicationInfoForm : BaseDialogForm
    {
        private TextBox tbKey = new TextBox();
        private TextBox tbSecret = new TextBox();
        private Label lbKey = new Label();
        private Label lbSecret = new Label();

        /// <summary>
        /// Gets the access token, empty when the sign-in failed.
        /// </summary>
        public string AccessToken { get; private set; } = "";

        private void btnOk_Click(object sender, EventArgs e)
        {
            WebBrowserForm browser = new WebBrowserForm(RequestUtils.GetUrl("https://www.dropbox.com/oauth2/authorize?response_type=code&client_id=" + HttpUtility.UrlEncode(tbKey.Text)));
            browser.ShowDialog();
            try
            {
                WebRequest request = WebRequest.Create(RequestUtils.GetUrl("https://api.dropboxapi.com/oauth2/token"));
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes("grant_type=authorization_code&code=" + HttpUtility.UrlEncode(browser.AuthCode)
                    + "&client_id=" + HttpUtility.UrlEncode(tbKey.Text) + "&client_secret=" + HttpUtility.UrlEncode(tbSecret.Text));
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    AccessToken = (string)JObject.Parse(reader.ReadToEnd())["access_token"];
            }
            catch (WebException ex)
            {
                FRMessageBox.Error(ex.Message);
            }
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Export,CloudStorage,Dropbox");
            Text = res.Get("");
            lbKey.Text = res.Get("AppKey");
            lbSecret.Text = res.Get("AppSecret");
        }

        /// <summary>
        /// Initializes the form.
        /// </summary>
        public ApplicationInfoForm()
        {
            lbKey.SetBounds(12, 15, 100, 20);
            tbKey.SetBounds(118, 12, 250, 20);
            lbSecret.SetBounds(12, 41, 100, 20);
            tbSecret.SetBounds(118, 38, 250, 20);
            btnOk.Location = new Point(212, 70);
            btnCancel.Location = new Point(293, 70);
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { lbKey, tbKey, lbSecret, tbSecret });
            ClientSize = new Size(380, 105);
            UIUtils.CheckRTL(this);
        }
    }
}
