using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DevExpress.Utils.Design {
	public class DPIAwareImageCollectionDesigner : BaseComponentDesigner {
		protected override void RegisterActionLists(DesignerActionListCollection list) {
			list.Add(new DPIAwareImageCollectionActionList(this));
			base.RegisterActionLists(list);
		}
		public void EditImages() {
			var changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if(changeService != null)
				changeService.OnComponentChanging(Component, null);
			using(var form = new DPIAwareImageCollectionEditorForm((DPIAwareImageCollection)Component)) {
				var uiService = GetService(typeof(IUIService)) as IUIService;
				if(uiService != null)
					uiService.ShowDialog(form);
				else
					form.ShowDialog();
			}
			if(changeService != null)
				changeService.OnComponentChanged(Component, null, null, null);
		}
		class DPIAwareImageCollectionActionList : DesignerActionList {
			readonly DPIAwareImageCollectionDesigner designer;
			public DPIAwareImageCollectionActionList(DPIAwareImageCollectionDesigner designer) : base(designer.Component) {
				this.designer = designer;
			}
			public override DesignerActionItemCollection GetSortedActionItems() {
				return new DesignerActionItemCollection { new DesignerActionMethodItem(this, "EditImages", "Edit Images") };
			}
			public void EditImages() {
				designer.EditImages();
			}
		}
	}
}
