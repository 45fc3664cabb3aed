// Stands in for DevExpress.XtraEditors.Popup.PopupListBoxForm (DevExpress.XtraEditors): a list of values to pick one from.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Popup {
	public class PopupListBoxForm : PopupBaseForm {
		public PopupListBoxForm(PopupBaseEdit ownerEdit, IEnumerable<object> items)
			: base(ownerEdit) {
			var listBox = new ListBox { Dock = DockStyle.Fill };
			listBox.Items.AddRange(items.ToArray());
			listBox.SelectedItem = ownerEdit.EditValue;
			listBox.Click += (s, e) => {
				if(listBox.SelectedItem != null)
					ClosePopup(listBox.SelectedItem);
			};
			Controls.Add(listBox);
		}
	}
}
