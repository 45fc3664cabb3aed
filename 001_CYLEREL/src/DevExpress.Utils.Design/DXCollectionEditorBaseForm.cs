using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Design {
	public class DXCollectionEditorBaseForm : Form {
		readonly DXCollectionEditorBase collectionEditor;
		readonly DXCollectionEditorContent content;
		public DXCollectionEditorBaseForm(DXCollectionEditorBase collectionEditor) {
			this.collectionEditor = collectionEditor;
			Text = "Collection Editor";
			ClientSize = new Size(640, 420);
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			content = CreateContentControl();
			content.Dock = DockStyle.Fill;
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
			buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
			buttons.Controls.Add(okButton);
			Controls.Add(content);
			Controls.Add(buttons);
			AcceptButton = okButton;
		}
		public DXCollectionEditorBase CollectionEditor { get { return collectionEditor; } }
		public object EditValue { get; set; }
		public object[] Items { get { return content.InternalCollectionHelper.Collection.Select(x => x.Tag).ToArray(); } }
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			content.Init(collectionEditor, collectionEditor.GetEditItems(EditValue), CreateNewItemTypes());
		}
		protected virtual DXCollectionEditorContent CreateContentControl() {
			return new DXCollectionEditorContent();
		}
		public ItemTypeInfo[] CreateNewItemTypes() {
			return collectionEditor.GetNewItemTypeInfos();
		}
	}
}
