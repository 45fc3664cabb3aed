namespace MapDesigner
{
	partial class MapSettingsControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Private Methods

        private void InitializeComponent()
        {
            tabControl = new FastReport.Controls.PageControl();
            pageGrid = new FastReport.Controls.PageControlPage();
            cbMerc = new System.Windows.Forms.CheckBox();
            pageColorScale = new FastReport.Controls.PageControlPage();
            lineStyle1 = new FastReport.Controls.LabelLine();
            tabGeneral = new System.Windows.Forms.TabControl();
            pageGeneral = new System.Windows.Forms.TabPage();
            bFillColor = new System.Windows.Forms.Button();
            bLabelFill = new System.Windows.Forms.Button();
            labelLine3 = new FastReport.Controls.LabelLine();
            bLeft = new System.Windows.Forms.Button();
            tbDockTS = new System.Windows.Forms.Label();
            bTop = new System.Windows.Forms.Button();
            bTL = new System.Windows.Forms.Button();
            bTR = new System.Windows.Forms.Button();
            bRight = new System.Windows.Forms.Button();
            bBL = new System.Windows.Forms.Button();
            bBottom = new System.Windows.Forms.Button();
            bBR = new System.Windows.Forms.Button();
            pageTitle = new System.Windows.Forms.TabPage();
            lTitleColor = new System.Windows.Forms.Label();
            lTitleFont = new System.Windows.Forms.Label();
            lTitleText = new System.Windows.Forms.Label();
            bTitleFont = new FastReport.Controls.TextBoxButton();
            ccbTitleColor = new FastReport.Controls.ColorComboBox();
            tbTitleText = new System.Windows.Forms.TextBox();
            pageLabels = new System.Windows.Forms.TabPage();
            lBorderColor = new System.Windows.Forms.Label();
            lLabel = new System.Windows.Forms.Label();
            lFormat = new System.Windows.Forms.Label();
            bFont = new FastReport.Controls.TextBoxButton();
            lFont = new System.Windows.Forms.Label();
            lTextColor = new System.Windows.Forms.Label();
            ccbBorderColor = new FastReport.Controls.ColorComboBox();
            ccbTextColor = new FastReport.Controls.ColorComboBox();
            tbFormat = new System.Windows.Forms.TextBox();
            tbLabel = new System.Windows.Forms.TextBox();
            cbScale = new System.Windows.Forms.CheckBox();
            cbNoData = new System.Windows.Forms.CheckBox();
            tabControl.SuspendLayout();
            pageGrid.SuspendLayout();
            pageColorScale.SuspendLayout();
            tabGeneral.SuspendLayout();
            pageGeneral.SuspendLayout();
            pageTitle.SuspendLayout();
            pageLabels.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            tabControl.Controls.Add(pageGrid);
            tabControl.Controls.Add(pageColorScale);
            tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl.HighlightPageIndex = -1;
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.Name = "tabControl";
            tabControl.SelectorWidth = 120;
            tabControl.Size = new System.Drawing.Size(436, 504);
            tabControl.TabIndex = 0;
            tabControl.Text = "tabControl";
            // 
            // pageGrid
            // 
            pageGrid.BackColor = System.Drawing.SystemColors.Window;
            pageGrid.Controls.Add(cbMerc);
            pageGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            pageGrid.Location = new System.Drawing.Point(120, 1);
            pageGrid.Name = "pageGrid";
            pageGrid.Size = new System.Drawing.Size(315, 502);
            pageGrid.TabIndex = 0;
            pageGrid.Text = "General";
            // 
            // cbMerc
            // 
            cbMerc.AutoSize = true;
            cbMerc.Location = new System.Drawing.Point(16, 20);
            cbMerc.Name = "cbMerc";
            cbMerc.Size = new System.Drawing.Size(117, 17);
            cbMerc.TabIndex = 0;
            cbMerc.Text = "MercatorProjection";
            cbMerc.UseVisualStyleBackColor = true;
            cbMerc.CheckedChanged += CbMerc_CheckedChanged;
            // 
            // pageColorScale
            // 
            pageColorScale.BackColor = System.Drawing.SystemColors.Window;
            pageColorScale.Controls.Add(lineStyle1);
            pageColorScale.Controls.Add(tabGeneral);
            pageColorScale.Controls.Add(cbScale);
            pageColorScale.Controls.Add(cbNoData);
            pageColorScale.Dock = System.Windows.Forms.DockStyle.Fill;
            pageColorScale.Location = new System.Drawing.Point(120, 1);
            pageColorScale.Name = "pageColorScale";
            pageColorScale.Size = new System.Drawing.Size(315, 502);
            pageColorScale.TabIndex = 1;
            pageColorScale.Text = "ColorScale";
            // 
            // lineStyle1
            // 
            lineStyle1.Location = new System.Drawing.Point(16, 64);
            lineStyle1.Name = "lineStyle1";
            lineStyle1.Size = new System.Drawing.Size(284, 12);
            lineStyle1.TabIndex = 11;
            // 
            // tabGeneral
            // 
            tabGeneral.Controls.Add(pageGeneral);
            tabGeneral.Controls.Add(pageTitle);
            tabGeneral.Controls.Add(pageLabels);
            tabGeneral.Location = new System.Drawing.Point(16, 84);
            tabGeneral.Name = "tabGeneral";
            tabGeneral.SelectedIndex = 0;
            tabGeneral.Size = new System.Drawing.Size(284, 400);
            tabGeneral.TabIndex = 10;
            // 
            // pageGeneral
            // 
            pageGeneral.Controls.Add(bFillColor);
            pageGeneral.Controls.Add(bLabelFill);
            pageGeneral.Controls.Add(labelLine3);
            pageGeneral.Controls.Add(bLeft);
            pageGeneral.Controls.Add(tbDockTS);
            pageGeneral.Controls.Add(bTop);
            pageGeneral.Controls.Add(bTL);
            pageGeneral.Controls.Add(bTR);
            pageGeneral.Controls.Add(bRight);
            pageGeneral.Controls.Add(bBL);
            pageGeneral.Controls.Add(bBottom);
            pageGeneral.Controls.Add(bBR);
            pageGeneral.Location = new System.Drawing.Point(4, 22);
            pageGeneral.Name = "pageGeneral";
            pageGeneral.Padding = new System.Windows.Forms.Padding(3);
            pageGeneral.Size = new System.Drawing.Size(276, 374);
            pageGeneral.TabIndex = 0;
            pageGeneral.Text = "General";
            pageGeneral.UseVisualStyleBackColor = true;
            // 
            // bFillColor
            // 
            bFillColor.Location = new System.Drawing.Point(140, 16);
            bFillColor.Name = "bFillColor";
            bFillColor.Size = new System.Drawing.Size(120, 23);
            bFillColor.TabIndex = 1;
            bFillColor.Text = "Fill";
            bFillColor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            bFillColor.UseVisualStyleBackColor = true;
            bFillColor.Click += BLabelFill_Click;
            // 
            // bLabelFill
            // 
            bLabelFill.Location = new System.Drawing.Point(16, 16);
            bLabelFill.Name = "bLabelFill";
            bLabelFill.Size = new System.Drawing.Size(120, 23);
            bLabelFill.TabIndex = 1;
            bLabelFill.Text = "Border";
            bLabelFill.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            bLabelFill.UseVisualStyleBackColor = true;
            bLabelFill.Click += BLabelBorder_Click;
            // 
            // labelLine3
            // 
            labelLine3.Location = new System.Drawing.Point(16, 48);
            labelLine3.Name = "labelLine3";
            labelLine3.Size = new System.Drawing.Size(244, 16);
            labelLine3.TabIndex = 10;
            // 
            // bLeft
            // 
            bLeft.Location = new System.Drawing.Point(200, 92);
            bLeft.Name = "bLeft";
            bLeft.Size = new System.Drawing.Size(20, 20);
            bLeft.TabIndex = 9;
            bLeft.UseVisualStyleBackColor = true;
            bLeft.Click += B_Click;
            // 
            // tbDockTS
            // 
            tbDockTS.AutoSize = true;
            tbDockTS.Location = new System.Drawing.Point(12, 96);
            tbDockTS.Name = "tbDockTS";
            tbDockTS.Size = new System.Drawing.Size(36, 13);
            tbDockTS.TabIndex = 2;
            tbDockTS.Text = "Dock:";
            // 
            // bTop
            // 
            bTop.Location = new System.Drawing.Point(200, 112);
            bTop.Name = "bTop";
            bTop.Size = new System.Drawing.Size(20, 20);
            bTop.TabIndex = 9;
            bTop.UseVisualStyleBackColor = true;
            bTop.Click += B_Click;
            // 
            // bTL
            // 
            bTL.Location = new System.Drawing.Point(200, 72);
            bTL.Name = "bTL";
            bTL.Size = new System.Drawing.Size(20, 20);
            bTL.TabIndex = 9;
            bTL.Tag = "6";
            bTL.UseVisualStyleBackColor = true;
            bTL.Click += B_Click;
            // 
            // bTR
            // 
            bTR.Location = new System.Drawing.Point(220, 112);
            bTR.Name = "bTR";
            bTR.Size = new System.Drawing.Size(20, 20);
            bTR.TabIndex = 9;
            bTR.UseVisualStyleBackColor = true;
            bTR.Click += B_Click;
            // 
            // bRight
            // 
            bRight.Location = new System.Drawing.Point(220, 72);
            bRight.Name = "bRight";
            bRight.Size = new System.Drawing.Size(20, 20);
            bRight.TabIndex = 9;
            bRight.UseVisualStyleBackColor = true;
            bRight.Click += B_Click;
            // 
            // bBL
            // 
            bBL.Location = new System.Drawing.Point(240, 112);
            bBL.Name = "bBL";
            bBL.Size = new System.Drawing.Size(20, 20);
            bBL.TabIndex = 9;
            bBL.UseVisualStyleBackColor = true;
            bBL.Click += B_Click;
            // 
            // bBottom
            // 
            bBottom.Location = new System.Drawing.Point(240, 72);
            bBottom.Name = "bBottom";
            bBottom.Size = new System.Drawing.Size(20, 20);
            bBottom.TabIndex = 9;
            bBottom.UseVisualStyleBackColor = true;
            bBottom.Click += B_Click;
            // 
            // bBR
            // 
            bBR.Location = new System.Drawing.Point(240, 92);
            bBR.Name = "bBR";
            bBR.Size = new System.Drawing.Size(20, 20);
            bBR.TabIndex = 9;
            bBR.UseVisualStyleBackColor = true;
            bBR.Click += B_Click;
            // 
            // pageTitle
            // 
            pageTitle.Controls.Add(lTitleText);
            pageTitle.Controls.Add(lTitleFont);
            pageTitle.Controls.Add(lTitleColor);
            pageTitle.Controls.Add(bTitleFont);
            pageTitle.Controls.Add(ccbTitleColor);
            pageTitle.Controls.Add(tbTitleText);
            pageTitle.Location = new System.Drawing.Point(4, 22);
            pageTitle.Name = "pageTitle";
            pageTitle.Padding = new System.Windows.Forms.Padding(3);
            pageTitle.Size = new System.Drawing.Size(276, 374);
            pageTitle.TabIndex = 2;
            pageTitle.Text = "Title";
            pageTitle.UseVisualStyleBackColor = true;
            // 
            // lTitleColor
            // 
            lTitleColor.AutoSize = true;
            lTitleColor.Location = new System.Drawing.Point(12, 76);
            lTitleColor.Name = "lTitleColor";
            lTitleColor.Size = new System.Drawing.Size(57, 13);
            lTitleColor.TabIndex = 9;
            lTitleColor.Text = "Color:";
            // 
            // lTitleFont
            // 
            lTitleFont.AutoSize = true;
            lTitleFont.Location = new System.Drawing.Point(12, 48);
            lTitleFont.Name = "lTitleFont";
            lTitleFont.Size = new System.Drawing.Size(31, 13);
            lTitleFont.TabIndex = 10;
            lTitleFont.Text = "Font:";
            // 
            // lTitleText
            // 
            lTitleText.AutoSize = true;
            lTitleText.Location = new System.Drawing.Point(12, 20);
            lTitleText.Name = "lTitleText";
            lTitleText.Size = new System.Drawing.Size(31, 13);
            lTitleText.TabIndex = 11;
            lTitleText.Text = "Text:";
            // 
            // bTitleFont
            // 
            bTitleFont.Image = null;
            bTitleFont.Location = new System.Drawing.Point(128, 44);
            bTitleFont.Name = "bTitleFont";
            bTitleFont.Size = new System.Drawing.Size(132, 21);
            bTitleFont.TabIndex = 12;
            bTitleFont.ButtonClick += TbTileFont_Click;
            // 
            // ccbTitleColor
            // 
            ccbTitleColor.Color = System.Drawing.Color.Transparent;
            ccbTitleColor.Location = new System.Drawing.Point(128, 72);
            ccbTitleColor.Name = "ccbTitleColor";
            ccbTitleColor.ShowColorName = true;
            ccbTitleColor.Size = new System.Drawing.Size(132, 21);
            ccbTitleColor.TabIndex = 13;
            ccbTitleColor.ColorSelected += CbTextColor_ColorSelected;
            // 
            // tbTitleText
            // 
            tbTitleText.Location = new System.Drawing.Point(128, 16);
            tbTitleText.Name = "tbTitleText";
            tbTitleText.Size = new System.Drawing.Size(132, 20);
            tbTitleText.TabIndex = 14;
            tbTitleText.Leave += TbTitleText_Leave;
            // 
            // pageLabels
            // 
            pageLabels.Controls.Add(lFont);
            pageLabels.Controls.Add(lTextColor);
            pageLabels.Controls.Add(bFont);
            pageLabels.Controls.Add(lBorderColor);
            pageLabels.Controls.Add(lFormat);
            pageLabels.Controls.Add(ccbTextColor);
            pageLabels.Controls.Add(lLabel);
            pageLabels.Controls.Add(ccbBorderColor);
            pageLabels.Controls.Add(tbFormat);
            pageLabels.Controls.Add(tbLabel);
            pageLabels.Location = new System.Drawing.Point(4, 22);
            pageLabels.Name = "pageLabels";
            pageLabels.Padding = new System.Windows.Forms.Padding(3);
            pageLabels.Size = new System.Drawing.Size(276, 374);
            pageLabels.TabIndex = 3;
            pageLabels.Text = "Labels";
            pageLabels.UseVisualStyleBackColor = true;
            // 
            // lBorderColor
            // 
            lBorderColor.AutoSize = true;
            lBorderColor.Location = new System.Drawing.Point(12, 76);
            lBorderColor.Name = "lBorderColor";
            lBorderColor.Size = new System.Drawing.Size(67, 13);
            lBorderColor.TabIndex = 9;
            lBorderColor.Text = "Border.Color:";
            // 
            // lLabel
            // 
            lLabel.AutoSize = true;
            lLabel.Location = new System.Drawing.Point(12, 132);
            lLabel.Name = "lLabel";
            lLabel.Size = new System.Drawing.Size(68, 13);
            lLabel.TabIndex = 11;
            lLabel.Text = "Label:";
            // 
            // lFormat
            // 
            lFormat.AutoSize = true;
            lFormat.Location = new System.Drawing.Point(12, 104);
            lFormat.Name = "lFormat";
            lFormat.Size = new System.Drawing.Size(42, 13);
            lFormat.TabIndex = 10;
            lFormat.Text = "Format:";
            // 
            // bFont
            // 
            bFont.Image = null;
            bFont.Location = new System.Drawing.Point(128, 16);
            bFont.Name = "bFont";
            bFont.Size = new System.Drawing.Size(132, 21);
            bFont.TabIndex = 14;
            bFont.ButtonClick += TbLabelFont_Click;
            // 
            // lFont
            // 
            lFont.AutoSize = true;
            lFont.Location = new System.Drawing.Point(12, 20);
            lFont.Name = "lFont";
            lFont.Size = new System.Drawing.Size(31, 13);
            lFont.TabIndex = 13;
            lFont.Text = "Font:";
            // 
            // lTextColor
            // 
            lTextColor.AutoSize = true;
            lTextColor.Location = new System.Drawing.Point(12, 48);
            lTextColor.Name = "lTextColor";
            lTextColor.Size = new System.Drawing.Size(57, 13);
            lTextColor.TabIndex = 12;
            lTextColor.Text = "Color:";
            // 
            // ccbBorderColor
            // 
            ccbBorderColor.Color = System.Drawing.Color.Transparent;
            ccbBorderColor.Location = new System.Drawing.Point(128, 72);
            ccbBorderColor.Name = "ccbBorderColor";
            ccbBorderColor.ShowColorName = true;
            ccbBorderColor.Size = new System.Drawing.Size(132, 21);
            ccbBorderColor.TabIndex = 15;
            ccbBorderColor.ColorSelected += CbBorderColor_ColorSelected;
            // 
            // ccbTextColor
            // 
            ccbTextColor.Color = System.Drawing.Color.Transparent;
            ccbTextColor.Location = new System.Drawing.Point(128, 44);
            ccbTextColor.Name = "ccbTextColor";
            ccbTextColor.ShowColorName = true;
            ccbTextColor.Size = new System.Drawing.Size(132, 21);
            ccbTextColor.TabIndex = 16;
            ccbTextColor.ColorSelected += CbLabelColor_ColorSelected;
            // 
            // tbFormat
            // 
            tbFormat.Location = new System.Drawing.Point(128, 100);
            tbFormat.Name = "tbFormat";
            tbFormat.Size = new System.Drawing.Size(132, 20);
            tbFormat.TabIndex = 18;
            tbFormat.Leave += TbFormat_Leave;
            // 
            // tbLabel
            // 
            tbLabel.Location = new System.Drawing.Point(128, 128);
            tbLabel.Name = "tbLabel";
            tbLabel.Size = new System.Drawing.Size(132, 20);
            tbLabel.TabIndex = 17;
            tbLabel.Leave += TbLabel_Leave;
            // 
            // cbScale
            // 
            cbScale.AutoSize = true;
            cbScale.Location = new System.Drawing.Point(16, 16);
            cbScale.Name = "cbScale";
            cbScale.Size = new System.Drawing.Size(56, 17);
            cbScale.TabIndex = 6;
            cbScale.Text = "Show";
            cbScale.UseVisualStyleBackColor = true;
            cbScale.CheckedChanged += CbLegend_CheckedChanged;
            // 
            // cbNoData
            // 
            cbNoData.AutoSize = true;
            cbNoData.Location = new System.Drawing.Point(16, 40);
            cbNoData.Name = "cbNoData";
            cbNoData.Size = new System.Drawing.Size(95, 17);
            cbNoData.TabIndex = 6;
            cbNoData.Text = "HideIfNoData";
            cbNoData.UseVisualStyleBackColor = true;
            cbNoData.CheckedChanged += CbLabel_CheckedChanged;
            // 
            // MapSettingsControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(tabControl);
            this.Name = "MapSettingsControl";
            this.Size = new System.Drawing.Size(436, 504);
            tabControl.ResumeLayout(false);
            pageGrid.ResumeLayout(false);
            pageGrid.PerformLayout();
            pageColorScale.ResumeLayout(false);
            pageColorScale.PerformLayout();
            tabGeneral.ResumeLayout(false);
            pageGeneral.ResumeLayout(false);
            pageGeneral.PerformLayout();
            pageTitle.ResumeLayout(false);
            pageTitle.PerformLayout();
            pageLabels.ResumeLayout(false);
            pageLabels.PerformLayout();
            this.ResumeLayout(false);
        }

        private FastReport.Controls.PageControl tabControl;
        private FastReport.Controls.PageControlPage pageGrid;
        private FastReport.Controls.PageControlPage pageColorScale;
        private System.Windows.Forms.CheckBox cbMerc;
        private System.Windows.Forms.CheckBox cbScale;
        private System.Windows.Forms.CheckBox cbNoData;
        private System.Windows.Forms.TabControl tabGeneral;
        private System.Windows.Forms.TabPage pageGeneral;
        private System.Windows.Forms.TabPage pageTitle;
        private System.Windows.Forms.TabPage pageLabels;
        private System.Windows.Forms.Button bFillColor;
        private System.Windows.Forms.Button bLabelFill;
        private FastReport.Controls.LabelLine labelLine3;
        private FastReport.Controls.LabelLine lineStyle1;
        private System.Windows.Forms.Button bLeft;
        private System.Windows.Forms.Label tbDockTS;
        private System.Windows.Forms.Button bTop;
        private System.Windows.Forms.Button bTL;
        private System.Windows.Forms.Button bTR;
        private System.Windows.Forms.Button bRight;
        private System.Windows.Forms.Button bBL;
        private System.Windows.Forms.Button bBottom;
        private System.Windows.Forms.Button bBR;
        private System.Windows.Forms.Label lTitleColor;
        private System.Windows.Forms.Label lTitleFont;
        private System.Windows.Forms.Label lTitleText;
        private FastReport.Controls.TextBoxButton bTitleFont;
        private FastReport.Controls.ColorComboBox ccbTitleColor;
        private System.Windows.Forms.TextBox tbTitleText;
        private System.Windows.Forms.Label lBorderColor;
        private System.Windows.Forms.Label lLabel;
        private System.Windows.Forms.Label lFormat;
        private FastReport.Controls.TextBoxButton bFont;
        private System.Windows.Forms.Label lFont;
        private System.Windows.Forms.Label lTextColor;
        private FastReport.Controls.ColorComboBox ccbBorderColor;
        private FastReport.Controls.ColorComboBox ccbTextColor;
        private System.Windows.Forms.TextBox tbFormat;
        private System.Windows.Forms.TextBox tbLabel;

        #endregion

    }
}
