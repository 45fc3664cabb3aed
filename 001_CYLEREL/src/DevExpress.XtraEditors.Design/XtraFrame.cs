using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Design;

namespace DevExpress.XtraEditors.Design {
	public class XtraFrame : XtraUserControl {
		const string GlobalStorePath = "Software\\Developer Express\\Designer\\XtraFrame";
		static ImageList designerImages16;
		string designerStorePath;
		public XtraFrame() {
			CustomMargin = new Padding(8);
		}
		public static ImageList DesignerImages16 {
			get {
				if(designerImages16 == null) {
					designerImages16 = new ImageList { ImageSize = new Size(16, 16) };
					for(int i = 0; i < 16; i++)
						designerImages16.Images.Add(new Bitmap(16, 16));
				}
				return designerImages16;
			}
		}
		public DesignerItem DesignerItem { get; private set; }
		public object EditingObject { get; private set; }
		public IComponent EditingComponent {
			get { return EditingObject as IComponent; }
		}
		public Padding CustomMargin {
			get { return Padding; }
			set { Padding = value; }
		}
		protected virtual bool AllowGlobalStore {
			get { return true; }
		}
		string StorePath {
			get { return AllowGlobalStore ? GlobalStorePath : designerStorePath.TrimEnd('\\') + "\\" + GetType().Name; }
		}
		public void InitFrame(object editingObject, DesignerItem designerItem, string designerStorePath) {
			EditingObject = editingObject;
			DesignerItem = designerItem;
			this.designerStorePath = designerStorePath;
		}
		public virtual void InitComponent() {
			var store = new PropertyStore(StorePath);
			store.Restore();
			RestoreLayout(store);
		}
		public void StoreLayout() {
			var store = new PropertyStore(StorePath);
			StoreLayout(store);
			store.Store();
		}
		protected virtual void StoreLayout(PropertyStore store) {
		}
		protected virtual void RestoreLayout(PropertyStore store) {
		}
	}
}
