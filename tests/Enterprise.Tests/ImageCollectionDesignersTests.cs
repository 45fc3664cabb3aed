using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DesignTimeHost;
using DevExpress.Utils;
using DevExpress.Utils.Behavior.Design;
using DevExpress.Utils.Behaviors;
using DevExpress.Utils.DragDrop;
using DevExpress.Utils.Design;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.TableLayout;
using Xunit;

namespace Enterprise.Tests {
	public class ImageCollectionDesignersTests {
		/// <summary>
		/// 16 wide and 24 high; the edit test checks the width of 16
		/// </summary>
		const string Svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"16\" height=\"24\"><rect width=\"16\" height=\"24\" fill=\"#FF0000\"/></svg>";
		/// <summary>
		/// shows the dialog modeless and lets Drive act on it and give the result, instead of a
		/// modal loop; Drive must be set before any dialog opens
		/// </summary>
		class DrivingUIService : DesignerUIService {
			public Func<Form, DialogResult> Drive;
			public override DialogResult ShowDialog(Form form) {
				// shown so the form's controls get handles and layout before Drive uses them
				form.Show();
				try {
					return Drive(form);
				} finally {
					// hidden even when Drive throws, so a failed assert leaves no form open
					form.Hide();
				}
			}
		}
		static string NewProjectFolder() {
			// a random folder per test, so tests never share project files
			string dir = Path.Combine(Path.GetTempPath(), "p3-" + Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(dir, "Properties"));
			// the project references the Utils assembly; the picker test checks that picking a
			// gallery image adds the Images one
			File.WriteAllText(Path.Combine(dir, "App1.csproj"), "<Project Sdk=\"Microsoft.NET.Sdk\"><ItemGroup><Reference Include=\"DevExpress.Utils.v18.1\" /></ItemGroup></Project>");
			return dir;
		}
		static IEnumerable<T> Find<T>(Control control) {
			// every control under the given one, depth first with each parent before its children
			return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Find<Control>(x))).OfType<T>();
		}
		static void ClickOk(Form form) {
			Find<Button>(form).First(x => x.Text == "OK").PerformClick();
		}
		// the Add button of the Behaviors editor drops down the behavior types
		static void AddBehavior(Form form, string displayName) {
			Find<Button>(form).First(x => x.Text == "Add").PerformClick();
			// the Add button's drop-down menu is only reachable through the private "addMenu"
			// field; the form must hold exactly one DXCollectionEditorContent
			var menu = (ContextMenuStrip)typeof(DXCollectionEditorContent).GetField("addMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find<DXCollectionEditorContent>(form).Single());
			menu.Items.Cast<ToolStripItem>().First(x => x.Text == displayName).PerformClick();
			// closed so the drop-down doesn't stay open
			menu.Close();
		}
		/// <summary>
		/// polls every 200 ms for a form of that type name and acts on it once
		/// </summary>
		static void WhenFormOpens(string typeName, Action<Form> act) {
			var timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) => {
				var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == typeName);
				if(dialog == null) return;
				// disposed before act, so a modal loop that act opens can't fire this tick again
				timer.Dispose();
				act(dialog);
			};
			timer.Start();
		}
		static void WhenFileDialogOpens(params string[] fileNames) {
			WhenFormOpens("DialogForm", dialog => {
				// the editable name box of the file dialog takes several files, each in quotes,
				// separated by spaces
				Find<ComboBox>(dialog).First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = string.Join(" ", fileNames.Select(x => "\"" + x + "\""));
				// the Open button may carry an "&" mnemonic
				Find<Button>(dialog).First(x => x.Text == "Open" || x.Text == "&Open").PerformClick();
			});
		}

		[Fact]
		public void SvgImagesLoadFromDiskAndProjectResXThenClear() {
			string dir = NewProjectFolder();
			File.WriteAllText(Path.Combine(dir, "add.svg"), Svg);
			File.WriteAllText(Path.Combine(dir, "home.svg"), Svg);
			// the project resources then hold "home", an SvgImage read from home.svg
			using(var writer = new ResXResourceWriter(Path.Combine(dir, "Properties", "Resources.resx")))
				writer.AddResource(new ResXDataNode("home", new ResXFileRef(Path.Combine(dir, "home.svg"), typeof(SvgImage).AssemblyQualifiedName)));
			var ui = new DrivingUIService();
			using(var surface = Program.CreateSurface(dir, ui)) {
				var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				var collection = (SvgImageCollection)host.CreateComponent(typeof(SvgImageCollection), "svgImageCollection1");
				var actions = (SvgImageCollectionDesignerActionList)((SvgImageCollectionDesigner)host.GetDesigner(collection)).ActionLists[0];
				for(int i = 0; i < 2; i++) {
					// armed before each load, as one arming answers one file dialog; the second
					// copy of add.svg is named "add1"
					WhenFileDialogOpens(Path.Combine(dir, "add.svg"));
					actions.LoadFromDisk();
				}
				// Drive is replaced before each action so it answers that action's dialog
				ui.Drive = form => {
					var items = Find<ListBox>(form).Single();
					Assert.Equal(new[] { "home" }, items.Items.Cast<string>());
					items.SelectedItem = "home";
					ClickOk(form);
					return form.DialogResult;
				};
				actions.LoadFromProjectResources();
				ui.Drive = form => {
					var gallery = Find<ListView>(form).Single();
					// two gallery images are picked; they arrive as the fourth and fifth entries
					gallery.Items[2].Selected = gallery.Items[3].Selected = true;
					ClickOk(form);
					return form.DialogResult;
				};
				actions.LoadFromDXGallery();
				Assert.Equal(new[] { "add", "add1", "home", "edit", "home" }, collection.ImageInfos.Select(x => x.Name));
				Assert.Equal("image://images/actions/edit.svg", ((DXGallerySvgImageInfo)collection.ImageInfos[3]).Uri);
				// the higher index goes first, so index 3 still names the same entry when it is
				// removed
				collection.ImageInfos.RemoveAt(4);
				collection.ImageInfos.RemoveAt(3);
				ui.Drive = form => {
					// the second entry, "add1", is removed in the editor
					Find<ListView>(form).Single().Items[1].Selected = true;
					Find<Button>(form).First(x => x.Text == "Remove").PerformClick();
					ClickOk(form);
					return form.DialogResult;
				};
				actions.Edit();
				Assert.Equal(new[] { "add", "home" }, collection.ImageInfos.Select(x => x.Name));
				// 16 is the width given in the svg text
				Assert.Equal(16, collection.ImageInfos[1].Bitmap.SvgImage.Width);
				var projectImage = (ProjectSvgImageInfo)collection.ImageInfos[1];
				// the resource class is found under the project's folder name and Properties
				Assert.Equal("App1.Properties.Resources", projectImage.ResourceType.FullName);
				actions.Clear();
				Assert.Equal(0, collection.Count);
			}
		}
	
		[Fact]
		public void SvgImagesOfOneNameImportedFromTwoFoldersGetUniqueNames() {
			string dir = NewProjectFolder();
			foreach(string folder in new[] { "a", "b" }) {
				Directory.CreateDirectory(Path.Combine(dir, folder));
				File.WriteAllText(Path.Combine(dir, folder, "add.svg"), Svg);
			}
			using(var writer = new ResXResourceWriter(Path.Combine(dir, "Properties", "Resources.resx")))
				writer.AddResource(new ResXDataNode("home", new ResXFileRef(Path.Combine(dir, "a", "add.svg"), typeof(SvgImage).AssemblyQualifiedName)));
			var ui = new DrivingUIService();
			// filled inside Drive and checked once the surface is gone
			string[] names = null;
			using(var surface = Program.CreateSurface(dir, ui)) {
				var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				var collection = (SvgImageCollection)host.CreateComponent(typeof(SvgImageCollection), "svgImageCollection1");
				var actions = (SvgImageCollectionDesignerActionList)((SvgImageCollectionDesigner)host.GetDesigner(collection)).ActionLists[0];
				ui.Drive = form => {
					// armed inside Drive, as the file dialog opens from this form's Import button;
					// both files are named add.svg
					WhenFileDialogOpens(Path.Combine(dir, "a", "add.svg"), Path.Combine(dir, "b", "add.svg"));
					Find<Button>(form).First(x => x.Text == "Import...").PerformClick();
					names = Find<ListBox>(form).Single().Items.Cast<string>().ToArray();
					// Cancel adds nothing; the test only reads the names the list shows: the
					// second add.svg becomes "add1" beside the existing "home"
					return DialogResult.Cancel;
				};
				actions.LoadFromProjectResources();
			}
			Assert.Equal(new[] { "add", "add1", "home" }, names);
		}

		/// <summary>
		/// the project image's resource name "home-1" is expected as "home_1" in the generated call
		/// </summary>
		[Fact]
		public void SerializerAddsEachKindOfSvgImageToInitializeComponent() {
			string dir = NewProjectFolder();
			File.WriteAllText(Path.Combine(dir, "add.svg"), Svg);
			using(var surface = Program.CreateSurface(dir, new DrivingUIService())) {
				var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				var collection = (SvgImageCollection)host.CreateComponent(typeof(SvgImageCollection), "svgImageCollection1");
				var bitmap = SvgBitmap.FromFile(Path.Combine(dir, "add.svg"));
				// images from disk go through CodeDomSerializerBase.SerializeToResourceExpression, which Mono's System.Design leaves unimplemented
				collection.ImageInfos.Add(new ProjectSvgImageInfo("home", bitmap, typeof(ImageCollectionDesignersTests)) { ResourceName = "home-1" });
				collection.ImageInfos.Add(new DXGallerySvgImageInfo("edit", bitmap, "image://images/actions/edit.svg"));
				string text = GeneratedCode.InitializeComponent(surface);
				Assert.Contains("// svgImageCollection1", text);
				Assert.Contains("this.svgImageCollection1.Add(\"home\", \"home_1\", typeof(Enterprise.Tests.ImageCollectionDesignersTests));", text);
				Assert.Contains("this.svgImageCollection1.Add(\"edit\", \"image://images/actions/edit.svg\");", text);
			}
		}
	
		[Fact]
		public void ImagePickerGivesProjectResourceAndGalleryImages() {
			string dir = NewProjectFolder();
			// an 8×8 png listed as project resource "logo"
			new Bitmap(8, 8).Save(Path.Combine(dir, "logo.png"));
			using(var writer = new ResXResourceWriter(Path.Combine(dir, "Properties", "Resources.resx")))
				writer.AddResource(new ResXDataNode("logo", new ResXFileRef(Path.Combine(dir, "logo.png"), typeof(Bitmap).AssemblyQualifiedName)));
			var ui = new DrivingUIService();
			using(var surface = Program.CreateSurface(dir, ui)) {
				var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				var pictureBox = host.CreateComponent(typeof(PictureBox), "pictureBox1");
				// the helper serves both as the context and as the service provider of EditValue
				var context = new EditorContextHelper(host.GetDesigner(pictureBox), TypeDescriptor.GetProperties(pictureBox)["Image"]);
				ui.Drive = form => {
					Find<ListBox>(form).Single().SelectedItem = "logo";
					ClickOk(form);
					return form.DialogResult;
				};
				Assert.Equal(new Size(8, 8), ((Image)new DXImageEditor().EditValue(context, context, null)).Size);
				ui.Drive = form => {
					var tabs = Find<TabControl>(form).Single();
					// the third tab holds the list of images used below
					tabs.SelectedIndex = 2;
					var gallery = Find<ListView>(form).Single();
					// waits up to 500 × 10 ms until the first gallery item exists and has its Tag
					for(int i = 0; i < 500 && (gallery.Items.Count == 0 || gallery.Items[0].Tag == null); i++) {
						Application.DoEvents();
						System.Threading.Thread.Sleep(10);
					}
					gallery.Items[0].Selected = true;
					ClickOk(form);
					return form.DialogResult;
				};
				Assert.Equal(new Size(16, 16), ((Image)new DXImageEditor().EditValue(context, context, null)).Size);
				// picking a gallery image adds the Images assembly reference to the project file
				Assert.Contains("DevExpress.Images.v18.1", File.ReadAllText(Path.Combine(dir, "App1.csproj")));
			}
		}

		[Fact]
		public void BehaviorsAreAddedTargetedAndRemoved() {
			var ui = new DrivingUIService();
			using(var surface = Program.CreateSurface(NewProjectFolder(), ui)) {
				var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				var listBox1 = (ListBox)host.CreateComponent(typeof(ListBox), "listBox1");
				var listBox2 = (ListBox)host.CreateComponent(typeof(ListBox), "listBox2");
				var manager = (BehaviorManager)host.CreateComponent(typeof(BehaviorManager), "behaviorManager1");
				var designer = (BehaviorManagerDesigner)host.GetDesigner(manager);
				var actions = (BehaviorManagerActionList)designer.ActionLists[0];
				ui.Drive = form => {
					AddBehavior(form, "DragDrop Behavior");
					var wrapper = (BehaviorWrapper)Find<ListView>(form).Single().Items[0].Tag;
					Assert.Same(listBox1, wrapper.Target);
					var target = TypeDescriptor.GetProperties(wrapper)["Target"];
					// the name is turned into a component by the property's own converter, as
					// typing it into the grid would do
					target.SetValue(wrapper, target.Converter.ConvertFrom(new EditorContextHelper(designer, target), null, "listBox2"));
					ClickOk(form);
					return form.DialogResult;
				};
				actions.EditBehaviors();
				Assert.IsType<DragDropBehavior>(manager.GetBehaviors(listBox2).Single());
				Assert.Empty(manager.GetBehaviors(listBox1));
				// setting the target turns on its AllowDrop and adds one DragDropEvents component
				Assert.True(listBox2.AllowDrop);
				Assert.Single(host.Container.Components.OfType<DragDropEvents>());
				ui.Drive = form => {
					Find<ListView>(form).Single().Items[0].Selected = true;
					Find<Button>(form).First(x => x.Text == "Remove").PerformClick();
					ClickOk(form);
					return form.DialogResult;
				};
				actions.EditBehaviors();
				Assert.Empty(manager.GetAllBehaviors());
				// removing the behavior removes its events component too
				Assert.Empty(host.Container.Components.OfType<DragDropEvents>());
			}
		}

		[Fact]
		public void BannerImagesEditorOkGivesTheBehaviorTheTwoImages() {
			var ui = new DrivingUIService();
			using(var surface = Program.CreateSurface(NewProjectFolder(), ui)) {
				var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				host.CreateComponent(typeof(ListBox), "listBox1");
				var manager = (BehaviorManager)host.CreateComponent(typeof(BehaviorManager), "behaviorManager1");
				var designer = (BehaviorManagerDesigner)host.GetDesigner(manager);
				var red = new Bitmap(4, 4);
				var blue = new Bitmap(8, 8);
				ui.Drive = form => {
					AddBehavior(form, "Banner Behavior");
					var grid = Find<PropertyGrid>(form).Single();
					GridItem root = grid.SelectedGridItem;
					while(root.Parent != null)
						root = root.Parent;
					// climbs to the root grid item and looks one level below its categories for
					// the single "Images" entry
					GridItem images = root.GridItems.Cast<GridItem>().SelectMany(x => x.GridItems.Cast<GridItem>()).Single(x => x.Label == "Images");
					// a nested dialog: Drive is swapped for the images editor while the behaviors
					// form stays open
					ui.Drive = imagesForm => {
						var list = Find<ListView>(imagesForm).Single();
						foreach(var image in new[] { red, blue }) {
							Find<Button>(imagesForm).First(x => x.Text == "Add").PerformClick();
							((ImageWrapper)list.Items[list.Items.Count - 1].Tag).Image = image;
						}
						ClickOk(imagesForm);
						return imagesForm.DialogResult;
					};
					// what the "..." button of the property grid does
					images.GetType().GetMethod("EditValue", new[] { typeof(IWindowsFormsEditorService) }).Invoke(images, new object[] { new EditorContextHelper(designer, null) });
					// the converter shows the image count
					Assert.Equal("Images [2]", images.PropertyDescriptor.Converter.ConvertToString(images.Value));
					ClickOk(form);
					return form.DialogResult;
				};
				((BehaviorManagerActionList)designer.ActionLists[0]).EditBehaviors();
				// the images keep the order in which they were added
				Assert.Equal(new Image[] { red, blue }, ((BannerBehavior)manager.GetBehaviors(host.RootComponent).Single()).Properties.Images);
			}
		}
	
		[Fact]
		public void TileItemTableRowsAndSpansAreEdited() {
			var ui = new DrivingUIService();
			using(var surface = Program.CreateSurface(NewProjectFolder(), ui)) {
				var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				var tileControl = (TileControl)host.CreateComponent(typeof(TileControl), "tileControl1");
				var item = (TileItem)host.CreateComponent(typeof(TileItem), "tileItem1");
				tileControl.AddItem(item);
				for(int i = 0; i < 3; i++)
					item.OptionsTableLayout.Rows.Add(new TableRowDefinition());
				item.OptionsTableLayout.Columns.Add(new TableColumnDefinition());
				item.OptionsTableLayout.Columns.Add(new TableColumnDefinition());
				var body = new TileItemElement { Text = "Body", RowIndex = 1, ColumnIndex = 1 };
				item.Elements.Add(new TileItemElement { Text = "Title" });
				item.Elements.Add(body);
				item.OptionsTableLayout.Spans.Add(new TableSpan { RowIndex = 1, ColumnIndex = 0, RowSpan = 1, ColumnSpan = 2 });
				ui.Drive = form => {
					var grid = Find<DataGridView>(form).Single();
					Action<string, int, int[]> click = (button, row, columns) => {
						grid.ClearSelection();
						foreach(int column in columns)
							grid[column, row].Selected = true;
						Find<Button>(form).First(x => x.Text == button).PerformClick();
					};
					// inserting at row 1 moves body to row 2; the rows go 3 → 4
					click("Insert Row", 1, new[] { 0 });
					Assert.Equal(2, body.RowIndex);
					// removing the last row leaves 3; removing row 2 after the Yes confirmation
					// leaves 2 and drops body
					click("Remove Rows", 3, new[] { 0 });
					click("Merge Cells", 1, new[] { 0, 1 });
					// armed before the removal that asks for confirmation; the button text may
					// carry an "&"
					WhenFormOpens("MessageBoxForm", box => Find<Button>(box).First(x => x.Text.Replace("&", "") == "Yes").PerformClick());
					click("Remove Rows", 2, new[] { 0 });
					click("Optimize Height", 0, new[] { 0 });
					// OK is returned without a click, and the asserts below find the edits on the
					// item
					return DialogResult.OK;
				};
				((TileItemDesigner)host.GetDesigner(item)).EditTableLayout();
				Assert.Equal(2, item.OptionsTableLayout.Rows.Count);
				Assert.Equal(new[] { "Title" }, item.Elements.Select(x => x.Text));
				Assert.Equal(new[] { "1 0 1 2" }, item.OptionsTableLayout.Spans.Select(x => x.RowIndex + " " + x.ColumnIndex + " " + x.RowSpan + " " + x.ColumnSpan));
				int height = item.ItemInfo.GetOptimizedTableSettings().ItemHeight;
				// waits up to 500 × 5 ms until row 1's length is 0, then compares the item size
				// with the optimized height read before
				for(int i = 0; i < 500 && item.OptionsTableLayout.Rows[1].Length.Value != 0; i++) {
					Application.DoEvents();
					System.Threading.Thread.Sleep(5);
				}
				Assert.Equal(height, tileControl.Properties.ItemSize);
				Assert.Equal(0, item.OptionsTableLayout.Rows[1].Length.Value);
			}
		}
	
		[Fact]
		public void DpiAwareCollectionIsEditedAddMoveSet192DpiDelete() {
			string dir = NewProjectFolder();
			new Bitmap(16, 16).Save(Path.Combine(dir, "a.png"));
			new Bitmap(16, 16).Save(Path.Combine(dir, "b.png"));
			new Bitmap(32, 32).Save(Path.Combine(dir, "b32.png"));
			var ui = new DrivingUIService();
			using(var surface = Program.CreateSurface(dir, ui)) {
				var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				var collection = (DPIAwareImageCollection)host.CreateComponent(typeof(DPIAwareImageCollection), "imageCollection1");
				Func<string[]> names = () => collection.Images.Select(x => x.ImageInfo.Name).ToArray();
				ui.Drive = dialog => {
					var form = (DPIAwareImageCollectionEditorForm)dialog;
					Func<string, Button> button = text => Find<Button>(form).First(x => x.Text == text);
					var tree = Find<TreeView>(form).Single();
					var grid = Find<DataGridView>(form).Single();
					Func<string, TreeNode> node = text => tree.Nodes.Cast<TreeNode>().First(x => x.Text == text);
					button("Load").PerformClick();
					// armed before the menu item is clicked, since that click opens the file
					// dialog
					WhenFileDialogOpens(Path.Combine(dir, "a.png"), Path.Combine(dir, "b.png"), Path.Combine(dir, "b32.png"));
					form.LoadMenu.Items.Single().PerformClick();
					Assert.Equal(new[] { "a", "b", "b32" }, names());
					Assert.Equal(2, grid.Rows.Count);
					tree.SelectedNode = node("b");
					// moves b above a
					button("Up").PerformClick();
					Assert.Equal(new[] { "b", "a", "b32" }, names());
					var drag = (EditFormTreeViewDragController)form.TreeViewDragController;
					// the target is row 0, now image b, in the column whose header starts with
					// "192 DPI"
					Rectangle from = node("b32").Bounds, to = grid.GetCellDisplayRectangle(grid.Columns.Cast<DataGridViewColumn>().Single(x => x.HeaderText.StartsWith("192 DPI")).Index, 0, false);
					// the drag starts 2 px inside the node's left edge, at its vertical middle
					drag.BeginDrag(tree.PointToScreen(new Point(from.X + 2, from.Y + from.Height / 2)));
					drag.DragTo(grid.PointToScreen(new Point(to.X + to.Width / 2, to.Y + to.Height / 2)));
					drag.EndDrag(grid.PointToScreen(new Point(to.X + to.Width / 2, to.Y + to.Height / 2)));
					// b32's 32×32 image becomes the 192 DPI image of b
					Assert.Equal(new Size(32, 32), collection.Images[0].ImageList.Single(x => x.Dpi == 192).Image.Size);
					Assert.Equal(true, grid[grid.Columns.Cast<DataGridViewColumn>().Single(x => x.HeaderText.StartsWith("192 DPI")).Index, 0].Value);
					Assert.Equal(new[] { "192 DPI" }, node("b").Nodes.Cast<TreeNode>().Select(x => x.Text));
					tree.SelectedNode = node("b32");
					button("Delete").PerformClick();
					// deleting b32's own entry leaves b with the 192 DPI image it took
					Assert.Equal(new[] { "b", "a" }, names());
					return DialogResult.OK;
				};
				((DPIAwareImageCollectionDesigner)host.GetDesigner(collection)).EditImages();
			}
		}
	
		[Fact]
		public void GeneratedCodeNamesTheEventsComponentOfAnAddedBehavior() {
			// one Drive for the whole test: add the behavior, then OK
			var ui = new DrivingUIService { Drive = form => { AddBehavior(form, "DragDrop Behavior"); ClickOk(form); return form.DialogResult; } };
			using(var surface = Program.CreateSurface(NewProjectFolder(), ui)) {
				var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				host.CreateComponent(typeof(ListBox), "listBox1");
				var manager = (BehaviorManager)host.CreateComponent(typeof(BehaviorManager), "behaviorManager1");
				((BehaviorManagerActionList)((BehaviorManagerDesigner)host.GetDesigner(manager)).ActionLists[0]).EditBehaviors();
				// the events component added with the behavior is named dragDropEvents1 in the
				// generated code
				Assert.Contains("this.dragDropEvents1 = new DevExpress.Utils.DragDrop.DragDropEvents(", GeneratedCode.InitializeComponent(surface));
			}
		}
	
		[Fact]
		public void RemovingABehaviorTargetDropsItsBehaviorsAndEvents() {
			var ui = new DrivingUIService { Drive = form => { AddBehavior(form, "DragDrop Behavior"); ClickOk(form); return form.DialogResult; } };
			using(var surface = Program.CreateSurface(NewProjectFolder(), ui)) {
				var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				var listBox = (ListBox)host.CreateComponent(typeof(ListBox), "listBox1");
				var manager = (BehaviorManager)host.CreateComponent(typeof(BehaviorManager), "behaviorManager1");
				((BehaviorManagerActionList)((BehaviorManagerDesigner)host.GetDesigner(manager)).ActionLists[0]).EditBehaviors();
				Assert.Single(manager.GetBehaviors(listBox));
				// destroying the target takes its behaviors and the events component with it
				host.DestroyComponent(listBox);
				Assert.Empty(manager.GetAllBehaviors());
				Assert.Empty(host.Container.Components.OfType<DragDropEvents>());
			}
		}
	}
}
