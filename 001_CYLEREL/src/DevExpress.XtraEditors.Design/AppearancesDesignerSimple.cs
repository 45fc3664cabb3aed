using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTab;

namespace DevExpress.XtraEditors.Design {
	public abstract class AppearancesDesignerSimple : XtraPGFrame {
		protected ListBox lbcAppearances = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, SelectionMode = SelectionMode.MultiExtended };
		readonly AppearancePreview preview = new AppearancePreview { Dock = DockStyle.Bottom, Height = 80 };
		protected AppearancesDesignerSimple() {
			pnlMain.Controls.Add(lbcAppearances);
			pgContainer.Controls.Add(preview);
			lbcAppearances.SelectedIndexChanged += (s, e) => SetSelectedObject();
			pgMain.PropertyGrid.PropertyValueChanged += (s, e) => preview.Invalidate();
		}
		protected AppearancePreview Preview {
			get { return preview; }
		}
		protected abstract BaseAppearanceCollection Appearances { get; }
		protected abstract object[] SelectedObjects { get; }
		protected abstract void InitAppearanceList(BaseAppearanceCollection appCollection);
		protected abstract XtraTabControl CreateTab();
		protected override object SelectedObject {
			get { return null; }
		}
		protected virtual void SetSelectedObject() {
			pgMain.SelectedObjects = SelectedObjects;
		}
		public override void InitComponent() {
			base.InitComponent();
			CreateTab();
			InitAppearanceList(Appearances);
		}
	}
}
