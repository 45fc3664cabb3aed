using System.Windows.Forms;
using DevExpress.XtraEditors.Design;
using DevExpress.XtraTab;

namespace DevExpress.XtraEditors.Frames {
	public static class FramesUtils {
		public static XtraTabControl CreateTabProperty(XtraFrame frame, Control[] controls, string[] captions) {
			Control parent = controls[0].Parent ?? frame;
			var tab = new XtraTabControl { Dock = DockStyle.Fill };
			for(int i = 0; i < controls.Length; i++) {
				var page = new TabPage(captions[i]);
				controls[i].Dock = DockStyle.Fill;
				page.Controls.Add(controls[i]);
				tab.TabPages.Add(page);
			}
			parent.Controls.Add(tab);
			tab.BringToFront();
			return tab;
		}
	}
}
