using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Design {
	public class DesignerNavBar : ToolStrip {
		readonly List<DesignerNavBarElement> elements = new List<DesignerNavBarElement>();
		public DesignerNavBar() {
			Dock = DockStyle.Left;
			AutoSize = false;
			Width = 150;
			GripStyle = ToolStripGripStyle.Hidden;
			LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
		}
		public List<DesignerNavBarElement> Elements {
			get { return elements; }
		}
		public event Action<DesignerItem> ItemClick;
		public void Fill(IEnumerable<DesignerGroup> groups, object smallImages) {
			Items.Clear();
			elements.Clear();
			int index = 0;
			foreach(DesignerGroup group in groups) {
				var element = new DesignerNavBarElement(group.Caption);
				elements.Add(element);
				Items.Add(element);
				foreach(DesignerItem item in group) {
					var button = new ToolStripButton(item.Caption, item.SmallImage ?? ImageCollection.GetImageListImage(smallImages, index++)) {
						Tag = item, ToolTipText = item.Description, AutoSize = false, Size = new Size(Width - 4, 28),
						ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText
					};
					button.Click += (s, e) => {
						if(ItemClick != null)
							ItemClick((DesignerItem)((ToolStripItem)s).Tag);
					};
					Items.Add(button);
				}
			}
		}
		public void SetSelected(DesignerItem item) {
			foreach(ToolStripItem button in Items) {
				if(button is ToolStripButton)
					((ToolStripButton)button).Checked = button.Tag == item;
			}
		}
	}
}
