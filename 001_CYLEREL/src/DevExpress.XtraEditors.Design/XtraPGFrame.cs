using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Design;

namespace DevExpress.XtraEditors.Design {
	public class XtraPGFrame : XtraFrame {
		protected LabelControl lbCaption = new LabelControl { Dock = DockStyle.Top, Height = 44 };
		protected PanelControl horzSplitter = new PanelControl { Dock = DockStyle.Top, Height = 4 };
		protected PanelControl pnlControl = new PanelControl { Dock = DockStyle.Top, Height = 8 };
		protected PanelControl pnlMain = new PanelControl { Dock = DockStyle.Left, Width = 200 };
		protected FrameSplitter splMain = new FrameSplitter { Dock = DockStyle.Left };
		protected PanelControl pgContainer = new PanelControl { Dock = DockStyle.Fill };
		protected FramePropertyGrid pgMain = new FramePropertyGrid { Dock = DockStyle.Fill };
		public XtraPGFrame() {
			lbCaption.Appearance.Font = new Font("Segoe UI Light", 20F);
			lbCaption.Appearance.Options.UseTextOptions = true;
			lbCaption.Appearance.TextOptions.VAlignment = VertAlignment.Bottom;
			pgContainer.Controls.Add(pgMain);
			Controls.AddRange(new Control[] { pgContainer, splMain, pnlMain, pnlControl, horzSplitter, lbCaption });
		}
		protected virtual object SelectedObject {
			get { return EditingObject; }
		}
		public override void InitComponent() {
			base.InitComponent();
			lbCaption.Text = DesignerItem == null ? string.Empty : DesignerItem.Caption;
			UpdatePropertyGridSite();
			RefreshPropertyGrid();
		}
		protected virtual void UpdatePropertyGridSite() {
			IComponent component = SelectedObject as IComponent ?? EditingComponent;
			pgMain.Site = component == null ? null : component.Site;
		}
		protected void RefreshPropertyGrid() {
			pgMain.SelectedObject = SelectedObject;
		}
		protected override void StoreLayout(PropertyStore store) {
			store.AddProperty("PropertySort", pgMain.PropertyGrid.PropertySort);
		}
		protected override void RestoreLayout(PropertyStore store) {
			pgMain.PropertyGrid.PropertySort = (PropertySort)store.RestoreProperty("PropertySort", pgMain.PropertyGrid.PropertySort);
		}
	}
}
