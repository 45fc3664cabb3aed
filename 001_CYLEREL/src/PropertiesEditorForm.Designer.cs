using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.Utils.Design {
	public partial class PropertiesEditorForm {
		IContainer components = null;
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Text = "Form1";
		}
		#endregion
	}
}
