using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Design;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Extensions;
using DevExpress.Utils;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace DevExpress.Utils.Design {
	public partial class PropertiesFrame {
		private System.ComponentModel.IContainer components;
		protected override void Dispose(bool disposing) {
			if(disposing) {
				OnDispose();
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		void InitializeComponent() {
			((System.ComponentModel.ISupportInitialize)(this.pgContainer)).BeginInit();
			this.pgContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.horzSplitter)).BeginInit();
			this.SuspendLayout();
			this.splMain.Location = new System.Drawing.Point(160, 80);
			this.splMain.Size = new System.Drawing.Size(5, 232);
			this.splMain.Visible = false;
			this.pgContainer.Location = new System.Drawing.Point(165, 80);
			this.pgContainer.Size = new System.Drawing.Size(291, 232);
			this.pgContainer.Visible = false;
			this.pgMain.Size = new System.Drawing.Size(289, 212);
			this.pnlControl.Location = new System.Drawing.Point(0, 48);
			this.pnlControl.Visible = false;
			this.lbCaption.Appearance.Font = new System.Drawing.Font("Segoe UI Light", 34F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lbCaption.Appearance.Options.UseFont = true;
			this.lbCaption.Appearance.Options.UseTextOptions = true;
			this.lbCaption.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
			this.lbCaption.Size = new System.Drawing.Size(456, 44);
			this.lbCaption.Visible = false;
			this.pnlMain.Location = new System.Drawing.Point(0, 80);
			this.pnlMain.Size = new System.Drawing.Size(160, 232);
			this.pnlMain.Visible = false;
			this.horzSplitter.Location = new System.Drawing.Point(0, 44);
			this.horzSplitter.Size = new System.Drawing.Size(456, 4);
			this.horzSplitter.Visible = false;
			this.Controls.Add(this.pgMain);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "Overview";
			((System.ComponentModel.ISupportInitialize)(this.pgContainer)).EndInit();
			this.pgContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pnlControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.horzSplitter)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
