/*
 * A Windows Forms dialog for choosing where a map layer comes from: a shapefile on disk or
 * application data. Radio buttons switch the path box and the projection checkbox on and off.
 * FormClosing refuses an OK close when the shapefile option has no path. FormClosed then applies
 * the choice to the map, either loading the file or appending an empty layer whose spatial source
 * is application data. Assign Map before the dialog closes with OK, because the closing handler
 * uses it.
 */
using System;
using System.Windows.Forms;
using FastReport.Forms;
using FastReport.Map;
using FastReport.Utils;
using MapLayerEditor;

namespace MapDialogs
{
  internal class MapSourceDialog : BaseDialogForm
  {
    /// <summary>
    /// Target map that FormClosed loads into or adds a layer to; it stays null until Map is
    /// assigned.
    /// </summary>
    private MapObject map;
    private System.ComponentModel.IContainer components;
    private RadioButton rbFile;
    private CheckBox cbUseDefaultProjection;
    private RadioButton rbApplicationData;
    private Label lblSource;
    private FastReport.Controls.TextBoxButton tbPath;

    public MapObject Map
    {
      [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get {
        return map;
      }
      [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set {
        map = value;
      }
    }
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void rbFile_CheckedChanged(object sender, EventArgs e)
    {
      // Both radio buttons share this handler, so the path box and projection checkbox are enabled
      // only while the shapefile option is checked. For example, checking rbApplicationData
      // unchecks rbFile and disables both controls.
      tbPath.Enabled = rbFile.Checked;
      cbUseDefaultProjection.Enabled = rbFile.Checked;
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void tbPath_ButtonClick(object sender, EventArgs e)
    {
      using (OpenFileDialog dialog = new OpenFileDialog()) {
        dialog.Filter = Res.Get("D0HqvVhPWhcl4sK8iij3s6RtURY8") + "|" + Res.Get("iLKhF4NRz3m3ZAzUGWs");
        // When no shapefile folder is set, the file dialog keeps its own default start directory.
        if (!string.IsNullOrEmpty(MapObject.ShapefileFolder)) {
          dialog.InitialDirectory = MapObject.ShapefileFolder;
        }
        if (dialog.ShowDialog() == DialogResult.OK) {
          tbPath.Text = dialog.FileName;
        }
      }
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ShapeFileWizard_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Setting Cancel keeps the dialog open, so FormClosed never receives an OK result with an
      // empty path for the file option.
      if (base.DialogResult == DialogResult.OK && rbFile.Checked && string.IsNullOrEmpty(tbPath.Text)) {
        FRMessageBox.Error(Res.Get("2NPUlMMzixiGXAzmHj1"));
        e.Cancel = true;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ShapeFileWizard_FormClosed(object sender, FormClosedEventArgs e)
    {
      if (base.DialogResult == DialogResult.OK) {
        if (rbFile.Checked) {
          if (System.IO.Path.GetExtension(tbPath.Text).ToLower() == ".shapefileTest") {
            (base.Tag as MapLayersDialog).SetMapEditorEnabled(false);
          }
          // Load runs first, and the assignment below then writes to the last layer in the list,
          // at index Count - 1.
          map.Load(tbPath.Text);
          if (!cbUseDefaultProjection.Checked) {
            // The file path is stored on that layer only when the default projection box is
            // unchecked.
            map.Layers[map.Layers.Count - 1].Shapefile = tbPath.Text;
          }
        } else if (rbApplicationData.Checked) {
          // The new layer is added to the map before its source is set, and no file is loaded in
          // this branch.
          MapLayer layer = new MapLayer();
          Map.Layers.Add(layer);
          layer.SpatialSource = SpatialSource.ApplicationData;
        }
      }
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void Localize()
    {
      base.Localize();
      MyRes res = new MyRes("ObjectsAndWizards.BarCodes.ShapeFile");
      base.Text = res.Get("");
      lblSource.Text = res.Get("SelectSource");
      rbFile.Text = res.Get("oakhC431bkevTCJeYgf");
      cbUseDefaultProjection.Text = res.Get("UseDefaultProjection");
      rbApplicationData.Text = res.Get("NeedDataFromAppData");
    }
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void UpdateDpiDependencies()
    {
      base.UpdateDpiDependencies();
      // The base update runs first, then the path box's button image is fetched again.
      tbPath.Image = GetImage(1);
    }
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public MapSourceDialog()
    {
      InitializeComponent();
      // Localize must run after InitializeComponent because it writes text into the controls
      // created there.
      Localize();
      FastReport.Utils.UIUtils.CheckRTL(this);
      // This runs last so that tbPath already exists when its image is assigned.
      UpdateDpiDependencies();
    }
    
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      new System.ComponentModel.ComponentResourceManager(typeof(MapSourceDialog));
      rbFile = new RadioButton();
      cbUseDefaultProjection = new CheckBox();
      rbApplicationData = new RadioButton();
      lblSource = new Label();
      tbPath = new FastReport.Controls.TextBoxButton();
      SuspendLayout();
      btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnOk.Location = new System.Drawing.Point(317, 184);
      btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnCancel.Location = new System.Drawing.Point(397, 184);
      rbFile.AutoSize = true;
      rbFile.Checked = true;
      rbFile.Location = new System.Drawing.Point(28, 52);
      rbFile.Name = "rbFile";
      rbFile.Size = new System.Drawing.Size(105, 17);
      rbFile.TabIndex = 1;
      rbFile.TabStop = true;
      rbFile.Text = "&Shapefile";
      rbFile.UseVisualStyleBackColor = true;
      rbFile.CheckedChanged += rbFile_CheckedChanged;
      cbUseDefaultProjection.AutoSize = true;
      cbUseDefaultProjection.Checked = true;
      cbUseDefaultProjection.CheckState = CheckState.Checked;
      cbUseDefaultProjection.Location = new System.Drawing.Point(48, 108);
      cbUseDefaultProjection.Name = "cbUseDefaultProjection";
      cbUseDefaultProjection.Size = new System.Drawing.Size(186, 17);
      cbUseDefaultProjection.TabIndex = 2;
      cbUseDefaultProjection.Text = "Use &default map projection";
      cbUseDefaultProjection.UseVisualStyleBackColor = true;
      rbApplicationData.AutoSize = true;
      rbApplicationData.Location = new System.Drawing.Point(28, 144);
      rbApplicationData.Name = "rbApplicationData";
      rbApplicationData.Size = new System.Drawing.Size(322, 17);
      rbApplicationData.TabIndex = 1;
      rbApplicationData.Text = "Need to &prepare data (e.g. calculate values) based on the map layer shapes";
      rbApplicationData.UseVisualStyleBackColor = true;
      rbApplicationData.CheckedChanged += rbFile_CheckedChanged;
      lblSource.AutoSize = true;
      lblSource.Location = new System.Drawing.Point(12, 20);
      lblSource.Name = "lblSource";
      lblSource.Size = new System.Drawing.Size(94, 13);
      lblSource.TabIndex = 4;
      lblSource.Text = "Select data source:";
      tbPath.Image = null;
      tbPath.Location = new System.Drawing.Point(48, 76);
      tbPath.Name = "tbPath";
      tbPath.Size = new System.Drawing.Size(424, 21);
      tbPath.TabIndex = 6;
      tbPath.ButtonClick += tbPath_ButtonClick;
      AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      ClientSize = new System.Drawing.Size(483, 220);
      Controls.Add(rbFile);
      Controls.Add(lblSource);
      Controls.Add(cbUseDefaultProjection);
      Controls.Add(tbPath);
      Controls.Add(rbApplicationData);
      Name = "ShapeFileWizard";
      Text = "Shapefile wizard";
      FormClosed += ShapeFileWizard_FormClosed;
      FormClosing += ShapeFileWizard_FormClosing;
      Controls.SetChildIndex(rbApplicationData, 0);
      Controls.SetChildIndex(tbPath, 0);
      Controls.SetChildIndex(cbUseDefaultProjection, 0);
      Controls.SetChildIndex(lblSource, 0);
      Controls.SetChildIndex(rbFile, 0);
      Controls.SetChildIndex(btnCancel, 0);
      Controls.SetChildIndex(btnOk, 0);
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
