// Stands in for DevExpress.XtraEditors.TextEdit (DevExpress.XtraEditors): a text box whose EditValue is shown through the repository item's display text.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	public class TextEdit : BaseEdit {
		protected readonly TextBox textBox = new TextBox { Dock = DockStyle.Fill };
		bool updating;
		public TextEdit() {
			Controls.Add(textBox);
			Height = textBox.PreferredHeight;
			textBox.TextChanged += (s, e) => {
				if(!updating && !textBox.ReadOnly)
					EditValue = textBox.Text;
			};
		}
		protected override RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemTextEdit();
		}
		public override string Text {
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}
		protected override void OnEditValueChanged() {
			UpdateDisplayText();
			base.OnEditValueChanged();
		}
		protected override void OnPropertiesChanged() {
			UpdateDisplayText();
			base.OnPropertiesChanged();
		}
		public void UpdateDisplayText() {
			string text = Properties.GetDisplayText(null, EditValue);
			if(textBox.Text == text)
				return;
			updating = true;
			textBox.Text = text;
			updating = false;
		}
	}
}
