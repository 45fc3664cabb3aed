// Stands in for DevExpress.XtraBars.BarButtonItem (DevExpress.XtraBars): a button command of bars and menus.
namespace DevExpress.XtraBars {
	public class BarButtonItem : BarItem {
		public BarButtonItem(BarManager manager, string caption) : base(manager, caption) { }
	}
}
