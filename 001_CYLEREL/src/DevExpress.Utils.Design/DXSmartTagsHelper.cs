using System.ComponentModel.Design;

namespace DevExpress.Utils.Design {
	public static class DXSmartTagsHelper {
		// DevExpress's default smart-tag links lead to its online documentation and support, which design time here has not.
		public static void CreateDefaultLinks(ComponentDesigner designer, DesignerActionListCollection actionLists) {
		}
	}
}
