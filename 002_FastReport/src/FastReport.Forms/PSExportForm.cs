/*
 * Edits the PostScript export's options. Init loads TextInCurves, PagesInDiffFiles,
 * SaveImagesSeparately and Quality into three check boxes and a number box. Done copies them back
 * to the export after the base form stores its shared settings. Localize sets the captions from
 * resources, and the designer code places the Appearance group below the page range group inside
 * panPages.
 */
using System.Windows.Forms;
using FastReport;
using FastReport.Forms;
using FastReport.Utils;
using FastReport.Export;
using FastReport.Export.PS;

namespace FastReport.Forms
{
  public class PSExportForm : BaseExportForm
  {
    public override void Init(ExportBase export)
    {
      base.Init(export);

      PSExport ps = Export as PSExport;
      cbTextInCurves.Checked = ps.TextInCurves;
      cbPagesInDiffFiles.Checked = ps.PagesInDiffFiles;
      cbSaveImages.Checked = ps.SaveImagesSeparately;
      // With no range set in the designer, nudQuality accepts only 0 to 100, so a Quality outside
      // that range throws here.
      nudQuality.Value = ps.Quality;
    }

    protected override void Done()
    {
      base.Done();
      
      PSExport ps = Export as PSExport;
      ps.TextInCurves = cbTextInCurves.Checked;
      ps.PagesInDiffFiles = cbPagesInDiffFiles.Checked;
      ps.SaveImagesSeparately = cbSaveImages.Checked;
      ps.Quality = (int)nudQuality.Value;
    }

    public override void Localize()
    {
      base.Localize();
      MyRes res = new MyRes("Export,PS");
      this.Text = res.Get("");
      cbPagesInDiffFiles.Text = res.Get("PagesInDiffFiles");
      cbSaveImages.Text = res.Get("SaveImagesSeparately");

      res = new MyRes("Export,Misc");
      gbAppearance.Text = res.Get("Appearance");
      // "Export,PS" is loaded again because res was switched to "Export,Misc" for the group
      // caption.
      res = new MyRes("Export,PS");
      cbTextInCurves.Text = res.Get("TextInCurves");
      lblQuality.Text = res.Get("Quality");
    }

    public PSExportForm()
    {
      InitializeComponent();
    }

    private System.ComponentModel.IContainer components = null;
    private GroupBox gbAppearance;
    private CheckBox cbTextInCurves;
    private CheckBox cbSaveImages;
    private CheckBox cbPagesInDiffFiles;
    private Label lblQuality;
    private NumericUpDown nudQuality;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

#region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.gbAppearance = new System.Windows.Forms.GroupBox();
      this.lblQuality = new System.Windows.Forms.Label();
      this.nudQuality = new System.Windows.Forms.NumericUpDown();
      this.cbSaveImages = new System.Windows.Forms.CheckBox();
      this.cbPagesInDiffFiles = new System.Windows.Forms.CheckBox();
      this.cbTextInCurves = new System.Windows.Forms.CheckBox();
      gbPageRange.SuspendLayout();
      pcPages.SuspendLayout();
      panPages.SuspendLayout();
      gbAppearance.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudQuality)).BeginInit();
      this.SuspendLayout();
      //
      // gbPageRange
      //
      gbPageRange.Location = new System.Drawing.Point(8, 4);
      gbPageRange.Size = new System.Drawing.Size(260, 141);
      //
      // lblHint
      //
      lblHint.Location = new System.Drawing.Point(2, 96);
      //
      // pcPages
      //
      pcPages.Location = new System.Drawing.Point(0, 0);
      pcPages.Size = new System.Drawing.Size(284, 278);
      //
      // panPages
      //
      panPages.Controls.Add(this.gbAppearance);
      panPages.Size = new System.Drawing.Size(284, 278);
      panPages.Controls.SetChildIndex(this.gbAppearance, 0);
      panPages.Controls.SetChildIndex(gbPageRange, 0);
      //
      // cbOpenAfter
      //
      cbOpenAfter.Location = new System.Drawing.Point(8, 305);
      //
      // cbExportAllTabs
      //
      cbExportAllTabs.Location = new System.Drawing.Point(8, 285);
      //
      // btnOk
      //
      btnOk.Location = new System.Drawing.Point(113, 325);
      //
      // btnCancel
      //
      btnCancel.Location = new System.Drawing.Point(193, 325);
      btnCancel.TabIndex = 1;
      //
      // gbAppearance
      //
      this.gbAppearance.Controls.Add(this.lblQuality);
      this.gbAppearance.Controls.Add(this.nudQuality);
      this.gbAppearance.Controls.Add(this.cbSaveImages);
      this.gbAppearance.Controls.Add(this.cbPagesInDiffFiles);
      this.gbAppearance.Controls.Add(this.cbTextInCurves);
      this.gbAppearance.Location = new System.Drawing.Point(8, 151);
      this.gbAppearance.Name = "gbAppearance";
      this.gbAppearance.Size = new System.Drawing.Size(260, 125);
      this.gbAppearance.TabIndex = 4;
      this.gbAppearance.TabStop = false;
      this.gbAppearance.Text = "Appearance";
      //
      // lblQuality
      //
      this.lblQuality.AutoSize = true;
      this.lblQuality.Location = new System.Drawing.Point(12, 92);
      this.lblQuality.Name = "lblQuality";
      this.lblQuality.Size = new System.Drawing.Size(72, 13);
      this.lblQuality.TabIndex = 3;
      this.lblQuality.Text = "JPG quality (%)";
      //
      // nudQuality
      //
      this.nudQuality.Location = new System.Drawing.Point(137, 90);
      this.nudQuality.Name = "nudQuality";
      this.nudQuality.Size = new System.Drawing.Size(43, 20);
      this.nudQuality.TabIndex = 4;
      this.nudQuality.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
      //
      // cbSaveImages
      //
      this.cbSaveImages.AutoSize = true;
      this.cbSaveImages.Location = new System.Drawing.Point(12, 65);
      this.cbSaveImages.Name = "cbSaveImages";
      this.cbSaveImages.Size = new System.Drawing.Size(140, 17);
      this.cbSaveImages.TabIndex = 2;
      this.cbSaveImages.Text = "Save images separately";
      this.cbSaveImages.UseVisualStyleBackColor = true;
      //
      // cbPagesInDiffFiles
      //
      this.cbPagesInDiffFiles.AutoSize = true;
      this.cbPagesInDiffFiles.Location = new System.Drawing.Point(12, 42);
      this.cbPagesInDiffFiles.Name = "cbPagesInDiffFiles";
      this.cbPagesInDiffFiles.Size = new System.Drawing.Size(133, 17);
      this.cbPagesInDiffFiles.TabIndex = 1;
      this.cbPagesInDiffFiles.Text = "Export to separate files";
      this.cbPagesInDiffFiles.UseVisualStyleBackColor = true;
      //
      // cbTextInCurves
      //
      this.cbTextInCurves.AutoSize = true;
      this.cbTextInCurves.Location = new System.Drawing.Point(12, 19);
      this.cbTextInCurves.Name = "cbTextInCurves";
      this.cbTextInCurves.Size = new System.Drawing.Size(94, 17);
      this.cbTextInCurves.TabIndex = 0;
      this.cbTextInCurves.Text = "Text in curves";
      this.cbTextInCurves.UseVisualStyleBackColor = true;
      //
      // PSExportForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(276, 358);
      this.Name = "PSExportForm";
      this.OpenAfterVisible = true;
      this.Text = "Postscript Export";
      gbPageRange.ResumeLayout(false);
      gbPageRange.PerformLayout();
      pcPages.ResumeLayout(false);
      panPages.ResumeLayout(false);
      gbAppearance.ResumeLayout(false);
      gbAppearance.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudQuality)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
