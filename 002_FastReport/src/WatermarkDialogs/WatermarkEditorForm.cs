/*
 * A WinForms dialog edits a report watermark and shows a live preview of it. Assigning Watermark
 * stores a clone of the given object and loads the controls from it through UpdateControlsState.
 * Each control's change handler writes its value back to that stored object and repaints the
 * preview panel. The caller reads the edited object back through Watermark, together with
 * ApplyToAll, once the dialog closes. The constructor fills the combo boxes in Localize before any
 * watermark can be assigned, so UpdateControlsState can always set their SelectedIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using FastReport;
using FastReport.Utils;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FastReport.SVG;
using FastReport.Forms;
using FillDialogs;

namespace WatermarkDialogs
{
  internal class WatermarkEditorForm : BaseDialogForm
  {
    /// <summary>
    /// The object being edited. The handlers read and write it through the Watermark property.
    /// </summary>
    private Watermark FWatermark;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckBox enabledCheckBox;
    private System.Windows.Forms.GroupBox gbWMOptions;
    private System.Windows.Forms.CheckBox chkWMImageOnTop;
    private System.Windows.Forms.CheckBox chkWMTextOnTop;
    private System.Windows.Forms.CheckBox chkApplyToAll;
    private System.Windows.Forms.Panel picSample;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.ToolStrip picturesToolStrip;
    private System.Windows.Forms.ToolStripButton tsbOpenImage;
    private System.Windows.Forms.ToolStripButton tsbClearImage;
    private System.Windows.Forms.TrackBar tbWMTransparency;
    private System.Windows.Forms.Label lblTransparency;
    private System.Windows.Forms.ComboBox cbWMSizeMode;
    private System.Windows.Forms.Label lblImageSizeMode;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.ToolStrip textToolStrip;
    private System.Windows.Forms.ToolStripButton tsbSelectFont;
    private System.Windows.Forms.ToolStripButton tsbSelectBrush;
    private System.Windows.Forms.ComboBox cbrWMTextRotation;
    private System.Windows.Forms.Label lblSizeMode;
    private System.Windows.Forms.Label lblText;
    private System.Windows.Forms.ComboBox cbWMText;
    private System.Windows.Forms.TabControl tabControl1;

    #region Public Properties

    public Watermark Watermark
    {
      get { return FWatermark; }
      set
      {
        // A null value throws here, because Clone is called on it. The controls are then reloaded
        // from the stored result.
        FWatermark = value.Clone();
        UpdateControlsState();
      }
    }

    public bool ApplyToAll
    {
      // The checkbox starts unchecked. Once HideApplyToAllCheck hides it, the user can no longer
      // change it.
      get { return chkApplyToAll.Checked; }
    }
    #endregion Public Properties

    #region Private Methods

    private void SetRenderers()
    {
      // Both toolstrips share one renderer that uses system colors.
      ToolStripRenderer renderer = new ToolStripProfessionalRenderer(new ProfessionalColorTable() { UseSystemColors = true });
      picturesToolStrip.Renderer = renderer;
      textToolStrip.Renderer = renderer;
    }

    private void RefreshSample()
    {
      picSample.Refresh();
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// The tab control, the options group and the watermark's Enabled flag all follow this one
    /// checkbox. UpdateControlsState also calls this handler directly, because setting Checked to
    /// its current value raises no CheckedChanged event.
    /// </summary>
    private void enabledCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      bool enabled = enabledCheckBox.Checked;
      tabControl1.Enabled = enabled;
      gbWMOptions.Enabled = enabled;
      Watermark.Enabled = enabled;
      RefreshSample();
    }

    private void cbWMText_TextChanged(object sender, EventArgs e)
    {
      Watermark.Text = cbWMText.Text;
      RefreshSample();
    }

    private void cbrWMTextRotation_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The selected index is cast straight to the enum. This depends on Localize adding the four
      // rotation captions in the enum's order.
      Watermark.TextRotation = (WatermarkTextRotation)cbrWMTextRotation.SelectedIndex;
      RefreshSample();
    }

    private void tsbSelectFont_Click(object sender, EventArgs e)
    {
      using (FontDialog dlg = new FontDialog())
      {
        dlg.Font = Watermark.Font;
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          Watermark.Font = dlg.Font;
          RefreshSample();
        }
      }
    }

    private void tsbSelectBrush_Click(object sender, EventArgs e)
    {
      using (FillDialog dlg = new FillDialog())
      {
        dlg.Fill = Watermark.TextFill;
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          Watermark.TextFill = dlg.Fill;
          RefreshSample();
        }
      }
    }
    private void tsbOpenImage_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog dlg = new OpenFileDialog())
      {
        dlg.Filter = FastReport.Utils.Res.Get("ComponentMenu,ImageFile");
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          try
          {
            // Any path that contains ".svg" anywhere, ignoring case, goes through SVGObject. For
            // example, "a.SVG.png" also takes this route.
            if (dlg.FileName.IndexOf(".svg", StringComparison.OrdinalIgnoreCase) > -1)
            {
              var svg = new SVGObject();
              svg.SetSVGByPath(dlg.FileName);
              Watermark.Image = svg.GetImage();
            }
            else
              Watermark.Image = Image.FromFile(dlg.FileName);
          }
          catch (Exception ex)
          {
            // A failed load leaves no image and reports the exception message. The preview is
            // still refreshed below.
            Watermark.Image = null;
            FRMessageBox.Error(ex.Message);
          }
          RefreshSample();
        }
      }
    }

    private void tsbClearImage_Click(object sender, EventArgs e)
    {
      Watermark.Image = null;
      RefreshSample();
    }

    private void cbWMSizeMode_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The index maps onto WatermarkImageSize in the order of the Normal, Center, Stretch, Zoom
      // and Tile items.
      Watermark.ImageSize = (WatermarkImageSize)cbWMSizeMode.SelectedIndex;
      RefreshSample();
    }

    private void tbWMTransparency_ValueChanged(object sender, EventArgs e)
    {
      // The trackbar's 0–100 range becomes a fraction. For example, 35 gives 0.35.
      Watermark.ImageTransparency = (float)tbWMTransparency.Value / 100f;
      RefreshSample();
    }

    private void chkWMTextOnTop_CheckedChanged(object sender, EventArgs e)
    {
      Watermark.ShowTextOnTop = chkWMTextOnTop.Checked;
      RefreshSample();
    }

    private void chkWMImageOnTop_CheckedChanged(object sender, EventArgs e)
    {
      Watermark.ShowImageOnTop = chkWMImageOnTop.Checked;
      RefreshSample();
    }

    private void picSample_Paint(object sender, PaintEventArgs e)
    {
      Graphics gr = e.Graphics;
      gr.FillRectangle(SystemBrushes.Window, picSample.DisplayRectangle);
      // The watermark is drawn at a scale of 0.25, so the layout rectangle is four times the
      // panel. A 168×240 panel gives 672×960 units, which scale back to the panel's pixels.
      RectangleF r = new RectangleF(0, 0, picSample.Width * 4, picSample.Height * 4);
      FRPaintEventArgs f = new FRPaintEventArgs(gr, 0.25f, 0.25f, new GraphicCache());

      if (Watermark.Enabled)
      {
        // Parts not marked "on top" are drawn first and the "on top" parts are drawn afterwards,
        // so the later parts cover the earlier ones. When both flags are equal, the image is drawn
        // before the text.
        if (!Watermark.ShowImageOnTop)
          Watermark.DrawImage(f, r, null, false);
        if (!Watermark.ShowTextOnTop)
          Watermark.DrawText(f, r, null, false);

        if (Watermark.ShowImageOnTop)
          Watermark.DrawImage(f, r, null, false);
        if (Watermark.ShowTextOnTop)
          Watermark.DrawText(f, r, null, false);
      }
      ControlPaint.DrawVisualStyleBorder(gr, new Rectangle(0, 0, picSample.Width - 1, picSample.Height - 1));
      // A new GraphicCache is made for each paint and disposed here after drawing.
      f.Cache.Dispose();
    }
    #endregion Event Handlers

    #region Public Methods

    private void InitAccessability()
    {
      // SetStyle is not public on Panel, so it is reached by reflection. It turns on double
      // buffering, because every edit calls Refresh on the panel.
      typeof(Panel).GetMethod("SetStyle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).
          Invoke(picSample, new object[] { ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true });
      SetRenderers();
    }

    private void UpdateControlsState()
    {
      // Each assignment below can raise its control's change handler. That handler writes the same
      // value back to the watermark and repaints.
      enabledCheckBox.Checked = Watermark.Enabled;
      enabledCheckBox_CheckedChanged(this, EventArgs.Empty);
      cbWMText.Text = Watermark.Text;
      cbrWMTextRotation.SelectedIndex = (int)Watermark.TextRotation;
      cbWMSizeMode.SelectedIndex = (int)Watermark.ImageSize;
      // The fraction is truncated back onto the trackbar's scale. For example, 0.35 gives 35.
      tbWMTransparency.Value = (int)(Watermark.ImageTransparency * 100);
      chkWMTextOnTop.Checked = Watermark.ShowTextOnTop;
      chkWMImageOnTop.Checked = Watermark.ShowImageOnTop;
    }

    public void HideApplyToAllCheck()
    {
      chkApplyToAll.Visible = false;
    }

    #endregion Public Methods

   #region Localization

    public override void Localize()
    {
      base.Localize();
      MyRes res = new MyRes("Forms,WatermarkEditor");
      this.Text = res.Get("");
      enabledCheckBox.Text = res.Get("Enabled");
      tabPage1.Text = res.Get("Text");
      // lblSizeMode sits beside the text combo, so it takes the "Text" caption. lblText sits
      // beside the rotation combo, so it takes the "Rotation" caption.
      lblSizeMode.Text = res.Get("Text");
      // The preset watermark texts come from one comma-separated resource string. "C#" is appended
      // after them.
      cbWMText.Items.AddRange(res.Get("Texts").Split(','));
      cbWMText.Items.Add("C#");
      lblText.Text = res.Get("Rotation");
      cbrWMTextRotation.Items.AddRange(new string[]{
				res.Get("HorizontalText"),
				res.Get("VerticalText"),
				res.Get("Text45"),
				res.Get("Text45Q")
			});
      tsbSelectFont.Text = res.Get("Font");
      tsbSelectBrush.Text = res.Get("Brush");
      tabPage2.Text = res.Get("Image");
      tsbOpenImage.Text = res.Get("Open");
      tsbClearImage.Text = res.Get("Clear");
      lblImageSizeMode.Text = res.Get("Adjust");
      cbWMSizeMode.Items.AddRange(new string[]{
        res.Get("Normal"),
        res.Get("Center"),
        res.Get("Stretch"),
        res.Get("Zoom"),
        res.Get("Tile")
      });
      lblTransparency.Text = res.Get("Transparency");
      gbWMOptions.Text = res.Get("Position");
      chkWMTextOnTop.Text = res.Get("TextOnTop");
      chkWMImageOnTop.Text = res.Get("ImageOnTop");
      chkApplyToAll.Text = res.Get("ApplyToAll");
    }
    #endregion

    public override void UpdateDpiDependencies()
    {
      base.UpdateDpiDependencies();

      // Both toolstrips take the form's font. The button icons are fetched again by index whenever
      // the DPI dependencies update.
      picturesToolStrip.Font = textToolStrip.Font = Font;
      tsbSelectFont.Image = GetImage(59);
      tsbSelectBrush.Image = GetImage(23);
      tsbOpenImage.Image = GetImage(1);
      tsbClearImage.Image = GetImage(51);
    }

    public WatermarkEditorForm()
    {
      // Controls must exist before the renderers, the captions and the combo items are set.
      // Localize has to run before any watermark is assigned.
      InitializeComponent();
      InitAccessability();
      Localize();
      UIUtils.CheckRTL(this);
      UpdateDpiDependencies();
    }

    protected override void Dispose(bool disposing)
    {
      // The container is disposed only when disposing from code. The base class then releases the
      // rest.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.enabledCheckBox = new System.Windows.Forms.CheckBox();
      this.gbWMOptions = new System.Windows.Forms.GroupBox();
      this.chkWMImageOnTop = new System.Windows.Forms.CheckBox();
      this.chkWMTextOnTop = new System.Windows.Forms.CheckBox();
      this.picSample = new System.Windows.Forms.Panel();
      this.chkApplyToAll = new System.Windows.Forms.CheckBox();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.picturesToolStrip = new System.Windows.Forms.ToolStrip();
      this.tsbOpenImage = new System.Windows.Forms.ToolStripButton();
      this.tsbClearImage = new System.Windows.Forms.ToolStripButton();
      this.tbWMTransparency = new System.Windows.Forms.TrackBar();
      this.lblTransparency = new System.Windows.Forms.Label();
      this.cbWMSizeMode = new System.Windows.Forms.ComboBox();
      this.lblImageSizeMode = new System.Windows.Forms.Label();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.textToolStrip = new System.Windows.Forms.ToolStrip();
      this.tsbSelectFont = new System.Windows.Forms.ToolStripButton();
      this.tsbSelectBrush = new System.Windows.Forms.ToolStripButton();
      this.cbrWMTextRotation = new System.Windows.Forms.ComboBox();
      this.lblSizeMode = new System.Windows.Forms.Label();
      this.lblText = new System.Windows.Forms.Label();
      this.cbWMText = new System.Windows.Forms.ComboBox();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.gbWMOptions.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.picturesToolStrip.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tbWMTransparency)).BeginInit();
      this.tabPage1.SuspendLayout();
      this.textToolStrip.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnOk
      // 
      this.btnOk.Location = new System.Drawing.Point(284, 348);
      this.btnOk.Margin = new System.Windows.Forms.Padding(4);
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(364, 348);
      this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
      // 
      // enabledCheckBox
      // 
      this.enabledCheckBox.AutoSize = true;
      this.enabledCheckBox.Location = new System.Drawing.Point(8, 8);
      this.enabledCheckBox.Name = "enabledCheckBox";
      this.enabledCheckBox.Size = new System.Drawing.Size(64, 17);
      this.enabledCheckBox.TabIndex = 2;
      this.enabledCheckBox.Text = "Enabled";
      this.enabledCheckBox.UseVisualStyleBackColor = true;
      this.enabledCheckBox.CheckedChanged += new System.EventHandler(this.enabledCheckBox_CheckedChanged);
      // 
      // gbWMOptions
      // 
      this.gbWMOptions.BackColor = System.Drawing.SystemColors.Window;
      this.gbWMOptions.Controls.Add(this.chkWMImageOnTop);
      this.gbWMOptions.Controls.Add(this.chkWMTextOnTop);
      this.gbWMOptions.Location = new System.Drawing.Point(24, 238);
      this.gbWMOptions.Name = "gbWMOptions";
      this.gbWMOptions.Size = new System.Drawing.Size(212, 75);
      this.gbWMOptions.TabIndex = 4;
      this.gbWMOptions.TabStop = false;
      this.gbWMOptions.Text = "Options";
      // 
      // chkWMImageOnTop
      // 
      this.chkWMImageOnTop.AutoSize = true;
      this.chkWMImageOnTop.Location = new System.Drawing.Point(12, 44);
      this.chkWMImageOnTop.Name = "chkWMImageOnTop";
      this.chkWMImageOnTop.Size = new System.Drawing.Size(93, 17);
      this.chkWMImageOnTop.TabIndex = 1;
      this.chkWMImageOnTop.Text = "Image on top";
      this.chkWMImageOnTop.UseVisualStyleBackColor = true;
      this.chkWMImageOnTop.CheckedChanged += new System.EventHandler(this.chkWMImageOnTop_CheckedChanged);
      // 
      // chkWMTextOnTop
      // 
      this.chkWMTextOnTop.AutoSize = true;
      this.chkWMTextOnTop.Location = new System.Drawing.Point(12, 20);
      this.chkWMTextOnTop.Name = "chkWMTextOnTop";
      this.chkWMTextOnTop.Size = new System.Drawing.Size(82, 17);
      this.chkWMTextOnTop.TabIndex = 0;
      this.chkWMTextOnTop.Text = "Text on top";
      this.chkWMTextOnTop.UseVisualStyleBackColor = true;
      this.chkWMTextOnTop.CheckedChanged += new System.EventHandler(this.chkWMTextOnTop_CheckedChanged);
      // 
      // picSample
      // 
      this.picSample.BackColor = System.Drawing.SystemColors.Window;
      this.picSample.Location = new System.Drawing.Point(252, 72);
      this.picSample.Name = "picSample";
      this.picSample.Size = new System.Drawing.Size(168, 240);
      this.picSample.TabIndex = 0;
      this.picSample.Paint += new System.Windows.Forms.PaintEventHandler(this.picSample_Paint);
      // 
      // chkApplyToAll
      // 
      this.chkApplyToAll.AutoSize = true;
      this.chkApplyToAll.Location = new System.Drawing.Point(8, 348);
      this.chkApplyToAll.Name = "chkApplyToAll";
      this.chkApplyToAll.Size = new System.Drawing.Size(111, 17);
      this.chkApplyToAll.TabIndex = 6;
      this.chkApplyToAll.Text = "Apply to all pages";
      this.chkApplyToAll.UseVisualStyleBackColor = true;
      // 
      // tabPage2
      // 
      this.tabPage2.BackColor = System.Drawing.SystemColors.Window;
      this.tabPage2.Controls.Add(this.picturesToolStrip);
      this.tabPage2.Controls.Add(this.tbWMTransparency);
      this.tabPage2.Controls.Add(this.lblTransparency);
      this.tabPage2.Controls.Add(this.cbWMSizeMode);
      this.tabPage2.Controls.Add(this.lblImageSizeMode);
      this.tabPage2.Location = new System.Drawing.Point(4, 22);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage2.Size = new System.Drawing.Size(424, 274);
      this.tabPage2.TabIndex = 1;
      this.tabPage2.Text = "Image";
      // 
      // picturesToolStrip
      // 
      this.picturesToolStrip.AutoSize = false;
      this.picturesToolStrip.Dock = System.Windows.Forms.DockStyle.None;
      this.picturesToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.picturesToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.tsbOpenImage,
        this.tsbClearImage});
      this.picturesToolStrip.Location = new System.Drawing.Point(12, 16);
      this.picturesToolStrip.Name = "picturesToolStrip";
      this.picturesToolStrip.Size = new System.Drawing.Size(212, 25);
      this.picturesToolStrip.TabIndex = 6;
      this.picturesToolStrip.Text = "picturesToolStrip";
      // 
      // tsbOpenImage
      // 
      this.tsbOpenImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsbOpenImage.Name = "tsbOpenImage";
      this.tsbOpenImage.Size = new System.Drawing.Size(37, 22);
      this.tsbOpenImage.Text = "Open";
      this.tsbOpenImage.Click += new System.EventHandler(this.tsbOpenImage_Click);
      // 
      // tsbClearImage
      // 
      this.tsbClearImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsbClearImage.Name = "tsbClearImage";
      this.tsbClearImage.Size = new System.Drawing.Size(38, 22);
      this.tsbClearImage.Text = "Clear";
      this.tsbClearImage.Click += new System.EventHandler(this.tsbClearImage_Click);
      // 
      // tbWMTransparency
      // 
      this.tbWMTransparency.AutoSize = false;
      this.tbWMTransparency.BackColor = System.Drawing.SystemColors.Window;
      this.tbWMTransparency.Location = new System.Drawing.Point(4, 104);
      this.tbWMTransparency.Maximum = 100;
      this.tbWMTransparency.Name = "tbWMTransparency";
      this.tbWMTransparency.Size = new System.Drawing.Size(228, 32);
      this.tbWMTransparency.TabIndex = 5;
      this.tbWMTransparency.TickFrequency = 10;
      this.tbWMTransparency.ValueChanged += new System.EventHandler(this.tbWMTransparency_ValueChanged);
      // 
      // lblTransparency
      // 
      this.lblTransparency.AutoSize = true;
      this.lblTransparency.Location = new System.Drawing.Point(12, 84);
      this.lblTransparency.Name = "lblTransparency";
      this.lblTransparency.Size = new System.Drawing.Size(73, 13);
      this.lblTransparency.TabIndex = 4;
      this.lblTransparency.Text = "Transparency";
      // 
      // cbWMSizeMode
      // 
      this.cbWMSizeMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbWMSizeMode.FormattingEnabled = true;
      this.cbWMSizeMode.Location = new System.Drawing.Point(92, 52);
      this.cbWMSizeMode.Name = "cbWMSizeMode";
      this.cbWMSizeMode.Size = new System.Drawing.Size(132, 21);
      this.cbWMSizeMode.TabIndex = 3;
      this.cbWMSizeMode.SelectedIndexChanged += new System.EventHandler(this.cbWMSizeMode_SelectedIndexChanged);
      // 
      // lblImageSizeMode
      // 
      this.lblImageSizeMode.AutoSize = true;
      this.lblImageSizeMode.Location = new System.Drawing.Point(12, 56);
      this.lblImageSizeMode.Name = "lblImageSizeMode";
      this.lblImageSizeMode.Size = new System.Drawing.Size(26, 13);
      this.lblImageSizeMode.TabIndex = 2;
      this.lblImageSizeMode.Text = "Adjust";
      // 
      // tabPage1
      // 
      this.tabPage1.BackColor = System.Drawing.SystemColors.Window;
      this.tabPage1.Controls.Add(this.textToolStrip);
      this.tabPage1.Controls.Add(this.cbrWMTextRotation);
      this.tabPage1.Controls.Add(this.lblSizeMode);
      this.tabPage1.Controls.Add(this.lblText);
      this.tabPage1.Controls.Add(this.cbWMText);
      this.tabPage1.Location = new System.Drawing.Point(4, 22);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage1.Size = new System.Drawing.Size(424, 274);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = "Text";
      // 
      // textToolStrip
      // 
      this.textToolStrip.AutoSize = false;
      this.textToolStrip.Dock = System.Windows.Forms.DockStyle.None;
      this.textToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.textToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.tsbSelectFont,
        this.tsbSelectBrush});
      this.textToolStrip.Location = new System.Drawing.Point(12, 16);
      this.textToolStrip.Name = "textToolStrip";
      this.textToolStrip.Size = new System.Drawing.Size(212, 25);
      this.textToolStrip.TabIndex = 7;
      this.textToolStrip.Text = "textToolStrip";
      // 
      // tsbSelectFont
      // 
      this.tsbSelectFont.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsbSelectFont.Name = "tsbSelectFont";
      this.tsbSelectFont.Size = new System.Drawing.Size(35, 22);
      this.tsbSelectFont.Text = "Font";
      this.tsbSelectFont.Click += new System.EventHandler(this.tsbSelectFont_Click);
      // 
      // tsbSelectBrush
      // 
      this.tsbSelectBrush.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsbSelectBrush.Name = "tsbSelectBrush";
      this.tsbSelectBrush.Size = new System.Drawing.Size(40, 22);
      this.tsbSelectBrush.Text = "Brush";
      this.tsbSelectBrush.Click += new System.EventHandler(this.tsbSelectBrush_Click);
      // 
      // cbrWMTextRotation
      // 
      this.cbrWMTextRotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbrWMTextRotation.FormattingEnabled = true;
      this.cbrWMTextRotation.Location = new System.Drawing.Point(92, 80);
      this.cbrWMTextRotation.Name = "cbrWMTextRotation";
      this.cbrWMTextRotation.Size = new System.Drawing.Size(132, 21);
      this.cbrWMTextRotation.TabIndex = 6;
      this.cbrWMTextRotation.SelectedIndexChanged += new System.EventHandler(this.cbrWMTextRotation_SelectedIndexChanged);
      // 
      // lblSizeMode
      // 
      this.lblSizeMode.AutoSize = true;
      this.lblSizeMode.Location = new System.Drawing.Point(12, 56);
      this.lblSizeMode.Name = "lblSizeMode";
      this.lblSizeMode.Size = new System.Drawing.Size(29, 13);
      this.lblSizeMode.TabIndex = 0;
      this.lblSizeMode.Text = "Text";
      // 
      // lblText
      // 
      this.lblText.AutoSize = true;
      this.lblText.Location = new System.Drawing.Point(12, 84);
      this.lblText.Name = "lblText";
      this.lblText.Size = new System.Drawing.Size(48, 13);
      this.lblText.TabIndex = 4;
      this.lblText.Text = "Rotation";
      // 
      // cbWMText
      // 
      this.cbWMText.FormattingEnabled = true;
      this.cbWMText.Location = new System.Drawing.Point(92, 52);
      this.cbWMText.Name = "cbWMText";
      this.cbWMText.Size = new System.Drawing.Size(132, 21);
      this.cbWMText.TabIndex = 6;
      this.cbWMText.TextChanged += new System.EventHandler(this.cbWMText_TextChanged);
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabPage1);
      this.tabControl1.Controls.Add(this.tabPage2);
      this.tabControl1.Location = new System.Drawing.Point(8, 32);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(432, 300);
      this.tabControl1.TabIndex = 7;
      // 
      // WatermarkEditorForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(447, 381);
      this.Controls.Add(this.gbWMOptions);
      this.Controls.Add(this.picSample);
      this.Controls.Add(this.tabControl1);
      this.Controls.Add(this.chkApplyToAll);
      this.Controls.Add(this.enabledCheckBox);
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "WatermarkEditorForm";
      this.Text = "Watermark";
      this.Controls.SetChildIndex(this.enabledCheckBox, 0);
      this.Controls.SetChildIndex(this.chkApplyToAll, 0);
      this.Controls.SetChildIndex(this.tabControl1, 0);
      this.Controls.SetChildIndex(this.picSample, 0);
      this.Controls.SetChildIndex(this.gbWMOptions, 0);
      this.Controls.SetChildIndex(this.btnCancel, 0);
      this.Controls.SetChildIndex(this.btnOk, 0);
      this.gbWMOptions.ResumeLayout(false);
      this.gbWMOptions.PerformLayout();
      this.tabPage2.ResumeLayout(false);
      this.tabPage2.PerformLayout();
      this.picturesToolStrip.ResumeLayout(false);
      this.picturesToolStrip.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tbWMTransparency)).EndInit();
      this.tabPage1.ResumeLayout(false);
      this.tabPage1.PerformLayout();
      this.textToolStrip.ResumeLayout(false);
      this.textToolStrip.PerformLayout();
      this.tabControl1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
