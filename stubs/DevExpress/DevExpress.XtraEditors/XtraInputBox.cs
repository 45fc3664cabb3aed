// Stands in for DevExpress.XtraEditors.XtraInputBox (DevExpress.XtraEditors): asks for a line of text; null when cancelled.
using System.Windows.Forms;

namespace DevExpress.XtraEditors {
	public static class XtraInputBox {
		public static object Show(XtraInputBoxArgs args) {
			using(var form = new Form { Text = args.Caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(300, 90) }) {
				var edit = new TextBox { Text = System.Convert.ToString(args.DefaultResponse), Bounds = new System.Drawing.Rectangle(10, 28, 280, 20) };
				var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Bounds = new System.Drawing.Rectangle(134, 58, 75, 23) };
				var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new System.Drawing.Rectangle(215, 58, 75, 23) };
				form.Controls.AddRange(new Control[] { new Label { Text = args.Prompt, Bounds = new System.Drawing.Rectangle(10, 8, 280, 18) }, edit, ok, cancel });
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				return form.ShowDialog(args.Owner) == DialogResult.OK ? edit.Text : null;
			}
		}
	}
}
