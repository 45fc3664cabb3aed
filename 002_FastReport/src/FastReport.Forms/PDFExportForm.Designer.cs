using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
#pragma warning disable CS1591

namespace FastReport.Forms
{
    partial class PDFExportForm
    {
        private System.ComponentModel.IContainer components;
        private Controls.PageControlPage pageGeneral;
        private Controls.PageControlPage pageInfo;
        private Controls.PageControlPage pageSecurity;
        private Controls.PageControlPage pageSign;
        private Controls.PageControlPage pageViewer;
        private GroupBox gbDocumentInfo;
        private TextBox edAuthor;
        private Label lblTitle;
        private TextBox edTitle;
        private Label lblAuthor;
        private TextBox edSubject;
        private Label lblSubject;
        private TextBox edKeywords;
        private Label lblKeywords;
        private TextBox edCreator;
        private Label lblCreator;
        private TextBox edProducer;
        private Label lblProducer;
        private GroupBox gbPasswords;
        private TextBox edUserPassword;
        private Label lblOwnerP;
        private TextBox edOwnerPassword;
        private Label lblUserP;
        private GroupBox gbAllow;
        private CheckBox cbAllowModify;
        private CheckBox cbAllowPrint;
        private CheckBox cbAllowDocChanges;        
        private CheckBox cbAllowCopySelection;
        private GroupBox gbImageExportOptions;
        private CheckBox cbPrintOptimized;
        private CheckBox cbImagesAsIs;
        private CheckBox cbInteractiveFormsForAcrobat;
        private CheckBox cbOutline;
        private GroupBox gbView;
        private CheckBox cbEmbeddingFonts;
        private CheckBox cbTextInCurves;
        private GroupBox gbGeneral;
        private Label lblPdfStandard;
        private Label lblColorSpace;
        private Controls.PageControlPage pageShapes;
        private RadioButton rbQualityLow;
        private RadioButton rbQualityMedium;
        private RadioButton rbQualityHigh;
        private GroupBox gbQuality;
        private RadioButton rbQualityImage;
        private ComboBox cbDefaultZoom;
        private Label lblDefaultZoom;
        private CheckBox cbShowPrintDialog;
        private CheckBox cbHideViewerMenu;
        private CheckBox cbHideViewerToolbar;
        private CheckBox cbPrintScaling;
        private CheckBox cbCenterWindow;
        private CheckBox cbHideUserInterface;
        private CheckBox cbFitWindow;
        private CheckBox cbJpegCompression;
        private NumericUpDown udJpegQuality;
        private CheckBox cbBackground;
        private ComboBox cbInterpolationPoints;
        private ComboBox cbColorSpace;
        private ComboBox cbPdfStandard;
        private Label lblJpegQuality;
        private GroupBox gbSign;
        private GroupBox gbCertificate;
        private Controls.TextBoxButton tbbCertificatePath;
        private CheckBox cbSign;
        private CheckBox cbSaveCertificatePasswordInReport;
        private Label lblCertificatePath;
        private Label lblCertificatePassword;
        private TextBox edContactInfo;
        private TextBox edReason;
        private TextBox edLocation;
        private Label lblContactInfo;
        private Label lblReason;
        private Label lblLocation;
        private GroupBox gbCurves;
        private ComboBox cbInterpolationPointsCurves;
        private CheckBox cbSvgAsPics;
        private ComboBox cbInterpolationPointsCurvesText;
        private Label lblInterpolationPoints;
        private Label lblPoints;
        private Label lblPointsText;
        private TextBox edCertificatePassword;
        private Label lblCertificatePasswordWarning;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pageGeneral = new FastReport.Controls.PageControlPage();
            this.gbImageExportOptions = new System.Windows.Forms.GroupBox();
            this.cbImagesAsIs = new System.Windows.Forms.CheckBox();
            this.lblColorSpace = new System.Windows.Forms.Label();
            this.cbColorSpace = new System.Windows.Forms.ComboBox();
            this.cbJpegCompression = new System.Windows.Forms.CheckBox();
            this.cbPrintOptimized = new System.Windows.Forms.CheckBox();
            this.udJpegQuality = new System.Windows.Forms.NumericUpDown();
            this.lblJpegQuality = new System.Windows.Forms.Label();
            this.gbGeneral = new System.Windows.Forms.GroupBox();
            this.cbInteractiveFormsForAcrobat = new System.Windows.Forms.CheckBox();
            this.lblPdfStandard = new System.Windows.Forms.Label();
            this.cbPdfStandard = new System.Windows.Forms.ComboBox();
            this.cbTextInCurves = new System.Windows.Forms.CheckBox();
            this.cbBackground = new System.Windows.Forms.CheckBox();
            this.cbEmbeddingFonts = new System.Windows.Forms.CheckBox();
            this.pageShapes = new FastReport.Controls.PageControlPage();
            this.gbCurves = new System.Windows.Forms.GroupBox();
            this.cbSvgAsPics = new System.Windows.Forms.CheckBox();
            this.cbInterpolationPointsCurvesText = new System.Windows.Forms.ComboBox();
            this.lblPointsText = new System.Windows.Forms.Label();
            this.lblPoints = new System.Windows.Forms.Label();
            this.cbInterpolationPointsCurves = new System.Windows.Forms.ComboBox();
            this.gbQuality = new System.Windows.Forms.GroupBox();
            this.lblInterpolationPoints = new System.Windows.Forms.Label();
            this.cbInterpolationPoints = new System.Windows.Forms.ComboBox();
            this.rbQualityHigh = new System.Windows.Forms.RadioButton();
            this.rbQualityMedium = new System.Windows.Forms.RadioButton();
            this.rbQualityLow = new System.Windows.Forms.RadioButton();
            this.rbQualityImage = new System.Windows.Forms.RadioButton();
            this.pageSign = new FastReport.Controls.PageControlPage();
            this.gbSign = new System.Windows.Forms.GroupBox();
            this.edContactInfo = new System.Windows.Forms.TextBox();
            this.cbSign = new System.Windows.Forms.CheckBox();
            this.lblContactInfo = new System.Windows.Forms.Label();
            this.lblReason = new System.Windows.Forms.Label();
            this.edReason = new System.Windows.Forms.TextBox();
            this.edLocation = new System.Windows.Forms.TextBox();
            this.lblLocation = new System.Windows.Forms.Label();
            this.gbCertificate = new System.Windows.Forms.GroupBox();
            this.lblCertificatePasswordWarning = new System.Windows.Forms.Label();
            this.lblCertificatePassword = new System.Windows.Forms.Label();
            this.edCertificatePassword = new System.Windows.Forms.TextBox();
            this.lblCertificatePath = new System.Windows.Forms.Label();
            this.tbbCertificatePath = new FastReport.Controls.TextBoxButton();
            this.cbSaveCertificatePasswordInReport = new System.Windows.Forms.CheckBox();
            this.pageInfo = new FastReport.Controls.PageControlPage();
            this.gbDocumentInfo = new System.Windows.Forms.GroupBox();
            this.edProducer = new System.Windows.Forms.TextBox();
            this.lblProducer = new System.Windows.Forms.Label();
            this.edCreator = new System.Windows.Forms.TextBox();
            this.lblCreator = new System.Windows.Forms.Label();
            this.edKeywords = new System.Windows.Forms.TextBox();
            this.lblKeywords = new System.Windows.Forms.Label();
            this.edSubject = new System.Windows.Forms.TextBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.edAuthor = new System.Windows.Forms.TextBox();
            this.lblAuthor = new System.Windows.Forms.Label();
            this.edTitle = new System.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pageSecurity = new FastReport.Controls.PageControlPage();
            this.gbAllow = new System.Windows.Forms.GroupBox();
            this.cbAllowDocChanges = new System.Windows.Forms.CheckBox();
            this.cbAllowCopySelection = new System.Windows.Forms.CheckBox();
            this.cbAllowModify = new System.Windows.Forms.CheckBox();
            this.cbAllowPrint = new System.Windows.Forms.CheckBox();
            this.gbPasswords = new System.Windows.Forms.GroupBox();
            this.edUserPassword = new System.Windows.Forms.TextBox();
            this.lblUserP = new System.Windows.Forms.Label();
            this.edOwnerPassword = new System.Windows.Forms.TextBox();
            this.lblOwnerP = new System.Windows.Forms.Label();
            this.pageViewer = new FastReport.Controls.PageControlPage();
            this.gbView = new System.Windows.Forms.GroupBox();
            this.cbShowPrintDialog = new System.Windows.Forms.CheckBox();
            this.cbDefaultZoom = new System.Windows.Forms.ComboBox();
            this.lblDefaultZoom = new System.Windows.Forms.Label();
            this.cbOutline = new System.Windows.Forms.CheckBox();
            this.cbPrintScaling = new System.Windows.Forms.CheckBox();
            this.cbCenterWindow = new System.Windows.Forms.CheckBox();
            this.cbFitWindow = new System.Windows.Forms.CheckBox();
            this.cbHideUserInterface = new System.Windows.Forms.CheckBox();
            this.cbHideViewerMenu = new System.Windows.Forms.CheckBox();
            this.cbHideViewerToolbar = new System.Windows.Forms.CheckBox();
            this.gbPageRange.SuspendLayout();
            this.pcPages.SuspendLayout();
            this.panPages.SuspendLayout();
            this.pageGeneral.SuspendLayout();
            this.gbImageExportOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udJpegQuality)).BeginInit();
            this.gbGeneral.SuspendLayout();
            this.pageShapes.SuspendLayout();
            this.gbCurves.SuspendLayout();
            this.gbQuality.SuspendLayout();
            this.pageSign.SuspendLayout();
            this.gbSign.SuspendLayout();
            this.gbCertificate.SuspendLayout();
            this.pageInfo.SuspendLayout();
            this.gbDocumentInfo.SuspendLayout();
            this.pageSecurity.SuspendLayout();
            this.gbAllow.SuspendLayout();
            this.gbPasswords.SuspendLayout();
            this.pageViewer.SuspendLayout();
            this.gbView.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbPageRange
            // 
            this.gbPageRange.Location = new System.Drawing.Point(8, 4);
            this.gbPageRange.Margin = new System.Windows.Forms.Padding(4);
            this.gbPageRange.Padding = new System.Windows.Forms.Padding(4);
            this.gbPageRange.Size = new System.Drawing.Size(260, 141);
            // 
            // lblHint
            // 
            this.lblHint.Location = new System.Drawing.Point(4, 94);
            this.lblHint.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblHint.Size = new System.Drawing.Size(252, 43);
            // 
            // tbNumbers
            // 
            this.tbNumbers.Margin = new System.Windows.Forms.Padding(6);
            // 
            // pcPages
            // 
            this.pcPages.Controls.Add(this.pageGeneral);
            this.pcPages.Controls.Add(this.pageShapes);
            this.pcPages.Controls.Add(this.pageInfo);
            this.pcPages.Controls.Add(this.pageSecurity);
            this.pcPages.Controls.Add(this.pageSign);
            this.pcPages.Controls.Add(this.pageViewer);
            this.pcPages.Location = new System.Drawing.Point(12, 12);
            this.pcPages.Margin = new System.Windows.Forms.Padding(4);
            this.pcPages.SelectorWidth = 120;
            this.pcPages.Size = new System.Drawing.Size(397, 315);
            this.pcPages.Text = "Pages";
            this.pcPages.Controls.SetChildIndex(this.pageViewer, 0);
            this.pcPages.Controls.SetChildIndex(this.pageSign, 0);
            this.pcPages.Controls.SetChildIndex(this.pageSecurity, 0);
            this.pcPages.Controls.SetChildIndex(this.pageInfo, 0);
            this.pcPages.Controls.SetChildIndex(this.pageShapes, 0);
            this.pcPages.Controls.SetChildIndex(this.pageGeneral, 0);
            this.pcPages.Controls.SetChildIndex(this.panPages, 0);
            // 
            // panPages
            // 
            this.panPages.BackColor = System.Drawing.SystemColors.Window;
            this.panPages.Location = new System.Drawing.Point(120, 1);
            this.panPages.Margin = new System.Windows.Forms.Padding(4);
            this.panPages.Size = new System.Drawing.Size(276, 313);
            this.panPages.TabStop = true;
            this.panPages.Text = "Pages";
            // 
            // cbOpenAfter
            // 
            this.cbOpenAfter.Location = new System.Drawing.Point(12, 353);
            this.cbOpenAfter.Margin = new System.Windows.Forms.Padding(4);
            // 
            // cbExportAllTabs
            // 
            this.cbExportAllTabs.Location = new System.Drawing.Point(12, 333);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(252, 349);
            this.btnOk.Margin = new System.Windows.Forms.Padding(6);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(333, 349);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(6);
            // 
            // pageGeneral
            // 
            this.pageGeneral.BackColor = System.Drawing.SystemColors.Window;
            this.pageGeneral.Controls.Add(this.gbImageExportOptions);
            this.pageGeneral.Controls.Add(this.gbGeneral);
            this.pageGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageGeneral.Image = null;
            this.pageGeneral.Location = new System.Drawing.Point(120, 1);
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.Size = new System.Drawing.Size(276, 313);
            this.pageGeneral.TabIndex = 1;
            this.pageGeneral.Text = "General";
            // 
            // gbImageExportOptions
            // 
            this.gbImageExportOptions.Controls.Add(this.cbImagesAsIs);
            this.gbImageExportOptions.Controls.Add(this.lblColorSpace);
            this.gbImageExportOptions.Controls.Add(this.cbColorSpace);
            this.gbImageExportOptions.Controls.Add(this.cbJpegCompression);
            this.gbImageExportOptions.Controls.Add(this.cbPrintOptimized);
            this.gbImageExportOptions.Controls.Add(this.udJpegQuality);
            this.gbImageExportOptions.Controls.Add(this.lblJpegQuality);
            this.gbImageExportOptions.Location = new System.Drawing.Point(8, 151);
            this.gbImageExportOptions.Name = "gbImageExportOptions";
            this.gbImageExportOptions.Size = new System.Drawing.Size(260, 155);
            this.gbImageExportOptions.TabIndex = 1;
            this.gbImageExportOptions.TabStop = false;
            this.gbImageExportOptions.Text = "ImageExportOptions";
            // 
            // cbImagesAsIs
            // 
            this.cbImagesAsIs.AutoSize = true;
            this.cbImagesAsIs.Location = new System.Drawing.Point(12, 51);
            this.cbImagesAsIs.Name = "cbImagesAsIs";
            this.cbImagesAsIs.Size = new System.Drawing.Size(115, 17);
            this.cbImagesAsIs.TabIndex = 2;
            this.cbImagesAsIs.Text = "Images as is";
            this.cbImagesAsIs.UseVisualStyleBackColor = true;
            // 
            // lblColorSpace
            // 
            this.lblColorSpace.AutoSize = true;
            this.lblColorSpace.Location = new System.Drawing.Point(9, 23);
            this.lblColorSpace.Name = "lblColorSpace";
            this.lblColorSpace.Size = new System.Drawing.Size(74, 13);
            this.lblColorSpace.TabIndex = 0;
            this.lblColorSpace.Text = "Color space:";
            // 
            // cbColorSpace
            // 
            this.cbColorSpace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColorSpace.FormattingEnabled = true;
            this.cbColorSpace.Items.AddRange(new object[] {
            "Grayscale",
            "RGB"});
            this.cbColorSpace.Location = new System.Drawing.Point(173, 20);
            this.cbColorSpace.Name = "cbColorSpace";
            this.cbColorSpace.Size = new System.Drawing.Size(77, 21);
            this.cbColorSpace.TabIndex = 1;
            // 
            // cbJpegCompression
            // 
            this.cbJpegCompression.AutoSize = true;
            this.cbJpegCompression.Location = new System.Drawing.Point(12, 97);
            this.cbJpegCompression.Name = "cbJpegCompression";
            this.cbJpegCompression.Size = new System.Drawing.Size(113, 17);
            this.cbJpegCompression.TabIndex = 4;
            this.cbJpegCompression.Text = "JPEG compression";
            this.cbJpegCompression.UseVisualStyleBackColor = true;
            // 
            // cbPrintOptimized
            // 
            this.cbPrintOptimized.AutoSize = true;
            this.cbPrintOptimized.Location = new System.Drawing.Point(12, 74);
            this.cbPrintOptimized.Name = "cbPrintOptimized";
            this.cbPrintOptimized.Size = new System.Drawing.Size(98, 17);
            this.cbPrintOptimized.TabIndex = 3;
            this.cbPrintOptimized.Text = "Print optimized";
            this.cbPrintOptimized.UseVisualStyleBackColor = true;
            // 
            // udJpegQuality
            // 
            this.udJpegQuality.Location = new System.Drawing.Point(193, 124);
            this.udJpegQuality.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udJpegQuality.Name = "udJpegQuality";
            this.udJpegQuality.Size = new System.Drawing.Size(57, 20);
            this.udJpegQuality.TabIndex = 6;
            this.udJpegQuality.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.udJpegQuality.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // lblJpegQuality
            // 
            this.lblJpegQuality.AutoSize = true;
            this.lblJpegQuality.Location = new System.Drawing.Point(9, 126);
            this.lblJpegQuality.Name = "lblJpegQuality";
            this.lblJpegQuality.Size = new System.Drawing.Size(75, 13);
            this.lblJpegQuality.TabIndex = 5;
            this.lblJpegQuality.Text = "JPEG quality:";
            // 
            // gbGeneral
            // 
            this.gbGeneral.Controls.Add(this.cbInteractiveFormsForAcrobat);
            this.gbGeneral.Controls.Add(this.lblPdfStandard);
            this.gbGeneral.Controls.Add(this.cbPdfStandard);
            this.gbGeneral.Controls.Add(this.cbTextInCurves);
            this.gbGeneral.Controls.Add(this.cbBackground);
            this.gbGeneral.Controls.Add(this.cbEmbeddingFonts);
            this.gbGeneral.Location = new System.Drawing.Point(8, 4);
            this.gbGeneral.Name = "gbGeneral";
            this.gbGeneral.Size = new System.Drawing.Size(260, 143);
            this.gbGeneral.TabIndex = 0;
            this.gbGeneral.TabStop = false;
            this.gbGeneral.Text = "General";
            // 
            // cbInteractiveFormsForAcrobat
            // 
            this.cbInteractiveFormsForAcrobat.AutoSize = true;
            this.cbInteractiveFormsForAcrobat.Location = new System.Drawing.Point(12, 117);
            this.cbInteractiveFormsForAcrobat.Margin = new System.Windows.Forms.Padding(2);
            this.cbInteractiveFormsForAcrobat.Name = "cbInteractiveFormsForAcrobat";
            this.cbInteractiveFormsForAcrobat.Size = new System.Drawing.Size(111, 17);
            this.cbInteractiveFormsForAcrobat.TabIndex = 5;
            this.cbInteractiveFormsForAcrobat.Text = "Interactive forms";
            this.cbInteractiveFormsForAcrobat.UseVisualStyleBackColor = true;
            // 
            // lblPdfStandard
            // 
            this.lblPdfStandard.AutoSize = true;
            this.lblPdfStandard.Location = new System.Drawing.Point(9, 22);
            this.lblPdfStandard.Name = "lblPdfStandard";
            this.lblPdfStandard.Size = new System.Drawing.Size(93, 13);
            this.lblPdfStandard.TabIndex = 0;
            this.lblPdfStandard.Text = "PDF standard:";
            // 
            // cbPdfStandard
            // 
            this.cbPdfStandard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPdfStandard.FormattingEnabled = true;
            this.cbPdfStandard.Items.AddRange(new object[] {
            "None",
            "PDF/A-1a 2005",
            "PDF/A-1b 2005",
            "PDF/A-2a 2011",
            "PDF/A-2b 2011",
            "PDF/A-2u 2011",
            "PDF/A-3a 2012",
            "PDF/A-3b 2012",
            "PDF/X-4"});
            this.cbPdfStandard.Location = new System.Drawing.Point(173, 19);
            this.cbPdfStandard.Name = "cbPdfStandard";
            this.cbPdfStandard.Size = new System.Drawing.Size(77, 21);
            this.cbPdfStandard.TabIndex = 1;
            // 
            // cbTextInCurves
            // 
            this.cbTextInCurves.AutoSize = true;
            this.cbTextInCurves.Location = new System.Drawing.Point(12, 93);
            this.cbTextInCurves.Name = "cbTextInCurves";
            this.cbTextInCurves.Size = new System.Drawing.Size(96, 17);
            this.cbTextInCurves.TabIndex = 4;
            this.cbTextInCurves.Text = "Text in graphics";
            this.cbTextInCurves.UseVisualStyleBackColor = true;
            // 
            // cbBackground
            // 
            this.cbBackground.AutoSize = true;
            this.cbBackground.Location = new System.Drawing.Point(12, 70);
            this.cbBackground.Name = "cbBackground";
            this.cbBackground.Size = new System.Drawing.Size(82, 17);
            this.cbBackground.TabIndex = 3;
            this.cbBackground.Text = "Background";
            this.cbBackground.UseVisualStyleBackColor = true;
            // 
            // cbEmbeddingFonts
            // 
            this.cbEmbeddingFonts.AutoSize = true;
            this.cbEmbeddingFonts.Location = new System.Drawing.Point(12, 47);
            this.cbEmbeddingFonts.Name = "cbEmbeddingFonts";
            this.cbEmbeddingFonts.Size = new System.Drawing.Size(106, 17);
            this.cbEmbeddingFonts.TabIndex = 2;
            this.cbEmbeddingFonts.Text = "Embeding fonts";
            this.cbEmbeddingFonts.UseVisualStyleBackColor = true;
            // 
            // pageShapes
            // 
            this.pageShapes.BackColor = System.Drawing.SystemColors.Window;
            this.pageShapes.Controls.Add(this.gbCurves);
            this.pageShapes.Controls.Add(this.gbQuality);
            this.pageShapes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageShapes.Image = null;
            this.pageShapes.Location = new System.Drawing.Point(120, 1);
            this.pageShapes.Name = "pageShapes";
            this.pageShapes.Size = new System.Drawing.Size(275, 312);
            this.pageShapes.TabIndex = 1;
            this.pageShapes.Text = "Shapes";
            // 
            // gbCurves
            // 
            this.gbCurves.Controls.Add(this.cbSvgAsPics);
            this.gbCurves.Controls.Add(this.cbInterpolationPointsCurvesText);
            this.gbCurves.Controls.Add(this.lblPointsText);
            this.gbCurves.Controls.Add(this.lblPoints);
            this.gbCurves.Controls.Add(this.cbInterpolationPointsCurves);
            this.gbCurves.Location = new System.Drawing.Point(8, 156);
            this.gbCurves.Margin = new System.Windows.Forms.Padding(2);
            this.gbCurves.Name = "gbCurves";
            this.gbCurves.Padding = new System.Windows.Forms.Padding(2);
            this.gbCurves.Size = new System.Drawing.Size(260, 101);
            this.gbCurves.TabIndex = 1;
            this.gbCurves.TabStop = false;
            this.gbCurves.Text = "Vector graphics";
            // 
            // cbSvgAsPics
            // 
            this.cbSvgAsPics.AutoSize = true;
            this.cbSvgAsPics.Location = new System.Drawing.Point(12, 71);
            this.cbSvgAsPics.Margin = new System.Windows.Forms.Padding(2);
            this.cbSvgAsPics.Name = "cbSvgAsPics";
            this.cbSvgAsPics.Size = new System.Drawing.Size(95, 17);
            this.cbSvgAsPics.TabIndex = 4;
            this.cbSvgAsPics.Text = "SVG as picture";
            this.cbSvgAsPics.UseVisualStyleBackColor = true;
            // 
            // cbInterpolationPointsCurvesText
            // 
            this.cbInterpolationPointsCurvesText.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInterpolationPointsCurvesText.FormattingEnabled = true;
            this.cbInterpolationPointsCurvesText.Items.AddRange(new object[] {
            "Picture",
            "128",
            "64",
            "32",
            "16"});
            this.cbInterpolationPointsCurvesText.Location = new System.Drawing.Point(164, 45);
            this.cbInterpolationPointsCurvesText.Margin = new System.Windows.Forms.Padding(2);
            this.cbInterpolationPointsCurvesText.Name = "cbInterpolationPointsCurvesText";
            this.cbInterpolationPointsCurvesText.Size = new System.Drawing.Size(84, 21);
            this.cbInterpolationPointsCurvesText.TabIndex = 3;
            // 
            // lblPointsText
            // 
            this.lblPointsText.AutoSize = true;
            this.lblPointsText.Location = new System.Drawing.Point(9, 47);
            this.lblPointsText.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPointsText.Name = "lblPointsText";
            this.lblPointsText.Size = new System.Drawing.Size(98, 13);
            this.lblPointsText.TabIndex = 2;
            this.lblPointsText.Text = "Text interpolation:";
            // 
            // lblPoints
            // 
            this.lblPoints.AutoSize = true;
            this.lblPoints.Location = new System.Drawing.Point(9, 22);
            this.lblPoints.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPoints.Name = "lblPoints";
            this.lblPoints.Size = new System.Drawing.Size(110, 13);
            this.lblPoints.TabIndex = 0;
            this.lblPoints.Text = "Curves interpolation:";
            // 
            // cbInterpolationPointsCurves
            // 
            this.cbInterpolationPointsCurves.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInterpolationPointsCurves.FormattingEnabled = true;
            this.cbInterpolationPointsCurves.Items.AddRange(new object[] {
            "Picture",
            "128",
            "64",
            "32",
            "16"});
            this.cbInterpolationPointsCurves.Location = new System.Drawing.Point(164, 20);
            this.cbInterpolationPointsCurves.Margin = new System.Windows.Forms.Padding(2);
            this.cbInterpolationPointsCurves.Name = "cbInterpolationPointsCurves";
            this.cbInterpolationPointsCurves.Size = new System.Drawing.Size(84, 21);
            this.cbInterpolationPointsCurves.TabIndex = 1;
            // 
            // gbQuality
            // 
            this.gbQuality.Controls.Add(this.lblInterpolationPoints);
            this.gbQuality.Controls.Add(this.cbInterpolationPoints);
            this.gbQuality.Controls.Add(this.rbQualityHigh);
            this.gbQuality.Controls.Add(this.rbQualityMedium);
            this.gbQuality.Controls.Add(this.rbQualityLow);
            this.gbQuality.Controls.Add(this.rbQualityImage);
            this.gbQuality.Location = new System.Drawing.Point(8, 4);
            this.gbQuality.Name = "gbQuality";
            this.gbQuality.Size = new System.Drawing.Size(260, 149);
            this.gbQuality.TabIndex = 0;
            this.gbQuality.TabStop = false;
            this.gbQuality.Text = "Gradient quality";
            // 
            // lblInterpolationPoints
            // 
            this.lblInterpolationPoints.AutoSize = true;
            this.lblInterpolationPoints.Location = new System.Drawing.Point(9, 119);
            this.lblInterpolationPoints.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblInterpolationPoints.Name = "lblInterpolationPoints";
            this.lblInterpolationPoints.Size = new System.Drawing.Size(117, 13);
            this.lblInterpolationPoints.TabIndex = 4;
            this.lblInterpolationPoints.Text = "Interpolation points:";
            // 
            // cbInterpolationPoints
            // 
            this.cbInterpolationPoints.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInterpolationPoints.FormattingEnabled = true;
            this.cbInterpolationPoints.Items.AddRange(new object[] {
            "128",
            "64",
            "32",
            "16",
            "8",
            "4",
            "2",
            "1"});
            this.cbInterpolationPoints.Location = new System.Drawing.Point(164, 117);
            this.cbInterpolationPoints.Margin = new System.Windows.Forms.Padding(2);
            this.cbInterpolationPoints.Name = "cbInterpolationPoints";
            this.cbInterpolationPoints.Size = new System.Drawing.Size(84, 21);
            this.cbInterpolationPoints.TabIndex = 5;
            // 
            // rbQualityHigh
            // 
            this.rbQualityHigh.AutoSize = true;
            this.rbQualityHigh.Location = new System.Drawing.Point(12, 89);
            this.rbQualityHigh.Name = "rbQualityHigh";
            this.rbQualityHigh.Size = new System.Drawing.Size(81, 17);
            this.rbQualityHigh.TabIndex = 3;
            this.rbQualityHigh.TabStop = true;
            this.rbQualityHigh.Text = "High quality";
            this.rbQualityHigh.UseVisualStyleBackColor = true;
            // 
            // rbQualityMedium
            // 
            this.rbQualityMedium.AutoSize = true;
            this.rbQualityMedium.Location = new System.Drawing.Point(12, 66);
            this.rbQualityMedium.Name = "rbQualityMedium";
            this.rbQualityMedium.Size = new System.Drawing.Size(96, 17);
            this.rbQualityMedium.TabIndex = 2;
            this.rbQualityMedium.TabStop = true;
            this.rbQualityMedium.Text = "Medium quality";
            this.rbQualityMedium.UseVisualStyleBackColor = true;
            // 
            // rbQualityLow
            // 
            this.rbQualityLow.AutoSize = true;
            this.rbQualityLow.Location = new System.Drawing.Point(12, 43);
            this.rbQualityLow.Name = "rbQualityLow";
            this.rbQualityLow.Size = new System.Drawing.Size(79, 17);
            this.rbQualityLow.TabIndex = 1;
            this.rbQualityLow.TabStop = true;
            this.rbQualityLow.Text = "Low quality";
            this.rbQualityLow.UseVisualStyleBackColor = true;
            // 
            // rbQualityImage
            // 
            this.rbQualityImage.AutoSize = true;
            this.rbQualityImage.Location = new System.Drawing.Point(12, 20);
            this.rbQualityImage.Name = "rbQualityImage";
            this.rbQualityImage.Size = new System.Drawing.Size(102, 17);
            this.rbQualityImage.TabIndex = 0;
            this.rbQualityImage.TabStop = true;
            this.rbQualityImage.Text = "Render to image";
            this.rbQualityImage.UseVisualStyleBackColor = true;
            // 
            // pageSign
            // 
            this.pageSign.BackColor = System.Drawing.SystemColors.Window;
            this.pageSign.Controls.Add(this.gbSign);
            this.pageSign.Controls.Add(this.gbCertificate);
            this.pageSign.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSign.Image = null;
            this.pageSign.Location = new System.Drawing.Point(120, 1);
            this.pageSign.Margin = new System.Windows.Forms.Padding(2);
            this.pageSign.Name = "pageSign";
            this.pageSign.Size = new System.Drawing.Size(276, 313);
            this.pageSign.TabIndex = 1;
            this.pageSign.Text = "Sign";
            // 
            // gbSign
            // 
            this.gbSign.Controls.Add(this.edContactInfo);
            this.gbSign.Controls.Add(this.cbSign);
            this.gbSign.Controls.Add(this.lblContactInfo);
            this.gbSign.Controls.Add(this.lblReason);
            this.gbSign.Controls.Add(this.edReason);
            this.gbSign.Controls.Add(this.edLocation);
            this.gbSign.Controls.Add(this.lblLocation);
            this.gbSign.Location = new System.Drawing.Point(8, 4);
            this.gbSign.Name = "gbSign";
            this.gbSign.Size = new System.Drawing.Size(260, 127);
            this.gbSign.TabIndex = 0;
            this.gbSign.TabStop = false;
            this.gbSign.Text = "PDF Sign";
            // 
            // edContactInfo
            // 
            this.edContactInfo.Location = new System.Drawing.Point(127, 97);
            this.edContactInfo.Margin = new System.Windows.Forms.Padding(2);
            this.edContactInfo.Name = "edContactInfo";
            this.edContactInfo.Size = new System.Drawing.Size(121, 20);
            this.edContactInfo.TabIndex = 11;
            // 
            // cbSign
            // 
            this.cbSign.AutoSize = true;
            this.cbSign.Checked = true;
            this.cbSign.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSign.Location = new System.Drawing.Point(11, 21);
            this.cbSign.Margin = new System.Windows.Forms.Padding(1);
            this.cbSign.Name = "cbSign";
            this.cbSign.Size = new System.Drawing.Size(173, 17);
            this.cbSign.TabIndex = 0;
            this.cbSign.Text = "Allow sign PDF file";
            this.cbSign.UseVisualStyleBackColor = true;
            this.cbSign.CheckedChanged += new System.EventHandler(this.cbSign_Click);
            // 
            // lblContactInfo
            // 
            this.lblContactInfo.AutoSize = true;
            this.lblContactInfo.Location = new System.Drawing.Point(9, 100);
            this.lblContactInfo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblContactInfo.Name = "lblContactInfo";
            this.lblContactInfo.Size = new System.Drawing.Size(66, 13);
            this.lblContactInfo.TabIndex = 10;
            this.lblContactInfo.Text = "Contact Info";
            // 
            // lblReason
            // 
            this.lblReason.AutoSize = true;
            this.lblReason.Location = new System.Drawing.Point(9, 74);
            this.lblReason.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblReason.Name = "lblReason";
            this.lblReason.Size = new System.Drawing.Size(47, 13);
            this.lblReason.TabIndex = 6;
            this.lblReason.Text = "Reason";
            // 
            // edReason
            // 
            this.edReason.Location = new System.Drawing.Point(127, 71);
            this.edReason.Margin = new System.Windows.Forms.Padding(2);
            this.edReason.Name = "edReason";
            this.edReason.Size = new System.Drawing.Size(121, 20);
            this.edReason.TabIndex = 9;
            // 
            // edLocation
            // 
            this.edLocation.Location = new System.Drawing.Point(127, 44);
            this.edLocation.Margin = new System.Windows.Forms.Padding(2);
            this.edLocation.Name = "edLocation";
            this.edLocation.Size = new System.Drawing.Size(121, 20);
            this.edLocation.TabIndex = 7;
            // 
            // lblLocation
            // 
            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new System.Drawing.Point(9, 46);
            this.lblLocation.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(43, 13);
            this.lblLocation.TabIndex = 8;
            this.lblLocation.Text = "Location";
            // 
            // gbCertificate
            // 
            this.gbCertificate.Controls.Add(this.lblCertificatePasswordWarning);
            this.gbCertificate.Controls.Add(this.lblCertificatePassword);
            this.gbCertificate.Controls.Add(this.edCertificatePassword);
            this.gbCertificate.Controls.Add(this.lblCertificatePath);
            this.gbCertificate.Controls.Add(this.tbbCertificatePath);
            this.gbCertificate.Controls.Add(this.cbSaveCertificatePasswordInReport);
            this.gbCertificate.Location = new System.Drawing.Point(8, 135);
            this.gbCertificate.Name = "gbCertificate";
            this.gbCertificate.Size = new System.Drawing.Size(260, 171);
            this.gbCertificate.TabIndex = 1;
            this.gbCertificate.TabStop = false;
            this.gbCertificate.Text = "Digital certificate";
            // 
            // lblCertificatePasswordWarning
            // 
            this.lblCertificatePasswordWarning.BackColor = System.Drawing.Color.White;
            this.lblCertificatePasswordWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblCertificatePasswordWarning.ForeColor = System.Drawing.Color.Red;
            this.lblCertificatePasswordWarning.Location = new System.Drawing.Point(3, 133);
            this.lblCertificatePasswordWarning.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCertificatePasswordWarning.Name = "lblCertificatePasswordWarning";
            this.lblCertificatePasswordWarning.Size = new System.Drawing.Size(254, 35);
            this.lblCertificatePasswordWarning.TabIndex = 15;
            this.lblCertificatePasswordWarning.Text = "Warning!\n The password will be written in the report file as readable text.";
            this.lblCertificatePasswordWarning.Visible = false;
            // 
            // lblCertificatePassword
            // 
            this.lblCertificatePassword.AutoSize = true;
            this.lblCertificatePassword.Location = new System.Drawing.Point(9, 70);
            this.lblCertificatePassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCertificatePassword.Name = "lblCertificatePassword";
            this.lblCertificatePassword.Size = new System.Drawing.Size(53, 13);
            this.lblCertificatePassword.TabIndex = 2;
            this.lblCertificatePassword.Text = "Password:";
            // 
            // edCertificatePassword
            // 
            this.edCertificatePassword.Location = new System.Drawing.Point(11, 85);
            this.edCertificatePassword.Margin = new System.Windows.Forms.Padding(2);
            this.edCertificatePassword.Name = "edCertificatePassword";
            this.edCertificatePassword.PasswordChar = '*';
            this.edCertificatePassword.Size = new System.Drawing.Size(237, 20);
            this.edCertificatePassword.TabIndex = 3;
            // 
            // lblCertificatePath
            // 
            this.lblCertificatePath.AutoSize = true;
            this.lblCertificatePath.Location = new System.Drawing.Point(9, 20);
            this.lblCertificatePath.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCertificatePath.Name = "lblCertificatePath";
            this.lblCertificatePath.Size = new System.Drawing.Size(82, 13);
            this.lblCertificatePath.TabIndex = 0;
            this.lblCertificatePath.Text = "Certificate (*.pfx)";
            // 
            // tbbCertificatePath
            // 
            this.tbbCertificatePath.ButtonText = "";
            this.tbbCertificatePath.Image = null;
            this.tbbCertificatePath.Location = new System.Drawing.Point(11, 35);
            this.tbbCertificatePath.Margin = new System.Windows.Forms.Padding(2);
            this.tbbCertificatePath.Name = "tbbCertificatePath";
            this.tbbCertificatePath.Size = new System.Drawing.Size(237, 21);
            this.tbbCertificatePath.TabIndex = 1;
            this.tbbCertificatePath.ButtonClick += new System.EventHandler(this.tbbCertificatePath_Click);
            // 
            // cbSaveCertificatePasswordInReport
            // 
            this.cbSaveCertificatePasswordInReport.AutoSize = true;
            this.cbSaveCertificatePasswordInReport.Location = new System.Drawing.Point(11, 111);
            this.cbSaveCertificatePasswordInReport.Margin = new System.Windows.Forms.Padding(1);
            this.cbSaveCertificatePasswordInReport.Name = "cbSaveCertificatePasswordInReport";
            this.cbSaveCertificatePasswordInReport.Size = new System.Drawing.Size(99, 17);
            this.cbSaveCertificatePasswordInReport.TabIndex = 4;
            this.cbSaveCertificatePasswordInReport.Text = "Save password";
            this.cbSaveCertificatePasswordInReport.UseVisualStyleBackColor = true;
            this.cbSaveCertificatePasswordInReport.CheckedChanged += new System.EventHandler(this.cbSaveCertificatePasswordInReport_CheckedChanged);
            // 
            // pageInfo
            // 
            this.pageInfo.BackColor = System.Drawing.SystemColors.Window;
            this.pageInfo.Controls.Add(this.gbDocumentInfo);
            this.pageInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageInfo.Image = null;
            this.pageInfo.Location = new System.Drawing.Point(120, 1);
            this.pageInfo.Name = "pageInfo";
            this.pageInfo.Size = new System.Drawing.Size(276, 313);
            this.pageInfo.TabIndex = 2;
            this.pageInfo.Text = "Info";
            // 
            // gbDocumentInfo
            // 
            this.gbDocumentInfo.Controls.Add(this.edProducer);
            this.gbDocumentInfo.Controls.Add(this.lblProducer);
            this.gbDocumentInfo.Controls.Add(this.edCreator);
            this.gbDocumentInfo.Controls.Add(this.lblCreator);
            this.gbDocumentInfo.Controls.Add(this.edKeywords);
            this.gbDocumentInfo.Controls.Add(this.lblKeywords);
            this.gbDocumentInfo.Controls.Add(this.edSubject);
            this.gbDocumentInfo.Controls.Add(this.lblSubject);
            this.gbDocumentInfo.Controls.Add(this.edAuthor);
            this.gbDocumentInfo.Controls.Add(this.lblAuthor);
            this.gbDocumentInfo.Controls.Add(this.edTitle);
            this.gbDocumentInfo.Controls.Add(this.lblTitle);
            this.gbDocumentInfo.Location = new System.Drawing.Point(8, 4);
            this.gbDocumentInfo.Name = "gbDocumentInfo";
            this.gbDocumentInfo.Size = new System.Drawing.Size(260, 194);
            this.gbDocumentInfo.TabIndex = 0;
            this.gbDocumentInfo.TabStop = false;
            this.gbDocumentInfo.Text = "Document info";
            // 
            // edProducer
            // 
            this.edProducer.Location = new System.Drawing.Point(104, 161);
            this.edProducer.Name = "edProducer";
            this.edProducer.Size = new System.Drawing.Size(144, 20);
            this.edProducer.TabIndex = 11;
            // 
            // lblProducer
            // 
            this.lblProducer.AutoSize = true;
            this.lblProducer.Location = new System.Drawing.Point(9, 164);
            this.lblProducer.Name = "lblProducer";
            this.lblProducer.Size = new System.Drawing.Size(50, 13);
            this.lblProducer.TabIndex = 10;
            this.lblProducer.Text = "Producer";
            // 
            // edCreator
            // 
            this.edCreator.Location = new System.Drawing.Point(104, 133);
            this.edCreator.Name = "edCreator";
            this.edCreator.Size = new System.Drawing.Size(144, 20);
            this.edCreator.TabIndex = 9;
            // 
            // lblCreator
            // 
            this.lblCreator.AutoSize = true;
            this.lblCreator.Location = new System.Drawing.Point(9, 136);
            this.lblCreator.Name = "lblCreator";
            this.lblCreator.Size = new System.Drawing.Size(44, 13);
            this.lblCreator.TabIndex = 8;
            this.lblCreator.Text = "Creator";
            // 
            // edKeywords
            // 
            this.edKeywords.Location = new System.Drawing.Point(104, 105);
            this.edKeywords.Name = "edKeywords";
            this.edKeywords.Size = new System.Drawing.Size(144, 20);
            this.edKeywords.TabIndex = 7;
            // 
            // lblKeywords
            // 
            this.lblKeywords.AutoSize = true;
            this.lblKeywords.Location = new System.Drawing.Point(9, 108);
            this.lblKeywords.Name = "lblKeywords";
            this.lblKeywords.Size = new System.Drawing.Size(54, 13);
            this.lblKeywords.TabIndex = 6;
            this.lblKeywords.Text = "Keywords";
            // 
            // edSubject
            // 
            this.edSubject.Location = new System.Drawing.Point(104, 77);
            this.edSubject.Name = "edSubject";
            this.edSubject.Size = new System.Drawing.Size(144, 20);
            this.edSubject.TabIndex = 5;
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new System.Drawing.Point(9, 80);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(43, 13);
            this.lblSubject.TabIndex = 4;
            this.lblSubject.Text = "Subject";
            // 
            // edAuthor
            // 
            this.edAuthor.Location = new System.Drawing.Point(104, 49);
            this.edAuthor.Name = "edAuthor";
            this.edAuthor.Size = new System.Drawing.Size(144, 20);
            this.edAuthor.TabIndex = 3;
            // 
            // lblAuthor
            // 
            this.lblAuthor.AutoSize = true;
            this.lblAuthor.Location = new System.Drawing.Point(9, 52);
            this.lblAuthor.Name = "lblAuthor";
            this.lblAuthor.Size = new System.Drawing.Size(40, 13);
            this.lblAuthor.TabIndex = 2;
            this.lblAuthor.Text = "Author";
            // 
            // edTitle
            // 
            this.edTitle.Location = new System.Drawing.Point(104, 21);
            this.edTitle.Name = "edTitle";
            this.edTitle.Size = new System.Drawing.Size(144, 20);
            this.edTitle.TabIndex = 1;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(9, 24);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(27, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Title";
            // 
            // pageSecurity
            // 
            this.pageSecurity.BackColor = System.Drawing.SystemColors.Window;
            this.pageSecurity.Controls.Add(this.gbAllow);
            this.pageSecurity.Controls.Add(this.gbPasswords);
            this.pageSecurity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSecurity.Image = null;
            this.pageSecurity.Location = new System.Drawing.Point(120, 1);
            this.pageSecurity.Name = "pageSecurity";
            this.pageSecurity.Size = new System.Drawing.Size(276, 313);
            this.pageSecurity.TabIndex = 3;
            this.pageSecurity.Text = "Security";
            // 
            // gbAllow
            // 
            this.gbAllow.Controls.Add(this.cbAllowDocChanges);
            this.gbAllow.Controls.Add(this.cbAllowCopySelection);
            this.gbAllow.Controls.Add(this.cbAllowModify);
            this.gbAllow.Controls.Add(this.cbAllowPrint);
            this.gbAllow.Location = new System.Drawing.Point(8, 88);
            this.gbAllow.Name = "gbAllow";
            this.gbAllow.Size = new System.Drawing.Size(260, 116);
            this.gbAllow.TabIndex = 1;
            this.gbAllow.TabStop = false;
            this.gbAllow.Text = "Allow";
            // 
            // cbAllowDocChanges
            // 
            this.cbAllowDocChanges.AutoSize = true;
            this.cbAllowDocChanges.Location = new System.Drawing.Point(12, 88);
            this.cbAllowDocChanges.Name = "cbAllowDocChanges";
            this.cbAllowDocChanges.Size = new System.Drawing.Size(156, 17);
            this.cbAllowDocChanges.TabIndex = 3;
            this.cbAllowDocChanges.Text = "Add or modify text annotations";
            this.cbAllowDocChanges.UseVisualStyleBackColor = true;
            // 
            // cbAllowCopySelection
            // 
            this.cbAllowCopySelection.AutoSize = true;
            this.cbAllowCopySelection.Location = new System.Drawing.Point(12, 65);
            this.cbAllowCopySelection.Name = "cbAllowCopySelection";
            this.cbAllowCopySelection.Size = new System.Drawing.Size(157, 17);
            this.cbAllowCopySelection.TabIndex = 2;
            this.cbAllowCopySelection.Text = "Copy of text and graphics";
            this.cbAllowCopySelection.UseVisualStyleBackColor = true;
            // 
            // cbAllowModify
            // 
            this.cbAllowModify.AutoSize = true;
            this.cbAllowModify.Location = new System.Drawing.Point(12, 42);
            this.cbAllowModify.Name = "cbAllowModify";
            this.cbAllowModify.Size = new System.Drawing.Size(130, 17);
            this.cbAllowModify.TabIndex = 1;
            this.cbAllowModify.Text = "Insert, edit and delete";
            this.cbAllowModify.UseVisualStyleBackColor = true;
            // 
            // cbAllowPrint
            // 
            this.cbAllowPrint.AutoSize = true;
            this.cbAllowPrint.Location = new System.Drawing.Point(12, 19);
            this.cbAllowPrint.Name = "cbAllowPrint";
            this.cbAllowPrint.Size = new System.Drawing.Size(120, 17);
            this.cbAllowPrint.TabIndex = 0;
            this.cbAllowPrint.Text = "Printing the document";
            this.cbAllowPrint.UseVisualStyleBackColor = true;
            // 
            // gbPasswords
            // 
            this.gbPasswords.Controls.Add(this.edUserPassword);
            this.gbPasswords.Controls.Add(this.lblUserP);
            this.gbPasswords.Controls.Add(this.edOwnerPassword);
            this.gbPasswords.Controls.Add(this.lblOwnerP);
            this.gbPasswords.Location = new System.Drawing.Point(8, 4);
            this.gbPasswords.Name = "gbPasswords";
            this.gbPasswords.Size = new System.Drawing.Size(260, 80);
            this.gbPasswords.TabIndex = 0;
            this.gbPasswords.TabStop = false;
            this.gbPasswords.Text = "Passwords";
            // 
            // edUserPassword
            // 
            this.edUserPassword.Location = new System.Drawing.Point(140, 48);
            this.edUserPassword.Name = "edUserPassword";
            this.edUserPassword.PasswordChar = '*';
            this.edUserPassword.Size = new System.Drawing.Size(108, 20);
            this.edUserPassword.TabIndex = 3;
            // 
            // lblUserP
            // 
            this.lblUserP.AutoSize = true;
            this.lblUserP.Location = new System.Drawing.Point(9, 51);
            this.lblUserP.Name = "lblUserP";
            this.lblUserP.Size = new System.Drawing.Size(78, 13);
            this.lblUserP.TabIndex = 2;
            this.lblUserP.Text = "User password";
            // 
            // edOwnerPassword
            // 
            this.edOwnerPassword.Location = new System.Drawing.Point(140, 20);
            this.edOwnerPassword.Name = "edOwnerPassword";
            this.edOwnerPassword.PasswordChar = '*';
            this.edOwnerPassword.Size = new System.Drawing.Size(108, 20);
            this.edOwnerPassword.TabIndex = 1;
            // 
            // lblOwnerP
            // 
            this.lblOwnerP.AutoSize = true;
            this.lblOwnerP.Location = new System.Drawing.Point(9, 24);
            this.lblOwnerP.Name = "lblOwnerP";
            this.lblOwnerP.Size = new System.Drawing.Size(88, 13);
            this.lblOwnerP.TabIndex = 0;
            this.lblOwnerP.Text = "Owner password";
            // 
            // pageViewer
            // 
            this.pageViewer.BackColor = System.Drawing.SystemColors.Window;
            this.pageViewer.Controls.Add(this.gbView);
            this.pageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageViewer.Image = null;
            this.pageViewer.Location = new System.Drawing.Point(120, 1);
            this.pageViewer.Name = "pageViewer";
            this.pageViewer.Size = new System.Drawing.Size(275, 312);
            this.pageViewer.TabIndex = 4;
            this.pageViewer.Text = "Viewer";
            // 
            // gbView
            // 
            this.gbView.Controls.Add(this.cbShowPrintDialog);
            this.gbView.Controls.Add(this.cbDefaultZoom);
            this.gbView.Controls.Add(this.lblDefaultZoom);
            this.gbView.Controls.Add(this.cbOutline);
            this.gbView.Controls.Add(this.cbPrintScaling);
            this.gbView.Controls.Add(this.cbCenterWindow);
            this.gbView.Controls.Add(this.cbFitWindow);
            this.gbView.Controls.Add(this.cbHideUserInterface);
            this.gbView.Controls.Add(this.cbHideViewerMenu);
            this.gbView.Controls.Add(this.cbHideViewerToolbar);
            this.gbView.Location = new System.Drawing.Point(8, 4);
            this.gbView.Name = "gbView";
            this.gbView.Size = new System.Drawing.Size(260, 236);
            this.gbView.TabIndex = 0;
            this.gbView.TabStop = false;
            this.gbView.Text = "View";
            // 
            // cbShowPrintDialog
            // 
            this.cbShowPrintDialog.AutoSize = true;
            this.cbShowPrintDialog.Location = new System.Drawing.Point(12, 20);
            this.cbShowPrintDialog.Name = "cbShowPrintDialog";
            this.cbShowPrintDialog.Size = new System.Drawing.Size(109, 17);
            this.cbShowPrintDialog.TabIndex = 0;
            this.cbShowPrintDialog.Text = "Show print dialog";
            this.cbShowPrintDialog.UseVisualStyleBackColor = true;
            // 
            // cbDefaultZoom
            // 
            this.cbDefaultZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefaultZoom.FormattingEnabled = true;
            this.cbDefaultZoom.Items.AddRange(new object[] {
            "Fit width",
            "Fit height",
            "Fit best",
            "100%",
            "8,33%",
            "12,50%",
            "25%",
            "50%",
            "66,67%",
            "75%",
            "150%",
            "200%",
            "400%",
            "800%"});
            this.cbDefaultZoom.Location = new System.Drawing.Point(129, 202);
            this.cbDefaultZoom.Name = "cbDefaultZoom";
            this.cbDefaultZoom.Size = new System.Drawing.Size(121, 21);
            this.cbDefaultZoom.TabIndex = 9;
            // 
            // lblDefaultZoom
            // 
            this.lblDefaultZoom.AutoSize = true;
            this.lblDefaultZoom.Location = new System.Drawing.Point(9, 205);
            this.lblDefaultZoom.Name = "lblDefaultZoom";
            this.lblDefaultZoom.Size = new System.Drawing.Size(69, 13);
            this.lblDefaultZoom.TabIndex = 8;
            this.lblDefaultZoom.Text = "Default Zoom";
            // 
            // cbOutline
            // 
            this.cbOutline.AutoSize = true;
            this.cbOutline.Location = new System.Drawing.Point(12, 181);
            this.cbOutline.Name = "cbOutline";
            this.cbOutline.Size = new System.Drawing.Size(60, 17);
            this.cbOutline.TabIndex = 7;
            this.cbOutline.Text = "Outline";
            this.cbOutline.UseVisualStyleBackColor = true;
            // 
            // cbPrintScaling
            // 
            this.cbPrintScaling.AutoSize = true;
            this.cbPrintScaling.Location = new System.Drawing.Point(12, 158);
            this.cbPrintScaling.Name = "cbPrintScaling";
            this.cbPrintScaling.Size = new System.Drawing.Size(84, 17);
            this.cbPrintScaling.TabIndex = 5;
            this.cbPrintScaling.Text = "Print scaling";
            this.cbPrintScaling.UseVisualStyleBackColor = true;
            // 
            // cbCenterWindow
            // 
            this.cbCenterWindow.AutoSize = true;
            this.cbCenterWindow.Location = new System.Drawing.Point(12, 135);
            this.cbCenterWindow.Name = "cbCenterWindow";
            this.cbCenterWindow.Size = new System.Drawing.Size(100, 17);
            this.cbCenterWindow.TabIndex = 4;
            this.cbCenterWindow.Text = "Center window";
            this.cbCenterWindow.UseVisualStyleBackColor = true;
            // 
            // cbFitWindow
            // 
            this.cbFitWindow.AutoSize = true;
            this.cbFitWindow.Location = new System.Drawing.Point(12, 112);
            this.cbFitWindow.Name = "cbFitWindow";
            this.cbFitWindow.Size = new System.Drawing.Size(79, 17);
            this.cbFitWindow.TabIndex = 3;
            this.cbFitWindow.Text = "Fit Window";
            this.cbFitWindow.UseVisualStyleBackColor = true;
            // 
            // cbHideUserInterface
            // 
            this.cbHideUserInterface.AutoSize = true;
            this.cbHideUserInterface.Location = new System.Drawing.Point(12, 89);
            this.cbHideUserInterface.Name = "cbHideUserInterface";
            this.cbHideUserInterface.Size = new System.Drawing.Size(161, 17);
            this.cbHideUserInterface.TabIndex = 2;
            this.cbHideUserInterface.Text = "Hide Acrobat user interface";
            this.cbHideUserInterface.UseVisualStyleBackColor = true;
            // 
            // cbHideViewerMenu
            // 
            this.cbHideViewerMenu.AutoSize = true;
            this.cbHideViewerMenu.Location = new System.Drawing.Point(12, 66);
            this.cbHideViewerMenu.Name = "cbHideViewerMenu";
            this.cbHideViewerMenu.Size = new System.Drawing.Size(92, 17);
            this.cbHideViewerMenu.TabIndex = 1;
            this.cbHideViewerMenu.Text = "Hide viewer menu";
            this.cbHideViewerMenu.UseVisualStyleBackColor = true;
            // 
            // cbHideViewerToolbar
            // 
            this.cbHideViewerToolbar.AutoSize = true;
            this.cbHideViewerToolbar.Location = new System.Drawing.Point(12, 43);
            this.cbHideViewerToolbar.Name = "cbHideViewerToolbar";
            this.cbHideViewerToolbar.Size = new System.Drawing.Size(86, 17);
            this.cbHideViewerToolbar.TabIndex = 0;
            this.cbHideViewerToolbar.Text = "Hide viewer toolbar";
            this.cbHideViewerToolbar.UseVisualStyleBackColor = true;
            // 
            // PDFExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(419, 383);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "PDFExportForm";
            this.OpenAfterVisible = true;
            this.Text = "PDF export options";
            this.gbPageRange.ResumeLayout(false);
            this.gbPageRange.PerformLayout();
            this.pcPages.ResumeLayout(false);
            this.panPages.ResumeLayout(false);
            this.pageGeneral.ResumeLayout(false);
            this.gbImageExportOptions.ResumeLayout(false);
            this.gbImageExportOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udJpegQuality)).EndInit();
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            this.pageShapes.ResumeLayout(false);
            this.gbCurves.ResumeLayout(false);
            this.gbCurves.PerformLayout();
            this.gbQuality.ResumeLayout(false);
            this.gbQuality.PerformLayout();
            this.pageSign.ResumeLayout(false);
            this.gbSign.ResumeLayout(false);
            this.gbSign.PerformLayout();
            this.gbCertificate.ResumeLayout(false);
            this.gbCertificate.PerformLayout();
            this.pageInfo.ResumeLayout(false);
            this.gbDocumentInfo.ResumeLayout(false);
            this.gbDocumentInfo.PerformLayout();
            this.pageSecurity.ResumeLayout(false);
            this.gbAllow.ResumeLayout(false);
            this.gbAllow.PerformLayout();
            this.gbPasswords.ResumeLayout(false);
            this.gbPasswords.PerformLayout();
            this.pageViewer.ResumeLayout(false);
            this.gbView.ResumeLayout(false);
            this.gbView.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
#pragma warning restore CS1591
