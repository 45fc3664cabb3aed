// Stands in for DevExpress.XtraBars.BarItem (DevExpress.XtraBars): a command of bars and menus, shown as a menu item.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraBars {
	/// <summary>
	/// This stub shows the item only as a WinForms menu item, unlike DevExpress, whose items appear
	/// in bars through links.
	/// </summary>
	public class BarItem {
		readonly ToolStripMenuItem menuItem = new ToolStripMenuItem();
		public BarItem(BarManager manager, string caption) {
			Manager = manager;
			menuItem.Text = caption;
			menuItem.Click += (s, e) => PerformClick();
		}
		public BarManager Manager { get; private set; }
		public string Caption { get { return menuItem.Text; } }
		public object Tag { get; set; }
		public ToolStripItem MenuItem { get { return menuItem; } }
		public event EventHandler<ItemClickEventArgs> ItemClick;
		public void PerformClick() {
			if(ItemClick != null)
				ItemClick(this, new ItemClickEventArgs(this));
		}
	}
}
