/*
 * A dialog with two pages. The first page either offers sign-in and purchase, or shows the
 * signed-in user's name, email, rounded avatar and expiry, all read from AuthService.Instance. The
 * second page switches between two sign-in modes and takes an application key and an API key. The
 * constructor localizes the form, refreshes the auth service, then SetupForm fills the controls:
 * from saved config on the first load, otherwise from static fields that carry the selection and
 * typed keys between instances. Closing with OK saves the auth options when both keys are present
 * and resets them otherwise.
 */
using FastReport.Cloud.FastReport;
using FastReport.Forms;
using FastReport.Utils;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FastReport.Auth
{
    /// <summary>
    /// Represents Auth form.
    /// </summary>
    public class AuthForm : BaseDialogForm
    {
        #region Private fields
        private System.ComponentModel.IContainer components;
        private FastReport.Controls.PageControl pageControl1;
        private FastReport.Controls.PageControlPage pageControlPage1;
        private FastReport.Controls.PageControlPage pageControlPage2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label loggedInLabel;
        private System.Windows.Forms.Label userNameLabel;
        private System.Windows.Forms.Label userEmailLabel;
        private System.Windows.Forms.Label signOutLink;
        private System.Windows.Forms.Label expiresLink;
        private System.Windows.Forms.Button pitchLabel;
        private System.Windows.Forms.Label buyLink;
        private System.Windows.Forms.Label purchaseLabel;
        private System.Windows.Forms.Label openAccountLink;
        private System.Windows.Forms.Label loginLabel;
        private System.Windows.Forms.Label expiresLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label visitUsLabel;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.TextBox licenseTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox apiTextBox;
        private System.Windows.Forms.Label titleLabel;
        /// <summary>
        /// Format string from resources, filled with the expiry time in SetupForm, so Localize must
        /// run before SetupForm.
        /// </summary>
        private string expiresTextPattern;
        /// <summary>
        /// Static, so the chosen mode outlives this form instance; SetupForm restores it on every
        /// load after the first.
        /// </summary>
        private static int selectedIndex = 0;
        /// <summary>
        /// Holds the text typed into licenseTextBox, or the application key read from config; it is
        /// put back into licenseTextBox only when the selected index is 1.
        /// </summary>
        static string tempApiKeyCopy = "";
        /// <summary>
        /// Holds the trimmed text of apiTextBox, or the decrypted API key read from config, and is
        /// put back into apiTextBox on later loads.
        /// </summary>
        static string tempLicenseKeyCopy = "";
        /// <summary>
        /// Stays true until the first SetupForm has read config; ComboBox1_SelectedValueChanged
        /// also checks it to decide whether to restore or clear the API box.
        /// </summary>
        public static bool isFirstLoad = true;
        #endregion Private fields

        #region Protected methods

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected methods

        #region Private methods

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.loggedInLabel = new System.Windows.Forms.Label();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.userEmailLabel = new System.Windows.Forms.Label();
            this.signOutLink = new System.Windows.Forms.Label();
            this.expiresLink = new System.Windows.Forms.Label();
            this.expiresLabel = new System.Windows.Forms.Label();
            this.loginLabel = new System.Windows.Forms.Label();
            this.openAccountLink = new System.Windows.Forms.Label();
            this.buyLink = new System.Windows.Forms.Label();
            this.purchaseLabel = new System.Windows.Forms.Label();
            this.pitchLabel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.visitUsLabel = new System.Windows.Forms.Label();
            this.apiTextBox = new System.Windows.Forms.TextBox();
            this.licenseTextBox = new System.Windows.Forms.TextBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.pageControl1 = new FastReport.Controls.PageControl();
            this.pageControlPage1 = new FastReport.Controls.PageControlPage();
            this.pageControlPage2 = new FastReport.Controls.PageControlPage();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pageControl1.SuspendLayout();
            this.pageControlPage1.SuspendLayout();
            this.pageControlPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(364, 276);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(444, 276);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(15, 55);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(90, 90);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // loggedInLabel
            // 
            this.loggedInLabel.Location = new System.Drawing.Point(15, 194);
            this.loggedInLabel.MinimumSize = new System.Drawing.Size(200, 45);
            this.loggedInLabel.Name = "loggedInLabel";
            this.loggedInLabel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.loggedInLabel.Size = new System.Drawing.Size(308, 45);
            this.loggedInLabel.TabIndex = 2;
            this.loggedInLabel.Text = "You\'re logged in as";
            this.loggedInLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userNameLabel
            // 
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Location = new System.Drawing.Point(118, 65);
            this.userNameLabel.Name = "tusernNameLabel";
            this.userNameLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.userNameLabel.Size = new System.Drawing.Size(55, 16);
            this.userNameLabel.TabIndex = 3;
            this.userNameLabel.Text = "Alex Sample";
            this.userNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userEmailLabel
            // 
            this.userEmailLabel.AutoSize = true;
            this.userEmailLabel.Location = new System.Drawing.Point(118, 88);
            this.userEmailLabel.Name = "userEmailLabel";
            this.userEmailLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.userEmailLabel.Size = new System.Drawing.Size(31, 16);
            this.userEmailLabel.TabIndex = 4;
            this.userEmailLabel.Text = "Email";
            this.userEmailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // signOutLink
            // 
            this.signOutLink.AutoSize = true;
            this.signOutLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.signOutLink.ForeColor = System.Drawing.Color.FromArgb(0, 0, 238);
            this.signOutLink.Location = new System.Drawing.Point(15, 178);
            this.signOutLink.Name = "signOutLink";
            this.signOutLink.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.signOutLink.Size = new System.Drawing.Size(45, 16);
            this.signOutLink.TabIndex = 5;
            this.signOutLink.Text = "Sign Out";
            this.signOutLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.signOutLink.Click += new System.EventHandler(this.SignOutLink_Click);
            // 
            // expiresLink
            // 
            this.expiresLink.AutoSize = true;
            this.expiresLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.expiresLink.ForeColor = System.Drawing.Color.FromArgb(0, 0, 238);
            this.expiresLink.Location = new System.Drawing.Point(15, 158);
            this.expiresLink.Name = "expiresLink";
            this.expiresLink.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.expiresLink.Size = new System.Drawing.Size(37, 16);
            this.expiresLink.TabIndex = 6;
            this.expiresLink.Text = "Renew";
            this.expiresLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.expiresLink.Click += new System.EventHandler(this.ExpiresLink_Click);
            // 
            // expiresLabel
            // 
            this.expiresLabel.AutoSize = true;
            this.expiresLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.expiresLabel.ForeColor = System.Drawing.Color.FromArgb(238, 0, 0);
            this.expiresLabel.Location = new System.Drawing.Point(118, 111);
            this.expiresLabel.Name = "expiresLabel";
            this.expiresLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.expiresLabel.Size = new System.Drawing.Size(138, 16);
            this.expiresLabel.TabIndex = 8;
            this.expiresLabel.Text = "Expired. Please renew.";
            this.expiresLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.expiresLabel.Click += new System.EventHandler(this.ExpiresLabel_Click);
            // 
            // loginLabel
            // 
            this.loginLabel.AutoSize = true;
            this.loginLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.loginLabel.Location = new System.Drawing.Point(118, 111);
            this.loginLabel.MinimumSize = new System.Drawing.Size(120, 0);
            this.loginLabel.Name = "loginLabel";
            this.loginLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.loginLabel.Size = new System.Drawing.Size(120, 18);
            this.loginLabel.TabIndex = 7;
            this.loginLabel.Text = "Trial version";
            this.loginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // openAccountLink
            // 
            this.openAccountLink.Location = new System.Drawing.Point(34, 45);
            this.openAccountLink.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.openAccountLink.MinimumSize = new System.Drawing.Size(225, 100);
            this.openAccountLink.Name = "openAccountLink";
            this.openAccountLink.Size = new System.Drawing.Size(300, 126);
            this.openAccountLink.TabIndex = 3;
            this.openAccountLink.Text = "If you don\'t have an account, \r\ncreate it now. Membership gives you \r\npowerful fe" +
            "atures for report \r\ndeveloping.";
            this.openAccountLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buyLink
            // 
            this.buyLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buyLink.ForeColor = System.Drawing.Color.FromArgb(0, 0, 238);
            this.buyLink.Location = new System.Drawing.Point(128, 220);
            this.buyLink.MinimumSize = new System.Drawing.Size(77, 15);
            this.buyLink.Name = "buyLink";
            this.buyLink.Size = new System.Drawing.Size(105, 25);
            this.buyLink.TabIndex = 2;
            this.buyLink.Text = "Buy";
            this.buyLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buyLink.Click += new System.EventHandler(this.Buy_Click);
            // 
            // purchaseLabel
            // 
            this.purchaseLabel.Location = new System.Drawing.Point(114, 200);
            this.purchaseLabel.MinimumSize = new System.Drawing.Size(75, 25);
            this.purchaseLabel.Name = "purchaseLabel";
            this.purchaseLabel.Size = new System.Drawing.Size(135, 25);
            this.purchaseLabel.TabIndex = 1;
            this.purchaseLabel.Text = "Need to buy license?";
            this.purchaseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pitchLabel
            // 
            this.pitchLabel.Location = new System.Drawing.Point(144, 175);
            this.pitchLabel.Name = "pichLabel";
            this.pitchLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.pitchLabel.Size = new System.Drawing.Size(75, 23);
            this.pitchLabel.TabIndex = 0;
            this.pitchLabel.Text = "Sign In";
            this.pitchLabel.UseVisualStyleBackColor = true;
            this.pitchLabel.Click += new System.EventHandler(this.SignIn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 91);
            this.label1.Name = "apiLabel";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "License";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 141);
            this.label2.Name = "CloudLabel";
            this.label2.Size = new System.Drawing.Size(40, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "API Key";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Items.AddRange(new object[] {
            "Use code to sign in",
            "Use FastReport.Cloud service"});
            this.comboBox1.Location = new System.Drawing.Point(17, 61);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(334, 21);
            this.comboBox1.TabIndex = 2;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.ComboBox1_SelectedIndexChanged);
            this.comboBox1.SelectedValueChanged += new System.EventHandler(this.ComboBox1_SelectedValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(15, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 32);
            this.label3.TabIndex = 3;
            this.label3.Text = "Login";
            // 
            // visitUsLabel
            // 
            this.visitUsLabel.AutoSize = true;
            this.visitUsLabel.Location = new System.Drawing.Point(355, 0);
            this.visitUsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.visitUsLabel.Name = "visitUsLabel";
            this.visitUsLabel.Size = new System.Drawing.Size(0, 13);
            this.visitUsLabel.TabIndex = 4;
            this.visitUsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.visitUsLabel.Visible = false;
            // 
            // apiTextBox
            // 
            this.apiTextBox.Location = new System.Drawing.Point(17, 161);
            this.apiTextBox.Name = "apiTextBox";
            this.apiTextBox.Size = new System.Drawing.Size(334, 20);
            this.apiTextBox.TabIndex = 6;
            this.apiTextBox.UseSystemPasswordChar = true;
            this.apiTextBox.TextChanged += new System.EventHandler(this.ApiTextBox_TextChanged);
            // 
            // licenseTextBox
            // 
            this.licenseTextBox.Location = new System.Drawing.Point(17, 111);
            this.licenseTextBox.Name = "licenseTextBox";
            this.licenseTextBox.Size = new System.Drawing.Size(334, 20);
            this.licenseTextBox.TabIndex = 7;
            this.licenseTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.titleLabel.Location = new System.Drawing.Point(12, 10);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(102, 32);
            this.titleLabel.TabIndex = 9;
            this.titleLabel.Text = "License";
            // 
            // pageControl1
            // 
            this.pageControl1.Controls.Add(this.pageControlPage1);
            this.pageControl1.Controls.Add(this.pageControlPage2);
            this.pageControl1.Location = new System.Drawing.Point(12, 12);
            this.pageControl1.Name = "pageControl1";
            this.pageControl1.SelectorWidth = 139;
            this.pageControl1.Size = new System.Drawing.Size(508, 252);
            this.pageControl1.TabIndex = 1;
            this.pageControl1.Text = "pageControl1";
            // 
            // pageControlPage1
            // 
            this.pageControlPage1.BackColor = System.Drawing.SystemColors.Window;
            this.pageControlPage1.Controls.Add(this.titleLabel);
            this.pageControlPage1.Controls.Add(this.buyLink);
            this.pageControlPage1.Controls.Add(this.purchaseLabel);
            this.pageControlPage1.Controls.Add(this.pitchLabel);
            this.pageControlPage1.Controls.Add(this.expiresLabel);
            this.pageControlPage1.Controls.Add(this.loginLabel);
            this.pageControlPage1.Controls.Add(this.pictureBox1);
            this.pageControlPage1.Controls.Add(this.loggedInLabel);
            this.pageControlPage1.Controls.Add(this.signOutLink);
            this.pageControlPage1.Controls.Add(this.expiresLink);
            this.pageControlPage1.Controls.Add(this.userNameLabel);
            this.pageControlPage1.Controls.Add(this.userEmailLabel);
            this.pageControlPage1.Controls.Add(this.openAccountLink);
            this.pageControlPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageControlPage1.Image = null;
            this.pageControlPage1.Location = new System.Drawing.Point(139, 1);
            this.pageControlPage1.Name = "pageControlPage1";
            this.pageControlPage1.Size = new System.Drawing.Size(368, 250);
            this.pageControlPage1.TabIndex = 0;
            this.pageControlPage1.Text = "pageControlPage1";
            // 
            // pageControlPage2
            // 
            this.pageControlPage2.BackColor = System.Drawing.SystemColors.Window;
            this.pageControlPage2.Controls.Add(this.label1);
            this.pageControlPage2.Controls.Add(this.label2);
            this.pageControlPage2.Controls.Add(this.comboBox1);
            this.pageControlPage2.Controls.Add(this.label3);
            this.pageControlPage2.Controls.Add(this.visitUsLabel);
            this.pageControlPage2.Controls.Add(this.apiTextBox);
            this.pageControlPage2.Controls.Add(this.licenseTextBox);
            this.pageControlPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageControlPage2.Image = null;
            this.pageControlPage2.Location = new System.Drawing.Point(139, 1);
            this.pageControlPage2.Name = "pageControlPage2";
            this.pageControlPage2.Size = new System.Drawing.Size(368, 250);
            this.pageControlPage2.TabIndex = 1;
            this.pageControlPage2.Text = "pageControlPage2";
            // 
            // AuthForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(531, 310);
            this.Controls.Add(this.pageControl1);
            this.Name = "AuthForm";
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.pageControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pageControl1.ResumeLayout(false);
            this.pageControlPage1.ResumeLayout(false);
            this.pageControlPage1.PerformLayout();
            this.pageControlPage2.ResumeLayout(false);
            this.pageControlPage2.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthForm"/> class.
        /// </summary>
        public AuthForm()
        {
            // Localize comes before SetupForm because SetupForm needs expiresTextPattern, and
            // Refresh comes first so IsAuthenticated and ExpiresIn are current when SetupForm
            // reads them.
            InitializeComponent();
            Localize();
            AuthService.Instance.Refresh();
            SetupForm();
            UIUtils.CheckRTL(this);
            UpdateDpiDependencies();
        }

        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            // Both titles get a 19.5-point logical size scaled to device units for the current
            // DPI. In right-to-left layout they are then aligned to the right edge of pictureBox1.
            titleLabel.Font = label3.Font = new System.Drawing.Font("Microsoft Sans Serif", UIUtils.LogicalToDevice(this, 19.5f));
            if (RightToLeft == RightToLeft.Yes)
            {
                titleLabel.Left = pictureBox1.Right - titleLabel.Width;
                label3.Left = pictureBox1.Right - label3.Width;
            }
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();

            MyRes res = new MyRes("FormAuth");

            Text = res.Get("");
            pageControlPage1.Text = res.Get("");
            titleLabel.Text = res.Get("Title");
            pitchLabel.Text = res.Get("SignIn");
            purchaseLabel.Text = res.Get("Purchase");
            buyLink.Text = res.Get("Buy");
            openAccountLink.Text = res.Get("CreateAcc") + res.Get("CreateAccDesc");
            expiresTextPattern = res.Get("Expires");
            expiresLink.Text = res.Get("Renew");
            signOutLink.Text = res.Get("SignOut");
            loggedInLabel.Text = res.Get("LoggedIn");
            expiresLabel.Text = res.Get("Renew");

            MyRes cloudRes = new MyRes("FormAuth,Cloud");
            pageControlPage2.Text = cloudRes.Get("");
            label1.Text = cloudRes.Get("ApplicationKey");
            label2.Text = cloudRes.Get("Key");
            label3.Text = cloudRes.Get("FRCloudAppLogIn");
            // The item text set here is what ComboBox1_SelectedValueChanged compares with
            // Res.Get("FRAppLogInWL") to recognise the first mode.
            comboBox1.Items[0] = cloudRes.Get("FRAppLogInWL");
            comboBox1.Items[1] = cloudRes.Get("FRAppLogInFRC");
        }

        /// <inheritdoc/>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Only OK touches the stored options. When either key is empty, OK resets the options
            // instead of saving them.
            if (this.DialogResult == DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(AuthService.Instance.User.ApiKey) && !string.IsNullOrEmpty(FRCloudOptions.Instance.GetApplicationKey()))
                {
                    FRCloudOptions.Instance.SaveAuthOptions();
                }
                else
                {
                    FRCloudOptions.Instance.ResetAuthOptions();
                }
            }
        }

        void SignIn_Click(object sender, EventArgs e)
        {
            // The form is rebuilt after sign-in so the page shows the new user state.
            AuthService.Instance.SignIn();
            SetupForm();
        }

        void Buy_Click(object sender, EventArgs e)
        {
            // Buy and Renew both open the same purchase page in an external process.
            ProcessHelper.StartProcess("https://shop.example/en/product/#buy");
        }

        void ExpiresLink_Click(object sender, EventArgs e)
        {
            ProcessHelper.StartProcess("https://shop.example/en/product/#buy");
        }

        void SignOutLink_Click(object sender, EventArgs e)
        {
            AuthService.Instance.SignOut();
            SetupForm();
        }

        void ExpiresLabel_Click(object sender, EventArgs e)
        {
            // A cheap token refresh is tried first; a full sign-in runs only when it fails.
            if (!AuthService.Instance.Refresh())
                AuthService.Instance.SignIn();
            SetupForm();
        }

        private void ComboBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox.SelectedItem as string == Res.Get("FRAppLogInWL"))
            {
                // Text is set while the box may still be enabled, which fires TextBox_TextChanged
                // and copies the example key into tempApiKeyCopy. The clear below then drops that
                // copy.
                licenseTextBox.Text = Res.Get("FRCloudExLicenseKey");
                licenseTextBox.Enabled = false;
                tempApiKeyCopy = "";
            }
            else
            {
                licenseTextBox.Enabled = true;
                licenseTextBox.Text = "";
            }

            // On the first load this restores the saved API key. Later, switching mode empties the
            // API box, and SetupForm writes the saved value back right after it sets the index.
            if (isFirstLoad)
            {
                apiTextBox.Text = tempLicenseKeyCopy;
            }
            else
            {
                apiTextBox.Text = string.Empty;
            }
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox comboBox = sender as TextBox;
            // Text written while the box is disabled, such as the example key, is not stored as
            // the application key.
            if (!comboBox.Enabled)
            {
                return;
            }

            string licenseKey = comboBox.Text;
            // An empty box leaves the stored application key and tempApiKeyCopy unchanged.
            if (!string.IsNullOrEmpty(licenseKey))
            {
                AuthService.Instance.User.ApiKey = AuthService.Instance.User.ApiKey != string.Empty ? AuthService.Instance.User.ApiKey : string.Empty;
                FRCloudOptions.Instance.SetApplicationKey(licenseKey);
                tempApiKeyCopy = licenseKey;
            }
        }

        private void ApiTextBox_TextChanged(object sender, EventArgs e)
        {
            var apiKey = (sender as TextBox).Text;
            if (apiKey != null)
            {
                // Each keystroke writes the trimmed key straight into AuthService, not only when
                // OK is pressed.
                var v = apiKey.Trim();
                AuthService.Instance.User.ApiKey = v;
                tempLicenseKeyCopy = v;
            }
        }

        static Image RoundCorners(Image srcImage, float radiusPercent, Color backColor)
        {
            // r is the width and height of each corner arc's bounding box, so 15 gives 30-pixel
            // arcs whatever the image size.
            float r = radiusPercent * 2;
            Bitmap dstImage = new Bitmap(srcImage.Width, srcImage.Height);
            using (Graphics g = Graphics.FromImage(dstImage))
            {
                g.Clear(backColor);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // The texture brush paints the source pixels at the same coordinates, so only the
                // area inside the path shows the image and the rest keeps backColor. GraphicsPath
                // joins the four arcs with straight edges, and the caller owns the returned
                // bitmap.
                using (Brush brush = new TextureBrush(srcImage))
                {
                    using (GraphicsPath gp = new GraphicsPath())
                    {
                        gp.AddArc(0, 0, r, r, 180, 90);
                        gp.AddArc(dstImage.Width - r - 1, 0, r, r, 270, 90);
                        gp.AddArc(dstImage.Width - r - 1, dstImage.Height - r - 1, r, r, 0, 90);
                        gp.AddArc(0, dstImage.Height - r, r - 1, r, 90, 90);
                        g.FillPath(brush, gp);
                        return dstImage;
                    }
                }
            }
        }

        void SetupForm()
        {
            AuthService authServer = AuthService.Instance;

            if (isFirstLoad)
            {
                // The first load reads the Matrix/Auth config node and decrypts the stored API
                // key.
                var authItem = Config.Root.FindItem("Matrix").FindItem("Auth");

                var appKey = authItem.GetProp("ApplicationKey");

                var apiDecrypted = FRCloudOptions.Instance.DecryptKey(authItem.GetProp("ApiKey"));
                // Cloud mode is chosen only when the application key is non-empty, differs from
                // the example key, and the decrypted API key is non-empty. For example, if only
                // the API key is stored, the code-mode item is selected.
                if ((appKey != string.Empty && appKey != Res.Get("FRCloudExLicenseKey")) && apiDecrypted != string.Empty)
                {
                    comboBox1.SelectedIndex = 1;

                    FRCloudOptions.Instance.SetApplicationKey(appKey);
                    AuthService.Instance.User.ApiKey = apiDecrypted;
                    tempLicenseKeyCopy = apiDecrypted;
                    tempApiKeyCopy = appKey;

                    apiTextBox.Text = apiDecrypted;
                    licenseTextBox.Text = appKey;
                }
                else
                {
                    tempLicenseKeyCopy = apiDecrypted;
                    comboBox1.SelectedIndex = 0;
                    apiTextBox.Text = apiDecrypted;
                }

                isFirstLoad = false;
            }
            else
            {
                // Setting the index fires ComboBox1_SelectedValueChanged, which clears the boxes,
                // so the saved copies are written back after it.
                comboBox1.SelectedIndex = selectedIndex;

                if (selectedIndex == 1)
                {
                    licenseTextBox.Text = tempApiKeyCopy;
                }
                apiTextBox.Text = tempLicenseKeyCopy;
            }

            // ToggleLogOutPage makes both expiresLabel and loginLabel visible, so the branch below
            // hides whichever one does not apply.
            if (authServer.User.IsAuthenticated)
            {
                ToggleLogInPage(false);
                ToggleLogOutPage(true);
                userNameLabel.Text = authServer.User.DisplayName;
                userEmailLabel.Text = authServer.User.DisplayEmail;
                pictureBox1.Image = RoundCorners(authServer.User.DisplayAvatar, 15, Color.Transparent);

                if (authServer.CanRefresh)
                {
                    // An expired session shows the red renew label; otherwise loginLabel shows the
                    // expiry time in short time format only.
                    if (authServer.User.ExpiresIn < DateTime.Now)
                    {
                        loginLabel.Visible = false;
                        expiresLabel.Visible = true;
                    }
                    else
                    {
                        expiresLabel.Visible = false;
                        loginLabel.Visible = true;
                        loginLabel.Text = string.Format(expiresTextPattern, authServer.User.ExpiresIn.ToShortTimeString());
                    }
                }
                else
                {
                    // Only loginLabel is hidden here; expiresLabel keeps the visibility
                    // ToggleLogOutPage gave it.
                    loginLabel.Visible = false;
                }
            }
            else
            {
                ToggleLogInPage(true);
                ToggleLogOutPage(false);
            }
        }

        void ToggleLogInPage(bool visible)
        {
            // Layout is suspended so the visibility changes are laid out once, on resume.
            pageControlPage1.SuspendLayout();
            openAccountLink.Visible = visible;
            pitchLabel.Visible = visible;
            buyLink.Visible = visible;
            purchaseLabel.Visible = visible;
            pageControlPage1.ResumeLayout(true);
        }

        void ToggleLogOutPage(bool visible)
        {
            pageControlPage1.SuspendLayout();
            expiresLabel.Visible = visible;
            loginLabel.Visible = visible;
            pictureBox1.Visible = visible;
            loggedInLabel.Visible = visible;
            signOutLink.Visible = visible;
            expiresLink.Visible = visible;
            userNameLabel.Visible = visible;
            userEmailLabel.Visible = visible;
            pageControlPage1.ResumeLayout(true);
        }

        private void ComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stored in the static field so the next instance of the form restores this mode.
            selectedIndex = comboBox1.SelectedIndex;
        }

        #endregion Private methods
    }
}
