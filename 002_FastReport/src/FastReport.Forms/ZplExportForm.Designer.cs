using System;
using FastReport.Export.Zpl;

namespace FastReport.Forms
{
    public class ZplExportForm : BaseExportForm
    {
        private System.ComponentModel.IContainer components = null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Localize()
        {
            base.Localize();

            FastReport.Utils.MyRes res = new FastReport.Utils.MyRes("ZplExportForm");
            this.Text = res.Get("");
            gbZplOptions.Text = res.Get("Options");
            LabelZplDensity.Text = res.Get("Density");
            lblFontScale.Text = res.Get("FontScale");
            chkAsBitmap.Text = res.Get("AsBitmap");
            labelZplVersion.Text = res.Get("Version");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Init(FastReport.Export.ExportBase export)
        {
            base.Init(export);
            ZplExport ZplExport = this.Export as ZplExport;
            switch (ZplExport.Density)
            {
                case ZplExport.ZplDensity.d6_dpmm_152_dpi:
                    ComboBoxZplDensity.SelectedIndex = 0;
                    break;
                case ZplExport.ZplDensity.d8_dpmm_203_dpi:
                    ComboBoxZplDensity.SelectedIndex = 1;
                    break;
                case ZplExport.ZplDensity.d12_dpmm_300_dpi:
                    ComboBoxZplDensity.SelectedIndex = 2;
                    break;
                case ZplExport.ZplDensity.d24_dpmm_600_dpi:
                    ComboBoxZplDensity.SelectedIndex = 3;
                    break;
            }
            this.comboBoxZplVersion.SelectedIndex = (int)ZplExport.Version;
            this.chkAsBitmap.Checked = ZplExport.PrintAsBitmap;
            this.numericUpDownFontScale.Value = (decimal)ZplExport.FontScale;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Done()
        {
            base.Done();

            ZplExport ZplExport = this.Export as ZplExport;
            switch (ComboBoxZplDensity.SelectedIndex)
            {
                case 0:
                    ZplExport.Density = ZplExport.ZplDensity.d6_dpmm_152_dpi;
                    break;
                case 1:
                    ZplExport.Density = ZplExport.ZplDensity.d8_dpmm_203_dpi;
                    break;
                case 2:
                    ZplExport.Density = ZplExport.ZplDensity.d12_dpmm_300_dpi;
                    break;
                case 3:
                    ZplExport.Density = ZplExport.ZplDensity.d24_dpmm_600_dpi;
                    break;
            }
            ZplExport.Version = (ZplExport.ZplVersions)this.comboBoxZplVersion.SelectedIndex;
            ZplExport.PrintAsBitmap = this.chkAsBitmap.Checked;
            ZplExport.FontScale = (float)this.numericUpDownFontScale.Value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ZplExportForm()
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
            this.gbZplOptions = new System.Windows.Forms.GroupBox();
            this.lblFontScale = new System.Windows.Forms.Label();
            this.numericUpDownFontScale = new System.Windows.Forms.NumericUpDown();
            this.chkAsBitmap = new System.Windows.Forms.CheckBox();
            this.ComboBoxZplDensity = new System.Windows.Forms.ComboBox();
            this.LabelZplDensity = new System.Windows.Forms.Label();
            this.comboBoxZplVersion = new System.Windows.Forms.ComboBox();
            this.labelZplVersion = new System.Windows.Forms.Label();
            this.gbPageRange.SuspendLayout();
            this.pcPages.SuspendLayout();
            this.panPages.SuspendLayout();
            this.gbZplOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFontScale)).BeginInit();
            this.SuspendLayout();
            // 
            // gbPageRange
            // 
            this.gbPageRange.Location = new System.Drawing.Point(8, 4);
            // 
            // tbNumbers
            // 
            this.tbNumbers.Location = new System.Drawing.Point(103, 60);
            // 
            // pcPages
            // 
            this.pcPages.Location = new System.Drawing.Point(0, 0);
            this.pcPages.Size = new System.Drawing.Size(275, 272);
            // 
            // panPages
            // 
            this.panPages.Size = new System.Drawing.Size(275, 272);
            // 
            // cbOpenAfter
            // 
            this.cbOpenAfter.Location = new System.Drawing.Point(8, 297);
            // 
            // cbExportAllTabs
            // 
            this.cbExportAllTabs.Location = new System.Drawing.Point(8, 277);
            this.cbExportAllTabs.Margin = new System.Windows.Forms.Padding(2);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(114, 319);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(193, 319);
            // 
            // gbZplOptions
            // 
            this.gbZplOptions.Controls.Add(this.lblFontScale);
            this.gbZplOptions.Controls.Add(this.numericUpDownFontScale);
            this.gbZplOptions.Controls.Add(this.chkAsBitmap);
            this.gbZplOptions.Controls.Add(this.ComboBoxZplDensity);
            this.gbZplOptions.Controls.Add(this.LabelZplDensity);
            this.gbZplOptions.Controls.Add(this.comboBoxZplVersion);
            this.gbZplOptions.Controls.Add(this.labelZplVersion);
            this.gbZplOptions.Location = new System.Drawing.Point(8, 138);
            this.gbZplOptions.Name = "gbZplOptions";
            this.gbZplOptions.Size = new System.Drawing.Size(260, 130);
            this.gbZplOptions.TabIndex = 4;
            this.gbZplOptions.TabStop = false;
            this.gbZplOptions.Text = "ZPLOptions";
            // 
            // lblFontScale
            // 
            this.lblFontScale.AutoSize = true;
            this.lblFontScale.Location = new System.Drawing.Point(9, 72);
            this.lblFontScale.Name = "lblFontScale";
            this.lblFontScale.Size = new System.Drawing.Size(57, 13);
            this.lblFontScale.TabIndex = 3;
            this.lblFontScale.Text = "FontScale";
            // 
            // numericUpDownFontScale
            // 
            this.numericUpDownFontScale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownFontScale.DecimalPlaces = 2;
            this.numericUpDownFontScale.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownFontScale.Location = new System.Drawing.Point(126, 70);
            this.numericUpDownFontScale.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownFontScale.Name = "numericUpDownFontScale";
            this.numericUpDownFontScale.Size = new System.Drawing.Size(121, 20);
            this.numericUpDownFontScale.TabIndex = 4;
            this.numericUpDownFontScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkAsBitmap
            // 
            this.chkAsBitmap.AutoSize = true;
            this.chkAsBitmap.Checked = true;
            this.chkAsBitmap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAsBitmap.Location = new System.Drawing.Point(12, 19);
            this.chkAsBitmap.Name = "chkAsBitmap";
            this.chkAsBitmap.Size = new System.Drawing.Size(97, 17);
            this.chkAsBitmap.TabIndex = 2;
            this.chkAsBitmap.Text = "AsBitmap";
            this.chkAsBitmap.UseVisualStyleBackColor = true;
            // 
            // ComboBoxZplDensity
            // 
            this.ComboBoxZplDensity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboBoxZplDensity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxZplDensity.FormattingEnabled = true;
            this.ComboBoxZplDensity.Items.AddRange(new object[] {
            "6_dpmm_152_dpi",
            "8_dpmm_203_dpi",
            "12_dpmm_300_dpi",
            "24_dpmm_600_dpi"});
            this.ComboBoxZplDensity.Location = new System.Drawing.Point(125, 43);
            this.ComboBoxZplDensity.Name = "ComboBoxZplDensity";
            this.ComboBoxZplDensity.Size = new System.Drawing.Size(122, 21);
            this.ComboBoxZplDensity.TabIndex = 1;
            // 
            // LabelZplDensity
            // 
            this.LabelZplDensity.AutoSize = true;
            this.LabelZplDensity.Location = new System.Drawing.Point(8, 46);
            this.LabelZplDensity.Name = "LabelZplDensity";
            this.LabelZplDensity.Size = new System.Drawing.Size(43, 13);
            this.LabelZplDensity.TabIndex = 0;
            this.LabelZplDensity.Text = "Density";
            // 
            // comboBoxZplVersion
            // 
            this.comboBoxZplVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxZplVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxZplVersion.FormattingEnabled = true;
            this.comboBoxZplVersion.Items.AddRange(new object[] {
            "LaserWriter",
            "Interpreting"});
            this.comboBoxZplVersion.Location = new System.Drawing.Point(125, 96);
            this.comboBoxZplVersion.Name = "comboBoxZplVersion";
            this.comboBoxZplVersion.Size = new System.Drawing.Size(122, 21);
            this.comboBoxZplVersion.TabIndex = 6;
            // 
            // labelZplVersion
            // 
            this.labelZplVersion.AutoSize = true;
            this.labelZplVersion.Location = new System.Drawing.Point(8, 99);
            this.labelZplVersion.Name = "labelZplVersion";
            this.labelZplVersion.Size = new System.Drawing.Size(75, 13);
            this.labelZplVersion.TabIndex = 5;
            this.labelZplVersion.Text = "Specifications";
            // 
            // ZplExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(276, 351);
            this.Controls.Add(this.gbZplOptions);
            this.Name = "ZplExportForm";
            this.OpenAfterVisible = true;
            this.Controls.SetChildIndex(this.cbExportAllTabs, 0);
            this.Controls.SetChildIndex(this.pcPages, 0);
            this.Controls.SetChildIndex(this.gbZplOptions, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.cbOpenAfter, 0);
            this.gbPageRange.ResumeLayout(false);
            this.gbPageRange.PerformLayout();
            this.pcPages.ResumeLayout(false);
            this.panPages.ResumeLayout(false);
            this.gbZplOptions.ResumeLayout(false);
            this.gbZplOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFontScale)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbZplOptions;
        private System.Windows.Forms.ComboBox ComboBoxZplDensity;
        private System.Windows.Forms.Label LabelZplDensity;
        private System.Windows.Forms.ComboBox comboBoxZplVersion;
        private System.Windows.Forms.Label labelZplVersion;
        private System.Windows.Forms.Label lblFontScale;
        private System.Windows.Forms.NumericUpDown numericUpDownFontScale;
        private System.Windows.Forms.CheckBox chkAsBitmap;
    }
}
