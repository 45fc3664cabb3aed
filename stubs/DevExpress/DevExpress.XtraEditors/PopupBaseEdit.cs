// Stands in for DevExpress.XtraEditors.PopupBaseEdit (DevExpress.XtraEditors): a read-only text with a drop-down button opening the popup form.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Popup;

namespace DevExpress.XtraEditors {
	public class PopupBaseEdit : TextEdit {
		readonly Button dropDownButton = new Button { Dock = DockStyle.Right, Width = 22, Text = "\u25BC", Font = new Font(FontFamily.GenericSansSerif, 6f) };
		PopupBaseForm popupForm;
		public PopupBaseEdit() {
			textBox.ReadOnly = true;
			Controls.Add(dropDownButton);
			dropDownButton.Click += (s, e) => ShowPopup();
		}
		protected virtual PopupBaseForm CreatePopupForm() {
			return null;
		}
		public void ShowPopup() {
			ClosePopup();
			popupForm = CreatePopupForm();
			if(popupForm == null)
				return;
			popupForm.Location = PointToScreen(new Point(0, Height));
			popupForm.Show(FindForm());
		}
		public void ClosePopup() {
			if(popupForm != null && !popupForm.IsDisposed)
				popupForm.Close();
			popupForm = null;
		}
	}
}
