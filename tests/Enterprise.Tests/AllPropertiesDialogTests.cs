using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DesignTimeHost;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors.Design;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using Xunit;

namespace Enterprise.Tests {
	/// <summary>
	/// Each test runs with a new empty temp directory as the current directory, restored on
	/// Dispose. This keeps files a test writes under a relative path away from other tests.
	/// </summary>
	public class AllPropertiesDialogTests : IDisposable {
		readonly string oldDirectory = Environment.CurrentDirectory;
		public AllPropertiesDialogTests() {
			string dir = Path.Combine(Path.GetTempPath(), "p2-" + Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			Environment.CurrentDirectory = dir;
		}
		public void Dispose() {
			Environment.CurrentDirectory = oldDirectory;
		}
		static string Templates {
			get { return AppearanceObjectEditorViewModel.PathToTemplates; }
		}

		/// <summary>
		/// Drives modal dialogs. A timer polls the top visible form and runs the queued steps in
		/// order, each form at most once.
		/// </summary>
		class FormDriver {
			readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> steps = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
			readonly HashSet<Form> handled = new HashSet<Form>();
			Exception error;
			DateTime deadline;
			public FormDriver On<T>(Action<T> action, string text = null) where T : Form {
				// The match needs the exact form type, not a subclass, plus the caption when one
				// is given.
				steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.GetType() == typeof(T) && (text == null || f.Text == text), f => action((T)f)));
				return this;
			}
			public void Run(Action show) {
				// After 60 seconds, or once a step throws, each later tick closes the top form, so
				// show() can return and the error is reported.
				deadline = DateTime.Now.AddSeconds(60);
				using(var timer = new Timer { Interval = 50 }) {
					timer.Tick += Tick;
					timer.Start();
					show();
				}
				// Rethrows with the original stack trace. Only the first error is kept.
				if(error != null)
					ExceptionDispatchInfo.Capture(error).Throw();
				// Every queued step must have run.
				Assert.Empty(steps);
			}
			void Tick(object sender, EventArgs e) {
				// The last visible open form is taken as the top one.
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible);
				if(top == null)
					return;
				if(error == null && DateTime.Now > deadline)
					error = new TimeoutException("No step for " + top.Text);
				if(error != null) {
					top.Close();
					return;
				}
				// A form that does not match the head step is left alone until the timeout.
				if(steps.Count == 0 || handled.Contains(top) || !steps.Peek().Key(top))
					return;
				var step = steps.Dequeue();
				handled.Add(top);
				// Posted so the step runs after Tick returns. A step that opens another modal
				// dialog waits in that dialog's message loop, where the timer still ticks and
				// drives it.
				top.BeginInvoke(new Action(() => {
					try {
						step.Value(top);
					} catch(Exception ex) {
						if(error == null)
							error = ex;
					}
				}));
			}
		}
		/// <summary>
		/// Returns all descendants, each control before its children.
		/// </summary>
		static IEnumerable<T> Find<T>(Control control) {
			return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Find<Control>(x))).OfType<T>();
		}
		static PropertyGrid Grid(Control control) {
			return Find<PropertyGrid>(control).First();
		}
		static IEnumerable<GridItem> Descendants(GridItem item) {
			return item.GridItems.Cast<GridItem>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
		}
		/// <summary>
		/// Climbs from the selected item to the root, then follows the dotted path. Each level is
		/// expanded first so its children exist. The first property with a matching label anywhere
		/// below is taken.
		/// </summary>
		static GridItem Item(PropertyGrid grid, string path) {
			GridItem root = grid.SelectedGridItem;
			while(root.Parent != null)
				root = root.Parent;
			GridItem item = root;
			foreach(string label in path.Split('.')) {
				item.Expanded = true;
				item = Descendants(item).First(x => x.GridItemType == GridItemType.Property && x.Label == label);
			}
			return item;
		}
		static void SetValue(GridItem item, object value) {
			// Writes through the descriptor to the item's own instance, which is the nested object
			// for nested items.
			item.PropertyDescriptor.SetValue(((ITypeDescriptorContext)item).Instance, value);
		}
		/// <summary>
		/// Answers the editor service itself and passes other requests to the grid item. Drop-downs
		/// do nothing, so only dialog editors work here.
		/// </summary>
		class EditorService : IWindowsFormsEditorService, IServiceProvider {
			readonly IServiceProvider item;
			public EditorService(GridItem item) {
				this.item = (IServiceProvider)item;
			}
			public object GetService(Type serviceType) {
				return serviceType == typeof(IWindowsFormsEditorService) ? this : item.GetService(serviceType);
			}
			public DialogResult ShowDialog(Form dialog) {
				return dialog.ShowDialog();
			}
			public void DropDownControl(Control control) {
			}
			public void CloseDropDown() {
			}
		}
		static object EditValue(GridItem item) {
			var editor = (UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
			return editor.EditValue((ITypeDescriptorContext)item, new EditorService(item), item.Value);
		}
		static void ClickPage(Form form, string caption) {
			Find<DesignerNavBar>(form).Single().Items.OfType<ToolStripButton>().Single(x => x.Text == caption).PerformClick();
		}
		static Control.ControlCollection Click(Form form, string text) {
			Find<Button>(form).Single(x => x.Text == text).PerformClick();
			return form.Controls;
		}
		static void Answer(Form inputBox, string text) {
			Find<TextBox>(inputBox).Single().Text = text;
			Click(inputBox, "OK");
		}
		/// <summary>
		/// The component is sited on a design surface so the dialog has a designer host.
		/// </summary>
		static void ShowAllProperties(IComponent component) {
			var services = new ServiceContainer();
			services.AddService(typeof(System.Windows.Forms.Design.IUIService), new DesignerUIService());
			using(var surface = new DesignSurface(services)) {
				surface.BeginLoad(typeof(Form));
				var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				host.Container.Add(component, "component1");
				AppearancesDemo.ShowAllProperties(surface, component);
			}
		}
		static SampleGrid ShowSampleGrid(FormDriver driver) {
			SampleGrid grid = null;
			var services = new ServiceContainer();
			services.AddService(typeof(System.Windows.Forms.Design.IUIService), new DesignerUIService());
			using(var surface = new DesignSurface(services)) {
				surface.BeginLoad(typeof(Form));
				grid = AppearancesDemo.AddSampleGrid(surface);
				driver.Run(() => AppearancesDemo.ShowAllProperties(surface, grid));
			}
			return grid;
		}

		[Fact]
		public void AllPropertiesEditsTheComponentOnTheMainAndAppearancesPages() {
			string[] appearanceNames = null;
			object[] selected = null;
			SampleGrid grid = ShowSampleGrid(new FormDriver().On<PropertiesEditorForm>(form => {
				Assert.Equal("sampleGrid1", form.Text);
				SetValue(Item(Grid(form), "Caption"), "Orders");
				ClickPage(form, "Appearances");
				ListBox list = Find<ListBox>(form).Single();
				appearanceNames = list.Items.Cast<string>().ToArray();
				list.ClearSelected();
				// Index 2 is Appearances.Row, so ForeColor is set on Row only.
				list.SelectedIndex = 2;
				SetValue(Item(Grid(form), "ForeColor"), Color.Red);
				// Adding index 1 (HeaderPanel) makes a multiple selection, which the grid shows as
				// both objects.
				list.SetSelected(1, true);
				selected = Grid(form).SelectedObjects;
				form.Close();
			}));
			Assert.Equal("Orders", grid.Caption);
			Assert.Equal(new[] { "Appearance", "Appearances.HeaderPanel", "Appearances.Row" }, appearanceNames);
			Assert.Equal(Color.Red, grid.Appearances.Row.ForeColor);
			Assert.Equal(Color.Empty, grid.Appearance.ForeColor);
			Assert.Equal(new object[] { grid.Appearances.HeaderPanel, grid.Appearances.Row }, selected);
		}

		[Fact]
		public void SearchShowsMatchingPropertiesOfNestedObjectsAndEditsThem() {
			string[] topLabels = null;
			SampleGrid grid = ShowSampleGrid(new FormDriver().On<PropertiesEditorForm>(form => {
				// The search box is the TextBox whose grandparent is the FramePropertyGrid.
				Find<TextBox>(form).Single(x => x.Parent.Parent is FramePropertyGrid).Text = "forecolor";
				PropertyGrid pg = Grid(form);
				GridItem root = pg.SelectedGridItem;
				while(root.Parent != null)
					root = root.Parent;
				topLabels = Descendants(root).Where(x => x.GridItemType == GridItemType.Property && x.Parent.GridItemType != GridItemType.Property).Select(x => x.Label).ToArray();
				SetValue(Item(pg, "Appearances.HeaderPanel.ForeColor"), Color.Navy);
				form.Close();
			}));
			Assert.Equal(new[] { "Appearance", "Appearances" }, topLabels.OrderBy(x => x));
			Assert.Equal(Color.Navy, grid.Appearances.HeaderPanel.ForeColor);
		}

		[Fact]
		public void FilterIsShownAsTextWithColumnCaptions() {
			string text = null;
			ShowSampleGrid(new FormDriver().On<PropertiesEditorForm>(form => {
				GridItem item = Item(Grid(form), "RowCriteria");
				text = item.PropertyDescriptor.Converter.ConvertToString((ITypeDescriptorContext)item, item.Value);
				form.Close();
			}));
			// Field names are shown as the grid's column captions.
			Assert.Equal("[Unit Price] Is greater than 10 And [Product Name] Does not equal 'Chai'", text);
		}

		class FilteredWithoutColumns : Component, IFilteredComponentBase {
			[TypeConverter(typeof(FilterTypeConverter))]
			public CriteriaOperator RowCriteria { get; set; }
		}
		[Fact]
		public void FilterOfAComponentWithoutColumnsIsShownAsCriteria() {
			var component = new FilteredWithoutColumns { RowCriteria = new GroupOperator(GroupOperatorType.Or, new BinaryOperator("Name", "O'Neil", BinaryOperatorType.Equal), new GroupOperator(GroupOperatorType.And, new BinaryOperator("Age", 30, BinaryOperatorType.GreaterOrEqual), new BinaryOperator("Age", 40, BinaryOperatorType.Less))) };
			using(var pg = new PropertyGrid { SelectedObject = component }) {
				GridItem item = Item(pg, "RowCriteria");
				// Without columns, field names are shown in brackets, the quote is doubled and the
				// inner group is put in parentheses.
				Assert.Equal("[Name] = 'O''Neil' Or ([Age] >= 30 And [Age] < 40)", item.PropertyDescriptor.Converter.ConvertToString((ITypeDescriptorContext)item, item.Value));
			}
		}

		[Fact]
		public void AppearanceIsEditedSavedAsTemplateAndAppliedToAnother() {
			SampleGrid grid = ShowSampleGrid(new FormDriver()
				.On<PropertiesEditorForm>(form => {
					// The first editor edits grid.Appearance and must return the same object. The
					// second, opened on the next line, edits the row appearance.
					Assert.Same(Item(Grid(form), "Appearance").Value, EditValue(Item(Grid(form), "Appearance")));
					EditValue(Item(Grid(form), "Appearances.Row"));
					form.Close();
				})
				.On<AppearanceObjectEditorForm>(editor => {
					SetValue(Item(Grid(editor), "ForeColor"), Color.Maroon);
					Click(editor, "Save as Template...");
					Click(editor, "OK");
				})
				.On<Form>(input => Answer(input, "Warm"), "Appearance Name")
				.On<AppearanceObjectEditorForm>(editor => {
					ListBox templates = Find<ListBox>(editor).Single();
					// The list holds the row's own entry and then the template just saved.
					Assert.Equal(new[] { "SampleGridAppearances - Row", "Warm" }, templates.Items.Cast<object>().Select(x => x.ToString()));
					templates.SelectedIndex = 1;
					Click(editor, "OK");
				}));
			Assert.Equal(Color.Maroon, grid.Appearance.ForeColor);
			Assert.Equal(Color.LightYellow, grid.Appearance.BackColor);
			Assert.True(File.Exists(Path.Combine(Templates, "Warm.xml")));
			Assert.Equal(Color.Maroon, grid.Appearances.Row.ForeColor);
			Assert.Equal(Color.LightYellow, grid.Appearances.Row.BackColor);
			Assert.True(grid.Appearances.Row.Options.UseBackColor);
			Assert.False(grid.Appearances.Row.Options.UseFont);
		}

		[Fact]
		public void TemplateIsSavedRenamedAndDeleted() {
			Directory.CreateDirectory(Templates);
			var template = new AppearanceObjectEditorModel { TemplateName = "Cold" };
			template.AppearanceObject.BackColor = Color.LightBlue;
			new DevExpress.Utils.Serializing.XmlXtraSerializer().SerializeObject(template, Path.Combine(Templates, "Cold.xml"), "AppearanceObject");
			bool deletableAfterSave = false;
			SampleGrid grid = ShowSampleGrid(new FormDriver()
				.On<PropertiesEditorForm>(form => {
					EditValue(Item(Grid(form), "Appearance"));
					form.Close();
				})
				.On<AppearanceObjectEditorForm>(editor => {
					Find<ListBox>(editor).Single().SelectedIndex = 1;
					SetValue(Item(Grid(editor), "ForeColor"), Color.White);
					Click(editor, "Save");
					// After Save, the saved template can be deleted and has nothing left to save.
					deletableAfterSave = Find<Button>(editor).Single(x => x.Text == "Delete").Enabled && !Find<Button>(editor).Single(x => x.Text == "Save").Enabled;
					Click(editor, "Rename...");
					Assert.True(File.Exists(Path.Combine(Templates, "Frost.xml")));
					Assert.False(File.Exists(Path.Combine(Templates, "Cold.xml")));
					Click(editor, "Delete");
					Assert.Equal(new[] { "SampleGrid - Appearance" }, Find<ListBox>(editor).Single().Items.Cast<object>().Select(x => x.ToString()));
					// Cancel leaves the grid's appearance as it was: LightYellow back colour, no
					// fore colour.
					Click(editor, "Cancel");
				})
				.On<Form>(input => Answer(input, "Frost"), "Appearance Name")
				.On<Form>(message => Click(message, "Yes"), "Delete Template"));
			Assert.True(deletableAfterSave);
			// Renaming and deleting leave no template file behind.
			Assert.Empty(Directory.GetFiles(Templates));
			Assert.Equal(Color.LightYellow, grid.Appearance.BackColor);
			Assert.Equal(Color.Empty, grid.Appearance.ForeColor);
		}

		[Designer(typeof(SampleGridDesigner))]
		class EditorComponent : Component {
			[TypeConverter(typeof(ExpandableObjectConverter)), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();
			public object AppearanceSource { get; set; }
		}
		[Fact]
		public void ComponentWithARepositoryItemOpensOnItsOptionsAndWithoutAppearancesShowsAnEmptyList() {
			var component = new EditorComponent();
			object optionsObject = null;
			int appearanceCount = -1;
			new FormDriver().On<PropertiesEditorForm>(form => {
				optionsObject = Grid(form).SelectedObject;
				ClickPage(form, "Appearances");
				appearanceCount = Find<ListBox>(form).Single().Items.Count;
				form.Close();
			}).Run(() => ShowAllProperties(component));
			Assert.Same(component.Properties, optionsObject);
			Assert.Equal(0, appearanceCount);
			// Opening the dialog must not leave the repository item sited.
			Assert.Null(component.Properties.Site);
		}
	}
}
