// Does the part of Visual Studio's form designer that shows 001's components on the design surface with their smart-tag actions (invoked by name: Mono leaves DesignerActionMethodItem.Invoke unimplemented).
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.TableLayout;

namespace DesignTimeHost {
	public static class ComponentsWindow {
		public static Form Create(DesignSurface surface) {
			var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			var root = (Control)host.RootComponent;
			host.CreateComponent(typeof(SvgImageCollection), "svgImageCollection1");
			host.CreateComponent(typeof(DPIAwareImageCollection), "dpiAwareImageCollection1");
			var tileControl = (TileControl)host.CreateComponent(typeof(TileControl), "tileControl1");
			tileControl.SetBounds(8, 8, 280, 160);
			root.Controls.Add(tileControl);
			var tileItem = (TileItem)host.CreateComponent(typeof(TileItem), "tileItem1");
			tileItem.OptionsTableLayout.Rows.Add(new TableRowDefinition());
			tileItem.OptionsTableLayout.Rows.Add(new TableRowDefinition());
			tileItem.OptionsTableLayout.Columns.Add(new TableColumnDefinition());
			tileItem.Elements.Add(new TileItemElement { Text = "tileItem1" });
			tileControl.AddItem(tileItem);
			var listBox = (ListBox)host.CreateComponent(typeof(ListBox), "listBox1");
			listBox.SetBounds(8, 176, 280, 80);
			root.Controls.Add(listBox);
			host.CreateComponent(typeof(BehaviorManager), "behaviorManager1");
			var form = new Form { Text = "DesignTimeHost - " + root.Site.Name, ClientSize = new Size(720, 420) };
			var smartTags = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 240, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
			foreach(IComponent component in host.Container.Components.Cast<IComponent>().Where(x => x != root)) {
				var lists = host.GetDesigner(component) is ComponentDesigner ? ((ComponentDesigner)host.GetDesigner(component)).ActionLists : null;
				if(lists == null || lists.Count == 0)
					continue;
				smartTags.Controls.Add(new Label { Text = component.Site.Name, AutoSize = true, Font = new Font(form.Font, FontStyle.Bold) });
				foreach(DesignerActionList list in lists)
					foreach(DesignerActionMethodItem item in list.GetSortedActionItems().OfType<DesignerActionMethodItem>()) {
						var button = new Button { Text = item.DisplayName, Width = 210 };
						var method = list.GetType().GetMethod(item.MemberName);
						var actionList = list;
						button.Click += (s, e) => method.Invoke(actionList, null);
						smartTags.Controls.Add(button);
					}
			}
			var view = (Control)surface.View;
			view.Dock = DockStyle.Fill;
			form.Controls.Add(view);
			form.Controls.Add(smartTags);
			return form;
		}
	}
}
