using System;
using System.Windows.Forms;
using System.Globalization;

namespace FastReport.Forms
{
    public class ODFExportForm : BaseExportForm
    {
        private System.ComponentModel.IContainer components = null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Init(FastReport.Export.ExportBase export)
        {
            base.Init(export);

            FastReport.Utils.MyRes res = new FastReport.Utils.MyRes("Export," + ((export is FastReport.Export.Odf.ODSExport) ? "ODS" : "ODT"));
            this.Text = res.Get("");

            FastReport.Export.Odf.ODFExport ex = this.Export as FastReport.Export.Odf.ODFExport;
            cbbOdfCompliance.SelectedIndex = (int)ex.OdfCompliance;
            cbPictures.Checked = ex.Wysiwyg;
            cbPageBreaks.Checked = ex.PageBreaks;
            cbLocales.Enabled = ex.ExportLocale;
            cbExportLocale.Checked = ex.ExportLocale;
            cbLocales.Items.Add(FastReport.Utils.Res.Get("Export,Common,LocaleDefault"));
            foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.AllCultures))
            {
                cbLocales.Items.Add(ci.DisplayName);
            }

            if (ex.Locale != null)
                cbLocales.SelectedItem = ex.Locale.DisplayName;
            else cbLocales.SelectedIndex = 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Done()
        {
            base.Done();

            FastReport.Export.Odf.ODFExport ex = this.Export as FastReport.Export.Odf.ODFExport;
            ex.Wysiwyg = cbPictures.Checked;
            ex.PageBreaks = cbPageBreaks.Checked;
            ex.OdfCompliance = (FastReport.Export.Odf.ODFExport.OdfStandard)cbbOdfCompliance.SelectedIndex;
            ex.ExportLocale = cbExportLocale.Checked;
            if (cbLocales.SelectedIndex == -1 || cbLocales.SelectedIndex == 0) ex.Locale = null;
            else ex.Locale = CultureInfo.GetCultures(CultureTypes.AllCultures)[cbLocales.SelectedIndex - 1];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbExportLocale_CheckedChanged(object sender, EventArgs e)
        {
            cbLocales.Enabled = (this.cbExportLocale.Checked == true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Localize()
        {
            base.Localize();

            FastReport.Utils.MyRes res = new FastReport.Utils.MyRes("Export,ODF");
            gbRTF.Text = res.Get("Options");
            cbPictures.Text = res.Get("Wysiwyg,1");
            cbPageBreaks.Text = res.Get("PageBreaks,1");
            cbExportLocale.Text = res.Get("ExportLocale");

            res = new FastReport.Utils.MyRes("Export,PDF");
            labelPDFCompliance.Text = res.Get("PDFCompliance");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ODFExportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
        {
            this.gbRTF = new System.Windows.Forms.GroupBox();
            this.labelPDFCompliance = new System.Windows.Forms.Label();
            this.cbbOdfCompliance = new System.Windows.Forms.ComboBox();
            this.cbPageBreaks = new System.Windows.Forms.CheckBox();
            this.cbPictures = new System.Windows.Forms.CheckBox();
            this.cbLocales = new System.Windows.Forms.ComboBox();
            this.cbExportLocale = new System.Windows.Forms.CheckBox();
            this.gbPageRange.SuspendLayout();
            this.pcPages.SuspendLayout();
            this.panPages.SuspendLayout();
            this.gbRTF.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbPageRange
            // 
            this.gbPageRange.Location = new System.Drawing.Point(8, 4);
            this.gbPageRange.Size = new System.Drawing.Size(327, 126);
            // 
            // lblHint
            // 
            this.lblHint.Location = new System.Drawing.Point(2, 81);
            this.lblHint.Size = new System.Drawing.Size(323, 43);
            // 
            // tbNumbers
            // 
            this.tbNumbers.Location = new System.Drawing.Point(160, 60);
            this.tbNumbers.Size = new System.Drawing.Size(154, 20);
            // 
            // pcPages
            // 
            this.pcPages.Location = new System.Drawing.Point(0, 1);
            this.pcPages.Size = new System.Drawing.Size(344, 264);
            // 
            // panPages
            // 
            this.panPages.Controls.Add(this.gbRTF);
            this.panPages.Size = new System.Drawing.Size(344, 264);
            this.panPages.Controls.SetChildIndex(this.gbPageRange, 0);
            this.panPages.Controls.SetChildIndex(this.gbRTF, 0);
            // 
            // cbOpenAfter
            // 
            this.cbOpenAfter.Location = new System.Drawing.Point(8, 291);
            // 
            // cbExportAllTabs
            // 
            this.cbExportAllTabs.Location = new System.Drawing.Point(8, 271);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(179, 308);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(260, 308);
            this.btnCancel.TabIndex = 1;
            // 
            // gbRTF
            // 
            this.gbRTF.Controls.Add(this.labelPDFCompliance);
            this.gbRTF.Controls.Add(this.cbbOdfCompliance);
            this.gbRTF.Controls.Add(this.cbPageBreaks);
            this.gbRTF.Controls.Add(this.cbPictures);
            this.gbRTF.Controls.Add(this.cbLocales);
            this.gbRTF.Controls.Add(this.cbExportLocale);
            this.gbRTF.Location = new System.Drawing.Point(8, 135);
            this.gbRTF.Name = "gbRTF";
            this.gbRTF.Size = new System.Drawing.Size(327, 126);
            this.gbRTF.TabIndex = 4;
            this.gbRTF.TabStop = false;
            this.gbRTF.Text = "Options";
            // 
            // labelPDFCompliance
            // 
            this.labelPDFCompliance.AutoSize = true;
            this.labelPDFCompliance.Location = new System.Drawing.Point(9, 22);
            this.labelPDFCompliance.Name = "labelPDFCompliance";
            this.labelPDFCompliance.Size = new System.Drawing.Size(95, 13);
            this.labelPDFCompliance.TabIndex = 0;
            this.labelPDFCompliance.Text = "Specifications:";
            // 
            // cbbOdfCompliance
            // 
            this.cbbOdfCompliance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbOdfCompliance.FormattingEnabled = true;
            this.cbbOdfCompliance.Items.AddRange(new object[] {
            "Standard (recommended)",
            "DIN A4.1",
            "Adobe Indesign",
            "OpenOffice Writer"});
            this.cbbOdfCompliance.Location = new System.Drawing.Point(160, 19);
            this.cbbOdfCompliance.Name = "cbbOdfCompliance";
            this.cbbOdfCompliance.Size = new System.Drawing.Size(154, 21);
            this.cbbOdfCompliance.TabIndex = 1;
            // 
            // cbPageBreaks
            // 
            this.cbPageBreaks.AutoSize = true;
            this.cbPageBreaks.Checked = true;
            this.cbPageBreaks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPageBreaks.Location = new System.Drawing.Point(12, 71);
            this.cbPageBreaks.Name = "cbPageBreaks";
            this.cbPageBreaks.Size = new System.Drawing.Size(85, 17);
            this.cbPageBreaks.TabIndex = 3;
            this.cbPageBreaks.Text = "PageBreaks";
            this.cbPageBreaks.UseVisualStyleBackColor = true;
            // 
            // cbPictures
            // 
            this.cbPictures.AutoSize = true;
            this.cbPictures.Checked = true;
            this.cbPictures.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPictures.Location = new System.Drawing.Point(12, 47);
            this.cbPictures.Name = "cbPictures";
            this.cbPictures.Size = new System.Drawing.Size(69, 17);
            this.cbPictures.TabIndex = 2;
            this.cbPictures.Text = "Pictures";
            this.cbPictures.UseVisualStyleBackColor = true;
            // 
            // cbLocales
            // 
            this.cbLocales.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLocales.Location = new System.Drawing.Point(160, 91);
            this.cbLocales.Name = "cbLocales";
            this.cbLocales.Size = new System.Drawing.Size(154, 21);
            this.cbLocales.TabIndex = 5;
            // 
            // cbExportLocale
            // 
            this.cbExportLocale.AutoSize = true;
            this.cbExportLocale.Location = new System.Drawing.Point(12, 95);
            this.cbExportLocale.Name = "cbExportLocale";
            this.cbExportLocale.Size = new System.Drawing.Size(88, 17);
            this.cbExportLocale.TabIndex = 4;
            this.cbExportLocale.Text = "ExportLocale";
            this.cbExportLocale.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbExportLocale.CheckedChanged += new System.EventHandler(this.cbExportLocale_CheckedChanged);
            // 
            // ODFExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(344, 343);
            this.Name = "ODFExportForm";
            this.OpenAfterVisible = true;
            this.Text = "TextExportForm";
            this.gbPageRange.ResumeLayout(false);
            this.gbPageRange.PerformLayout();
            this.pcPages.ResumeLayout(false);
            this.panPages.ResumeLayout(false);
            this.gbRTF.ResumeLayout(false);
            this.gbRTF.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbRTF;
        private System.Windows.Forms.CheckBox cbPageBreaks;
        private System.Windows.Forms.CheckBox cbPictures;
        private System.Windows.Forms.ComboBox cbLocales;
        private System.Windows.Forms.Label labelPDFCompliance;
        private System.Windows.Forms.ComboBox cbbOdfCompliance;
        private System.Windows.Forms.CheckBox cbExportLocale;
    }
}
