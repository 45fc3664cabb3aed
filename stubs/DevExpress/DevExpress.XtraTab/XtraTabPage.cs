// Stands in for DevExpress.XtraTab.XtraTabPage (DevExpress.XtraEditors): a tab page that can be hidden from its tab control.
using System.Windows.Forms;

namespace DevExpress.XtraTab {
	public class XtraTabPage : TabPage {
		TabControl owner;
		int index;
		public bool PageVisible {
			get { return Parent != null; }
			set {
				if(value == PageVisible)
					return;
				if(value) {
					owner.TabPages.Insert(System.Math.Min(index, owner.TabPages.Count), this);
				} else {
					owner = (TabControl)Parent;
					index = owner.TabPages.IndexOf(this);
					owner.TabPages.Remove(this);
				}
			}
		}
	}
}
