/*
 * A settings dialog for the XLSX export. Init copies each option of the export into check boxes,
 * radio groups, numeric boxes and a combo box, and Done writes the control states back to the
 * export. The layout group is placed on the inherited pages panel. The pictures, print scaling,
 * freeze panes and data format groups go on a second page that this class adds. Localize sets
 * captions and also fills the print-fit combo box, whose item order must match the index mapping
 * in Init and Done. Four CheckedChanged handlers enable or disable dependent controls as the user
 * changes choices.
 */
namespace FastReport.Forms
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using FastReport.Export;
    using FastReport.Export.OoXML;
    using FastReport.Utils;
    using FastReport.Controls;

    public class Excel2007ExportForm : BaseExportForm
    {

        private IContainer components;

        private GroupBox gbOptions;

        private RadioButton rbMoveAndModify;

        private RadioButton rbOnlyMove;

        private RadioButton rbUnchangeable;

        private GroupBox gbPictures;

        private CheckBox cbWysiwyg;

        private CheckBox cbPageBreaks;

        private CheckBox cbDataOnly;

        private CheckBox cbSeamless;

        private CheckBox cbPrintOptimized;

        private CheckBox cbGroupOnSeparateSheet;

        private CheckBox cbShowGridlines;

        private CheckBox cbCurrencyToAccounting;

        private CheckBox cbBackgroundPicture;

        /// <summary>
        /// Limited by InitializeComponent to 0.01 through 5 in steps of 0.01. Init assigns
        /// FontScale directly, so a value outside that range makes the assignment throw.
        /// </summary>
        private NumericUpDown nudFontScale;

        private Label lblFontScale;

        private GroupBox gbPrintScaling;

        private ComboBox cbPrintFit;

        private NumericUpDown nudPrintScale;

        private RadioButton rbScalePercent;

        /// <summary>
        /// Radio button without a caption, placed next to cbPrintFit. When checked, the preset fit
        /// mode applies; otherwise the percentage in nudPrintScale applies.
        /// </summary>
        private RadioButton rbPresetScale;

        private CheckBox cbSplitPages;

        private GroupBox gbFreezePanes;

        private RadioButton rbFreezeNone;

        private RadioButton rbFreezeLeft;

        private RadioButton rbFreezeTop;

        private RadioButton rbFreezeBoth;

        private Label lblFreezeTop;

        private Label lblFreezeLeft;

        /// <summary>
        /// Count for the top area, placed beside the top label. It is used only with Freeze both
        /// and ranges from 0 to 400.
        /// </summary>
        private NumericUpDown nudPinX;

        /// <summary>
        /// Count for the left area, placed beside the left label. Same rule and range as nudPinX.
        /// </summary>
        private NumericUpDown nudPinY;

        private PageControlPage pageOther;

        private GroupBox gbDataFormat;

        private CheckBox cbUseLocaleFormating;

        /// <summary>
        /// Reads this.Export after base.Init and uses the Excel2007Export cast without a check, so
        /// the export passed in must be of that type.
        /// </summary>
        public override void Init(ExportBase export)
        {
            base.Init(export);
            var loc = new MyRes(@"Export,Excel2007Form");
            this.Text = loc.Get(@"ExcelTitle");
            var xlsxExport = this.Export as Excel2007Export;
            this.cbWysiwyg.Checked = xlsxExport.Wysiwyg;
            this.cbPageBreaks.Checked = xlsxExport.PageBreaks;
            this.cbDataOnly.Checked = xlsxExport.DataOnly;
            this.cbSeamless.Checked = xlsxExport.Seamless;
            this.cbPrintOptimized.Checked = xlsxExport.PrintOptimized;
            this.cbGroupOnSeparateSheet.Checked = xlsxExport.GroupOnSeparateSheet;
            this.cbSplitPages.Checked = xlsxExport.SplitPages;
            this.nudFontScale.Value = (decimal)xlsxExport.FontScale;
            // Default picture choice. The switch at the end replaces it for any of the three
            // listed values, so only an unlisted value leaves Only move checked.
            this.rbOnlyMove.Checked = true;
            this.rbPresetScale.Checked = xlsxExport.UsePresetScale;
            this.rbScalePercent.Checked = !xlsxExport.UsePresetScale;
            this.cbPrintFit.Enabled = xlsxExport.UsePresetScale;
            this.nudPrintScale.Enabled = !xlsxExport.UsePresetScale;
            this.nudPrintScale.Value = (decimal)xlsxExport.PrintScale;
            // If both PinX and PinY are positive, Freeze both is selected. PinX alone selects top,
            // and PinY alone selects left. Example: PinX 2 and PinY 0 checks rbFreezeTop, and
            // nudPinX keeps its designer value because the counts are copied only for Freeze both.
            this.rbFreezeBoth.Checked = xlsxExport.PinX > 0 && xlsxExport.PinY > 0;
            this.rbFreezeTop.Checked = !this.rbFreezeBoth.Checked && xlsxExport.PinX > 0;
            this.rbFreezeLeft.Checked = !this.rbFreezeBoth.Checked && xlsxExport.PinY > 0;
            // These are set explicitly because rbFreezeBoth_CheckedChanged fires only when Checked
            // actually changes. If the button stays unchecked, the handler never runs and these
            // controls would stay enabled.
            this.lblFreezeTop.Enabled = this.rbFreezeBoth.Checked;
            this.lblFreezeLeft.Enabled = this.rbFreezeBoth.Checked;
            this.nudPinX.Enabled = this.rbFreezeBoth.Checked;
            this.nudPinY.Enabled = this.rbFreezeBoth.Checked;
            this.cbUseLocaleFormating.Checked = xlsxExport.UseLocaleFormating;
            this.cbCurrencyToAccounting.Checked = xlsxExport.CurrencyToAccounting;
            this.cbShowGridlines.Checked = xlsxExport.ShowGridlines;
            // Both counts zero selects none. Checking any of these radio buttons clears the
            // others, because they share gbFreezePanes.
            this.rbFreezeNone.Checked = xlsxExport.PinX == 0 && xlsxExport.PinY == 0;
            if (this.rbFreezeBoth.Checked)
            {
                this.nudPinX.Value = (decimal)xlsxExport.PinX;
                this.nudPinY.Value = (decimal)xlsxExport.PinY;
            }

            // Relies on Localize having added four items in this order. Setting SelectedIndex past
            // the item count throws.
            switch (xlsxExport.PrintFit)
            {
                case Excel2007Export.PrintFitMode.NoScaling:
                    this.cbPrintFit.SelectedIndex = 0;
                    break;
                case Excel2007Export.PrintFitMode.FitSheetOnOnePage:
                    this.cbPrintFit.SelectedIndex = 1;
                    break;
                case Excel2007Export.PrintFitMode.FitAllColumsOnOnePage:
                    this.cbPrintFit.SelectedIndex = 2;
                    break;
                case Excel2007Export.PrintFitMode.FitAllRowsOnOnePage:
                    this.cbPrintFit.SelectedIndex = 3;
                    break;
            }

            switch (xlsxExport.PictureProperties)
            {
                case Excel2007Export.ePictureProperties.MoveAndModify:
                    this.rbMoveAndModify.Checked = true;
                    break;
                case Excel2007Export.ePictureProperties.OnlyMove:
                    this.rbOnlyMove.Checked = true;
                    break;
                case Excel2007Export.ePictureProperties.Unchangeable:
                    this.rbUnchangeable.Checked = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes the control states back after base.Done. The disabled side of each either/or pair
        /// is still copied; for example, PrintScale is saved even when a preset fit is chosen.
        /// </summary>
        protected override void Done()
        {
            base.Done();
            var xlsxExport = this.Export as Excel2007Export;
            xlsxExport.Wysiwyg = this.cbWysiwyg.Checked;
            xlsxExport.PageBreaks = this.cbPageBreaks.Checked;
            xlsxExport.DataOnly = this.cbDataOnly.Checked;
            xlsxExport.Seamless = this.cbSeamless.Checked;
            xlsxExport.PrintOptimized = this.cbPrintOptimized.Checked;
            xlsxExport.SplitPages = this.cbSplitPages.Checked;
            xlsxExport.FontScale = (float)this.nudFontScale.Value;
            xlsxExport.GroupOnSeparateSheet = this.cbGroupOnSeparateSheet.Checked;
            xlsxExport.UsePresetScale = this.rbPresetScale.Checked;
            xlsxExport.PrintScale = (int)nudPrintScale.Value;
            xlsxExport.UseLocaleFormating = this.cbUseLocaleFormating.Checked;
            xlsxExport.CurrencyToAccounting = this.cbCurrencyToAccounting.Checked;
            // Freeze both takes both counts from the numeric boxes. Top or left alone writes 1 for
            // its own axis and 0 for the other, and none writes 0 for both. Example: rbFreezeLeft
            // gives PinY 1 and PinX 0.
            xlsxExport.PinY = this.rbFreezeBoth.Checked ? (int)nudPinY.Value : (this.rbFreezeLeft.Checked ? 1 : 0);
            xlsxExport.PinX = this.rbFreezeBoth.Checked ? (int)nudPinX.Value : (this.rbFreezeTop.Checked ? 1 : 0);
            xlsxExport.ShowGridlines = this.cbShowGridlines.Checked;

            // An index of -1, with nothing selected, matches no case and leaves PrintFit
            // unchanged.
            switch (this.cbPrintFit.SelectedIndex)
            {
                case 0:
                    xlsxExport.PrintFit = Excel2007Export.PrintFitMode.NoScaling;
                    break;
                case 1:
                    xlsxExport.PrintFit = Excel2007Export.PrintFitMode.FitSheetOnOnePage;
                    break;
                case 2:
                    xlsxExport.PrintFit = Excel2007Export.PrintFitMode.FitAllColumsOnOnePage;
                    break;
                case 3:
                    xlsxExport.PrintFit = Excel2007Export.PrintFitMode.FitAllRowsOnOnePage;
                    break;
            }

            // Unchangeable is the fallback when neither of the other two buttons is checked.
            if (this.rbMoveAndModify.Checked)
                xlsxExport.PictureProperties = Excel2007Export.ePictureProperties.MoveAndModify;
            else if (this.rbOnlyMove.Checked)
                xlsxExport.PictureProperties = Excel2007Export.ePictureProperties.OnlyMove;
            else
                xlsxExport.PictureProperties = Excel2007Export.ePictureProperties.Unchangeable;
        }

        /// <summary>
        /// Also fires with false when rbScalePercent is picked, because both buttons share
        /// gbPrintScaling and checking one clears the other. This single handler therefore covers
        /// both choices.
        /// </summary>
        private void rbPresetScale_CheckedChanged(object sender, EventArgs e)
        {
            this.nudPrintScale.Enabled = !(sender as RadioButton).Checked;
            this.cbPrintFit.Enabled = (sender as RadioButton).Checked;
        }

        /// <summary>
        /// Group in separate sheet and split pages exclude each other, since checking one disables
        /// the other. The assignments in Init trigger these handlers whenever a value differs from
        /// its designer default of unchecked.
        /// </summary>
        private void cbGroupOnSeparateSheet_CheckedChanged(object sender, EventArgs e)
        {
            this.cbSplitPages.Enabled = !(sender as CheckBox).Checked;
        }

        private void cbSplitPages_CheckedChanged(object sender, EventArgs e)
        {
            this.cbGroupOnSeparateSheet.Enabled = !(sender as CheckBox).Checked;
        }

        /// <summary>
        /// Picking another freeze option clears rbFreezeBoth and fires this handler with false,
        /// which disables both count boxes and their labels.
        /// </summary>
        private void rbFreezeBoth_CheckedChanged(object sender, EventArgs e)
        {
            bool check = (sender as RadioButton).Checked;
            this.lblFreezeTop.Enabled = check;
            this.lblFreezeLeft.Enabled = check;
            this.nudPinX.Enabled = check;
            this.nudPinY.Enabled = check;
        }

        /// <summary>
        /// Besides setting captions, this appends the four cbPrintFit items that Init and Done
        /// address by index 0 to 3.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes(@"Export,Excel2007Form");
            this.gbOptions.Text = res.Get(@"Layout");
            this.cbWysiwyg.Text = res.Get(@"Wysiwyg");
            this.cbBackgroundPicture.Text = res.Get(@"BackgroundPicture");
            this.cbPageBreaks.Text = res.Get(@"PageBreaks");
            this.cbSeamless.Text = res.Get(@"Seamless");
            this.cbDataOnly.Text = Res.Get(@"DataOnly");
            this.cbPrintOptimized.Text = res.Get(@"Optimized");
            this.cbSplitPages.Text = res.Get(@"SplitToSheets");
            this.cbGroupOnSeparateSheet.Text = Res.Get(@"GroupInSeparateSheet");
            this.lblFontScale.Text = Res.Get(@"FontScale");
            this.gbPrintScaling.Text = Res.Get(@"Print");
            this.cbPrintFit.Items.Add((object)Res.Get(@"NoScaling"));
            this.cbPrintFit.Items.Add((object)Res.Get(@"FitSheetOnOnePage"));
            this.cbPrintFit.Items.Add((object)Res.Get(@"FitAllColumnsOnOnePage"));
            this.cbPrintFit.Items.Add((object)Res.Get(@"FitAllRowsOnOnePage"));
            this.gbPictures.Text = Res.Get(@"Pictures");
            this.rbMoveAndModify.Text = Res.Get(@"CaseMoveAndModify");
            this.rbOnlyMove.Text = Res.Get(@"CaseMove");
            this.rbUnchangeable.Text = Res.Get(@"CaseUnchange");
            this.rbScalePercent.Text = Res.Get(@"ScalePercent");
            this.gbFreezePanes.Text = Res.Get(@"FreezePanes");
            this.rbFreezeNone.Text = Res.Get(@"FreezeRowColumnNone");
            this.rbFreezeTop.Text = Res.Get(@"FreezeRowColumnsToTop");
            this.rbFreezeLeft.Text = Res.Get(@"FreezeRowColumnsToLeft");
            this.rbFreezeBoth.Text = Res.Get(@"FreezeRowOrColumn");
            this.lblFreezeTop.Text = Res.Get(@"FreezeRowColumnsToTop");
            this.lblFreezeLeft.Text = Res.Get(@"FreezeRowColumnsToLeft");
            this.panPages.Text = Res.Get(@"Pages");
            this.pageOther.Text = Res.Get(@"Other");
            this.cbShowGridlines.Text = Res.Get(@"ShowGridlines");
            this.gbDataFormat.Text = res.Get(@"Layout");
            this.cbUseLocaleFormating.Text = Res.Get(@"UseLocaleFormating");
            this.cbCurrencyToAccounting.Text = Res.Get(@"CurrencyToAccounting");
        }

        public Excel2007ExportForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Disposes the component container only when called with disposing true, then lets the
        /// base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, repositions the inherited page-range and button controls, and
        /// places gbOptions on panPages and the other four groups on pageOther. It also wires the
        /// four CheckedChanged handlers and sets the numeric ranges: print scale runs from 10 to
        /// 400 in steps of 5 with a default of 100, and both freeze counts go up to 400.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbOptions = new GroupBox();
            this.cbSplitPages = new CheckBox();
            this.lblFontScale = new Label();
            this.nudFontScale = new NumericUpDown();
            this.cbPrintOptimized = new CheckBox();
            this.cbSeamless = new CheckBox();
            this.cbDataOnly = new CheckBox();
            this.cbPageBreaks = new CheckBox();
            this.cbWysiwyg = new CheckBox();
            this.cbShowGridlines = new CheckBox();
            this.cbGroupOnSeparateSheet = new CheckBox();
            this.gbPictures = new GroupBox();
            this.rbMoveAndModify = new RadioButton();
            this.rbOnlyMove = new RadioButton();
            this.rbUnchangeable = new RadioButton();
            this.cbCurrencyToAccounting = new CheckBox();
            this.cbBackgroundPicture = new CheckBox();
            this.gbPrintScaling = new GroupBox();
            this.cbPrintFit = new ComboBox();
            this.nudPrintScale = new NumericUpDown();
            this.rbPresetScale = new RadioButton();
            this.rbScalePercent = new RadioButton();
            this.gbFreezePanes = new GroupBox();
            this.rbFreezeNone = new RadioButton();
            this.rbFreezeLeft = new RadioButton();
            this.rbFreezeTop = new RadioButton();
            this.rbFreezeBoth = new RadioButton();
            this.lblFreezeTop = new Label();
            this.lblFreezeLeft = new Label();
            this.nudPinX = new NumericUpDown();
            this.nudPinY = new NumericUpDown();
            this.gbDataFormat = new GroupBox();
            this.cbUseLocaleFormating = new CheckBox();
            this.pageOther = new PageControlPage();
            this.gbPageRange.SuspendLayout();
            this.pcPages.SuspendLayout();
            this.panPages.SuspendLayout();
            this.gbOptions.SuspendLayout();
            ((ISupportInitialize)(this.nudFontScale)).BeginInit();
            this.gbPictures.SuspendLayout();
            this.gbPrintScaling.SuspendLayout();
            ((ISupportInitialize)(this.nudPrintScale)).BeginInit();
            this.gbFreezePanes.SuspendLayout();
            ((ISupportInitialize)(this.nudPinX)).BeginInit();
            ((ISupportInitialize)(this.nudPinY)).BeginInit();
            this.gbDataFormat.SuspendLayout();
            this.pageOther.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbPageRange
            // 
            this.gbPageRange.Location = new System.Drawing.Point(8, 4);
            this.gbPageRange.Size = new System.Drawing.Size(312, 128);
            // 
            // lblHint
            // 
            this.lblHint.Size = new System.Drawing.Size(308, 43);
            // 
            // tbNumbers
            // 
            this.tbNumbers.Location = new System.Drawing.Point(118, 59);
            this.tbNumbers.Margin = new Padding(3, 3, 8, 3);
            this.tbNumbers.Size = new System.Drawing.Size(184, 20);
            // 
            // pcPages
            // 
            this.pcPages.Controls.Add(this.pageOther);
            this.pcPages.Location = new System.Drawing.Point(10, 10);
            this.pcPages.SelectorWidth = 120;
            this.pcPages.Size = new System.Drawing.Size(448, 411);
            this.pcPages.Controls.SetChildIndex(this.pageOther, 0);
            this.pcPages.Controls.SetChildIndex(this.panPages, 0);
            // 
            // panPages
            // 
            this.panPages.BackColor = System.Drawing.SystemColors.Window;
            this.panPages.Controls.Add(this.gbOptions);
            this.panPages.Location = new System.Drawing.Point(120, 1);
            this.panPages.Size = new System.Drawing.Size(327, 409);
            this.panPages.Text = "Export to XLSX";
            this.panPages.Controls.SetChildIndex(this.gbOptions, 0);
            this.panPages.Controls.SetChildIndex(this.gbPageRange, 0);
            // 
            // cbOpenAfter
            // 
            this.cbOpenAfter.Location = new System.Drawing.Point(8, 449);
            // 
            // cbExportAllTabs
            // 
            this.cbExportAllTabs.Location = new System.Drawing.Point(8, 429);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(302, 441);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(383, 441);
            this.btnCancel.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.gbOptions.Controls.Add(this.cbSplitPages);
            this.gbOptions.Controls.Add(this.lblFontScale);
            this.gbOptions.Controls.Add(this.nudFontScale);
            this.gbOptions.Controls.Add(this.cbPrintOptimized);
            this.gbOptions.Controls.Add(this.cbSeamless);
            this.gbOptions.Controls.Add(this.cbDataOnly);
            this.gbOptions.Controls.Add(this.cbPageBreaks);
            this.gbOptions.Controls.Add(this.cbWysiwyg);
            this.gbOptions.Controls.Add(this.cbShowGridlines);
            this.gbOptions.Controls.Add(this.cbGroupOnSeparateSheet);
            this.gbOptions.Location = new System.Drawing.Point(8, 136);
            this.gbOptions.Name = "groupBox3";
            this.gbOptions.Size = new System.Drawing.Size(312, 266);
            this.gbOptions.TabIndex = 4;
            this.gbOptions.TabStop = false;
            // 
            // checkBox6
            // 
            this.cbSplitPages.AutoSize = true;
            this.cbSplitPages.Location = new System.Drawing.Point(12, 135);
            this.cbSplitPages.Name = "checkBox6";
            this.cbSplitPages.Size = new System.Drawing.Size(78, 17);
            this.cbSplitPages.TabIndex = 5;
            this.cbSplitPages.Text = "Split Pages";
            this.cbSplitPages.UseVisualStyleBackColor = true;
            this.cbSplitPages.CheckedChanged += new EventHandler(this.cbSplitPages_CheckedChanged);
            // 
            // label5
            // 
            this.lblFontScale.AutoSize = true;
            this.lblFontScale.Location = new System.Drawing.Point(9, 182);
            this.lblFontScale.Name = "label5";
            this.lblFontScale.Size = new System.Drawing.Size(56, 13);
            this.lblFontScale.TabIndex = 7;
            this.lblFontScale.Text = "Font Scale";
            // 
            // numericUpDown3
            // 
            this.nudFontScale.DecimalPlaces = 2;
            this.nudFontScale.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudFontScale.Location = new System.Drawing.Point(241, 180);
            this.nudFontScale.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudFontScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudFontScale.Name = "numericUpDown3";
            this.nudFontScale.Size = new System.Drawing.Size(61, 20);
            this.nudFontScale.TabIndex = 8;
            this.nudFontScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            // 
            // checkBox3
            // 
            this.cbPrintOptimized.AutoSize = true;
            this.cbPrintOptimized.Location = new System.Drawing.Point(12, 112);
            this.cbPrintOptimized.Name = "checkBox3";
            this.cbPrintOptimized.Size = new System.Drawing.Size(96, 17);
            this.cbPrintOptimized.TabIndex = 4;
            this.cbPrintOptimized.Text = "Print optimized";
            this.cbPrintOptimized.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.cbSeamless.AutoSize = true;
            this.cbSeamless.Location = new System.Drawing.Point(12, 89);
            this.cbSeamless.Name = "checkBox2";
            this.cbSeamless.Size = new System.Drawing.Size(70, 17);
            this.cbSeamless.TabIndex = 3;
            this.cbSeamless.Text = "Seamless";
            this.cbSeamless.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            this.cbDataOnly.AutoSize = true;
            this.cbDataOnly.Location = new System.Drawing.Point(12, 66);
            this.cbDataOnly.Name = "checkBox5";
            this.cbDataOnly.Size = new System.Drawing.Size(72, 17);
            this.cbDataOnly.TabIndex = 2;
            this.cbDataOnly.Text = "Data only";
            this.cbDataOnly.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.cbPageBreaks.AutoSize = true;
            this.cbPageBreaks.Checked = true;
            this.cbPageBreaks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPageBreaks.Location = new System.Drawing.Point(12, 43);
            this.cbPageBreaks.Name = "checkBox1";
            this.cbPageBreaks.Size = new System.Drawing.Size(85, 17);
            this.cbPageBreaks.TabIndex = 1;
            this.cbPageBreaks.Text = "Page breaks";
            this.cbPageBreaks.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            this.cbWysiwyg.AutoSize = true;
            this.cbWysiwyg.Checked = true;
            this.cbWysiwyg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWysiwyg.Location = new System.Drawing.Point(12, 20);
            this.cbWysiwyg.Name = "checkBox4";
            this.cbWysiwyg.Size = new System.Drawing.Size(69, 17);
            this.cbWysiwyg.TabIndex = 0;
            this.cbWysiwyg.Text = "Wysiwyg";
            this.cbWysiwyg.UseVisualStyleBackColor = true;
            // 
            // checkBox10
            // 
            this.cbShowGridlines.AutoSize = true;
            this.cbShowGridlines.Checked = true;
            this.cbShowGridlines.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowGridlines.Location = new System.Drawing.Point(12, 202);
            this.cbShowGridlines.Name = "checkBox10";
            this.cbShowGridlines.Size = new System.Drawing.Size(94, 17);
            this.cbShowGridlines.TabIndex = 9;
            this.cbShowGridlines.Text = "Show gridlines";
            this.cbShowGridlines.UseVisualStyleBackColor = true;
            // 
            // checkBox9
            // 
            this.cbGroupOnSeparateSheet.AutoSize = true;
            this.cbGroupOnSeparateSheet.Location = new System.Drawing.Point(12, 158);
            this.cbGroupOnSeparateSheet.Name = "checkBox9";
            this.cbGroupOnSeparateSheet.Size = new System.Drawing.Size(146, 17);
            this.cbGroupOnSeparateSheet.TabIndex = 6;
            this.cbGroupOnSeparateSheet.Text = "Group in separate sheet";
            this.cbGroupOnSeparateSheet.UseVisualStyleBackColor = true;
            this.cbGroupOnSeparateSheet.CheckedChanged += new EventHandler(this.cbGroupOnSeparateSheet_CheckedChanged);
            // 
            // groupBox2
            // 
            this.gbPictures.Controls.Add(this.rbMoveAndModify);
            this.gbPictures.Controls.Add(this.rbOnlyMove);
            this.gbPictures.Controls.Add(this.rbUnchangeable);
            this.gbPictures.Location = new System.Drawing.Point(8, 235);
            this.gbPictures.Name = "groupBox2";
            this.gbPictures.Size = new System.Drawing.Size(312, 91);
            this.gbPictures.TabIndex = 2;
            this.gbPictures.TabStop = false;
            this.gbPictures.Text = "Pictures";
            // 
            // radioButton3
            // 
            this.rbMoveAndModify.AutoSize = true;
            this.rbMoveAndModify.Location = new System.Drawing.Point(12, 20);
            this.rbMoveAndModify.Name = "radioButton3";
            this.rbMoveAndModify.Size = new System.Drawing.Size(107, 17);
            this.rbMoveAndModify.TabIndex = 0;
            this.rbMoveAndModify.TabStop = true;
            this.rbMoveAndModify.Text = "Move and modify";
            this.rbMoveAndModify.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.rbOnlyMove.AutoSize = true;
            this.rbOnlyMove.Location = new System.Drawing.Point(12, 43);
            this.rbOnlyMove.Name = "radioButton2";
            this.rbOnlyMove.Size = new System.Drawing.Size(76, 17);
            this.rbOnlyMove.TabIndex = 1;
            this.rbOnlyMove.TabStop = true;
            this.rbOnlyMove.Text = "Only move";
            this.rbOnlyMove.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.rbUnchangeable.AutoSize = true;
            this.rbUnchangeable.Location = new System.Drawing.Point(12, 66);
            this.rbUnchangeable.Name = "radioButton1";
            this.rbUnchangeable.Size = new System.Drawing.Size(93, 17);
            this.rbUnchangeable.TabIndex = 2;
            this.rbUnchangeable.TabStop = true;
            this.rbUnchangeable.Text = "Do not change";
            this.rbUnchangeable.UseVisualStyleBackColor = true;
            // 
            // checkBox8
            // 
            this.cbCurrencyToAccounting.AutoSize = true;
            this.cbCurrencyToAccounting.Checked = true;
            this.cbCurrencyToAccounting.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCurrencyToAccounting.Location = new System.Drawing.Point(12, 43);
            this.cbCurrencyToAccounting.Name = "checkBox8";
            this.cbCurrencyToAccounting.Size = new System.Drawing.Size(117, 17);
            this.cbCurrencyToAccounting.TabIndex = 1;
            this.cbCurrencyToAccounting.Text = "Currency to accounting";
            this.cbCurrencyToAccounting.UseVisualStyleBackColor = true;
            // 
            // checkBox7
            // 
            this.cbBackgroundPicture.Location = new System.Drawing.Point(0, 0);
            this.cbBackgroundPicture.Name = "checkBox7";
            this.cbBackgroundPicture.Size = new System.Drawing.Size(104, 24);
            this.cbBackgroundPicture.TabIndex = 0;
            // 
            // groupBox4
            // 
            this.gbPrintScaling.Controls.Add(this.cbPrintFit);
            this.gbPrintScaling.Controls.Add(this.nudPrintScale);
            this.gbPrintScaling.Controls.Add(this.rbPresetScale);
            this.gbPrintScaling.Controls.Add(this.rbScalePercent);
            this.gbPrintScaling.Location = new System.Drawing.Point(8, 153);
            this.gbPrintScaling.Name = "groupBox4";
            this.gbPrintScaling.Size = new System.Drawing.Size(312, 76);
            this.gbPrintScaling.TabIndex = 1;
            this.gbPrintScaling.TabStop = false;
            this.gbPrintScaling.Text = "Print scaling";
            // 
            // comboBox1
            // 
            this.cbPrintFit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrintFit.FormattingEnabled = true;
            this.cbPrintFit.Location = new System.Drawing.Point(30, 18);
            this.cbPrintFit.Name = "comboBox1";
            this.cbPrintFit.Size = new System.Drawing.Size(271, 21);
            this.cbPrintFit.TabIndex = 3;
            // 
            // numericUpDown2
            // 
            this.nudPrintScale.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudPrintScale.Location = new System.Drawing.Point(251, 45);
            this.nudPrintScale.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.nudPrintScale.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudPrintScale.Name = "numericUpDown2";
            this.nudPrintScale.Size = new System.Drawing.Size(50, 20);
            this.nudPrintScale.TabIndex = 2;
            this.nudPrintScale.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // radioButton6
            // 
            this.rbPresetScale.AutoSize = true;
            this.rbPresetScale.Location = new System.Drawing.Point(12, 20);
            this.rbPresetScale.Name = "radioButton6";
            this.rbPresetScale.Size = new System.Drawing.Size(14, 13);
            this.rbPresetScale.TabIndex = 0;
            this.rbPresetScale.TabStop = true;
            this.rbPresetScale.UseVisualStyleBackColor = true;
            this.rbPresetScale.CheckedChanged += new EventHandler(this.rbPresetScale_CheckedChanged);
            // 
            // radioButton5
            // 
            this.rbScalePercent.AutoSize = true;
            this.rbScalePercent.Location = new System.Drawing.Point(12, 44);
            this.rbScalePercent.Name = "radioButton5";
            this.rbScalePercent.Size = new System.Drawing.Size(123, 17);
            this.rbScalePercent.TabIndex = 1;
            this.rbScalePercent.TabStop = true;
            this.rbScalePercent.Text = "Print scale in percent";
            this.rbScalePercent.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.gbFreezePanes.Controls.Add(this.rbFreezeNone);
            this.gbFreezePanes.Controls.Add(this.rbFreezeLeft);
            this.gbFreezePanes.Controls.Add(this.rbFreezeTop);
            this.gbFreezePanes.Controls.Add(this.rbFreezeBoth);
            this.gbFreezePanes.Controls.Add(this.lblFreezeTop);
            this.gbFreezePanes.Controls.Add(this.lblFreezeLeft);
            this.gbFreezePanes.Controls.Add(this.nudPinX);
            this.gbFreezePanes.Controls.Add(this.nudPinY);
            this.gbFreezePanes.Location = new System.Drawing.Point(8, 5);
            this.gbFreezePanes.Name = "groupBox5";
            this.gbFreezePanes.Size = new System.Drawing.Size(312, 142);
            this.gbFreezePanes.TabIndex = 0;
            this.gbFreezePanes.TabStop = false;
            this.gbFreezePanes.Text = "Freeze panes";
            // 
            // radioButton9
            // 
            this.rbFreezeNone.AutoSize = true;
            this.rbFreezeNone.Location = new System.Drawing.Point(12, 20);
            this.rbFreezeNone.Name = "radioButton9";
            this.rbFreezeNone.Size = new System.Drawing.Size(100, 17);
            this.rbFreezeNone.TabIndex = 0;
            this.rbFreezeNone.TabStop = true;
            this.rbFreezeNone.Text = "Do not freeze";
            this.rbFreezeNone.UseVisualStyleBackColor = true;
            // 
            // radioButton10
            // 
            this.rbFreezeLeft.AutoSize = true;
            this.rbFreezeLeft.Location = new System.Drawing.Point(12, 43);
            this.rbFreezeLeft.Name = "radioButton10";
            this.rbFreezeLeft.Size = new System.Drawing.Size(98, 17);
            this.rbFreezeLeft.TabIndex = 1;
            this.rbFreezeLeft.TabStop = true;
            this.rbFreezeLeft.Text = "Freeze left area";
            this.rbFreezeLeft.UseVisualStyleBackColor = true;
            // 
            // radioButton8
            // 
            this.rbFreezeTop.AutoSize = true;
            this.rbFreezeTop.Location = new System.Drawing.Point(12, 66);
            this.rbFreezeTop.Name = "radioButton8";
            this.rbFreezeTop.Size = new System.Drawing.Size(115, 17);
            this.rbFreezeTop.TabIndex = 2;
            this.rbFreezeTop.TabStop = true;
            this.rbFreezeTop.Text = "Freeze top area";
            this.rbFreezeTop.UseVisualStyleBackColor = true;
            // 
            // radioButton7
            // 
            this.rbFreezeBoth.AutoSize = true;
            this.rbFreezeBoth.Location = new System.Drawing.Point(12, 89);
            this.rbFreezeBoth.Name = "radioButton7";
            this.rbFreezeBoth.Size = new System.Drawing.Size(90, 17);
            this.rbFreezeBoth.TabIndex = 3;
            this.rbFreezeBoth.TabStop = true;
            this.rbFreezeBoth.Text = "Freeze both:";
            this.rbFreezeBoth.UseVisualStyleBackColor = true;
            this.rbFreezeBoth.CheckedChanged += new EventHandler(this.rbFreezeBoth_CheckedChanged);
            // 
            // radioButton71
            // 
            this.lblFreezeTop.AutoSize = true;
            this.lblFreezeTop.Location = new System.Drawing.Point(11, 113);
            this.lblFreezeTop.Name = "radioButton71";
            this.lblFreezeTop.Size = new System.Drawing.Size(54, 13);
            this.lblFreezeTop.TabIndex = 4;
            this.lblFreezeTop.TabStop = true;
            this.lblFreezeTop.Text = "Top lines";
            // 
            // radioButton72
            // 
            this.lblFreezeLeft.AutoSize = true;
            this.lblFreezeLeft.Location = new System.Drawing.Point(164, 113);
            this.lblFreezeLeft.Name = "radioButton72";
            this.lblFreezeLeft.Size = new System.Drawing.Size(40, 13);
            this.lblFreezeLeft.TabIndex = 6;
            this.lblFreezeLeft.TabStop = true;
            this.lblFreezeLeft.Text = "Left lines";
            // 
            // numericUpDown4
            // 
            this.nudPinX.Location = new System.Drawing.Point(108, 111);
            this.nudPinX.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.nudPinX.Name = "numericUpDown4";
            this.nudPinX.Size = new System.Drawing.Size(50, 20);
            this.nudPinX.TabIndex = 5;
            // 
            // numericUpDown5
            // 
            this.nudPinY.Location = new System.Drawing.Point(251, 111);
            this.nudPinY.Margin = new Padding(3, 3, 8, 3);
            this.nudPinY.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.nudPinY.Name = "numericUpDown5";
            this.nudPinY.Size = new System.Drawing.Size(50, 20);
            this.nudPinY.TabIndex = 7;
            // 
            // groupBox6
            // 
            this.gbDataFormat.Controls.Add(this.cbUseLocaleFormating);
            this.gbDataFormat.Controls.Add(this.cbCurrencyToAccounting);
            this.gbDataFormat.Location = new System.Drawing.Point(8, 332);
            this.gbDataFormat.Name = "groupBox6";
            this.gbDataFormat.Size = new System.Drawing.Size(312, 70);
            this.gbDataFormat.TabIndex = 3;
            this.gbDataFormat.TabStop = false;
            this.gbDataFormat.Text = "Layout";
            // 
            // checkBox11
            // 
            this.cbUseLocaleFormating.AutoSize = true;
            this.cbUseLocaleFormating.Location = new System.Drawing.Point(12, 20);
            this.cbUseLocaleFormating.Name = "checkBox11";
            this.cbUseLocaleFormating.Size = new System.Drawing.Size(123, 17);
            this.cbUseLocaleFormating.TabIndex = 0;
            this.cbUseLocaleFormating.Text = "Use locale formating";
            // 
            // pageOther
            // 
            this.pageOther.BackColor = System.Drawing.SystemColors.Window;
            this.pageOther.Controls.Add(this.gbPictures);
            this.pageOther.Controls.Add(this.gbPrintScaling);
            this.pageOther.Controls.Add(this.gbFreezePanes);
            this.pageOther.Controls.Add(this.gbDataFormat);
            this.pageOther.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageOther.Image = null;
            this.pageOther.Location = new System.Drawing.Point(120, 1);
            this.pageOther.Name = "pageOther";
            this.pageOther.Size = new System.Drawing.Size(327, 409);
            this.pageOther.TabIndex = 1;
            this.pageOther.Text = "Other";
            // 
            // Excel2007ExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(466, 476);
            this.Name = "Excel2007ExportForm";
            this.OpenAfterVisible = true;
            this.Text = "Excel 2007";
            this.gbPageRange.ResumeLayout(false);
            this.gbPageRange.PerformLayout();
            this.pcPages.ResumeLayout(false);
            this.panPages.ResumeLayout(false);
            this.gbOptions.ResumeLayout(false);
            this.gbOptions.PerformLayout();
            ((ISupportInitialize)(this.nudFontScale)).EndInit();
            this.gbPictures.ResumeLayout(false);
            this.gbPictures.PerformLayout();
            this.gbPrintScaling.ResumeLayout(false);
            this.gbPrintScaling.PerformLayout();
            ((ISupportInitialize)(this.nudPrintScale)).EndInit();
            this.gbFreezePanes.ResumeLayout(false);
            this.gbFreezePanes.PerformLayout();
            ((ISupportInitialize)(this.nudPinX)).EndInit();
            ((ISupportInitialize)(this.nudPinY)).EndInit();
            this.gbDataFormat.ResumeLayout(false);
            this.gbDataFormat.PerformLayout();
            this.pageOther.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
