/*
 * Edits the PPML export's options in a dialog built on the shared export form. Init copies
 * TextInCurves and Quality from the export into a check box and a number box. Done first lets the
 * base form store its own settings, then writes the edited values back to the export. Localize
 * replaces the designer captions with resource strings.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Forms;
using FastReport.Export.Ppml;
using FastReport.Export;
using FastReport.Utils;

namespace FastReport.Forms
{
  public class PPMLExportForm : BaseExportForm
  {
    public override void Init(ExportBase export)
    {
      base.Init(export);

      // Export must be a PPMLExport, because the cast result is used without a null check.
      PPMLExport ppml = Export as PPMLExport;
      cbTextInCurves.Checked = ppml.TextInCurves;
      // The designer sets no range on nudQuality, so it keeps the default 0 to 100 range, and a
      // Quality of, say, 150 makes this assignment throw.
      nudQuality.Value = ppml.Quality;
    }

    protected override void Done()
    {
      base.Done();
      
      PPMLExport ppml = Export as PPMLExport;
      ppml.TextInCurves = cbTextInCurves.Checked;
      ppml.Quality = (int)nudQuality.Value;
    }

    public override void Localize()
    {
      base.Localize();
      MyRes res = new MyRes("Export,Ppml");
      this.Text = res.Get("");
      res = new MyRes("Export,Misc");
      gbAppearance.Text = res.Get("Appearance");
      res = new MyRes("Export,PS");
      cbTextInCurves.Text = res.Get("TextInCurves");
      lblQuality.Text = res.Get("Quality");
    }

    public PPMLExportForm()
    {
      InitializeComponent();
    }

    private System.ComponentModel.IContainer components = null;
    private CheckBox cbTextInCurves;
    private GroupBox gbAppearance;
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
      this.cbTextInCurves = new System.Windows.Forms.CheckBox();
      this.gbAppearance = new System.Windows.Forms.GroupBox();
      this.nudQuality = new System.Windows.Forms.NumericUpDown();
      this.lblQuality = new System.Windows.Forms.Label();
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
      gbPageRange.Size = new System.Drawing.Size(260, 135);
      //
      // lblHint
      //
      lblHint.Location = new System.Drawing.Point(2, 90);
      //
      // pcPages
      //
      pcPages.Location = new System.Drawing.Point(0, 0);
      pcPages.Size = new System.Drawing.Size(273, 227);
      //
      // panPages
      //
      panPages.Controls.Add(this.gbAppearance);
      panPages.Size = new System.Drawing.Size(273, 227);
      panPages.Controls.SetChildIndex(this.gbAppearance, 0);
      panPages.Controls.SetChildIndex(gbPageRange, 0);
      //
      // cbOpenAfter
      //
      cbOpenAfter.Location = new System.Drawing.Point(7, 253);
      //
      // cbExportAllTabs
      //
      cbExportAllTabs.Location = new System.Drawing.Point(7, 233);
      //
      // btnOk
      //
      btnOk.Location = new System.Drawing.Point(112, 274);
      //
      // btnCancel
      //
      btnCancel.Location = new System.Drawing.Point(193, 274);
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
      // gbAppearance
      //
      this.gbAppearance.Controls.Add(this.nudQuality);
      this.gbAppearance.Controls.Add(this.lblQuality);
      this.gbAppearance.Controls.Add(this.cbTextInCurves);
      this.gbAppearance.Location = new System.Drawing.Point(8, 145);
      this.gbAppearance.Name = "gbAppearance";
      this.gbAppearance.Size = new System.Drawing.Size(260, 79);
      this.gbAppearance.TabIndex = 4;
      this.gbAppearance.TabStop = false;
      this.gbAppearance.Text = "Appearance";
      //
      // nudQuality
      //
      this.nudQuality.Location = new System.Drawing.Point(105, 42);
      this.nudQuality.Name = "nudQuality";
      this.nudQuality.Size = new System.Drawing.Size(43, 20);
      this.nudQuality.TabIndex = 2;
      //
      // lblQuality
      //
      this.lblQuality.AutoSize = true;
      this.lblQuality.Location = new System.Drawing.Point(12, 44);
      this.lblQuality.Name = "lblQuality";
      this.lblQuality.Size = new System.Drawing.Size(65, 13);
      this.lblQuality.TabIndex = 1;
      this.lblQuality.Text = "Quality";
      //
      // PPMLExportForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(276, 307);
      this.Name = "PPMLExportForm";
      this.OpenAfterVisible = true;
      this.Text = "PPML Export";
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
