// Stands in for DevExpress.XtraEditors.LabelControl (DevExpress.XtraEditors): text painted with its appearance.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors {
	public class LabelControl : Control {
		readonly LabelControlAppearanceObject appearance = new LabelControlAppearanceObject();
		public LabelControl() {
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			appearance.Changed += (s, e) => Invalidate();
		}
		public LabelControlAppearanceObject Appearance {
			get { return appearance; }
		}
		protected override void OnTextChanged(System.EventArgs e) {
			base.OnTextChanged(e);
			Invalidate();
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			// Always left-aligned here, unlike DevExpress, which honors TextOptions.HAlignment.
			TextFormatFlags flags = TextFormatFlags.Left;
			switch(appearance.Options.UseTextOptions ? appearance.TextOptions.VAlignment : VertAlignment.Top) {
				case VertAlignment.Center: flags |= TextFormatFlags.VerticalCenter; break;
				case VertAlignment.Bottom: flags |= TextFormatFlags.Bottom; break;
			}
			Color color = appearance.ForeColor.IsEmpty ? ForeColor : appearance.ForeColor;
			TextRenderer.DrawText(e.Graphics, Text, appearance.Options.UseFont ? appearance.Font : Font, ClientRectangle, color, flags);
		}
	}
}
