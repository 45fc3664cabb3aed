// Stands in for DevExpress.XtraEditors.CheckEdit (DevExpress.XtraEditors): a check box whose EditValue is its checked state.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	public class CheckEdit : BaseEdit {
		readonly CheckBox checkBox = new CheckBox { Dock = DockStyle.Fill, AutoCheck = false };
		public CheckEdit() {
			EditValue = false;
			Controls.Add(checkBox);
			Height = 20;
			checkBox.TabStop = Properties.AllowFocused;
			checkBox.Click += (s, e) => Toggle();
		}
		protected override RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemCheckEdit();
		}
		public override string Text {
			get { return checkBox.Text; }
			set { checkBox.Text = value; }
		}
		public bool Checked {
			get { return EditValue is bool && (bool)EditValue; }
			set { EditValue = value; }
		}
		public virtual void Toggle() {
			Checked = !Checked;
		}
		public event EventHandler CheckedChanged;
		protected override void OnEditValueChanged() {
			checkBox.Checked = Checked;
			base.OnEditValueChanged();
			if(CheckedChanged != null)
				CheckedChanged(this, EventArgs.Empty);
		}
	}
}
