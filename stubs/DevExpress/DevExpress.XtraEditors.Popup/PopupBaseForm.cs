// Stands in for DevExpress.XtraEditors.Popup.PopupBaseForm (DevExpress.XtraEditors): the borderless window a popup edit drops down.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Popup {
	public class PopupBaseForm : Form {
		readonly PopupBaseEdit ownerEdit;
		public PopupBaseForm(PopupBaseEdit ownerEdit) {
			this.ownerEdit = ownerEdit;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Font = ownerEdit.Font;
			Size = new Size(System.Math.Max(ownerEdit.Width, 220), 260);
		}
		public PopupBaseEdit OwnerEdit {
			get { return ownerEdit; }
		}
		protected void ClosePopup(object value) {
			ownerEdit.EditValue = value;
			Close();
		}
	}
}
