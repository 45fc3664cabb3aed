using System.ComponentModel;
using System.ComponentModel.Design;

namespace DevExpress.Utils.Design {
	public static class EditorContextHelperEx {
		public static void HideSmartPanel(IComponent component) {
			var actionUIService = component.Site == null ? null : component.Site.GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
			if(actionUIService != null)
				actionUIService.HideUI(component);
		}
	}
}
