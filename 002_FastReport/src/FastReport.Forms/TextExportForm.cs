/*
 * Shows a one-page text preview of a report and lets the user change the text export options, then
 * save the text to a file or print it. Init copies the export's settings into the controls,
 * creates a separate preview-mode TextExport (SettingsObject) and calls Recalc. Recalc writes the
 * controls into the dialog's export and runs CalculateScale. RecalcPage renders the current page
 * through SettingsObject into the preview box. Save and Print each build a fresh TextExport from
 * the controls. Only FormClosing writes PageBreaks and Encoding back into the dialog's export.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FastReport.Export;
using System.Windows.Forms;
using FastReport.Utils;
using System.Drawing;
using System.IO;
using System.Drawing.Printing;
using FastReport.Export.Text;

namespace FastReport.Forms
{
  /// <summary>
  /// Represents the setup dialog for <see cref="TextExport"/> object.
  /// </summary>
  public class TextExportForm : FastReport.Forms.BaseExportForm
  {
    #region Private Fields

    /// <summary>
    /// Separate export used only to render the preview. It stays null until late in Init, so
    /// control events fired while Init sets values make RecalcPage return without rendering.
    /// </summary>
    private TextExport SettingsObject;
    private Report FReport;
    /// <summary>
    /// Last page number that passed validation in edPageN_TextChanged; the page box is restored to
    /// it when the typed text is invalid.
    /// </summary>
    private int FRecentPageNumber;

    #endregion // Private Fields

    #region Public Methods

    /// <summary>
    /// Initializes form controls with values from <see cref="FastReport.Export.ExportBase"/> object.
    /// </summary>
    /// <param name="export"></param>
    public override void Init(ExportBase export)
    {
      base.Init(export);
      TextExport textExport = this.Export as TextExport;
      FReport = textExport.Report;

      ProfessionalColorTable colors = new ProfessionalColorTable();
      colors.UseSystemColors = true;
      tsToolBar.Renderer = new ToolStripProfessionalRenderer(colors);

      cbPageBreaks.Checked = textExport.PageBreaks;
      cbEmptyLines.Checked = textExport.EmptyLines;
      // Frame mode maps to the combo as 0 = no frames, 1 = Frames with TextFrames, 2 = Frames
      // without TextFrames; every later write decodes it the same way (Frames = index != 0,
      // TextFrames = index == 1).
      if (textExport.Frames && textExport.TextFrames)
        cbFrames.SelectedIndex = 1; else
      if (textExport.Frames && !textExport.TextFrames)
        cbFrames.SelectedIndex = 2;
      else
        cbFrames.SelectedIndex = 0;
      cbDataOnly.Checked = textExport.DataOnly;

      // Index order matches GetEncoding. If no branch matches, the selection is left unchanged.
      if (textExport.Encoding == Encoding.Default)
        cbEncoding.SelectedIndex = 0; else
      if (textExport.Encoding == Encoding.UTF8)
        cbEncoding.SelectedIndex = 1; else
      if (textExport.Encoding == Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.OEMCodePage))
        cbEncoding.SelectedIndex = 2;

      // The float scales must fall within the spinners' Minimum and Maximum, or the NumericUpDown
      // assignment throws.
      nmScaleX.Value = (decimal)textExport.ScaleX;
      nmScaleY.Value = (decimal)textExport.ScaleY;
      // Handlers are attached only after the initial values are set, so loading the settings does
      // not trigger a preview refresh or a scale recalculation.
      nmScaleX.ValueChanged += new EventHandler(ValueChanged);
      nmScaleY.ValueChanged += new EventHandler(ValueChanged);
      cbFrames.SelectedIndexChanged += new EventHandler(RecalcPages);

      MyRes res = new MyRes("Preview");
      edPageN.Text = "1";
      FRecentPageNumber = 1;
      lblPageN.Text = String.Format(Res.Get("Preview,Total"), FReport.PreparedPages.Count);
      // Index 4 is the "10" item; setting it fires cbScale_SelectedIndexChanged, which sets the
      // preview font to 10 points.
      cbScale.SelectedIndex = 4;
      SettingsObject = new TextExport();
      SettingsObject.PreviewMode = true;
      // SettingsObject must exist before this call, because Recalc ends in RecalcPage.
      Recalc();
    }

    /// <summary>
    /// Localizes form controls.
    /// </summary>
    public override void Localize()
    {
      base.Localize();
      MyRes res = new MyRes("Export,Text");
      this.Text = res.Get("");
      lbFrames.Text = res.Get("MemoText");
      cbEmptyLines.Text = res.Get("EmptyLines");
      cbDataOnly.Text = res.Get("DataOnly");
      cbFrames.Items[0] = res.Get("ExportAsOneLine");
      cbFrames.Items[1] = res.Get("EachBandAsOneLine");
      cbFrames.Items[2] = res.Get("EachObjectAsOneLine");
      lblEncoding.Text = res.Get("Encoding");
      cbEncoding.Items[0] = res.Get("Export.Html.SourceEncoding.Automatic");
      cbEncoding.Items[1] = res.Get("Export.Html.SourceEncoding.Unicode");
      cbEncoding.Items[2] = res.Get("Export.Html.SourceEncoding.OemEncoding");
      lblScaleX.Text = res.Get("ScaleX");
      lblScaleY.Text = res.Get("ScaleY");
      btnOptimal.Text = res.Get("Optimal");
      lbWarnings.Text = res.Get("DataLossWarning");
      label1.Text = res.Get("PageWidth");
      label2.Text = res.Get("PageHeight");
      gbScale.Text = res.Get("Scale");

      res = new MyRes("Export,Misc");
      gbOptions.Text = res.Get("Options");
      cbPageBreaks.Text = res.Get("PageBreaks");

      res = new MyRes("Preview");
      tsbPrint.Text = res.Get("Print");
      tsbPrint.ToolTipText = res.Get("PrintTip");
      tsbSave.ToolTipText = res.Get("SaveTip");
      tsbSave.Text = res.Get("Save");
      tsbZoomOut.ToolTipText = Res.Get("Preview,ZoomOut");
      tsbZoomIn.ToolTipText = Res.Get("Preview,ZoomIn");
      tsbFirst.ToolTipText = res.Get("First");
      tsbPrior.ToolTipText = res.Get("Prior");
      // Init writes the prepared page count into this same label.
      lblPageN.Text = String.Format(Res.Get("Preview,Total"), 1);
      tsbNext.ToolTipText = res.Get("Next");
      tsbLast.ToolTipText = res.Get("Last");
      tsbClose.Text = Res.Get("Preview,Print,PageSetup");
    }

    /// <summary>
    /// Update the DPI dependencies.
    /// </summary>
    public override void UpdateDpiDependencies()
    {
        // After a DPI change, the current form font is reapplied to the toolbar, status strip and
        // toolbar boxes, and the toolbar images are reloaded.
        base.UpdateDpiDependencies();
        tsToolBar.Font = this.Font;
        statusStrip1.Font = this.Font;
        cbScale.Font = this.Font;
        edPageN.Font = this.Font;
        tsbPrint.Image = GetImage(195);
        tsbSave.Image = GetImage(2);
        tsbZoomOut.Image = GetImage(193);
        tsbZoomIn.Image = GetImage(192);
        tsbFirst.Image = GetImage(185);
        tsbPrior.Image = GetImage(186);
        tsbNext.Image = GetImage(187);
        tsbLast.Image = GetImage(188);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextExportForm"/> class.
    /// </summary>
    public TextExportForm()
    {
      InitializeComponent();
    }

    #endregion // Public Methods

    #region Private Methods

    /// <summary>
    /// Optimal scale pass: pushes the layout options and current scales into the dialog's export,
    /// lets CalculateScale adjust ScaleX and ScaleY while a progress window is shown, then writes
    /// them back rounded to two places (e.g. 0.8734 becomes 0.87). Writing the spinners fires
    /// ValueChanged, so the page can be rendered again before the final RecalcPage.
    /// </summary>
    private void Recalc()
    {
      TextExport textExport = this.Export as TextExport;
      using (ProgressForm progress = new ProgressForm(null))
      {
        progress.Show();
        MyRes res = new MyRes("Export,Text");
        progress.ShowProgressMessage(res.Get("CalculatingScale"));
        textExport.EmptyLines = cbEmptyLines.Checked;
        textExport.Frames = cbFrames.SelectedIndex != 0;
        textExport.TextFrames = cbFrames.SelectedIndex == 1;
        textExport.DataOnly = cbDataOnly.Checked;
        textExport.ScaleX = (float)nmScaleX.Value;
        textExport.ScaleY = (float)nmScaleY.Value;
        textExport.CalculateScale(progress);
        nmScaleX.Value = (decimal)(Math.Round(textExport.ScaleX, 2));
        nmScaleY.Value = (decimal)(Math.Round(textExport.ScaleY, 2));
      }
      RecalcPage();
    }

    private void RecalcPage()
    {
      if (SettingsObject != null)
      {
        TextExport textExport = this.Export as TextExport;
        // The page box is 1-based and PreparedPages is 0-based, so "3" selects index 2.
        // Non-numeric text makes Parse throw.
        int pageNo = Int32.Parse(edPageN.Text) - 1;
        // The fetched page is disposed after the render.
        using (var page = textExport.Report.PreparedPages.GetPage(pageNo))
        {
          SettingsObject.PageBreaks = cbPageBreaks.Checked;
          SettingsObject.DataOnly = cbDataOnly.Checked;
          SettingsObject.Frames = cbFrames.SelectedIndex != 0;
          SettingsObject.TextFrames = cbFrames.SelectedIndex == 1;
          SettingsObject.EmptyLines = cbEmptyLines.Checked;
          SettingsObject.Encoding = GetEncoding();
          SettingsObject.ScaleX = (float)nmScaleX.Value;
          SettingsObject.ScaleY = (float)nmScaleY.Value;
          // The report is set again on every render, so each preview uses the current report.
          SettingsObject.SetReport(textExport.Report);
          // ExportPage returns the page as plain text. The preview box shows it in a monospaced
          // font without word wrap, so the columns line up.
          pb.Text = SettingsObject.ExportPage(pageNo);
          lblWidth.Text = SettingsObject.PageWidth.ToString();
          lblHeight.Text = SettingsObject.PageHeight.ToString();
          // The warning label appears whenever the preview export reports that not all data fit
          // with the current settings.
          lbWarnings.Visible = !SettingsObject.DataSaved;
        }
      }
    }

    /// <summary>
    /// Translates the encoding combo index into an Encoding, in the same order Init uses. Any other
    /// index, including -1 for no selection, throws.
    /// </summary>
    private Encoding GetEncoding()
    {
      Encoding enc;
      if (cbEncoding.SelectedIndex == 0)
        enc = Encoding.Default;
      else if (cbEncoding.SelectedIndex == 1)
        enc = Encoding.UTF8;
      else if (cbEncoding.SelectedIndex == 2)
        enc = Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.OEMCodePage);
      else
        throw new Exception("Unknown encoding");
      return enc;
    }

    #endregion // Private Methods

    #region EventHandlers

    /// <summary>
    /// The designer wires this handler to the Click events of the page-break, empty-line and
    /// data-only check boxes. These changes only re-render the preview; they do not rerun the scale
    /// calculation.
    /// </summary>
    private void cbPageBreaks_CheckedChanged(object sender, EventArgs e)
    {
      RecalcPage();
    }

    private void cbEncoding_SelectedValueChanged(object sender, EventArgs e)
    {
      RecalcPage();
    }

    private void btnOptimal_Click(object sender, EventArgs e)
    {
      Recalc();
    }

    /// <summary>
    /// Validates typed page numbers against 1..PreparedPages.Count, re-renders, and enables
    /// First/Prior only above page 1 and Next/Last only below the last page. Any exception from
    /// parsing or rendering is swallowed. Invalid input puts FRecentPageNumber back into the box,
    /// which re-enters this handler with the last good value. Example: with 5 pages, typing 9
    /// restores the previous number.
    /// </summary>
    private void edPageN_TextChanged(object sender, EventArgs e)
    {
      bool valid = false;
      try
      {
        int pageN = int.Parse(edPageN.Text);
        valid = pageN > 0 && pageN <= FReport.PreparedPages.Count;
        RecalcPage();
        tsbFirst.Enabled = pageN > 1;
        tsbPrior.Enabled = tsbFirst.Enabled;
        tsbNext.Enabled = pageN < FReport.PreparedPages.Count;
        tsbLast.Enabled = tsbNext.Enabled;
      }
      catch
      {
      }
      if (!valid)
      {
        edPageN.Text = FRecentPageNumber.ToString();
        return;
      }
      FRecentPageNumber = int.Parse(edPageN.Text);
    }

    private void tsbClose_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }

    private void tsbFirst_Click(object sender, EventArgs e)
    {
      // Each navigation handler changes only the page box text; edPageN_TextChanged then renders
      // and updates the buttons.
      edPageN.Text = "1";
    }

    private void tsbPrior_Click(object sender, EventArgs e)
    {
      int pageN = int.Parse(edPageN.Text);
      if (pageN > 1)
        edPageN.Text = (pageN - 1).ToString();
    }

    private void tsbNext_Click(object sender, EventArgs e)
    {
      int pageN = int.Parse(edPageN.Text);
      if (pageN < FReport.PreparedPages.Count)
        edPageN.Text = (pageN + 1).ToString();
    }

    private void tsbLast_Click(object sender, EventArgs e)
    {
      edPageN.Text = FReport.PreparedPages.Count.ToString();
    }

    private void cbScale_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Each scale item is a font point size, and the new font keeps the current family; "12"
      // gives a 12-point preview.
      pb.Font = new Font(pb.Font.FontFamily, int.Parse(cbScale.Text));
    }

    private void tsbZoomOut_Click(object sender, EventArgs e)
    {
      // The zoom buttons move one item through cbScale and stop at either end; each move fires
      // cbScale_SelectedIndexChanged.
      if (cbScale.SelectedIndex > 0)
        cbScale.SelectedIndex--;
    }

    private void tsbZoomIn_Click(object sender, EventArgs e)
    {
      if (cbScale.SelectedIndex < cbScale.Items.Count - 1)
        cbScale.SelectedIndex++;
    }

    /// <summary>
    /// Wired to the Save toolbar button. It exports from a new TextExport built from the controls,
    /// so the dialog's export is not changed here. Opening after export and data-loss avoidance are
    /// turned off.
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e)
    {
      TextExport textExport = new TextExport();
      textExport.PageBreaks = cbPageBreaks.Checked;
      textExport.EmptyLines = cbEmptyLines.Checked;
      textExport.Frames = cbFrames.SelectedIndex != 0;
      textExport.TextFrames = cbFrames.SelectedIndex == 1;
      textExport.DataOnly = cbDataOnly.Checked;
      textExport.Encoding = GetEncoding();
      textExport.ScaleX = (float)nmScaleX.Value;
      textExport.ScaleY = (float)nmScaleY.Value;
      textExport.OpenAfterExport = false;
      textExport.AvoidDataLoss = false;
      using (SaveFileDialog sd = new SaveFileDialog())
      {
        sd.FileName = Path.GetFileNameWithoutExtension(Path.GetFileName(FReport.FileName));
        sd.Filter = textExport.FileFilter;
        // The default extension is taken from the first pattern of the filter. For a filter of
        // "Text file|*.txt", Split('|')[1] is "*.txt" and GetExtension gives ".txt".
        string single_filter = sd.Filter.Split('|')[1];
        sd.DefaultExt = Path.GetExtension(single_filter);
        if (sd.ShowDialog() == DialogResult.OK)
        {
          // Settings are saved only when the user confirms the file dialog, and before the export
          // runs.
          Config.SaveSettings();
          textExport.Export(FReport, sd.FileName);
        }
      }
    }

    /// <summary>
    /// Changing a scale spinner only re-renders the current page.
    /// </summary>
    private void ValueChanged(object sender, EventArgs e)
    {
      RecalcPage();
    }

    /// <summary>
    /// Attached in Init to the frame-mode combo: a frame change reruns the full scale calculation.
    /// </summary>
    private void RecalcPages(object sender, EventArgs e)
    {
      Recalc();
    }

    /// <summary>
    /// Printing uses another new TextExport, which starts from the dialog's printer types and copy
    /// count and is passed to the print setup form along with the current page text.
    /// </summary>
    private void tsbPrint_Click(object sender, EventArgs e)
    {
      TextExport textExport = this.Export as TextExport;

      TextExport print_export = new TextExport();
      using (PrintSetupForm pd = new PrintSetupForm(print_export))
      {
        print_export.PrinterTypes = textExport.PrinterTypes;
        print_export.Copies = textExport.Copies;
        // settings
        pd.SetPage(edPageN.Text);

        if (pd.ShowDialog() == DialogResult.OK)
        {
          // A Unicode selection is switched to the OEM entry before printing. The switch stays in
          // the form and fires cbEncoding_SelectedValueChanged, which re-renders the preview.
          if (cbEncoding.SelectedIndex == 1)
            cbEncoding.SelectedIndex = 2;
          print_export.PageBreaks = cbPageBreaks.Checked;
          print_export.EmptyLines = cbEmptyLines.Checked;
          print_export.Frames = cbFrames.SelectedIndex != 0;
          print_export.TextFrames = cbFrames.SelectedIndex == 1;
          print_export.DataOnly = cbDataOnly.Checked;
          print_export.Encoding = GetEncoding();
          print_export.ScaleX = (float)nmScaleX.Value;
          print_export.ScaleY = (float)nmScaleY.Value;
          print_export.PrintAfterExport = true;
          print_export.OpenAfterExport = false;
          print_export.AvoidDataLoss = false;
          // The memory stream is only the output target for Export, with PrintAfterExport set, and
          // is disposed right after.
          using (MemoryStream s = new MemoryStream())
            print_export.Export(FReport, s);
        }
      }
    }

    // forms behaviour

    private void TextExport_KeyDown(object sender, KeyEventArgs e)
    {
      // KeyPreview is set in the designer, so these keys reach the form before its controls. The
      // page handlers ignore their arguments, so null is passed.
      if (e.KeyCode == Keys.Escape)
        DialogResult = DialogResult.Cancel;
      if (e.KeyCode == Keys.PageDown)
        tsbNext_Click(null, null);
      if (e.KeyCode == Keys.PageUp)
        tsbPrior_Click(null, null);
    }

    private void TextExport_Shown(object sender, EventArgs e)
    {
      WindowState = FormWindowState.Maximized;
    }

    /// <summary>
    /// Copies every option back into the dialog's export on close. This is the only place
    /// PageBreaks and Encoding are stored there.
    /// </summary>
    private void TextExport_FormClosing(object sender, FormClosingEventArgs e)
    {
      TextExport textExport = this.Export as TextExport;
      textExport.PageBreaks = cbPageBreaks.Checked;
      textExport.EmptyLines = cbEmptyLines.Checked;
      textExport.Frames = cbFrames.SelectedIndex != 0;
      textExport.TextFrames = cbFrames.SelectedIndex == 1;
      textExport.DataOnly = cbDataOnly.Checked;
      textExport.Encoding = GetEncoding();
      textExport.ScaleX = (float)nmScaleX.Value;
      textExport.ScaleY = (float)nmScaleY.Value;
    }

    #endregion // EventHandlers

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components = null;
    private GroupBox gbOptions;
    private ComboBox cbEncoding;
    private Label lblEncoding;
    private Label lbWarnings;
    /// <summary>
    /// Read-only multiline preview box. It uses a monospaced font with word wrap off, and its font
    /// size is driven by cbScale.
    /// </summary>
    private TextBox pb;
    private StatusStrip statusStrip1;
    private ToolStripStatusLabel label1;
    private ToolStripStatusLabel lblWidth;
    private ToolStripStatusLabel toolStripStatusLabel1;
    private ToolStripStatusLabel toolStripStatusLabel2;
    private ToolStripStatusLabel label2;
    private ToolStripStatusLabel lblHeight;
    private ToolStrip tsToolBar;
    private ToolStripButton tsbPrint;
    private ToolStripButton tsbSave;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton tsbZoomOut;
    /// <summary>
    /// Font point sizes used for the preview zoom.
    /// </summary>
    private ToolStripComboBox cbScale;
    private ToolStripButton tsbZoomIn;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripButton tsbFirst;
    private ToolStripButton tsbPrior;
    /// <summary>
    /// Current page number, limited to five characters; every page change goes through its
    /// TextChanged handler.
    /// </summary>
    private ToolStripTextBox edPageN;
    private ToolStripLabel lblPageN;
    private ToolStripButton tsbNext;
    private ToolStripButton tsbLast;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripButton tsbClose;
    private Label lbFrames;
    private ComboBox cbFrames;
    private PictureBox pictureBox1;
    private GroupBox gbScale;
    private NumericUpDown nmScaleX;
    private Label lblScaleX;
    private Button btnOptimal;
    private NumericUpDown nmScaleY;
    private Label lblScaleY;
    private CheckBox cbPageBreaks;
    private CheckBox cbEmptyLines;
    private CheckBox cbDataOnly;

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

    /// <summary>
    /// Builds the preview layout. It hides and disables the inherited OK and Cancel buttons and the
    /// page range group in favor of the toolbar, routes the Save button to btnOk_Click, and routes
    /// three check boxes to one re-render handler.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextExportForm));
      this.gbOptions = new GroupBox();
      this.lbFrames = new Label();
      this.cbFrames = new ComboBox();
      this.cbDataOnly = new CheckBox();
      this.cbEncoding = new ComboBox();
      this.lblEncoding = new Label();
      this.cbEmptyLines = new CheckBox();
      this.cbPageBreaks = new CheckBox();
      this.lbWarnings = new Label();
      this.pb = new TextBox();
      this.statusStrip1 = new StatusStrip();
      this.toolStripStatusLabel1 = new ToolStripStatusLabel();
      this.label1 = new ToolStripStatusLabel();
      this.lblWidth = new ToolStripStatusLabel();
      this.toolStripStatusLabel2 = new ToolStripStatusLabel();
      this.label2 = new ToolStripStatusLabel();
      this.lblHeight = new ToolStripStatusLabel();
      this.tsToolBar = new ToolStrip();
      this.tsbPrint = new ToolStripButton();
      this.tsbSave = new ToolStripButton();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.cbScale = new ToolStripComboBox();
      this.tsbZoomOut = new ToolStripButton();
      this.tsbZoomIn = new ToolStripButton();
      this.toolStripSeparator2 = new ToolStripSeparator();
      this.tsbFirst = new ToolStripButton();
      this.tsbPrior = new ToolStripButton();
      this.edPageN = new ToolStripTextBox();
      this.lblPageN = new ToolStripLabel();
      this.tsbNext = new ToolStripButton();
      this.tsbLast = new ToolStripButton();
      this.toolStripSeparator3 = new ToolStripSeparator();
      this.tsbClose = new ToolStripButton();
      this.pictureBox1 = new PictureBox();
      this.gbScale = new GroupBox();
      this.nmScaleX = new NumericUpDown();
      this.lblScaleX = new Label();
      this.btnOptimal = new Button();
      this.nmScaleY = new NumericUpDown();
      this.lblScaleY = new Label();
      this.gbPageRange.SuspendLayout();
      this.pcPages.SuspendLayout();
      this.panPages.SuspendLayout();
      this.gbOptions.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.tsToolBar.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.gbScale.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nmScaleX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nmScaleY)).BeginInit();
      this.SuspendLayout();
      // 
      // gbPageRange
      // 
      this.gbPageRange.Location = new Point(8, 328);
      this.gbPageRange.Visible = false;
      // 
      // rbNumbers
      // 
      this.rbNumbers.Size = new Size(77, 17);
      this.rbNumbers.Text = "Numbers:";
      // 
      // rbCurrent
      // 
      this.rbCurrent.Size = new Size(68, 17);
      this.rbCurrent.Text = "Current";
      // 
      // rbAll
      // 
      this.rbAll.Size = new Size(42, 17);
      this.rbAll.Text = "All";
      // 
      // pcPages
      // 
      this.pcPages.Location = new Point(4, 28);
      this.pcPages.Size = new Size(276, 324);
      this.pcPages.Text = "";
      // 
      // panPages
      // 
      this.panPages.Controls.Add(this.gbScale);
      this.panPages.Controls.Add(this.gbOptions);
      this.panPages.Size = new Size(276, 324);
      this.panPages.Controls.SetChildIndex(this.gbPageRange, 0);
      this.panPages.Controls.SetChildIndex(this.gbOptions, 0);
      this.panPages.Controls.SetChildIndex(this.gbScale, 0);
      // 
      // cbOpenAfter
      // 
      this.cbOpenAfter.Location = new Point(8, 380);
      this.cbOpenAfter.Size = new Size(120, 17);
      this.cbOpenAfter.TabIndex = 15;
      this.cbOpenAfter.Text = "Open after export";
      this.cbOpenAfter.Visible = false;
      // 
      // cbExportAllTabs
      // 
      this.cbExportAllTabs.Location = new Point(8, 360);
      // 
      // btnOk
      // 
      this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.btnOk.Enabled = false;
      this.btnOk.Location = new Point(116, 448);
      this.btnOk.Visible = false;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.btnCancel.Enabled = false;
      this.btnCancel.Location = new Point(200, 448);
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Visible = false;
      // 
      // gbOptions
      // 
      this.gbOptions.Controls.Add(this.lbFrames);
      this.gbOptions.Controls.Add(this.cbFrames);
      this.gbOptions.Controls.Add(this.cbDataOnly);
      this.gbOptions.Controls.Add(this.cbEncoding);
      this.gbOptions.Controls.Add(this.lblEncoding);
      this.gbOptions.Controls.Add(this.cbEmptyLines);
      this.gbOptions.Controls.Add(this.cbPageBreaks);
      this.gbOptions.Location = new Point(8, 4);
      this.gbOptions.Name = "gbOptions";
      this.gbOptions.Size = new Size(260, 172);
      this.gbOptions.TabIndex = 5;
      this.gbOptions.TabStop = false;
      this.gbOptions.Text = "Options";
      // 
      // lbFrames
      // 
      this.lbFrames.AutoSize = true;
      this.lbFrames.Location = new Point(12, 107);
      this.lbFrames.Name = "lbFrames";
      this.lbFrames.Size = new Size(42, 13);
      this.lbFrames.TabIndex = 29;
      this.lbFrames.Text = "MemoText";
      // 
      // cbFrames
      // 
      this.cbFrames.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbFrames.FormattingEnabled = true;
      this.cbFrames.Items.AddRange(new object[] {
            "None",
            "Simple",
            "Graphic"});
      this.cbFrames.Location = new Point(108, 103);
      this.cbFrames.Name = "cbFrames";
      this.cbFrames.Size = new Size(136, 21);
      this.cbFrames.TabIndex = 7;
      // 
      // cbDataOnly
      // 
      this.cbDataOnly.AutoSize = true;
      this.cbDataOnly.Location = new Point(12, 76);
      this.cbDataOnly.Name = "cbDataOnly";
      this.cbDataOnly.Size = new Size(78, 17);
      this.cbDataOnly.TabIndex = 6;
      this.cbDataOnly.Text = "Data only";
      this.cbDataOnly.UseVisualStyleBackColor = true;
      this.cbDataOnly.Click += new EventHandler(this.cbPageBreaks_CheckedChanged);
      // 
      // cbEncoding
      // 
      this.cbEncoding.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbEncoding.FormattingEnabled = true;
      this.cbEncoding.Items.AddRange(new object[] {
            "Export.Html.SourceEncoding.Automatic",
            "Export.Html.SourceEncoding.Unicode",
            "Export.Html.SourceEncoding.OemEncoding"});
      this.cbEncoding.Location = new Point(108, 136);
      this.cbEncoding.Name = "cbEncoding";
      this.cbEncoding.Size = new Size(136, 21);
      this.cbEncoding.TabIndex = 8;
      this.cbEncoding.SelectedValueChanged += new EventHandler(this.cbEncoding_SelectedValueChanged);
      // 
      // lblEncoding
      // 
      this.lblEncoding.AutoSize = true;
      this.lblEncoding.Location = new Point(12, 140);
      this.lblEncoding.Name = "lblEncoding";
      this.lblEncoding.Size = new Size(56, 13);
      this.lblEncoding.TabIndex = 9;
      this.lblEncoding.Text = "Encoding";
      // 
      // cbEmptyLines
      // 
      this.cbEmptyLines.AutoSize = true;
      this.cbEmptyLines.Location = new Point(12, 52);
      this.cbEmptyLines.Name = "cbEmptyLines";
      this.cbEmptyLines.Size = new Size(86, 17);
      this.cbEmptyLines.TabIndex = 5;
      this.cbEmptyLines.Text = "Empty lines";
      this.cbEmptyLines.UseVisualStyleBackColor = true;
      this.cbEmptyLines.Click += new EventHandler(this.cbPageBreaks_CheckedChanged);
      // 
      // cbPageBreaks
      // 
      this.cbPageBreaks.AutoSize = true;
      this.cbPageBreaks.Checked = true;
      this.cbPageBreaks.CheckState = CheckState.Checked;
      this.cbPageBreaks.Location = new Point(12, 28);
      this.cbPageBreaks.Name = "cbPageBreaks";
      this.cbPageBreaks.Size = new Size(91, 17);
      this.cbPageBreaks.TabIndex = 4;
      this.cbPageBreaks.Text = "Page breaks";
      this.cbPageBreaks.UseVisualStyleBackColor = true;
      this.cbPageBreaks.Click += new EventHandler(this.cbPageBreaks_CheckedChanged);
      // 
      // lbWarnings
      // 
      this.lbWarnings.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      this.lbWarnings.BackColor = Color.WhiteSmoke;
      this.lbWarnings.ForeColor = Color.Red;
      this.lbWarnings.Location = new Point(371, 227);
      this.lbWarnings.Name = "lbWarnings";
      this.lbWarnings.Size = new Size(389, 52);
      this.lbWarnings.TabIndex = 27;
      this.lbWarnings.Text = "Some data may be lost with the current settings.";
      this.lbWarnings.TextAlign = ContentAlignment.MiddleCenter;
      this.lbWarnings.Visible = false;
      // 
      // pb
      // 
      this.pb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.pb.BackColor = Color.White;
      this.pb.BorderStyle = BorderStyle.None;
      this.pb.Font = new Font("Courier New", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.pb.ForeColor = Color.Black;
      this.pb.Location = new Point(315, 25);
      this.pb.Multiline = true;
      this.pb.Name = "pb";
      this.pb.ReadOnly = true;
      this.pb.ScrollBars = ScrollBars.Both;
      this.pb.Size = new Size(498, 452);
      this.pb.TabIndex = 17;
      this.pb.Text = "";
      this.pb.WordWrap = false;
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.label1,
            this.lblWidth,
            this.toolStripStatusLabel2,
            this.label2,
            this.lblHeight});
      this.statusStrip1.Location = new Point(0, 480);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new Size(813, 22);
      this.statusStrip1.TabIndex = 29;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // toolStripStatusLabel1
      // 
      this.toolStripStatusLabel1.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
      this.toolStripStatusLabel1.Size = new Size(16, 17);
      this.toolStripStatusLabel1.Text = "   ";
      // 
      // label1
      // 
      this.label1.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.label1.Name = "label1";
      this.label1.Size = new Size(69, 17);
      this.label1.Text = "Page width:";
      // 
      // lblWidth
      // 
      this.lblWidth.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.lblWidth.Name = "lblWidth";
      this.lblWidth.Size = new Size(25, 17);
      this.lblWidth.Text = "0";
      // 
      // toolStripStatusLabel2
      // 
      this.toolStripStatusLabel2.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
      this.toolStripStatusLabel2.Size = new Size(16, 17);
      this.toolStripStatusLabel2.Text = "   ";
      // 
      // label2
      // 
      this.label2.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.label2.Name = "label2";
      this.label2.Size = new Size(73, 17);
      this.label2.Text = "Page height:";
      // 
      // lblHeight
      // 
      this.lblHeight.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.lblHeight.Name = "lblHeight";
      this.lblHeight.Size = new Size(25, 17);
      this.lblHeight.Text = "0";
      // 
      // tsToolBar
      // 
      this.tsToolBar.Items.AddRange(new ToolStripItem[] {
            this.tsbPrint,
            this.tsbSave,
            this.toolStripSeparator1,
            this.cbScale,
            this.tsbZoomOut,
            this.tsbZoomIn,
            this.toolStripSeparator2,
            this.tsbFirst,
            this.tsbPrior,
            this.edPageN,
            this.lblPageN,
            this.tsbNext,
            this.tsbLast,
            this.toolStripSeparator3,
            this.tsbClose});
      this.tsToolBar.Location = new Point(0, 0);
      this.tsToolBar.Name = "tsToolBar";
      this.tsToolBar.Padding = new Padding(0, 1, 1, 1);
      this.tsToolBar.Size = new Size(813, 25);
      this.tsToolBar.TabIndex = 30;
      this.tsToolBar.Text = "tsToolBar";
      // 
      // tsbPrint
      // 
      this.tsbPrint.ImageScaling = ToolStripItemImageScaling.None;
      this.tsbPrint.ImageTransparentColor = Color.Magenta;
      this.tsbPrint.Name = "tsbPrint";
      this.tsbPrint.Size = new Size(36, 20);
      this.tsbPrint.Text = "Print";
      this.tsbPrint.Click += new EventHandler(this.tsbPrint_Click);
      // 
      // tsbSave
      // 
      this.tsbSave.ImageScaling = ToolStripItemImageScaling.None;
      this.tsbSave.ImageTransparentColor = Color.Magenta;
      this.tsbSave.Name = "tsbSave";
      this.tsbSave.Size = new Size(35, 20);
      this.tsbSave.Text = "Save";
      this.tsbSave.Click += new EventHandler(this.btnOk_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new Size(6, 23);
      // 
      // cbScale
      // 
      this.cbScale.AutoSize = false;
      this.cbScale.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbScale.Items.AddRange(new object[] {
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "14"});
      this.cbScale.Name = "cbScale";
      this.cbScale.Size = new Size(40, 23);
      this.cbScale.SelectedIndexChanged += new EventHandler(this.cbScale_SelectedIndexChanged);
      // 
      // tsbZoomOut
      // 
      this.tsbZoomOut.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsbZoomOut.ImageScaling = ToolStripItemImageScaling.None;
      this.tsbZoomOut.Name = "tsbZoomOut";
      this.tsbZoomOut.Size = new Size(23, 20);
      this.tsbZoomOut.Text = "-";
      this.tsbZoomOut.ToolTipText = "Zoom out";
      this.tsbZoomOut.Click += new EventHandler(this.tsbZoomOut_Click);
      // 
      // tsbZoomIn
      // 
      this.tsbZoomIn.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsbZoomIn.ImageScaling = ToolStripItemImageScaling.None;
      this.tsbZoomIn.Name = "tsbZoomIn";
      this.tsbZoomIn.Size = new Size(23, 20);
      this.tsbZoomIn.Text = "+";
      this.tsbZoomIn.ToolTipText = "Zoom in";
      this.tsbZoomIn.Click += new EventHandler(this.tsbZoomIn_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new Size(6, 23);
      // 
      // tsbFirst
      // 
      this.tsbFirst.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsbFirst.ImageScaling = ToolStripItemImageScaling.None;
      this.tsbFirst.Name = "tsbFirst";
      this.tsbFirst.Size = new Size(23, 20);
      this.tsbFirst.ToolTipText = "First page";
      this.tsbFirst.Click += new EventHandler(this.tsbFirst_Click);
      // 
      // tsbPrior
      // 
      this.tsbPrior.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsbPrior.ImageScaling = ToolStripItemImageScaling.None;
      this.tsbPrior.Name = "tsbPrior";
      this.tsbPrior.Size = new Size(23, 20);
      this.tsbPrior.ToolTipText = "Previous page";
      this.tsbPrior.Click += new EventHandler(this.tsbPrior_Click);
      // 
      // edPageN
      // 
      this.edPageN.Font = new Font("Segoe UI", 9F);
      this.edPageN.MaxLength = 5;
      this.edPageN.Name = "edPageN";
      this.edPageN.Size = new Size(40, 23);
      this.edPageN.Text = "1";
      this.edPageN.TextBoxTextAlign = HorizontalAlignment.Center;
      this.edPageN.TextChanged += new EventHandler(this.edPageN_TextChanged);
      // 
      // lblPageN
      // 
      this.lblPageN.Name = "lblPageN";
      this.lblPageN.Size = new Size(27, 20);
      this.lblPageN.Text = "of 1";
      // 
      // tsbNext
      // 
      this.tsbNext.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsbNext.ImageScaling = ToolStripItemImageScaling.None;
      this.tsbNext.Name = "tsbNext";
      this.tsbNext.Size = new Size(23, 20);
      this.tsbNext.ToolTipText = "Next page";
      this.tsbNext.Click += new EventHandler(this.tsbNext_Click);
      // 
      // tsbLast
      // 
      this.tsbLast.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsbLast.ImageScaling = ToolStripItemImageScaling.None;
      this.tsbLast.Name = "tsbLast";
      this.tsbLast.Size = new Size(23, 20);
      this.tsbLast.ToolTipText = "Last page";
      this.tsbLast.Click += new EventHandler(this.tsbLast_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new Size(6, 23);
      // 
      // tsbClose
      // 
      this.tsbClose.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.tsbClose.Name = "tsbClose";
      this.tsbClose.Size = new Size(40, 20);
      this.tsbClose.Text = "Close";
      this.tsbClose.Click += new EventHandler(this.tsbClose_Click);
      // 
      // pictureBox1
      // 
      this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
      this.pictureBox1.BackColor = Color.Transparent;
      this.pictureBox1.BackgroundImage = ((Image)(resources.GetObject("pictureBox1.BackgroundImage")));
      this.pictureBox1.Location = new Point(285, 25);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new Size(30, 452);
      this.pictureBox1.TabIndex = 31;
      this.pictureBox1.TabStop = false;
      // 
      // gbScale
      // 
      this.gbScale.Controls.Add(this.nmScaleX);
      this.gbScale.Controls.Add(this.lblScaleX);
      this.gbScale.Controls.Add(this.btnOptimal);
      this.gbScale.Controls.Add(this.nmScaleY);
      this.gbScale.Controls.Add(this.lblScaleY);
      this.gbScale.Location = new Point(8, 180);
      this.gbScale.Name = "gbScale";
      this.gbScale.Size = new Size(260, 128);
      this.gbScale.TabIndex = 6;
      this.gbScale.TabStop = false;
      this.gbScale.Text = "Scale";
      // 
      // nmScaleX
      // 
      this.nmScaleX.DecimalPlaces = 2;
      this.nmScaleX.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
      this.nmScaleX.Location = new Point(108, 28);
      this.nmScaleX.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
      this.nmScaleX.Name = "nmScaleX";
      this.nmScaleX.Size = new Size(92, 20);
      this.nmScaleX.TabIndex = 27;
      this.nmScaleX.TextAlign = HorizontalAlignment.Right;
      this.nmScaleX.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // lblScaleX
      // 
      this.lblScaleX.AutoSize = true;
      this.lblScaleX.Location = new Point(16, 31);
      this.lblScaleX.Name = "lblScaleX";
      this.lblScaleX.Size = new Size(45, 13);
      this.lblScaleX.TabIndex = 30;
      this.lblScaleX.Text = "Scale X";
      // 
      // btnOptimal
      // 
      this.btnOptimal.AutoSize = true;
      this.btnOptimal.Location = new Point(108, 92);
      this.btnOptimal.Name = "btnOptimal";
      this.btnOptimal.Size = new Size(94, 30);
      this.btnOptimal.TabIndex = 29;
      this.btnOptimal.Text = "Optimal";
      this.btnOptimal.UseVisualStyleBackColor = true;
      this.btnOptimal.Click += new EventHandler(this.btnOptimal_Click);
      // 
      // nmScaleY
      // 
      this.nmScaleY.DecimalPlaces = 2;
      this.nmScaleY.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
      this.nmScaleY.Location = new Point(108, 60);
      this.nmScaleY.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
      this.nmScaleY.Name = "nmScaleY";
      this.nmScaleY.Size = new Size(92, 20);
      this.nmScaleY.TabIndex = 28;
      this.nmScaleY.TextAlign = HorizontalAlignment.Right;
      this.nmScaleY.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // lblScaleY
      // 
      this.lblScaleY.AutoSize = true;
      this.lblScaleY.Location = new Point(16, 62);
      this.lblScaleY.Name = "lblScaleY";
      this.lblScaleY.Size = new Size(45, 13);
      this.lblScaleY.TabIndex = 31;
      this.lblScaleY.Text = "Scale Y";
      // 
      // TextExportForm
      // 
      this.AcceptButton = null;
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.CancelButton = null;
      this.ClientSize = new Size(813, 502);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.tsToolBar);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.lbWarnings);
      this.Controls.Add(this.pb);
      this.FormBorderStyle = FormBorderStyle.Sizable;
      this.KeyPreview = true;
      this.MaximizeBox = true;
      this.MinimizeBox = true;
      this.Name = "TextExportForm";
      this.OpenAfterVisible = true;
      this.ShowIcon = false;
      this.Text = "Export to Text";
      this.FormClosing += new FormClosingEventHandler(this.TextExport_FormClosing);
      this.Shown += new EventHandler(this.TextExport_Shown);
      this.KeyDown += new KeyEventHandler(this.TextExport_KeyDown);
      this.Controls.SetChildIndex(this.btnOk, 0);
      this.Controls.SetChildIndex(this.cbOpenAfter, 0);
      this.Controls.SetChildIndex(this.btnCancel, 0);
      this.Controls.SetChildIndex(this.pb, 0);
      this.Controls.SetChildIndex(this.lbWarnings, 0);
      this.Controls.SetChildIndex(this.statusStrip1, 0);
      this.Controls.SetChildIndex(this.tsToolBar, 0);
      this.Controls.SetChildIndex(this.pictureBox1, 0);
      this.Controls.SetChildIndex(this.pcPages, 0);
      this.gbPageRange.ResumeLayout(false);
      this.gbPageRange.PerformLayout();
      this.pcPages.ResumeLayout(false);
      this.panPages.ResumeLayout(false);
      this.gbOptions.ResumeLayout(false);
      this.gbOptions.PerformLayout();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.tsToolBar.ResumeLayout(false);
      this.tsToolBar.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.gbScale.ResumeLayout(false);
      this.gbScale.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nmScaleX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nmScaleY)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
