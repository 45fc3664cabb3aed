// Stands in for DevExpress.XtraBars.PopupMenu (DevExpress.XtraBars): a context menu of bar items.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars {
	public class PopupMenu : Component {
		readonly ContextMenuStrip menu = new ContextMenuStrip();
		readonly List<BarItem> items = new List<BarItem>();
		public PopupMenu() { }
		public PopupMenu(IContainer container) {
			container.Add(this);
		}
		public BarManager Manager { get; set; }
		public IList<BarItem> Items { get { return items; } }
		/// <summary>
		/// Returns void here, unlike DevExpress, which returns the new BarItemLink.
		/// </summary>
		public void AddItem(BarItem item) {
			items.Add(item);
			menu.Items.Add(item.MenuItem);
		}
		public void ShowPopup(Control owner, Point location) {
			menu.Show(owner, location);
		}
	}
}
