/*
 * A dialog lets the user scale an image, crop margins off it and optionally turn it grayscale or
 * black-and-white, with a live preview. Every handler ends in UpdatePreview. UpdatePreview asks
 * BuildImage for a new bitmap made from the unchanged source: BuildImage picks a filter, scales
 * the image to the pixel size given by the width and height getters, then crops it by the margin
 * getters. Size is given in percent of the source or in pixels. Margins are given in percent of
 * the scaled size or in pixels, and switching units resets those values. The constructor attaches
 * the size and margin handlers only after the controls have their start values, and the caller
 * reads the result through Image.
 */
using FastReport;
using FastReport.Utils;
using FastReport.Forms;
using PreviewControls;
using System;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;

namespace ImagePreview
{
  internal class ImagePreviewForm : BaseForm
  {
    /// <summary>
    /// The image passed to the constructor is never reassigned, so every percent, ratio and pixel
    /// maximum is measured against it, and each rebuild starts from it rather than from the last
    /// preview.
    /// </summary>
    private Image sourceImage;
    /// <summary>
    /// Grayscale copy of the source, built on the first rebuild that uses the grayscale option and
    /// reused after that.
    /// </summary>
    private Image grayscaleImage;
    /// <summary>
    /// Black-and-white copy of the source, built by ConvertToBlackWhite on first use and reused
    /// after that.
    /// </summary>
    private Image blackWhiteImage;

    /// <summary>
    /// Created in InitStatusBar rather than in InitializeComponent, so it must exist before
    /// UpdateStatusLabel runs.
    /// </summary>
    private ToolStripLabel statusLabelImage;
    /// <summary>
    /// Status-strip buttons that switch the picture box between fit-to-panel zoom and actual-size
    /// centered display.
    /// </summary>
    private PreviewToolButton actionShowMode;
    private PreviewToolButton actionCenterMode;

    private System.ComponentModel.IContainer components = null;

    private Button buttonOk;
    private Button buttonCancel;
    private Panel panelActions;
    private Panel panelToolbar;
    private GroupBox groupBoxImageProcess;
    private GroupBox groupBoxMargins;
    private GroupBox groupBoxSize;
    private NumericUpDown numericUpDownWidth;
    private Label labelWidth;
    private Label labelSizeUnits;
    private NumericUpDown numericUpDownHeight;
    private Label labelHeight;
    private Panel panelImageContainer;
    private PictureBox pictureBoxImage;
    private NumericUpDown numericUpDownMarginsTop;
    private Label labelMarginsUnits;
    private StatusStrip statusStripInfo;
    private Button buttonReset;
    private Label labelArrowDown;
    private Label labelArrowRight;
    private Label labelArrowLeft;
    private Label labelArrowUp;
    private NumericUpDown numericUpDownMarginsBottom;
    private NumericUpDown numericUpDownMarginsRight;
    private NumericUpDown numericUpDownMarginsLeft;
    private CheckBox checkBoxRateLock;
    private RadioButton radioButtonSizePixels;
    private RadioButton radioButtonSizePercents;
    private RadioButton radioButtonMarginsPixels;
    private RadioButton radioButtonMarginsPercents;
    private RadioButton radioButtonGrayscale;
    private RadioButton radioButtonBlackWhite;
    private RadioButton radioButtonSource;

    /// <summary>
    /// Returns whatever the picture box holds: the source image until the first rebuild, and after
    /// that the last scaled, cropped and filtered bitmap.
    /// </summary>
    public Image Image
    {
      get { return pictureBoxImage.Image; }
    }

    public ImagePreviewForm(Image image)
    {
      InitializeComponent();
      
      sourceImage = image;
      pictureBoxImage.Image = image;
      
      // InitStatusBar creates the label and both mode buttons, so it has to run before the
      // PerformClick calls below.
      InitStatusBar();
      ResetControls();
      // An image smaller than the panel in both directions is shown at actual size and centered;
      // otherwise it is zoomed to fit, e.g. a 200x150 image in a 746x324 panel gets the centered
      // mode.
      if ((image.Width < panelImageContainer.Width) && (image.Height < panelImageContainer.Height))
      {
        actionCenterMode.PerformClick();
      }
      else
      {
        actionShowMode.PerformClick();
      }
      
      // Size and margin handlers are attached only now, after ResetControls has set their start
      // values, so setup neither runs the rate-lock logic nor rebuilds the preview.
      radioButtonSizePercents.CheckedChanged += radioButtonSizePercents_CheckedChanged;
      numericUpDownWidth.ValueChanged += numericUpDownSize_ValueChanged;
      numericUpDownHeight.ValueChanged += numericUpDownSize_ValueChanged;
      radioButtonMarginsPercents.CheckedChanged += radioButtonMarginsPercents_CheckedChanged;
      numericUpDownMarginsTop.ValueChanged += numericUpDownMargins_ValueChanged;
      numericUpDownMarginsLeft.ValueChanged += numericUpDownMargins_ValueChanged;
      numericUpDownMarginsRight.ValueChanged += numericUpDownMargins_ValueChanged;
      numericUpDownMarginsBottom.ValueChanged += numericUpDownMargins_ValueChanged;

      // Keeps the picture centered while the window is resized; the handler is removed again in
      // OnFormClosed.
      SizeChanged += Form_SizeChanged;

      Localize();
      
      UIUtils.CheckRTL(this);

      UpdateDpiDependencies();
    }

    public override void Localize()
    {
      MyRes res = new MyRes("ComponentsMisc,ImageMenu,Edit");
      Text = res.Get("");
      buttonOk.Text = Res.Get("Buttons,Ok");
      buttonCancel.Text = Res.Get("Buttons,Cancel");
      buttonReset.Text = res.Get("Reset");
      groupBoxSize.Text = res.Get("Size");
      groupBoxMargins.Text = res.Get("Margins");
      groupBoxImageProcess.Text = res.Get("Process");
      labelSizeUnits.Text = res.Get("Units");
      labelMarginsUnits.Text = res.Get("Units");
      radioButtonSizePercents.Text = res.Get("Percent");
      radioButtonMarginsPercents.Text = res.Get("Percent");
      radioButtonSizePixels.Text = res.Get("Pixels");
      radioButtonMarginsPixels.Text = res.Get("Pixels");
      labelWidth.Text = res.Get("Width");
      labelHeight.Text = res.Get("Height");
      checkBoxRateLock.Text = res.Get("RateLock");
      radioButtonSource.Text = Res.Get("Source");
      radioButtonGrayscale.Text = res.Get("Gray");
      radioButtonBlackWhite.Text = res.Get("BlackWhite");
    }

    public override void UpdateDpiDependencies()
    {
      base.UpdateDpiDependencies();
      // The icons of the two mode buttons are reassigned here so they follow DPI updates as well
      // as the first load.
      actionShowMode.Image = GetImage(235);
      actionCenterMode.Image = GetImage(236);
    }

    /// <summary>
    /// Builds the status strip content in code: a size label showing the source dimensions, then
    /// the two display-mode buttons in that order.
    /// </summary>
    private void InitStatusBar()
    {
      statusLabelImage = new ToolStripLabel();
      statusLabelImage.Font = new Font("Tahoma", 9);
      UpdateStatusLabel(pictureBoxImage.Image.Width, pictureBoxImage.Image.Height);
      statusStripInfo.Items.Add(statusLabelImage);
      actionShowMode = new PreviewToolButton();
      actionShowMode.Click += actionShowMode_Click;
      statusStripInfo.Items.Add(actionShowMode);
      actionCenterMode = new PreviewToolButton();
      actionCenterMode.Click += actionCenterMode_Click;
      statusStripInfo.Items.Add(actionCenterMode);
    }

    /// <summary>
    /// Returns size, margins and processing to their start state; used by the constructor and the
    /// Reset button.
    /// </summary>
    private void ResetControls()
    {
      InitSizeControls();
      InitMarginControls();
      InitProcessControls();
    }
    
    /// <summary>
    /// Size starts at 100% of the source on both sides with the proportion lock on; the 1..100
    /// range means percent mode can only shrink the image.
    /// </summary>
    private void InitSizeControls()
    {
      radioButtonSizePercents.Checked = true;
      checkBoxRateLock.Checked = true;
      numericUpDownWidth.Minimum = 1;
      numericUpDownWidth.Maximum = 100;
      numericUpDownWidth.Value = 100;
      numericUpDownHeight.Minimum = 1;
      numericUpDownHeight.Maximum = 100;
      numericUpDownHeight.Value = 100;
    }
    
    /// <summary>
    /// Margins start at 0% each; the ceiling of 99, together with the pairing rule in
    /// numericUpDownMargins_ValueChanged, leaves at least 1% in each direction.
    /// </summary>
    private void InitMarginControls()
    {
      radioButtonMarginsPercents.Checked = true;
      numericUpDownMarginsTop.Minimum = 0;
      numericUpDownMarginsTop.Maximum = 99;
      numericUpDownMarginsTop.Value = 0;
      numericUpDownMarginsLeft.Minimum = 0;
      numericUpDownMarginsLeft.Maximum = 99;
      numericUpDownMarginsLeft.Value = 0;
      numericUpDownMarginsRight.Minimum = 0;
      numericUpDownMarginsRight.Maximum = 99;
      numericUpDownMarginsRight.Value = 0;
      numericUpDownMarginsBottom.Minimum = 0;
      numericUpDownMarginsBottom.Maximum = 99;
      numericUpDownMarginsBottom.Value = 0;
    }
    
    /// <summary>
    /// Selecting the source option makes BuildImage use the unfiltered image; the cached filtered
    /// copies are kept for later switches.
    /// </summary>
    private void InitProcessControls()
    {
      radioButtonSource.Checked = true;
    }
    
    /// <summary>
    /// Runs on both checking and unchecking of the percent radio, since the pixel radio has no
    /// handler. Size handlers are detached while limits and values change, so the rate-lock logic
    /// cannot react to a half-updated pair. Maximum is set before Value because NumericUpDown
    /// rejects a Value outside its range. Either branch restores full size: 100%, or the source's
    /// own pixels, e.g. 800 and 600 for an 800x600 source.
    /// </summary>
    private void radioButtonSizePercents_CheckedChanged(object sender, EventArgs e)
    {
      numericUpDownWidth.ValueChanged -= numericUpDownSize_ValueChanged;
      numericUpDownHeight.ValueChanged -= numericUpDownSize_ValueChanged;
      
      if (radioButtonSizePercents.Checked == true)
      {
        numericUpDownWidth.Maximum = 100;
        numericUpDownHeight.Maximum = 100;
        numericUpDownWidth.Value = 100;
        numericUpDownHeight.Value = 100;
      }
      else
      {
        numericUpDownWidth.Maximum = sourceImage.Width;
        numericUpDownHeight.Maximum = sourceImage.Height;
        numericUpDownWidth.Value = sourceImage.Width;
        numericUpDownHeight.Value = sourceImage.Height;
      }
      
      numericUpDownWidth.ValueChanged += numericUpDownSize_ValueChanged;
      numericUpDownHeight.ValueChanged += numericUpDownSize_ValueChanged;
      
      UpdatePreview();
    }

    /// <summary>
    /// Converts the width control to pixels: percent mode scales the source width and rounds, e.g.
    /// 50% of 640 gives 320; pixel mode uses the value as is.
    /// </summary>
    private int GetImageWidth()
    {
      if (radioButtonSizePercents.Checked == true)
      {
          return (int) Math.Round(((float) numericUpDownWidth.Value / 100) * sourceImage.Width);
      }
      
      return (int) numericUpDownWidth.Value;
    }
    
    /// <summary>
    /// Same conversion for height, e.g. 25% of a 600-pixel source gives 150.
    /// </summary>
    private int GetImageHeight()
    {
      if (radioButtonSizePercents.Checked == true)
      {
        return (int) Math.Round(((float) numericUpDownHeight.Value / 100) * sourceImage.Height);
      }
      
      return (int) numericUpDownHeight.Value;
    }
    
    /// <summary>
    /// With the proportion lock on, copies the edited side's scale factor to the other side, with
    /// ratios taken in pixels against the source. For an 800x600 source in pixel mode, setting
    /// width to 400 gives widthRatio 0.5 and a height of 300. Writing the other control raises this
    /// handler again, with that control as sender. It then recomputes the first side, 300/600*800 =
    /// 400, which equals the current value, so NumericUpDown raises no further event. Each call
    /// rebuilds the preview at its end.
    /// </summary>
    private void numericUpDownSize_ValueChanged(object sender, EventArgs e)
    {
      if (checkBoxRateLock.Checked == true)
      {
        float widthRatio = (float) GetImageWidth() / sourceImage.Width;
        float heightRatio = (float) GetImageHeight() / sourceImage.Height;
        
        if (sender == numericUpDownWidth)
        {
          if (radioButtonSizePercents.Checked == true)
          {
            // In percent mode the ratio maps straight back to a percentage: a width of 50% gives
            // ratio 0.5 and a height of 50.
            numericUpDownHeight.Value = (int) Math.Round(widthRatio * 100);
          }
          else
          {
            numericUpDownHeight.Value = (int) Math.Round(widthRatio * sourceImage.Height);
          }
        }
        else if (sender == numericUpDownHeight)
        {
          if (radioButtonSizePercents.Checked == true)
          {
            numericUpDownWidth.Value = (int) Math.Round(heightRatio * 100);
          }
          else
          {
            numericUpDownWidth.Value = (int) Math.Round(heightRatio * sourceImage.Width);
          }
        }
      }
      
      UpdatePreview();
    }
    
    /// <summary>
    /// Percent margins are measured against the scaled size, not the source: with a scaled height
    /// of 300, a 10% top margin gives 30 pixels.
    /// </summary>
    private int GetMarginTop()
    {
      if (radioButtonMarginsPercents.Checked == true)
      {
        return (int)Math.Round(((float)numericUpDownMarginsTop.Value / 100) * GetImageHeight());
      }
      
      return (int) numericUpDownMarginsTop.Value;
    }
    
    /// <summary>
    /// Left and right percent margins use the scaled width from GetImageWidth.
    /// </summary>
    private int GetMarginLeft()
    {
      if (radioButtonMarginsPercents.Checked == true)
      {
        return (int) Math.Round(((float) numericUpDownMarginsLeft.Value / 100) * GetImageWidth());
      }
      
      return (int) numericUpDownMarginsLeft.Value;
    }
    
    private int GetMarginRight()
    {
      if (radioButtonMarginsPercents.Checked == true)
      {
        return (int) Math.Round(((float) numericUpDownMarginsRight.Value / 100) * GetImageWidth());
      }
      
      return (int) numericUpDownMarginsRight.Value;
    }
    
    private int GetMarginBottom()
    {
      if (radioButtonMarginsPercents.Checked == true)
      {
        return (int) Math.Round(((float) numericUpDownMarginsBottom.Value / 100) * GetImageHeight());
      }
      
      return (int) numericUpDownMarginsBottom.Value;
    }

    /// <summary>
    /// Runs for both directions of the unit switch. Handlers are detached so that changing the
    /// maxima and zeroing the four values cannot re-enter the pairing logic or rebuild repeatedly.
    /// Whichever unit is chosen, all margins restart at 0.
    /// </summary>
    private void radioButtonMarginsPercents_CheckedChanged(object sender, EventArgs e)
    {
      numericUpDownMarginsTop.ValueChanged -= numericUpDownMargins_ValueChanged;
      numericUpDownMarginsLeft.ValueChanged -= numericUpDownMargins_ValueChanged;
      numericUpDownMarginsRight.ValueChanged -= numericUpDownMargins_ValueChanged;
      numericUpDownMarginsBottom.ValueChanged -= numericUpDownMargins_ValueChanged;

      if (radioButtonMarginsPercents.Checked)
      {
        numericUpDownMarginsTop.Maximum = 99;
        numericUpDownMarginsBottom.Maximum = 99;
        numericUpDownMarginsLeft.Maximum = 99;
        numericUpDownMarginsRight.Maximum = 99;
        
        numericUpDownMarginsTop.Value = 0;
        numericUpDownMarginsBottom.Value = 0;
        numericUpDownMarginsLeft.Value = 0;
        numericUpDownMarginsRight.Value = 0;
      }
      else
      {
        // Pixel maxima leave at least one row and one column of the scaled image, e.g. a scaled
        // height of 300 allows up to 299.
        numericUpDownMarginsTop.Maximum = GetImageHeight() - 1;
        numericUpDownMarginsBottom.Maximum = GetImageHeight() - 1;
        numericUpDownMarginsLeft.Maximum = GetImageWidth() - 1;
        numericUpDownMarginsRight.Maximum = GetImageWidth() - 1;
        
        numericUpDownMarginsTop.Value = 0;
        numericUpDownMarginsBottom.Value = 0;
        numericUpDownMarginsLeft.Value = 0;
        numericUpDownMarginsRight.Value = 0;
      }

      numericUpDownMarginsTop.ValueChanged += numericUpDownMargins_ValueChanged;
      numericUpDownMarginsLeft.ValueChanged += numericUpDownMargins_ValueChanged;
      numericUpDownMarginsRight.ValueChanged += numericUpDownMargins_ValueChanged;
      numericUpDownMarginsBottom.ValueChanged += numericUpDownMargins_ValueChanged;

      UpdatePreview();
    }

    /// <summary>
    /// Keeps each pair of opposite margins from covering the whole image by capping one side at
    /// what the other leaves. In percent mode, a top of 30 limits the bottom to 69, so 1% remains.
    /// In pixel mode, with a scaled width of 400 and a left margin of 100, the right margin may
    /// reach 299, so one column remains.
    /// </summary>
    private void numericUpDownMargins_ValueChanged(object sender, EventArgs e)
    {
      if (radioButtonMarginsPercents.Checked)
      {
        numericUpDownMarginsTop.Maximum = 99 - numericUpDownMarginsBottom.Value;
        numericUpDownMarginsBottom.Maximum = 99 - numericUpDownMarginsTop.Value;
        numericUpDownMarginsLeft.Maximum = 99 - numericUpDownMarginsRight.Value;
        numericUpDownMarginsRight.Maximum = 99 - numericUpDownMarginsLeft.Value;
      }
      else
      {
        numericUpDownMarginsTop.Maximum = GetImageHeight() - numericUpDownMarginsBottom.Value - 1;
        numericUpDownMarginsBottom.Maximum = GetImageHeight() - numericUpDownMarginsTop.Value - 1;
        numericUpDownMarginsLeft.Maximum = GetImageWidth() - numericUpDownMarginsRight.Value - 1;
        numericUpDownMarginsRight.Maximum = GetImageWidth() - numericUpDownMarginsLeft.Value - 1;
      }
      
      UpdatePreview();
    }

    /// <summary>
    /// Makes a two-tone copy: each pixel's HSL lightness, (max+min)/2 of its channels on a 0..1
    /// scale, gives white at 0.5 or above and black below, and the pixel keeps its alpha. For (200,
    /// 100, 50) the lightness is 125/255, about 0.49, so the pixel becomes black. The cast needs
    /// the input to be a Bitmap. After the first successful conversion, BuildImage reuses its
    /// cached result instead of repeating this per-pixel loop.
    /// </summary>
    private Image ConvertToBlackWhite(Image image)
    {
      Bitmap newImage = ((Bitmap) image).Clone(new Rectangle(0, 0, image.Width, image.Height), image.PixelFormat);
      for (int x = 0; x < newImage.Width; x++)
      {
        for (int y = 0; y < newImage.Height; y++)
        {
          Color pixel = newImage.GetPixel(x, y);
          
          if (pixel.GetBrightness() >= 0.5)
          {
            pixel = Color.FromArgb(pixel.A, 255, 255, 255);
          }
          else
          {
            pixel = Color.FromArgb(pixel.A, 0, 0, 0);
          }    
          
          newImage.SetPixel(x, y, pixel);
        }
      }
      
      return newImage;
    }

    /// <summary>
    /// Single refresh path for every handler: rebuild from the current settings, show the result's
    /// real dimensions including the margin crop, then recenter.
    /// </summary>
    private void UpdatePreview()
    {
      pictureBoxImage.Image = BuildImage(GetImageWidth(), GetImageHeight());
      UpdateStatusLabel(Image.Width, Image.Height);
      CenterImage();
    }
    
    /// <summary>
    /// Centers the picture box in its panel. Offsets are clamped to 0, so a picture larger than the
    /// panel starts at the top-left and the panel's auto-scroll reaches the rest. In fit mode the
    /// box fills the panel, so both offsets are 0.
    /// </summary>
    private void CenterImage()
    {
      pictureBoxImage.Left = Math.Max(0, (pictureBoxImage.Parent.Width - pictureBoxImage.Width) / 2);
      pictureBoxImage.Top = Math.Max(0, (pictureBoxImage.Parent.Height - pictureBoxImage.Height) / 2);
    }
    
    /// <summary>
    /// Padded with one space on each side, e.g. " 400 x 300 ".
    /// </summary>
    private void UpdateStatusLabel(int width, int height)
    {
      statusLabelImage.Text = " " + width.ToString() + " x " + height.ToString() + " ";
    }

    /// <summary>
    /// Builds the preview in three steps: choose the source or a cached filtered copy, draw it
    /// scaled into a new width x height bitmap, then crop the margins from that scaled bitmap.
    /// Filtering always starts from the unscaled source, so the caches stay valid when the size
    /// changes.
    /// </summary>
    private Image BuildImage(int width, int height)
    {
      Image image = sourceImage;
      
      if (radioButtonGrayscale.Checked)
      {
        if (grayscaleImage == null)
        {
          grayscaleImage = ImageProcessing.ImageFilters.ToGrayscale(image);
        }
        
        image = grayscaleImage;
      }
      else if (radioButtonBlackWhite.Checked)
      {
        if (blackWhiteImage == null)
        {
          blackWhiteImage = ConvertToBlackWhite(image);
        }
        
        image = blackWhiteImage;
      }

      // Destination covering the whole new bitmap; the full source is drawn into it, so the image
      // is stretched unevenly whenever the width and height factors differ.
      Rectangle sourceRectangle = new Rectangle(0, 0, width, height);

      Bitmap newImage = new Bitmap(width, height);
      // Copies the chosen image's DPI, so the scaled bitmap keeps the same resolution metadata.
      newImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);
      using(Graphics graphics = Graphics.FromImage(newImage))
      {
        // SourceCopy writes pixels, alpha included, instead of blending them onto the blank
        // bitmap.
        graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
        graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
        using(System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes())
        {
          // Mirrored tiling gives bicubic sampling neighbour pixels at the edges, which keeps a
          // faint translucent border from appearing along them.
          attributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
          graphics.DrawImage(image, sourceRectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
        }
      }
      
      // Margins come from the getters in pixels, and the crop's width and height never drop below
      // 1. For a 400x300 bitmap with left 40, right 40, top 30 and bottom 0, the crop is (40, 30,
      // 320, 270).
      Rectangle cropArea = new Rectangle(GetMarginLeft(), GetMarginTop(), Math.Max(1, width - GetMarginLeft() - GetMarginRight()), Math.Max(1, height - GetMarginTop() - GetMarginBottom()));
      // If the rectangle does not fit inside the scaled bitmap, Clone throws; the margin controls
      // are then reset to 0% and the uncropped scaled bitmap is returned.
      try
      {
        newImage = newImage.Clone(cropArea, newImage.PixelFormat);
      }
      catch
      {
        InitMarginControls();
      }

      return newImage;
    }
    
    /// <summary>
    /// Resetting may itself fire handlers; the final rebuild makes sure the preview matches the
    /// restored values.
    /// </summary>
    private void buttonReset_Click(object sender, EventArgs e)
    {
      ResetControls();
      UpdatePreview();
    }

    /// <summary>
    /// Shared by the three process radios. A switch raises CheckedChanged on both the old and the
    /// new choice, and only the newly checked one rebuilds, so each switch builds the preview once.
    /// </summary>
    private void radioButtonProcess_CheckedChanged(object sender, EventArgs e)
    {
      if (sender is RadioButton radioButton && radioButton.Checked)
      {
        UpdatePreview();
      }
    }
    
    /// <summary>
    /// Detaches the resize handler once the form has closed, so CenterImage no longer runs for it.
    /// </summary>
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      base.OnFormClosed(e);
      SizeChanged -= Form_SizeChanged;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The Reset button and the three process radios get their handlers here,
    /// while the size and margin handlers are attached later in the constructor. OK and Cancel
    /// close the dialog through their DialogResult values.
    /// </summary>
    private void InitializeComponent()
    {
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.panelActions = new System.Windows.Forms.Panel();
      this.buttonReset = new System.Windows.Forms.Button();
      this.panelToolbar = new System.Windows.Forms.Panel();
      this.groupBoxImageProcess = new System.Windows.Forms.GroupBox();
      this.radioButtonGrayscale = new System.Windows.Forms.RadioButton();
      this.radioButtonBlackWhite = new System.Windows.Forms.RadioButton();
      this.radioButtonSource = new System.Windows.Forms.RadioButton();
      this.groupBoxMargins = new System.Windows.Forms.GroupBox();
      this.numericUpDownMarginsBottom = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownMarginsRight = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownMarginsLeft = new System.Windows.Forms.NumericUpDown();
      this.labelArrowDown = new System.Windows.Forms.Label();
      this.labelArrowRight = new System.Windows.Forms.Label();
      this.labelArrowLeft = new System.Windows.Forms.Label();
      this.labelArrowUp = new System.Windows.Forms.Label();
      this.numericUpDownMarginsTop = new System.Windows.Forms.NumericUpDown();
      this.labelMarginsUnits = new System.Windows.Forms.Label();
      this.radioButtonMarginsPixels = new System.Windows.Forms.RadioButton();
      this.radioButtonMarginsPercents = new System.Windows.Forms.RadioButton();
      this.groupBoxSize = new System.Windows.Forms.GroupBox();
      this.numericUpDownWidth = new System.Windows.Forms.NumericUpDown();
      this.checkBoxRateLock = new System.Windows.Forms.CheckBox();
      this.labelWidth = new System.Windows.Forms.Label();
      this.labelSizeUnits = new System.Windows.Forms.Label();
      this.numericUpDownHeight = new System.Windows.Forms.NumericUpDown();
      this.labelHeight = new System.Windows.Forms.Label();
      this.radioButtonSizePixels = new System.Windows.Forms.RadioButton();
      this.radioButtonSizePercents = new System.Windows.Forms.RadioButton();
      this.panelImageContainer = new System.Windows.Forms.Panel();
      this.pictureBoxImage = new System.Windows.Forms.PictureBox();
      this.statusStripInfo = new System.Windows.Forms.StatusStrip();
      this.panelActions.SuspendLayout();
      this.panelToolbar.SuspendLayout();
      this.groupBoxImageProcess.SuspendLayout();
      this.groupBoxMargins.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) this.numericUpDownMarginsBottom).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.numericUpDownMarginsRight).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.numericUpDownMarginsLeft).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.numericUpDownMarginsTop).BeginInit();
      this.groupBoxSize.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) this.numericUpDownWidth).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.numericUpDownHeight).BeginInit();
      this.panelImageContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) this.pictureBoxImage).BeginInit();
      this.SuspendLayout();
      // 
      // buttonOk
      // 
      this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.Location = new System.Drawing.Point(470, 13);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(75, 23);
      this.buttonOk.TabIndex = 9;
      this.buttonOk.Text = "&OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      // 
      // buttonCancel
      // 
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(659, 13);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 10;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // panelActions
      // 
      this.panelActions.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.panelActions.Controls.Add(this.buttonReset);
      this.panelActions.Controls.Add(this.buttonOk);
      this.panelActions.Controls.Add(this.buttonCancel);
      this.panelActions.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelActions.Location = new System.Drawing.Point(0, 499);
      this.panelActions.Name = "panelActions";
      this.panelActions.Size = new System.Drawing.Size(746, 48);
      this.panelActions.TabIndex = 11;
      // 
      // buttonReset
      // 
      this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonReset.Location = new System.Drawing.Point(551, 13);
      this.buttonReset.Name = "buttonReset";
      this.buttonReset.Size = new System.Drawing.Size(102, 23);
      this.buttonReset.TabIndex = 11;
      this.buttonReset.Text = "Reset";
      this.buttonReset.UseVisualStyleBackColor = true;
      this.buttonReset.Click += buttonReset_Click;
      // 
      // panelToolbar
      // 
      this.panelToolbar.AutoScroll = true;
      this.panelToolbar.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.panelToolbar.Controls.Add(this.groupBoxImageProcess);
      this.panelToolbar.Controls.Add(this.groupBoxMargins);
      this.panelToolbar.Controls.Add(this.groupBoxSize);
      this.panelToolbar.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelToolbar.Location = new System.Drawing.Point(0, 0);
      this.panelToolbar.Name = "panelToolbar";
      this.panelToolbar.Size = new System.Drawing.Size(746, 175);
      this.panelToolbar.TabIndex = 12;
      // 
      // groupBoxImageProcess
      // 
      this.groupBoxImageProcess.Controls.Add(this.radioButtonGrayscale);
      this.groupBoxImageProcess.Controls.Add(this.radioButtonBlackWhite);
      this.groupBoxImageProcess.Controls.Add(this.radioButtonSource);
      this.groupBoxImageProcess.Location = new System.Drawing.Point(554, 12);
      this.groupBoxImageProcess.Name = "groupBoxImageProcess";
      this.groupBoxImageProcess.Padding = new System.Windows.Forms.Padding(10);
      this.groupBoxImageProcess.Size = new System.Drawing.Size(180, 146);
      this.groupBoxImageProcess.TabIndex = 19;
      this.groupBoxImageProcess.TabStop = false;
      this.groupBoxImageProcess.Text = "Process";
      // 
      // radioButtonGrayscale
      // 
      this.radioButtonGrayscale.AutoSize = true;
      this.radioButtonGrayscale.Location = new System.Drawing.Point(13, 46);
      this.radioButtonGrayscale.Name = "radioButtonGrayscale";
      this.radioButtonGrayscale.Size = new System.Drawing.Size(72, 17);
      this.radioButtonGrayscale.TabIndex = 2;
      this.radioButtonGrayscale.Text = "Gray";
      this.radioButtonGrayscale.UseVisualStyleBackColor = true;
      this.radioButtonGrayscale.CheckedChanged += radioButtonProcess_CheckedChanged;
      // 
      // radioButtonBlackWhite
      // 
      this.radioButtonBlackWhite.AutoSize = true;
      this.radioButtonBlackWhite.Location = new System.Drawing.Point(13, 69);
      this.radioButtonBlackWhite.Name = "radioButtonBlackWhite";
      this.radioButtonBlackWhite.Size = new System.Drawing.Size(86, 17);
      this.radioButtonBlackWhite.TabIndex = 1;
      this.radioButtonBlackWhite.Text = "BlackWhite";
      this.radioButtonBlackWhite.UseVisualStyleBackColor = true;
      this.radioButtonBlackWhite.CheckedChanged += radioButtonProcess_CheckedChanged;
      // 
      // radioButtonSource
      // 
      this.radioButtonSource.AutoSize = true;
      this.radioButtonSource.Checked = true;
      this.radioButtonSource.Location = new System.Drawing.Point(13, 23);
      this.radioButtonSource.Name = "radioButtonSource";
      this.radioButtonSource.Size = new System.Drawing.Size(50, 17);
      this.radioButtonSource.TabIndex = 0;
      this.radioButtonSource.TabStop = true;
      this.radioButtonSource.Text = "Source";
      this.radioButtonSource.UseVisualStyleBackColor = true;
      this.radioButtonSource.CheckedChanged += radioButtonProcess_CheckedChanged;
      // 
      // groupBoxMargins
      // 
      this.groupBoxMargins.Controls.Add(this.numericUpDownMarginsBottom);
      this.groupBoxMargins.Controls.Add(this.numericUpDownMarginsRight);
      this.groupBoxMargins.Controls.Add(this.numericUpDownMarginsLeft);
      this.groupBoxMargins.Controls.Add(this.labelArrowDown);
      this.groupBoxMargins.Controls.Add(this.labelArrowRight);
      this.groupBoxMargins.Controls.Add(this.labelArrowLeft);
      this.groupBoxMargins.Controls.Add(this.labelArrowUp);
      this.groupBoxMargins.Controls.Add(this.numericUpDownMarginsTop);
      this.groupBoxMargins.Controls.Add(this.labelMarginsUnits);
      this.groupBoxMargins.Controls.Add(this.radioButtonMarginsPixels);
      this.groupBoxMargins.Controls.Add(this.radioButtonMarginsPercents);
      this.groupBoxMargins.Location = new System.Drawing.Point(283, 12);
      this.groupBoxMargins.Name = "groupBoxMargins";
      this.groupBoxMargins.Padding = new System.Windows.Forms.Padding(10);
      this.groupBoxMargins.Size = new System.Drawing.Size(265, 146);
      this.groupBoxMargins.TabIndex = 18;
      this.groupBoxMargins.TabStop = false;
      this.groupBoxMargins.Text = "Margins";
      // 
      // numericUpDownMarginsBottom
      // 
      this.numericUpDownMarginsBottom.Location = new System.Drawing.Point(100, 115);
      this.numericUpDownMarginsBottom.Name = "numericUpDownMarginsBottom";
      this.numericUpDownMarginsBottom.Size = new System.Drawing.Size(62, 20);
      this.numericUpDownMarginsBottom.TabIndex = 41;
      // 
      // numericUpDownMarginsRight
      // 
      this.numericUpDownMarginsRight.Location = new System.Drawing.Point(163, 83);
      this.numericUpDownMarginsRight.Name = "numericUpDownMarginsRight";
      this.numericUpDownMarginsRight.Size = new System.Drawing.Size(62, 20);
      this.numericUpDownMarginsRight.TabIndex = 40;
      // 
      // numericUpDownMarginsLeft
      // 
      this.numericUpDownMarginsLeft.Location = new System.Drawing.Point(36, 83);
      this.numericUpDownMarginsLeft.Name = "numericUpDownMarginsLeft";
      this.numericUpDownMarginsLeft.Size = new System.Drawing.Size(62, 20);
      this.numericUpDownMarginsLeft.TabIndex = 39;
      // 
      // labelArrowDown
      // 
      this.labelArrowDown.AutoSize = true;
      this.labelArrowDown.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (204)));
      this.labelArrowDown.Location = new System.Drawing.Point(124, 95);
      this.labelArrowDown.Name = "labelArrowDown";
      this.labelArrowDown.Size = new System.Drawing.Size(15, 16);
      this.labelArrowDown.TabIndex = 38;
      this.labelArrowDown.Text = "↓";
      // 
      // labelArrowRight
      // 
      this.labelArrowRight.AutoSize = true;
      this.labelArrowRight.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (204)));
      this.labelArrowRight.Location = new System.Drawing.Point(136, 85);
      this.labelArrowRight.Name = "labelArrowRight";
      this.labelArrowRight.Size = new System.Drawing.Size(21, 16);
      this.labelArrowRight.TabIndex = 37;
      this.labelArrowRight.Text = "→";
      // 
      // labelArrowLeft
      // 
      this.labelArrowLeft.AutoSize = true;
      this.labelArrowLeft.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (204)));
      this.labelArrowLeft.Location = new System.Drawing.Point(104, 85);
      this.labelArrowLeft.Name = "labelArrowLeft";
      this.labelArrowLeft.Size = new System.Drawing.Size(21, 16);
      this.labelArrowLeft.TabIndex = 36;
      this.labelArrowLeft.Text = "←";
      // 
      // labelArrowUp
      // 
      this.labelArrowUp.AutoSize = true;
      this.labelArrowUp.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (204)));
      this.labelArrowUp.Location = new System.Drawing.Point(124, 76);
      this.labelArrowUp.Name = "labelArrowUp";
      this.labelArrowUp.Size = new System.Drawing.Size(15, 16);
      this.labelArrowUp.TabIndex = 35;
      this.labelArrowUp.Text = "↑";
      // 
      // numericUpDownMarginsTop
      // 
      this.numericUpDownMarginsTop.Location = new System.Drawing.Point(100, 53);
      this.numericUpDownMarginsTop.Name = "numericUpDownMarginsTop";
      this.numericUpDownMarginsTop.Size = new System.Drawing.Size(62, 20);
      this.numericUpDownMarginsTop.TabIndex = 23;
      // 
      // labelMarginsUnits
      // 
      this.labelMarginsUnits.AutoSize = true;
      this.labelMarginsUnits.Location = new System.Drawing.Point(13, 25);
      this.labelMarginsUnits.Name = "labelMarginsUnits";
      this.labelMarginsUnits.Size = new System.Drawing.Size(48, 13);
      this.labelMarginsUnits.TabIndex = 19;
      this.labelMarginsUnits.Text = "Units";
      // 
      // radioButtonMarginsPixels
      // 
      this.radioButtonMarginsPixels.AutoSize = true;
      this.radioButtonMarginsPixels.Location = new System.Drawing.Point(185, 23);
      this.radioButtonMarginsPixels.Name = "radioButtonMarginsPixels";
      this.radioButtonMarginsPixels.Size = new System.Drawing.Size(52, 17);
      this.radioButtonMarginsPixels.TabIndex = 18;
      this.radioButtonMarginsPixels.Text = "Pixels";
      this.radioButtonMarginsPixels.UseVisualStyleBackColor = true;
      // 
      // radioButtonMarginsPercents
      // 
      this.radioButtonMarginsPercents.AutoSize = true;
      this.radioButtonMarginsPercents.Checked = true;
      this.radioButtonMarginsPercents.Location = new System.Drawing.Point(100, 23);
      this.radioButtonMarginsPercents.Name = "radioButtonMarginsPercents";
      this.radioButtonMarginsPercents.Size = new System.Drawing.Size(62, 17);
      this.radioButtonMarginsPercents.TabIndex = 17;
      this.radioButtonMarginsPercents.TabStop = true;
      this.radioButtonMarginsPercents.Text = "Percents";
      this.radioButtonMarginsPercents.UseVisualStyleBackColor = true;
      // 
      // groupBoxSize
      // 
      this.groupBoxSize.Controls.Add(this.numericUpDownWidth);
      this.groupBoxSize.Controls.Add(this.checkBoxRateLock);
      this.groupBoxSize.Controls.Add(this.labelWidth);
      this.groupBoxSize.Controls.Add(this.labelSizeUnits);
      this.groupBoxSize.Controls.Add(this.numericUpDownHeight);
      this.groupBoxSize.Controls.Add(this.labelHeight);
      this.groupBoxSize.Controls.Add(this.radioButtonSizePixels);
      this.groupBoxSize.Controls.Add(this.radioButtonSizePercents);
      this.groupBoxSize.Location = new System.Drawing.Point(12, 12);
      this.groupBoxSize.Name = "groupBoxSize";
      this.groupBoxSize.Padding = new System.Windows.Forms.Padding(10);
      this.groupBoxSize.Size = new System.Drawing.Size(265, 146);
      this.groupBoxSize.TabIndex = 17;
      this.groupBoxSize.TabStop = false;
      this.groupBoxSize.Text = "Size";
      // 
      // numericUpDownWidth
      // 
      this.numericUpDownWidth.Location = new System.Drawing.Point(100, 53);
      this.numericUpDownWidth.Name = "numericUpDownWidth";
      this.numericUpDownWidth.Size = new System.Drawing.Size(62, 20);
      this.numericUpDownWidth.TabIndex = 15;
      // 
      // checkBoxRateLock
      // 
      this.checkBoxRateLock.AutoSize = true;
      this.checkBoxRateLock.Checked = true;
      this.checkBoxRateLock.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxRateLock.Location = new System.Drawing.Point(16, 115);
      this.checkBoxRateLock.Name = "checkBoxRateLock";
      this.checkBoxRateLock.Size = new System.Drawing.Size(110, 17);
      this.checkBoxRateLock.TabIndex = 16;
      this.checkBoxRateLock.Text = "Proportional lock";
      this.checkBoxRateLock.UseVisualStyleBackColor = true;
      // 
      // labelWidth
      // 
      this.labelWidth.AutoSize = true;
      this.labelWidth.Location = new System.Drawing.Point(13, 55);
      this.labelWidth.Name = "labelWidth";
      this.labelWidth.Size = new System.Drawing.Size(59, 13);
      this.labelWidth.TabIndex = 12;
      this.labelWidth.Text = "Width";
      // 
      // labelSizeUnits
      // 
      this.labelSizeUnits.AutoSize = true;
      this.labelSizeUnits.Location = new System.Drawing.Point(13, 25);
      this.labelSizeUnits.Name = "labelSizeUnits";
      this.labelSizeUnits.Size = new System.Drawing.Size(48, 13);
      this.labelSizeUnits.TabIndex = 11;
      this.labelSizeUnits.Text = "Units";
      // 
      // numericUpDownHeight
      // 
      this.numericUpDownHeight.Location = new System.Drawing.Point(100, 83);
      this.numericUpDownHeight.Name = "numericUpDownHeight";
      this.numericUpDownHeight.Size = new System.Drawing.Size(62, 20);
      this.numericUpDownHeight.TabIndex = 14;
      // 
      // labelHeight
      // 
      this.labelHeight.AutoSize = true;
      this.labelHeight.Location = new System.Drawing.Point(13, 85);
      this.labelHeight.Name = "labelHeight";
      this.labelHeight.Size = new System.Drawing.Size(46, 13);
      this.labelHeight.TabIndex = 13;
      this.labelHeight.Text = "Height";
      // 
      // radioButtonSizePixels
      // 
      this.radioButtonSizePixels.AutoSize = true;
      this.radioButtonSizePixels.Location = new System.Drawing.Point(185, 23);
      this.radioButtonSizePixels.Name = "radioButtonSizePixels";
      this.radioButtonSizePixels.Size = new System.Drawing.Size(52, 17);
      this.radioButtonSizePixels.TabIndex = 10;
      this.radioButtonSizePixels.Text = "Pixels";
      this.radioButtonSizePixels.UseVisualStyleBackColor = true;
      // 
      // radioButtonSizePercents
      // 
      this.radioButtonSizePercents.AutoSize = true;
      this.radioButtonSizePercents.Checked = true;
      this.radioButtonSizePercents.Location = new System.Drawing.Point(100, 23);
      this.radioButtonSizePercents.Name = "radioButtonSizePercents";
      this.radioButtonSizePercents.Size = new System.Drawing.Size(62, 17);
      this.radioButtonSizePercents.TabIndex = 9;
      this.radioButtonSizePercents.TabStop = true;
      this.radioButtonSizePercents.Text = "Percents";
      this.radioButtonSizePercents.UseVisualStyleBackColor = true;
      // 
      // panelImageContainer
      // 
      this.panelImageContainer.AutoScroll = true;
      this.panelImageContainer.Controls.Add(this.pictureBoxImage);
      this.panelImageContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelImageContainer.Location = new System.Drawing.Point(0, 175);
      this.panelImageContainer.Name = "panelImageContainer";
      this.panelImageContainer.Size = new System.Drawing.Size(746, 324);
      this.panelImageContainer.TabIndex = 13;
      // 
      // pictureBoxImage
      // 
      this.pictureBoxImage.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pictureBoxImage.Location = new System.Drawing.Point(0, 0);
      this.pictureBoxImage.Name = "pictureBoxImage";
      this.pictureBoxImage.Size = new System.Drawing.Size(746, 324);
      this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pictureBoxImage.TabIndex = 0;
      this.pictureBoxImage.TabStop = false;
      // 
      // statusStripInfo
      // 
      this.statusStripInfo.Location = new System.Drawing.Point(0, 547);
      this.statusStripInfo.Name = "statusStripInfo";
      this.statusStripInfo.Size = new System.Drawing.Size(746, 22);
      this.statusStripInfo.TabIndex = 14;
      this.statusStripInfo.Text = "statusStrip1";
      // 
      // ImagePreviewForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(746, 569);
      this.Controls.Add(this.panelImageContainer);
      this.Controls.Add(this.panelToolbar);
      this.Controls.Add(this.panelActions);
      this.Controls.Add(this.statusStripInfo);
      this.Name = "ImagePreviewForm";
      this.Text = "Image";
      this.panelActions.ResumeLayout(false);
      this.panelToolbar.ResumeLayout(false);
      this.groupBoxImageProcess.ResumeLayout(false);
      this.groupBoxImageProcess.PerformLayout();
      this.groupBoxMargins.ResumeLayout(false);
      this.groupBoxMargins.PerformLayout();
      ((System.ComponentModel.ISupportInitialize) this.numericUpDownMarginsBottom).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.numericUpDownMarginsRight).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.numericUpDownMarginsLeft).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.numericUpDownMarginsTop).EndInit();
      this.groupBoxSize.ResumeLayout(false);
      this.groupBoxSize.PerformLayout();
      ((System.ComponentModel.ISupportInitialize) this.numericUpDownWidth).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.numericUpDownHeight).EndInit();
      this.panelImageContainer.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize) this.pictureBoxImage).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Recenters after a resize; in centered mode the panel changes size while the picture keeps
    /// its own.
    /// </summary>
    private void Form_SizeChanged(object sender, EventArgs e)
    {
      CenterImage();
    }

    /// <summary>
    /// Fit mode: Zoom scales the picture to the panel while keeping its aspect ratio, and Fill
    /// makes the box cover the panel.
    /// </summary>
    private void actionShowMode_Click(object sender, EventArgs e)
    {
      pictureBoxImage.SizeMode = PictureBoxSizeMode.Zoom;
      pictureBoxImage.Dock = DockStyle.Fill;
      CenterImage();
    }

    /// <summary>
    /// Actual-size mode: AutoSize gives the box the picture's pixel dimensions, Dock None lets
    /// CenterImage place it, and a larger picture can be scrolled within the panel.
    /// </summary>
    private void actionCenterMode_Click(object sender, EventArgs e)
    {
      pictureBoxImage.SizeMode = PictureBoxSizeMode.AutoSize;
      pictureBoxImage.Dock = DockStyle.None;
      CenterImage();
    }
  }
}
