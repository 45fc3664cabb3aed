// Does Visual Studio's part for 001's "All Properties" dialog: a component with appearances and a filter on a design surface, opened through its designer's smart-tag action.
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors.Filtering;

namespace DesignTimeHost {
	[Designer(typeof(SampleGridDesigner))]
	public class SampleGrid : Component, IFilteredComponent {
		readonly AppearanceObject appearance = new AppearanceObject();
		readonly SampleGridAppearances appearances = new SampleGridAppearances();
		[Editor(typeof(AppearanceObjectUITypeEditor), typeof(UITypeEditor))]
		public AppearanceObject Appearance {
			get { return appearance; }
		}
		public SampleGridAppearances Appearances {
			get { return appearances; }
		}
		public string Caption { get; set; }
		[TypeConverter(typeof(FilterTypeConverter))]
		public CriteriaOperator RowCriteria { get; set; }
		public FilterColumnCollection CreateFilterColumnCollection() {
			return new FilterColumnCollection { new FilterColumn("ProductName", "Product Name"), new FilterColumn("UnitPrice", "Unit Price") };
		}
	}
	public class SampleGridAppearances : BaseAppearanceCollection {
		readonly AppearanceObject headerPanel, row;
		public SampleGridAppearances() {
			headerPanel = CreateAppearance("HeaderPanel");
			row = CreateAppearance("Row");
		}
		[Editor(typeof(AppearanceObjectUITypeEditor), typeof(UITypeEditor))]
		public AppearanceObject HeaderPanel {
			get { return headerPanel; }
		}
		[Editor(typeof(AppearanceObjectUITypeEditor), typeof(UITypeEditor))]
		public AppearanceObject Row {
			get { return row; }
		}
	}
	public class SampleGridDesigner : ComponentDesigner {
		public override DesignerActionListCollection ActionLists {
			get { return new DesignerActionListCollection { new PropertiesEditorActionList(Component) }; }
		}
	}
	public static class AppearancesDemo {
		public static SampleGrid AddSampleGrid(DesignSurface surface) {
			var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			var grid = (SampleGrid)host.CreateComponent(typeof(SampleGrid), "sampleGrid1");
			grid.Caption = "Products";
			grid.Appearance.BackColor = Color.LightYellow;
			grid.Appearances.HeaderPanel.Font = new Font(Control.DefaultFont, FontStyle.Bold);
			grid.RowCriteria = new GroupOperator(GroupOperatorType.And, new BinaryOperator("UnitPrice", 10, BinaryOperatorType.Greater), new BinaryOperator("ProductName", "Chai", BinaryOperatorType.NotEqual));
			return grid;
		}
		public static void ShowAllProperties(DesignSurface surface, IComponent component) {
			var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			DesignerActionListHelper.InvokeActionMethod(PropertiesEditorActionList.ActionName, host.GetDesigner(component));
		}
		public static int Run() {
			Application.EnableVisualStyles();
			var services = new ServiceContainer();
			services.AddService(typeof(System.Windows.Forms.Design.IUIService), new DesignerUIService());
			using(var surface = new DesignSurface(services)) {
				surface.BeginLoad(typeof(Form));
				ShowAllProperties(surface, AddSampleGrid(surface));
			}
			return 0;
		}
	}
}
