/*
 * Presents the PDF export settings in a paged dialog, loads them from a PDFExport, and writes the
 * user's choices back. Init copies each export property into its control, and Done copies every
 * control back; combo-box indexes are cast straight to the matching enums in both directions.
 * cbUpdateControls is wired to the general-tab controls and re-applies the dependency rules
 * between PDF standard, fonts, curves and image options after every change, including changes made
 * by Init. The certificate password box shows a localized hint until it first gets focus, and Done
 * stores a password only after that switch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Utils;
using FastReport.Export;
using FastReport.Export.Pdf;
using FastReport.Controls;

namespace FastReport.Forms
{
    /// <summary>
    /// The export options form for the <b>PDFExport</b> object.
    /// </summary>
    public partial class PDFExportForm : BaseExportForm
    {
#pragma warning disable CS1591

        /// <summary>
        /// Runs base.Init first so that Export holds the export object, then loads one control per
        /// property, tab by tab.
        /// </summary>
        public override void Init(ExportBase export)
        {
            base.Init(export);

            // The rest of the method assumes Export is a PDFExport; any other export type leaves
            // exp null.
            PDFExport exp = Export as PDFExport;

            // general tab
            cbPdfStandard.SelectedIndex = (int)exp.PdfCompliance;
            // Each assignment in this block can raise CheckedChanged or SelectedIndexChanged,
            // which runs cbUpdateControls and may override a value loaded just before. For
            // example, with a PDF/A standard loaded, a false EmbeddingFonts is forced back to
            // checked.
            cbEmbeddingFonts.Checked = exp.EmbeddingFonts;
            cbBackground.Checked = exp.Background;
            cbTextInCurves.Checked = exp.TextInCurves;

            // The item order in cbColorSpace, cbPdfStandard and cbDefaultZoom must match the enum
            // order, because the index and the enum value are cast to each other with no lookup.
            cbColorSpace.SelectedIndex = (int)exp.ColorSpace;
            cbImagesAsIs.Checked = exp.ImagesOriginalResolution;
            cbPrintOptimized.Checked = exp.PrintOptimized;

            cbJpegCompression.Checked = exp.JpegCompression;
            // NumericUpDown throws when Value is outside its range: 1 from the designer, up to the
            // control's default maximum of 100.
            udJpegQuality.Value = exp.JpegQuality;
            // This is loaded last in the block, so a checked value makes the handler reset the
            // standard to index 0 and disable the standard list.
            cbInteractiveFormsForAcrobat.Checked = exp.InteractiveForms;

            // info tab
            edTitle.Text = exp.Title;
            edAuthor.Text = exp.Author;
            edSubject.Text = exp.Subject;
            edKeywords.Text = exp.Keywords;
            edCreator.Text = exp.Creator;
            edProducer.Text = exp.Producer;

            // security tab
            edOwnerPassword.Text = exp.OwnerPassword;
            edUserPassword.Text = exp.UserPassword;
            cbAllowPrint.Checked = exp.AllowPrint;
            cbAllowModify.Checked = exp.AllowModify;
            cbAllowCopySelection.Checked = exp.AllowCopy;
            cbAllowDocChanges.Checked = exp.AllowAnnotate;

            // view tab
            cbShowPrintDialog.Checked = exp.ShowPrintDialog;
            cbHideViewerToolbar.Checked = exp.HideToolbar;
            cbHideViewerMenu.Checked = exp.HideMenubar;
            cbHideUserInterface.Checked = exp.HideWindowUI;
            cbFitWindow.Checked = exp.FitWindow;
            cbCenterWindow.Checked = exp.CenterWindow;
            cbPrintScaling.Checked = exp.PrintScaling;
            cbOutline.Checked = exp.Outline;
            cbDefaultZoom.SelectedIndex = (int)exp.DefaultZoom;

            // Select moves focus to the matching radio button. If no case matches, no button is
            // chosen here, and Done then falls through to Low.
            switch (exp.GradientQuality)
            {
                case PDFExport.GradientQualityEnum.Image:
                    rbQualityImage.Select();
                    break;
                case PDFExport.GradientQualityEnum.Low:
                    rbQualityLow.Select();
                    break;
                case PDFExport.GradientQualityEnum.Medium:
                    rbQualityMedium.Select();
                    break;
                case PDFExport.GradientQualityEnum.High:
                    rbQualityHigh.Select();
                    break;
            }
            // Matches by item text. GradientInterpolationPoints cast to 32 becomes "32" and
            // selects index 2.
            ShortFromString(cbInterpolationPoints, ((int)exp.GradientInterpolationPoints).ToString());
            // Index 0 of both curve lists is the "Picture" entry, so an integer value of 0 selects
            // it directly instead of by text.
            if((int)exp.CurvesInterpolation == 0)
            {
                cbInterpolationPointsCurves.SelectedIndex = 0;
            }
            else
                ShortFromString(cbInterpolationPointsCurves, ((int)exp.CurvesInterpolation).ToString());
            cbSvgAsPics.Checked = exp.SvgAsPicture;
            if((int)exp.CurvesInterpolationText == 0)
            {
                cbInterpolationPointsCurvesText.SelectedIndex = 0;
            }
            else
                ShortFromString(cbInterpolationPointsCurvesText, ((int)exp.CurvesInterpolationText).ToString());

            //sign tab
            cbSign.Checked = exp.IsDigitalSignEnable;
            // The designer starts cbSign checked. Loading true raises no event and the fields stay
            // enabled. Loading false fires cbSign_Click, which disables them.
            ShowSignExportData(edLocation, exp.DigitalSignLocation);
            ShowSignExportData(edReason, exp.DigitalSignReason);
            ShowSignExportData(edContactInfo, exp.DigitalSignContactInfo);
            // Uses the TextBoxButton overload, because the certificate path lives in that
            // composite control.
            ShowSignExportData(tbbCertificatePath, exp.DigitalSignCertificatePath);
            // Checking this box through CheckedChanged also shows the plain-text password warning
            // label.
            cbSaveCertificatePasswordInReport.Checked = exp.SaveDigitalSignCertificatePassword;
        }

        /// <summary>
        /// Copies a signature string into the edit box, turning null or empty into an empty string.
        /// </summary>
        private void ShowSignExportData(TextBox edit, string Value)
        {
            if (!string.IsNullOrEmpty(Value))
                edit.Text = Value;
            else
                edit.Text = "";
        }

        private void ShowSignExportData(TextBoxButton edit, string Value)
        {
            if (!string.IsNullOrEmpty(Value))
                edit.Text = Value;
            else
                edit.Text = "";
        }

        /// <summary>
        /// Selects the first item whose ToString equals value. If nothing matches, for example an
        /// unlisted count or an empty list, it selects index 0 instead.
        /// </summary>
        private void ShortFromString(System.Windows.Forms.ComboBox cb, string value)
        {
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (cb.Items[i].ToString() == value)
                {
                    cb.SelectedIndex = i;
                    return;
                }
            }
            cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Mirror of Init. base.Done runs first, then every control is written back into the export
        /// object.
        /// </summary>
        protected override void Done()
        {
            base.Done();
            PDFExport exp = Export as PDFExport;

            // general tab
            exp.PdfCompliance = (PDFExport.PdfStandard)cbPdfStandard.SelectedIndex;
            exp.EmbeddingFonts = cbEmbeddingFonts.Checked;
            exp.Background = cbBackground.Checked;
            exp.TextInCurves = cbTextInCurves.Checked;

            // Casts the selected index to the enum. An index of -1, meaning nothing selected, is
            // passed through as is.
            exp.ColorSpace = (PDFExport.PdfColorSpace)cbColorSpace.SelectedIndex;
            exp.ImagesOriginalResolution = cbImagesAsIs.Checked;
            exp.PrintOptimized = cbPrintOptimized.Checked;

            exp.JpegCompression = cbJpegCompression.Checked;
            // The decimal value is cast to int. The control shows no decimals, so no fraction is
            // lost.
            exp.JpegQuality = (int)udJpegQuality.Value;
            exp.InteractiveForms = cbInteractiveFormsForAcrobat.Checked;

            // info tab
            exp.Title = edTitle.Text;
            exp.Author = edAuthor.Text;
            exp.Subject = edSubject.Text;
            exp.Keywords = edKeywords.Text;
            exp.Creator = edCreator.Text;
            exp.Producer = edProducer.Text;

            // security tab
            exp.OwnerPassword = edOwnerPassword.Text;
            exp.UserPassword = edUserPassword.Text;
            exp.AllowPrint = cbAllowPrint.Checked;
            exp.AllowModify = cbAllowModify.Checked;
            exp.AllowCopy = cbAllowCopySelection.Checked;
            exp.AllowAnnotate = cbAllowDocChanges.Checked;

            // view tab
            exp.ShowPrintDialog = cbShowPrintDialog.Checked;
            exp.HideToolbar = cbHideViewerToolbar.Checked;
            exp.HideMenubar = cbHideViewerMenu.Checked;
            exp.HideWindowUI = cbHideUserInterface.Checked;
            exp.FitWindow = cbFitWindow.Checked;
            exp.CenterWindow = cbCenterWindow.Checked;
            exp.PrintScaling = cbPrintScaling.Checked;
            exp.Outline = cbOutline.Checked;
            exp.DefaultZoom = (PDFExport.MagnificationFactor)cbDefaultZoom.SelectedIndex;

            // Checks Image first, then High, then Medium. Any other state, including no button
            // checked, yields Low.
            if (rbQualityImage.Checked)
                exp.GradientQuality = PDFExport.GradientQualityEnum.Image;
            else
            if (rbQualityHigh.Checked)
                exp.GradientQuality = PDFExport.GradientQualityEnum.High;
            else
            if (rbQualityMedium.Checked)
                exp.GradientQuality = PDFExport.GradientQualityEnum.Medium;
            else
                exp.GradientQuality = PDFExport.GradientQualityEnum.Low;
            // Parses the selected item's text as the point count, so "8" becomes the enum value 8.
            // A missing selection or unparseable text falls back to P128.
            try
            {
                exp.GradientInterpolationPoints = (PDFExport.GradientInterpolationPointsEnum)int.Parse(
                    cbInterpolationPoints.Items[cbInterpolationPoints.SelectedIndex].ToString());
            }
            catch
            {
                exp.GradientInterpolationPoints = PDFExport.GradientInterpolationPointsEnum.P128;
            }
            // Checks the index rather than the text because Localize replaces item 0's text. Index
            // 0 maps to Curves, and other items are parsed as numbers.
            if(cbInterpolationPointsCurves.SelectedIndex == 0)
            {
                exp.CurvesInterpolation = PDFExport.CurvesInterpolationEnum.Curves;
            }
            else
                try
            {
                exp.CurvesInterpolation = (PDFExport.CurvesInterpolationEnum)int.Parse(
                    cbInterpolationPointsCurves.Items[cbInterpolationPointsCurves.SelectedIndex].ToString());
            }
            catch
            {
                exp.CurvesInterpolation = PDFExport.CurvesInterpolationEnum.Curves;
            }
            exp.SvgAsPicture = cbSvgAsPics.Checked;
            if(cbInterpolationPointsCurvesText.SelectedIndex == 0)
            {
                exp.CurvesInterpolationText = PDFExport.CurvesInterpolationEnum.Curves;
            }
            else
                try
            {
                exp.CurvesInterpolationText = (PDFExport.CurvesInterpolationEnum)int.Parse(
                    cbInterpolationPointsCurvesText.Items[cbInterpolationPointsCurvesText.SelectedIndex].ToString());
            }
            catch
            {
                exp.CurvesInterpolationText = PDFExport.CurvesInterpolationEnum.Curves;
            }

            //sign tab
            exp.IsDigitalSignEnable = cbSign.Checked;
            exp.SaveDigitalSignCertificatePassword = cbSaveCertificatePasswordInReport.Checked;
            exp.DigitalSignLocation = edLocation.Text;
            exp.DigitalSignReason = edReason.Text;
            exp.DigitalSignContactInfo = edContactInfo.Text;
            // While PasswordChar is 0, the box still shows the localized hint set by Localize. The
            // password is written only after focus has switched the box to masked input, so the
            // hint text is never saved.
            if (edCertificatePassword.PasswordChar != 0) exp.DigitalSignCertificatePassword = edCertificatePassword.Text;
            exp.DigitalSignCertificatePath = tbbCertificatePath.Text;
        }

        /// <summary>
        /// Reads captions from three resource sections in turn. res.Get("") returns the section's
        /// own title, used for the form and page captions.
        /// </summary>
        public override void Localize()
        {
            base.Localize();

            MyRes res = new MyRes("Export,Pdf");
            Text = res.Get("");
            panPages.Text = res.Get("Pages");
            pageGeneral.Text = Res.Get("Misc,Tabs,General"); ;
            gbGeneral.Text = Res.Get("Misc,Tabs,General");
            lblPdfStandard.Text = res.Get("PdfLevel");
            cbEmbeddingFonts.Text = res.Get("EmbeddingFonts");
            cbBackground.Text = res.Get("Background");
            cbTextInCurves.Text = res.Get("TextInCurves");
            gbImageExportOptions.Text = res.Get("ImageExportOptions");
            lblColorSpace.Text = res.Get("Downsampling");
            cbImagesAsIs.Text = res.Get("ImagesAsIs");
            cbPrintOptimized.Text = res.Get("PrintOptimization");
            cbJpegCompression.Text = res.Get("JpegCompression");
            lblJpegQuality.Text = res.Get("JpegQuality");
            cbInteractiveFormsForAcrobat.Text = res.Get("InteractiveForms");
            //pageInfo
            pageInfo.Text = res.Get("Info");
            gbDocumentInfo.Text = res.Get("DocumentInfo");
            lblTitle.Text = res.Get("Title");
            lblAuthor.Text = res.Get("Author");
            lblSubject.Text = res.Get("Subject");
            lblKeywords.Text = res.Get("Keywords");
            lblCreator.Text = res.Get("Creator");
            lblProducer.Text = res.Get("Producer");
            //pageSecurity
            pageSecurity.Text = res.Get("Security");
            gbPasswords.Text = res.Get("Passwords");
            lblOwnerP.Text = res.Get("Owner");
            lblUserP.Text = res.Get("User");
            gbAllow.Text = res.Get("Allow");
            cbAllowPrint.Text = res.Get("Print1");
            cbAllowModify.Text = res.Get("Modify");
            cbAllowCopySelection.Text = res.Get("CopySelection");
            cbAllowDocChanges.Text = res.Get("DocumentChanges");
            //pageViewer
            pageViewer.Text = res.Get("Viewer");
            gbView.Text = res.Get("ViewerPreferences");
            cbShowPrintDialog.Text = res.Get("PrintDialog");
            cbHideViewerToolbar.Text = res.Get("HideViewerToolbar");
            cbHideViewerMenu.Text = res.Get("HideViewerMenu");
            cbHideUserInterface.Text = res.Get("HideUserInterface");
            cbFitWindow.Text = res.Get("FitWindow");
            cbCenterWindow.Text = res.Get("CenterWindow");
            cbPrintScaling.Text = res.Get("PrintScaling");
            cbOutline.Text = res.Get("Outline");
            lblDefaultZoom.Text = res.Get("DefaultZoom");
            cbDefaultZoom.Items[0] = res.Get("DefaultZoomFitWidth");
            cbDefaultZoom.Items[1] = res.Get("DefaultZoomFitHeight");
            cbDefaultZoom.Items[2] = res.Get("DefaultZoomFitBest");
            cbDefaultZoom.Items[3] = "100%"; // "100%" cannot be an XML element name of the locale

            res = new MyRes("Export,Shapes");
            pageShapes.Text = res.Get("");
            gbQuality.Text = res.Get("GradientQuality");
            rbQualityImage.Text = res.Get("Image");
            rbQualityLow.Text = res.Get("Low");
            rbQualityMedium.Text = res.Get("Medium");
            rbQualityHigh.Text = res.Get("High");

            lblInterpolationPoints.Text = res.Get("InterpolationPoints");
            gbCurves.Text = res.Get("Curves");
            lblPoints.Text = res.Get("CurvesInterpolation");
            lblPointsText.Text = res.Get("CurvesInterpolationText");
            // Only the caption of item 0 changes. Done and Init work with its index, so
            // translation does not affect the stored value.
            cbInterpolationPointsCurves.Items[0] = res.Get("Picture");
            cbInterpolationPointsCurvesText.Items[0] = res.Get("Picture");
            cbSvgAsPics.Text = res.Get("SvgAsPic");

            //pageSign
            res = new MyRes("Export,Pdf,Sign");
            pageSign.Text = res.Get("");
            gbSign.Text = res.Get("Signature");
            cbSign.Text = res.Get("Allow");
            lblReason.Text = res.Get("Reason");
            lblLocation.Text = res.Get("Location");
            lblContactInfo.Text = res.Get("ContactInfo");
            gbCertificate.Text = res.Get("Certificate");
            lblCertificatePath.Text = res.Get("CertificatePath");
            lblCertificatePassword.Text = res.Get("Password");
            cbSaveCertificatePasswordInReport.Text = res.Get("SaveCertificatePasswordInReport");
            lblCertificatePasswordWarning.Text = res.Get("CertificatePasswordWarning");
            // Turns off masking so the hint text is readable. edCertificatePassword_GotFocus and
            // Done both use PasswordChar == 0 to detect this hint state.
            edCertificatePassword.PasswordChar = '\0';
            edCertificatePassword.Text = res.Get("CertificatePassword");
        }

        /// <summary>
        /// After the base DPI update, reloads the image on the certificate-path button.
        /// </summary>
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            tbbCertificatePath.Image = GetImage(1);
        }
#pragma warning restore CS1591

        /// <summary>
        /// Creates a new instance of the <b>PDFExportForm</b> class.
        /// </summary>
        public PDFExportForm()
        {
            // Controls must exist before the handlers below are attached.
            InitializeComponent();

            // add handles to controls
            cbPdfStandard.SelectedIndexChanged += new EventHandler(cbUpdateControls);
            cbEmbeddingFonts.CheckedChanged += new EventHandler(cbUpdateControls);
            cbTextInCurves.CheckedChanged += new EventHandler(cbUpdateControls);
            cbColorSpace.SelectedIndexChanged += new EventHandler(cbUpdateControls);
            cbImagesAsIs.CheckedChanged += new EventHandler(cbUpdateControls);
            cbJpegCompression.CheckedChanged += new EventHandler(cbUpdateControls);
            cbInteractiveFormsForAcrobat.CheckedChanged += new EventHandler(cbUpdateControls);
            cbSvgAsPics.Enabled = true;
            edCertificatePassword.GotFocus += new EventHandler(edCertificatePassword_GotFocus);

            // Sets the initial enabled and checked states from the designer defaults. Init later
            // re-runs the rules through events.
            cbUpdateControls(null, null);
        }

        /// <summary>
        /// On first focus, clears the hint text and turns masking on. Later focus changes leave
        /// typed text alone because PasswordChar is no longer 0.
        /// </summary>
        void edCertificatePassword_GotFocus(object sender, EventArgs e)
        {
            if (edCertificatePassword.PasswordChar == 0)
            {
                edCertificatePassword.Text = "";
                edCertificatePassword.PasswordChar = '*';
            }
        }

        /// <summary>
        /// Every Enabled or Checked change made here can raise the same events again and re-enter
        /// this method. The rules settle because each branch sets fixed values.
        /// </summary>
        private void cbUpdateControls(object sender, EventArgs e)
        {
            bool update_embFontsAndpreserveTextInCurves = false;
            // Interactive forms are only allowed with standard index 0, "None", so the list is
            // reset and locked. The != 0 test avoids raising SelectedIndexChanged when the index
            // is already 0.
            if (cbInteractiveFormsForAcrobat.Checked)
            {
                if (cbPdfStandard.SelectedIndex != 0)
                    cbPdfStandard.SelectedIndex = 0;
                cbPdfStandard.Enabled = false;
            }
            else
                cbPdfStandard.Enabled = true;
            // Indexes follow the designer list. 1 to 6 are PDF/A-1a through PDF/A-3a, and 7 and 8
            // are PDF/A-3b and PDF/X-4.
            switch (cbPdfStandard.SelectedIndex)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    // These standards disable the security page and clear both passwords. They
                    // force embedded fonts and turn off and lock text-in-curves and interactive
                    // forms.
                    pageSecurity.Enabled = false;
                    edUserPassword.Text = "";
                    edOwnerPassword.Text = "";
                    cbEmbeddingFonts.Checked = true;
                    cbEmbeddingFonts.Enabled = false;
                    cbTextInCurves.Checked = false;
                    cbTextInCurves.Enabled = false;
                    cbInteractiveFormsForAcrobat.Enabled = false;
                    break;
                // Same as above, except text-in-curves stays available.
                case 7:
                case 8:
                    pageSecurity.Enabled = false;
                    edUserPassword.Text = "";
                    edOwnerPassword.Text = "";
                    cbEmbeddingFonts.Checked = true;
                    cbEmbeddingFonts.Enabled = false;
                    cbTextInCurves.Enabled = true;
                    cbInteractiveFormsForAcrobat.Enabled = false;
                    break;
                // Index 0 re-enables everything and asks for the fonts versus curves exclusion
                // below.
                default:
                    pageSecurity.Enabled = true;
                    cbEmbeddingFonts.Enabled = true;
                    cbTextInCurves.Enabled = true;
                    update_embFontsAndpreserveTextInCurves = true;
                    cbInteractiveFormsForAcrobat.Enabled = true;
                    break;
            }
            // Embedded fonts and text in curves exclude each other. With fonts checked, the curves
            // box is disabled and cleared. With curves checked, the fonts box is disabled.
            if (update_embFontsAndpreserveTextInCurves)
            {
                cbEmbeddingFonts.Enabled = !cbTextInCurves.Checked;
                cbTextInCurves.Enabled = !cbEmbeddingFonts.Checked;
                if (cbTextInCurves.Enabled == false)
                    cbTextInCurves.Checked = false;
            }
            // Keeping images as is disables and clears print optimization.
            cbPrintOptimized.Enabled = !cbImagesAsIs.Checked;
            if (cbPrintOptimized.Enabled == false)
                cbPrintOptimized.Checked = false;
            // JPEG compression is off for color-space index 1, "RGB" in the designer list, or when
            // images are kept as is. A disabled box is also unchecked.
            if ((cbColorSpace.SelectedIndex == 1) || (cbImagesAsIs.Checked))
            {
                cbJpegCompression.Enabled = false;
            }
            else
            {
                cbJpegCompression.Enabled = true;
            }
            if (cbJpegCompression.Enabled == false)
                cbJpegCompression.Checked = false;
            // The quality label and spinner follow the compression box, so they are usable only
            // while it is checked.
            lblJpegQuality.Enabled = cbJpegCompression.Checked;
            udJpegQuality.Enabled = cbJpegCompression.Checked;
        }

        /// <summary>
        /// Attached to cbSign.CheckedChanged in the designer. It enables the signature fields and
        /// the whole certificate group only while signing is checked.
        /// </summary>
        private void cbSign_Click(object sender, EventArgs e)
        {
            edLocation.Enabled = cbSign.Checked;
            edReason.Enabled = cbSign.Checked;
            edContactInfo.Enabled = cbSign.Checked;
            gbCertificate.Enabled = cbSign.Checked;
        }

        /// <summary>
        /// Only an OK result replaces the path. Cancel leaves the current text unchanged.
        /// </summary>
        private void tbbCertificatePath_Click(object sender, EventArgs e)
        {
            OpenFileDialog caOpenDialog = new OpenFileDialog();

            if (caOpenDialog.ShowDialog() == DialogResult.OK)
                tbbCertificatePath.Text = caOpenDialog.FileName;
        }

        /// <summary>
        /// Shows the red warning exactly while saving the password is checked.
        /// </summary>
        private void cbSaveCertificatePasswordInReport_CheckedChanged(object sender, EventArgs e)
        {
            lblCertificatePasswordWarning.Visible = cbSaveCertificatePasswordInReport.Checked;
        }
    }
}
