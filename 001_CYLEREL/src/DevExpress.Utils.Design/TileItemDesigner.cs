using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DevExpress.Utils.Design {
	public class TileItemDesigner : BaseComponentDesigner {
		protected override void RegisterActionLists(DesignerActionListCollection list) {
			list.Add(new TileItemActionList(this));
			base.RegisterActionLists(list);
		}
		public void EditTableLayout() {
			using(var form = new Form { Text = "Table Layout", ClientSize = new Size(560, 360), StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false }) {
				form.Controls.Add(new TileItemTableLayoutEditorControl { Dock = DockStyle.Fill, TableOwner = Component });
				var changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
				if(changeService != null)
					changeService.OnComponentChanging(Component, null);
				var uiService = GetService(typeof(IUIService)) as IUIService;
				if(uiService != null)
					uiService.ShowDialog(form);
				else
					form.ShowDialog();
				if(changeService != null)
					changeService.OnComponentChanged(Component, null, null, null);
			}
		}
		class TileItemActionList : DesignerActionList {
			readonly TileItemDesigner designer;
			public TileItemActionList(TileItemDesigner designer) : base(designer.Component) {
				this.designer = designer;
			}
			public override DesignerActionItemCollection GetSortedActionItems() {
				return new DesignerActionItemCollection { new DesignerActionMethodItem(this, "EditTableLayout", "Edit Table Layout") };
			}
			public void EditTableLayout() {
				designer.EditTableLayout();
			}
		}
	}
}
