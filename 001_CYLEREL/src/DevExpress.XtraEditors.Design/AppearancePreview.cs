using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Design {
	public class AppearancePreview : Control {
		AppearanceObject appearance;
		public AppearancePreview() {
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			Text = "AaBbCc 123";
		}
		public void SetAppearance(object[] appearances) {
			appearance = appearances == null ? null : appearances.OfType<AppearanceObject>().FirstOrDefault();
			Invalidate();
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Rectangle bounds = Rectangle.Inflate(ClientRectangle, -8, -8);
			Color back = appearance == null || appearance.BackColor.IsEmpty ? SystemColors.Window : appearance.BackColor;
			Color fore = appearance == null || appearance.ForeColor.IsEmpty ? SystemColors.WindowText : appearance.ForeColor;
			using(var brush = new SolidBrush(back))
				e.Graphics.FillRectangle(brush, bounds);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
			TextRenderer.DrawText(e.Graphics, Text, appearance == null ? Font : appearance.Font, bounds, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}
}
