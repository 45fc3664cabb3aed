using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Controls;
using FastReport.Export;
using FastReport.Forms;
using FastReport.Utils;

namespace FastReport.Cloud.StorageClient
{
    /// <summary>
    /// The base form of the cloud storage clients: the File page (the file type: a prepared report or one
    /// of the registered exports) and the Proxy page; the derived form adds the pages to its page control.
    /// </summary>
    public class CloudStorageClientForm : BaseDialogForm
    {
        /// <summary>The page control the derived form creates.</summary>
        protected PageControl pageControl1;

        /// <summary>The File page.</summary>
        protected PageControlPage pgFile = new PageControlPage();

        /// <summary>The Proxy page.</summary>
        protected PageControlPage pgProxy = new PageControlPage();

        /// <summary>The file type.</summary>
        protected ComboBox cbFileType = new ComboBox();

        /// <summary>The proxy server.</summary>
        protected TextBox tbServer = new TextBox();

        /// <summary>The proxy port.</summary>
        protected TextBox tbPort = new TextBox();

        /// <summary>The user name on the proxy.</summary>
        protected TextBox tbUsername = new TextBox();

        /// <summary>The password on the proxy.</summary>
        protected TextBox tbPassword = new TextBox();

        private Label lbFileType = new Label();
        private Label lbServer = new Label();
        private Label lbUsername = new Label();
        private Label lbPassword = new Label();

        /// <summary>
        /// Gets the report to send.
        /// </summary>
        protected Report Report { get; private set; }

        /// <summary>
        /// Gets the exports of the file type list, null (a prepared report) first.
        /// </summary>
        protected List<ExportBase> Exports { get; private set; } = new List<ExportBase>();

        /// <summary>
        /// Fills the file type list.
        /// </summary>
        protected virtual void Init()
        {
            cbFileType.Items.Clear();
            Exports.Clear();
            cbFileType.Items.Add(Res.Get("Export,CloudStorage,Native"));
            Exports.Add(null);
            List<ObjectInfo> items = new List<ObjectInfo>();
            RegisteredObjects.Exports.EnumItems(items);
            foreach (ObjectInfo item in items)
            {
                if (item.Object != null)
                {
                    cbFileType.Items.Add(Res.TryGet(item.Text));
                    Exports.Add(Activator.CreateInstance(item.Object) as ExportBase);
                }
            }
            cbFileType.SelectedIndex = 0;
        }

        /// <summary>
        /// Checks the fields before the form closes with OK; the derived form then keeps its settings.
        /// </summary>
        protected virtual bool Done()
        {
            int port;
            if (tbPort.Text != "" && !int.TryParse(tbPort.Text, out port))
            {
                FRMessageBox.Error(Res.Get("Export,Cloud,PortError"));
                tbPort.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the proxy settings of the Proxy page, null when no server is given.
        /// </summary>
        protected CloudProxySettings GetProxySettings()
        {
            if (string.IsNullOrEmpty(tbServer.Text))
                return null;
            int port;
            int.TryParse(tbPort.Text, out port);
            return new CloudProxySettings(ProxyType.Http, tbServer.Text, port, tbUsername.Text, tbPassword.Text);
        }

        /// <summary>
        /// Handles the OK button's click: the derived form sends the report.
        /// </summary>
        protected virtual void btnOk_Click(object sender, EventArgs e)
        {
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Export,CloudStorage");
            pgFile.Text = res.Get("Common");
            pgProxy.Text = res.Get("ProxySettings");
            lbFileType.Text = res.Get("Format");
            lbServer.Text = res.Get("ProxyServer");
            lbUsername.Text = res.Get("ProxyUsername");
            lbPassword.Text = res.Get("ProxyPassword");
        }

        /// <inheritdoc/>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Init();
        }

        private static void Place(Control page, Control control, int left, int top, int width)
        {
            control.Location = new Point(left, top);
            control.Width = width;
            page.Controls.Add(control);
        }

        /// <summary>
        /// Initializes the form for the report.
        /// </summary>
        public CloudStorageClientForm(Report report)
            : this()
        {
            Report = report;
        }

        /// <summary>
        /// Initializes the form.
        /// </summary>
        public CloudStorageClientForm()
        {
            foreach (PageControlPage page in new[] { pgFile, pgProxy })
            {
                page.BackColor = SystemColors.Window;
                page.Dock = DockStyle.Fill;
            }
            cbFileType.DropDownStyle = ComboBoxStyle.DropDownList;
            Place(pgFile, lbFileType, 22, 16, 150);
            Place(pgFile, cbFileType, 178, 13, 220);
            Place(pgProxy, lbServer, 22, 16, 100);
            Place(pgProxy, tbServer, 126, 13, 200);
            Place(pgProxy, new Label { Text = ":", AutoSize = true }, 332, 16, 11);
            Place(pgProxy, tbPort, 349, 13, 50);
            Place(pgProxy, lbUsername, 22, 60, 100);
            Place(pgProxy, tbUsername, 126, 57, 200);
            Place(pgProxy, lbPassword, 22, 86, 100);
            Place(pgProxy, tbPassword, 126, 83, 200);
            tbPassword.UseSystemPasswordChar = true;
            // the derived form's OK sends the report and then closes the form itself
            btnOk.DialogResult = DialogResult.None;
            btnOk.Location = new Point(368, 138);
            btnCancel.Location = new Point(449, 138);
            FormClosing += (s, e) => e.Cancel = DialogResult == DialogResult.OK && !Done();
        }
    }
}
