/*
 * Builds the navigation groups of the properties editor form and their icons. CreateGroups always
 * adds Main and Appearances. It adds Options between them only when the form's editing object has
 * a RepositoryItem-typed property. PropertiesFrame and PropertiesEditorForm match the "Options"
 * caption to pick that page.
 */
using System.ComponentModel.Design;
using System.Drawing;
using DevExpress.Utils;
using System.Windows.Forms;
using DevExpress.Utils.Controls;

namespace DevExpress.Utils.Design {
	public class PropertiesEditorDesigner : BaseDesigner {
		PropertiesEditorForm editor;
		public PropertiesEditorDesigner(PropertiesEditorForm editor) {
			this.editor = editor;
		}
		public override void Dispose() {
			editor = null;
			base.Dispose();
		}
		static object imagesCore;
		public static object Images {
			get {
				// Loaded once from an embedded image strip cut into 16x16 images and kept in a
				// static field shared by all designers. Index 0 is the options icon, 1 properties
				// and 2 appearances.
				if(imagesCore == null)
					imagesCore = ImageHelper.CreateImageCollectionFromResources("DevExpress.Design.Utils.PropertiesEditor.icons16x16.png", typeof(PropertiesEditorDesigner).Assembly, new Size(16, 16));
				return imagesCore;
			}
		}
		public static Image PropertiesImage {
			get {
				return ImageCollection.GetImageListImage(Images, 1);
			}
		}
		public static Image OptionsImage {
			get {
				return ImageCollection.GetImageListImage(Images, 0);
			}
		}
		public static Image AppearancesImage {
			get {
				return ImageCollection.GetImageListImage(Images, 2);
			}
		}
		protected override object SmallImageList { get { return Images; } }
		protected override void CreateGroups() {
			Groups.Clear();
			DesignerGroup group = Groups.Add(string.Empty);
			group.Add("Main", null, typeof(PropertiesFrame), null, PropertiesImage);
			if (!(editor is null) && editor.EditingObjectContainsRepositoryItem()) {
				group.Add("Options", null, typeof(PropertiesFrame), null, OptionsImage);
			}
			group.Add("Appearances", null, typeof(AppearancesFrame), null, AppearancesImage);
		}
	}
}
