using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Design;

namespace DevExpress.Utils.Design {
	public class BaseDesignerForm : DesignTimeEditorForm {
		readonly DesignerNavBar navBar = new DesignerNavBar();
		readonly Panel framePanel = new Panel { Dock = DockStyle.Fill };
		BaseDesigner activeDesigner;
		XtraFrame activeFrame;
		public BaseDesignerForm() {
			var buttons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
			var close = new SimpleButton { Text = "Close", DialogResult = DialogResult.Cancel, Size = new Size(80, 25), Anchor = AnchorStyles.Top | AnchorStyles.Right };
			buttons.Controls.Add(close);
			close.Location = new Point(buttons.Width - close.Width - 8, 8);
			CancelButton = close;
			Controls.AddRange(new Control[] { framePanel, navBar, buttons });
			Size = new Size(760, 540);
			navBar.ItemClick += SelectItem;
		}
		protected virtual string RegistryStorePath {
			get { return "Software\\Developer Express\\Designer\\"; }
		}
		protected DesignerNavBar NavBar {
			get { return navBar; }
		}
		public BaseDesigner ActiveDesigner {
			get { return activeDesigner; }
			protected set {
				if(activeDesigner != null)
					activeDesigner.Dispose();
				activeDesigner = value;
			}
		}
		public object EditingObject { get; private set; }
		public IComponent EditingComponent {
			get { return EditingObject as IComponent; }
		}
		protected virtual void CreateDesigner() {
			ActiveDesigner = new BaseDesigner();
		}
		public virtual void InitEditingObject(object editingObject) {
			InitEditingObject(editingObject, null);
		}
		protected void InitEditingObject(object editingObject, string itemCaption) {
			EditingObject = editingObject;
			CreateDesigner();
			ActiveDesigner.Init();
			navBar.Fill(ActiveDesigner.Groups, ActiveDesigner.SmallImages);
			var items = ActiveDesigner.Groups.SelectMany(x => x).ToList();
			SelectItem(items.FirstOrDefault(x => x.Caption == itemCaption) ?? items.FirstOrDefault());
		}
		protected void SelectItem(DesignerItem item) {
			if(item == null || activeFrame != null && activeFrame.DesignerItem == item)
				return;
			CloseFrame();
			activeFrame = (XtraFrame)Activator.CreateInstance(item.FrameType);
			activeFrame.InitFrame(EditingObject, item, RegistryStorePath);
			activeFrame.Dock = DockStyle.Fill;
			framePanel.Controls.Add(activeFrame);
			activeFrame.InitComponent();
			navBar.SetSelected(item);
		}
		void CloseFrame() {
			if(activeFrame == null)
				return;
			activeFrame.StoreLayout();
			framePanel.Controls.Remove(activeFrame);
			activeFrame.Dispose();
			activeFrame = null;
		}
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			var store = new PropertyStore(RegistryStorePath);
			store.Restore();
			Size = new Size((int)store.RestoreProperty("Width", Width), (int)store.RestoreProperty("Height", Height));
		}
		protected override void OnFormClosed(FormClosedEventArgs e) {
			var store = new PropertyStore(RegistryStorePath);
			store.AddProperty("Width", Width);
			store.AddProperty("Height", Height);
			store.Store();
			CloseFrame();
			ActiveDesigner = null;
			base.OnFormClosed(e);
		}
	}
}
