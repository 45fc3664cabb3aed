using System.ComponentModel;
using System.ComponentModel.Design;

namespace DevExpress.Utils.Design {
	public static class BaseDesignerActionListGlyphHelper {
		public static void HideSmartPanel(IComponent component) {
			DesignerActionUIService service = component == null || component.Site == null ? null : component.Site.GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
			if(service != null)
				service.HideUI(component);
		}
	}
}
