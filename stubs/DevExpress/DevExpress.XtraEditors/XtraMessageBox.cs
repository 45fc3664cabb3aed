// Stands in for DevExpress.XtraEditors.XtraMessageBox (DevExpress.XtraEditors): a message with one button per answer.
using System.Windows.Forms;

namespace DevExpress.XtraEditors {
	public static class XtraMessageBox {
		public static DialogResult Show(XtraMessageBoxArgs args) {
			DialogResult[] buttons = args.Buttons ?? new[] { DialogResult.OK };
			using(var form = new Form { Text = args.Caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent }) {
				form.ClientSize = new System.Drawing.Size(System.Math.Max(300, buttons.Length * 81 + 10), 90);
				form.Controls.Add(new Label { Text = args.Text, Bounds = new System.Drawing.Rectangle(10, 10, form.ClientSize.Width - 20, 40) });
				for(int i = 0; i < buttons.Length; i++) {
					int left = form.ClientSize.Width - (buttons.Length - i) * 81;
					// Captions are the DialogResult names here, unlike DevExpress's localized
					// button texts.
					form.Controls.Add(new SimpleButton { Text = buttons[i].ToString(), DialogResult = buttons[i], Bounds = new System.Drawing.Rectangle(left, 58, 75, 23) });
				}
				return form.ShowDialog(args.Owner);
			}
		}
	}
}
