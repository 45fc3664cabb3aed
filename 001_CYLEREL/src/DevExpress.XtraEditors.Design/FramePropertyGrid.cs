using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Design.Internal;

namespace DevExpress.XtraEditors.Design {
	public class FramePropertyGrid : UserControl {
		readonly TextBox searchBox = new TextBox { Dock = DockStyle.Fill };
		readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill };
		object[] objects = new object[0];
		public FramePropertyGrid() {
			var searchPanel = new Panel { Dock = DockStyle.Top, Height = searchBox.PreferredHeight + 4, Padding = new Padding(0, 0, 0, 4) };
			searchPanel.Controls.Add(searchBox);
			searchPanel.Controls.Add(new Label { Text = "Search:", Dock = DockStyle.Left, Width = 52, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
			Controls.Add(grid);
			Controls.Add(searchPanel);
			searchBox.TextChanged += (s, e) => ApplyFilter();
		}
		public PropertyGrid PropertyGrid {
			get { return grid; }
		}
		public override ISite Site {
			get { return base.Site; }
			set {
				base.Site = value;
				grid.Site = value;
			}
		}
		public object SelectedObject {
			get { return objects.FirstOrDefault(); }
			set { SelectedObjects = value == null ? new object[0] : new[] { value }; }
		}
		public object[] SelectedObjects {
			get { return objects; }
			set {
				objects = value ?? new object[0];
				ApplyFilter();
			}
		}
		public void SelectSearchPanel() {
			searchBox.Select();
		}
		void ApplyFilter() {
			string filter = searchBox.Text.Trim();
			grid.SelectedObjects = filter.Length == 0 ? objects : objects.Select(x => (object)new MyFilterObject(x, filter, true)).ToArray();
		}
	}
}
