/*
 * A WinForms dialog for choosing where an SVGObject gets its image: an SVG loaded from disk and
 * shown in a preview, a report data column, a file path, or a web or UNC location. The constructor
 * snapshots a clone of the object and its SVGString. It then builds and localizes the controls,
 * and Init opens the page that matches the object's current source. Toolbar handlers change the
 * live svgObject and redraw the preview through UpdateImage. On close, Done writes the active
 * page's choice back if the result is OK, and otherwise rebuilds svgObject from the snapshot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Controls;
using FastReport.Design;
using FastReport.Forms;
using FastReport.SVG;
using FastReport.Utils;
using Svg;

namespace SvgImageEditor
{
  internal class SvgImageEditorForm : BaseDialogForm
  {
    #region Fields
    /// <summary>
    /// The object being edited. It starts as the caller's instance, but cropping and
    /// RestoreOriginal replace it, so after closing read the result through Svg.
    /// </summary>
    private SVGObject svgObject;
    /// <summary>
    /// Snapshot cloned in the constructor, before any edits, so Cancel can rebuild from it.
    /// </summary>
    private readonly SVGObject originalSvgObject;
    /// <summary>
    /// Stays null when the object had no SVGString at construction.
    /// </summary>
    private readonly string originalSvgString;
    private IContainer components;
    private PictureBox pictureBox;
    private DataTreeView treeView;
    private TextBoxButton tbFileLocation;
    private TextBox tbWebLocation;
    private PageControl pageControl;
    private PageControlPage pgImage;
    private PageControlPage pgDataColumn;
    private PageControlPage pgFileLocation;
    private PageControlPage pgWebLocation;
    private Label lblWarning;
    private Label lblChoose;
    private Label lblExample;
    private ToolStrip toolStrip;
    private ToolStripButton btnOpen;
    private ToolStripButton btnEdit;
    private ToolStripButton btnClear;
    private Label lblSize;
    private ToolStripButton btnCrop;

    #endregion

    #region Private Methods

    /// <summary>
    /// Clones the snapshot again rather than using it directly, so the snapshot itself is never
    /// altered. The string is reapplied only when it is non-empty.
    /// </summary>
    private void RestoreOriginal()
    {
      svgObject = (SVGObject)this.originalSvgObject.Clone();
      if (!string.IsNullOrEmpty(this.originalSvgString))
      {
        this.svgObject.SVGString = this.originalSvgString;
      }
    }
    
    private void UpdateImage(SVGObject svgObject)
    {
      if (svgObject != null && svgObject.SvgDocument != null)
      {  
        // Small images are centred and large ones are zoomed to fit. With the 322x220 preview box,
        // a 200x100 document is centred and a 400x100 one is zoomed. At 100% width, the object's
        // own Width and Height are used because the document units are relative.
        if ((this.IsPercentWidth() && svgObject.Width < this.pictureBox.Width && svgObject.Height < this.pictureBox.Height) ||  (!this.IsPercentWidth() && svgObject.SvgDocument.Width < this.pictureBox.Width && svgObject.SvgDocument.Height <  this.pictureBox.Height))
          this.pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
        else
          this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;

        if (svgObject.Grayscale)
        {
          this.svgObject.SVGGrayscale = this.svgObject.GetSVGGrayscale();
          this.pictureBox.Image = (Image)this.svgObject.SVGGrayscale.Draw();
        }
        else
        {
          this.pictureBox.Image = (Image) svgObject.SvgDocument.Draw();
        }
        string text = "";
        
          if (this.IsPercentWidth())
            text = svgObject.Width.ToString() + " x " + svgObject.Height.ToString();
          else
            text = svgObject.SvgDocument.Width.ToString() + " x " + svgObject.SvgDocument.Height.ToString();
        
        this.lblSize.Text = text;
      }
      else
      {
        // A null object, or one without a parsed document, blanks both the preview and the size
        // label.
        this.lblSize.Text = "";
        this.pictureBox.Image = null;
      }
    }
    
    private void btnOpen_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog openFileDialog = new OpenFileDialog())
      {
        openFileDialog.Filter = Res.Get("ObjectNames,Picture,Image,OpenDialogFilter");
        if (openFileDialog.ShowDialog() == DialogResult.OK)
        {
          // Loads the file into the live object, not only into the preview.
          this.svgObject.SetSVGByPath(openFileDialog.FileName);
          this.UpdateImage(this.svgObject);
        }
      }
    }
    
    private void btnEdit_Click(object sender, EventArgs e)
    {
    }
    
    private void btnClear_Click(object sender, EventArgs e)
    {
      // Blanks the preview before dropping the SVG content from the object.
      this.UpdateImage((SVGObject) null);
      this.svgObject.SVGString = null;
    }
    
    private void tbFileLocation_ButtonClick(object sender, EventArgs e)
    {
      using (OpenFileDialog openFileDialog = new OpenFileDialog())
      {
        openFileDialog.Filter = Res.Get("ObjectNames,Picture,Image,OpenDialogFilter");
        if (openFileDialog.ShowDialog() == DialogResult.OK)
        {
          // Only fills in the path. Done copies it to ImageLocation when the dialog closes with
          // OK.
          this.tbFileLocation.Text = openFileDialog.FileName;
        }
      }
    }
    
    private void btnCrop_Click(object sender, EventArgs e)
    {
      // Cropping is offered only while a preview image is shown.
      if (this.pictureBox.Image != null)
      {
        using (SvgEditorDialog cropImage = new SvgEditorDialog(svgObject))
        {
          if (cropImage.ShowDialog() == DialogResult.OK)
          {
            this.svgObject = cropImage.GetSvg();
            this.svgObject.SVGString = cropImage.GetSvg().SVGString;
            this.UpdateImage(cropImage.GetSvg());
          }
        }
      }
    }
    
    private void SvgImageEditorForm_Shown(object sender, EventArgs e)
    {
      // Runs after layout so the warning label matches the text box's final width.
      lblWarning.Width = tbFileLocation.Width;
    }
    
    private void SvgImageEditorForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Runs on every close. Done itself checks DialogResult to decide between saving and
      // restoring.
      Done();
    }
    
    private void Init()
    {
      ProfessionalColorTable professionalColorTable = new ProfessionalColorTable();
      professionalColorTable.UseSystemColors = true;
      this.toolStrip.Renderer = (ToolStripRenderer) new ToolStripProfessionalRenderer(professionalColorTable);
      // Clears the placeholder "Size" text before any page is chosen.
      UpdateImage(null);
      // Page indexes follow the order in which InitializeComponent adds the pages: 0 image, 1
      // data, 2 file, 3 web.
      if (svgObject.IsDataColumn)
        pageControl.ActivePageIndex = 1;
      else if (svgObject.IsFileLocation)
      {
        pageControl.ActivePageIndex = 2;
        tbFileLocation.Text = svgObject.ImageLocation;
      }
      else if (svgObject.IsWebLocation)
      {
        pageControl.ActivePageIndex = 3;
        tbWebLocation.Text = svgObject.ImageLocation;
      }
      else
      {
        pageControl.ActivePageIndex = 0;
        UpdateImage(svgObject);
      }
      // Requires svgObject.Report to be set, because the tree is built from its dictionary.
      treeView.CreateNodes(svgObject.Report.Dictionary);
      treeView.SelectedItem = svgObject.DataColumn;
    }
    
    private void Done()
    {
      if (this.DialogResult == DialogResult.OK)
      {
        // Both sources are cleared first, so only the active page's choice survives. On page 0
        // both stay empty and the embedded SVG is used.
        this.svgObject.DataColumn = "";
        this.svgObject.ImageLocation = "";
        switch (this.pageControl.ActivePageIndex)
        {
          case 1:
            this.svgObject.DataColumn = this.treeView.SelectedItem;
            break;
          case 2:
            this.svgObject.ImageLocation = this.tbFileLocation.Text;
            break;
          case 3:
            this.svgObject.ImageLocation = this.tbWebLocation.Text;
            break;
        }
      }
      else
      {
        RestoreOriginal();
      }
    }
    
    private bool IsPercentWidth()
    {
      // True only for exactly 100%. A width of 50% returns false, and so does any absolute unit.
      // SvgDocument must be non-null.
      if (svgObject.SvgDocument.Width.Type == SvgUnitType.Percentage)
      {
        return svgObject.SvgDocument.Width.Value == 100;
      }
      return false;
    }
    
    #endregion

    #region Public Methods
    
    public SVGObject Svg
    {
      get
      {
        return svgObject;
      }
      set
      {
        svgObject = value;
      }
    }
    
    public override void Localize()
    {
      base.Localize();
      MyRes res = new MyRes("Components,Svg,ImageSelect");
      // The empty key reads the section's own text, which becomes the dialog title.
      this.Text = res.Get("");
      this.pgImage.Text = res.Get("Image");
      this.btnOpen.Text = res.Get("Open");
      this.btnEdit.Text = res.Get("Edit");
      this.btnClear.Text = res.Get("Clear");
      this.btnCrop.Text = res.Get("Cut");
      this.pgDataColumn.Text = res.Get("Data");
      this.pgFileLocation.Text = res.Get("File");
      this.pgWebLocation.Text = res.Get("WebOrUNC");
      this.lblChoose.Text = res.Get("Choose");
      this.lblWarning.Text = res.Get("Warning");
      this.lblExample.Text = res.Get("Example");
    }
    
    public override void UpdateDpiDependencies()
    {
      base.UpdateDpiDependencies();
      this.toolStrip.Font = this.Font;
      this.treeView.ImageList = this.GetImages();
      // The numbers are indexes into the shared designer image list.
      this.tbFileLocation.Image = (Image) this.GetImage(1);
      this.btnOpen.Image = (Image) this.GetImage(1);
      this.btnEdit.Image = (Image) this.GetImage(7);
      this.btnClear.Image = (Image)this.GetImage(82);
      this.btnCrop.Image = (Image) this.GetImage(198);
    }
    
    public SvgImageEditorForm(SVGObject svgObject)
    {
      this.svgObject = svgObject;
      // The snapshot is taken before any control exists, so no handler can change the object
      // first.
      originalSvgObject = (SVGObject)svgObject.Clone();
      if (svgObject.SVGString != null)
      {
        originalSvgString = svgObject.SVGString;
      }
      InitializeComponent();
      Localize();
      // Init needs the controls from InitializeComponent and the localized text from Localize.
      Init();
      UIUtils.CheckRTL(this);
      UpdateDpiDependencies();
    }
    
    #endregion

    #region Protected Methods

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }
        
    #endregion

    #region Private Methods

    /// <summary>
    /// The order of pageControl.Controls.Add fixes which page each ActivePageIndex value means.
    /// btnEdit is created hidden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (SvgImageEditorForm));
      this.pictureBox = new PictureBox();
      this.treeView = new DataTreeView();
      this.tbFileLocation = new TextBoxButton();
      this.tbWebLocation = new TextBox();
      this.pageControl = new PageControl();
      this.pgImage = new PageControlPage();
      this.lblSize = new Label();
      this.toolStrip = new ToolStrip();
      this.btnOpen = new ToolStripButton();
      this.btnEdit = new ToolStripButton();
      this.btnClear = new ToolStripButton();
      this.btnCrop = new ToolStripButton();
      this.pgDataColumn = new PageControlPage();
      this.pgFileLocation = new PageControlPage();
      this.lblWarning = new Label();
      this.lblChoose = new Label();
      this.pgWebLocation = new PageControlPage();
      this.lblExample = new Label();
      ((ISupportInitialize) this.pictureBox).BeginInit();
      this.pageControl.SuspendLayout();
      this.pgImage.SuspendLayout();
      this.toolStrip.SuspendLayout();
      this.pgDataColumn.SuspendLayout();
      this.pgFileLocation.SuspendLayout();
      this.pgWebLocation.SuspendLayout();
      this.SuspendLayout();
      this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnOk.Location = new Point(359, 308);
      this.btnOk.Margin = new Padding(4, 4, 4, 4);
      this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnCancel.Location = new Point(439, 308);
      this.btnCancel.Margin = new Padding(4, 4, 4, 4);
      this.pictureBox.BackColor = SystemColors.Window;
      this.pictureBox.Location = new Point(16, 44);
      this.pictureBox.Name = "Picture1";
      this.pictureBox.Size = new Size(322, 220);
      this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
      this.pictureBox.TabIndex = 0;
      this.pictureBox.TabStop = false;
      this.treeView.Dock = DockStyle.Fill;
      this.treeView.ExpandedNodes = (List<string>) componentResourceManager.GetObject("treeView.ExpandedNodes");
      this.treeView.HideSelection = false;
      this.treeView.ImageIndex = 0;
      this.treeView.Location = new Point(4, 4);
      this.treeView.Name = "treeView";
      this.treeView.SelectedImageIndex = 0;
      this.treeView.ShowColumns = true;
      this.treeView.ShowCubeSources = false;
      this.treeView.ShowDataSources = true;
      this.treeView.ShowCustomItems = false;
      this.treeView.ShowEnabledOnly = true;
      this.treeView.ShowFunctions = false;
      this.treeView.ShowNone = true;
      this.treeView.ShowParameters = false;
      this.treeView.ShowRelations = true;
      this.treeView.ShowTotals = false;
      this.treeView.ShowVariables = false;
      this.treeView.Size = new Size(395, 274);
      this.treeView.TabIndex = 0;
      this.tbFileLocation.Image = (Image) null;
      this.tbFileLocation.Location = new Point(16, 36);
      this.tbFileLocation.Name = "textBoxButton1";
      this.tbFileLocation.Size = new Size(322, 21);
      this.tbFileLocation.TabIndex = 0;
      this.tbFileLocation.ButtonClick += new EventHandler(this.tbFileLocation_ButtonClick);
      this.tbWebLocation.Location = new Point(16, 36);
      this.tbWebLocation.Name = "textBox1";
      this.tbWebLocation.Size = new Size(322, 20);
      this.tbWebLocation.TabIndex = 0;
      this.pageControl.Controls.Add((Control) this.pgImage);
      this.pageControl.Controls.Add((Control) this.pgDataColumn);
      this.pageControl.Controls.Add((Control) this.pgFileLocation);
      this.pageControl.Controls.Add((Control) this.pgWebLocation);
      this.pageControl.HighlightPageIndex = -1;
      this.pageControl.Location = new Point(12, 12);
      this.pageControl.Name = "pageControl1";
      this.pageControl.SelectorWidth = 145;
      this.pageControl.Size = new Size(501, 284);
      this.pageControl.TabIndex = 3;
      this.pageControl.Text = "imageSourcePageControl";
      this.pgImage.BackColor = SystemColors.Window;
      this.pgImage.Controls.Add((Control) this.lblSize);
      this.pgImage.Controls.Add((Control) this.pictureBox);
      this.pgImage.Controls.Add((Control) this.toolStrip);
      this.pgImage.Dock = DockStyle.Fill;
      this.pgImage.Location = new Point(97, 1);
      this.pgImage.Name = "pageControlPage1";
      this.pgImage.Padding = new Padding(4, 4, 4, 4);
      this.pgImage.Size = new Size(403, 282);
      this.pgImage.TabIndex = 0;
      this.lblSize.AutoSize = true;
      this.lblSize.Location = new Point(16, 252);
      this.lblSize.Name = "label4";
      this.lblSize.Size = new Size(26, 13);
      this.lblSize.TabIndex = 4;
      this.lblSize.Text = "Size";
      this.toolStrip.Items.AddRange(new ToolStripItem[4]
      {
        (ToolStripItem) this.btnOpen,
        (ToolStripItem) this.btnEdit,
        (ToolStripItem) this.btnClear,
        (ToolStripItem) this.btnCrop
      });
      this.toolStrip.Location = new Point(4, 4);
      this.toolStrip.Name = "toolStrip1";
      this.toolStrip.ShowItemToolTips = false;
      this.toolStrip.Size = new Size(395, 25);
      this.toolStrip.TabIndex = 3;
      this.toolStrip.Text = "toolStrip1";
      this.btnOpen.ImageScaling = ToolStripItemImageScaling.None;
      this.btnOpen.ImageTransparentColor = Color.Magenta;
      this.btnOpen.Name = "toolStripButtonOpen";
      this.btnOpen.Size = new Size(53, 22);
      this.btnOpen.Text = "Open";
      this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
      this.btnEdit.ImageScaling = ToolStripItemImageScaling.None;
      this.btnEdit.ImageTransparentColor = Color.Magenta;
      this.btnEdit.Name = "toolStripButtonEdit";
      this.btnEdit.Size = new Size(55, 22);
      this.btnEdit.Text = "Edit";
      this.btnEdit.Visible = false;
      this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
      this.btnClear.ImageScaling = ToolStripItemImageScaling.None;
      this.btnClear.ImageTransparentColor = Color.Magenta;
      this.btnClear.Name = "toolStripButtonClear";
      this.btnClear.Size = new Size(54, 22);
      this.btnClear.Text = "Clear";
      this.btnClear.Click += new EventHandler(this.btnClear_Click);
      this.btnCrop.ImageScaling = ToolStripItemImageScaling.None;
      this.btnCrop.ImageTransparentColor = Color.Magenta;
      this.btnCrop.Name = "toolStripButtonCrop";
      this.btnCrop.Size = new Size(47, 22);
      this.btnCrop.Text = "Cut";
      this.btnCrop.Click += new EventHandler(this.btnCrop_Click);
      this.pgDataColumn.BackColor = SystemColors.Window;
      this.pgDataColumn.Controls.Add((Control) this.treeView);
      this.pgDataColumn.Dock = DockStyle.Fill;
      this.pgDataColumn.Location = new Point(97, 1);
      this.pgDataColumn.Name = "pageControlPage2";
      this.pgDataColumn.Padding = new Padding(4, 4, 4, 4);
      this.pgDataColumn.Size = new Size(403, 282);
      this.pgDataColumn.TabIndex = 1;
      this.pgFileLocation.BackColor = SystemColors.Window;
      this.pgFileLocation.Controls.Add((Control) this.lblWarning);
      this.pgFileLocation.Controls.Add((Control) this.lblChoose);
      this.pgFileLocation.Controls.Add((Control) this.tbFileLocation);
      this.pgFileLocation.Dock = DockStyle.Fill;
      this.pgFileLocation.Location = new Point(97, 1);
      this.pgFileLocation.Name = "pageControlPage3";
      this.pgFileLocation.Size = new Size(403, 282);
      this.pgFileLocation.TabIndex = 2;
      this.lblWarning.Location = new Point(16, 72);
      this.lblWarning.Name = "label2";
      this.lblWarning.Size = new Size(322, 68);
      this.lblWarning.TabIndex = 2;
      this.lblWarning.Text = "label2";
      this.lblChoose.AutoSize = true;
      this.lblChoose.Location = new Point(16, 16);
      this.lblChoose.Name = "label1";
      this.lblChoose.Size = new Size(56, 13);
      this.lblChoose.TabIndex = 1;
      this.lblChoose.Text = "file location";
      this.pgWebLocation.BackColor = SystemColors.Window;
      this.pgWebLocation.Controls.Add((Control) this.lblExample);
      this.pgWebLocation.Controls.Add((Control) this.tbWebLocation);
      this.pgWebLocation.Dock = DockStyle.Fill;
      this.pgWebLocation.Location = new Point(97, 1);
      this.pgWebLocation.Name = "pageControlPage4";
      this.pgWebLocation.Size = new Size(403, 282);
      this.pgWebLocation.TabIndex = 3;
      this.lblExample.AutoSize = true;
      this.lblExample.Location = new Point(16, 16);
      this.lblExample.Name = "label3";
      this.lblExample.Size = new Size(30, 13);
      this.lblExample.TabIndex = 1;
      this.lblExample.Text = "eg: ";
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.ClientSize = new Size(524, 339);
      this.Controls.Add((Control) this.pageControl);
      this.Margin = new Padding(4, 4, 4, 4);
      this.Name = "SVGEditorForm";
      this.Text = "Image Select";
      this.FormClosed += new FormClosedEventHandler(this.SvgImageEditorForm_FormClosed);
      this.Shown += new EventHandler(this.SvgImageEditorForm_Shown);
      this.Controls.SetChildIndex((Control) this.btnOk, 0);
      this.Controls.SetChildIndex((Control) this.btnCancel, 0);
      this.Controls.SetChildIndex((Control) this.pageControl, 0);
      ((ISupportInitialize) this.pictureBox).EndInit();
      this.pageControl.ResumeLayout(false);
      this.pgImage.ResumeLayout(false);
      this.pgImage.PerformLayout();
      this.toolStrip.ResumeLayout(false);
      this.toolStrip.PerformLayout();
      this.pgDataColumn.ResumeLayout(false);
      this.pgFileLocation.ResumeLayout(false);
      this.pgFileLocation.PerformLayout();
      this.pgWebLocation.ResumeLayout(false);
      this.pgWebLocation.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
