using System.ComponentModel.Design;

namespace DevExpress.Utils.Design {
	public class BaseComponentDesigner : ComponentDesigner {
		DesignerActionListCollection actionLists;
		public override DesignerActionListCollection ActionLists {
			get {
				if(actionLists == null) {
					actionLists = new DesignerActionListCollection();
					RegisterActionLists(actionLists);
				}
				return actionLists;
			}
		}
		protected virtual void RegisterActionLists(DesignerActionListCollection list) {
			DXSmartTagsHelper.CreateDefaultLinks(this, list);
		}
	}
}
