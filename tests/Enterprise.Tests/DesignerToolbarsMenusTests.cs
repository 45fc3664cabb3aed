using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DesignerHosting;
using FastReport;
using FastReport.Barcode;
using FastReport.Data;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;
using Xunit;

namespace Enterprise.Tests
{
    public class DesignerToolbarsMenusTests : IDisposable
    {
        private readonly string folder;
        private readonly DesignerForm form;
        private readonly Report report;

        public DesignerToolbarsMenusTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "DesignerToolbarsMenusTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Config.Folder = folder;
            report = new Report();
            form = new DesignerForm();
            form.Designer.Report = report;
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Designer.Modified = false;
            form.Close();
            form.Dispose();
            Directory.Delete(folder, true);
        }

        private Designer Designer => form.Designer;

        private DataBand Data => report.AllObjects.OfType<DataBand>().First();

        private static DesignerPage FindView(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                DesignerPage found = c as DesignerPage ?? FindView(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        private void Select(Base obj)
        {
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(obj);
            Designer.SelectionChanged(null);
        }

        // opens the selected object's context menu and clicks the item with the caption (a sub-item when two are given)
        private void ClickMenu(params string[] captions)
        {
            ContextMenuBase menu = Designer.SelectedObjects[0].GetContextMenu();
            menu.Show(form, new System.Drawing.Point(10, 10));
            ToolStripItemCollection items = menu.Items;
            ToolStripMenuItem item = null;
            foreach (string caption in captions)
            {
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text == caption);
                items = item.DropDownItems;
            }
            item.PerformClick();
            menu.Close();
        }

        [Fact]
        public void ContextMenus_OfBandObjectBarcodeAndPage_ChangeTheirObject()
        {
            DataBand data = Data;
            Select(data);
            ClickMenu("Add Child Band");
            Assert.NotNull(data.Child);
            ClickMenu("Start New Page");
            Assert.True(data.StartNewPage);
            ClickMenu("Can Break");
            Assert.False(data.CanBreak);

            TextObject text = new TextObject { Left = 100, Width = 50, Height = 10 };
            data.Objects.Add(text);
            // a right-click on the object in the page view selects it and opens its menu
            DesignerPage view = FindView(form);
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view,
                new object[] { new MouseEventArgs(MouseButtons.Right, 1, view.Offset.X + 110, view.Offset.Y + (int)data.Top + 5, 0) });
            Assert.Same(text, Designer.SelectedObjects.Single());
            ClickMenu("Can Grow");
            ClickMenu("Grow to Bottom");
            Assert.True(text.CanGrow && text.GrowToBottom);

            BarcodeObject barcode = new BarcodeObject();
            data.Objects.Add(barcode);
            Select(barcode);
            ClickMenu("Symbology", "QR Code");
            Assert.IsType<BarcodeQR>(barcode.Barcode);
            ClickMenu("Show Text");
            Assert.False(barcode.ShowText);

            int pages = report.Pages.Count;
            Select(report.Pages[0]);
            ClickMenu("Copy Page");
            Assert.Equal(pages + 1, report.Pages.Count);
        }

        // picks a web color in the color popup of a color button of the ribbon
        private void PickColor(string field, System.Drawing.Color color)
        {
            ButtonItem button = (ButtonItem)typeof(DesignerForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Control panel = button.SubItems.OfType<ControlContainerItem>().Single().Control;
            ListBox web = (ListBox)FindAll(panel).Single(c => c is ListBox);
            web.SelectedItem = System.Drawing.Color.FromKnownColor(color.ToKnownColor());
        }

        private static System.Collections.Generic.IEnumerable<Control> FindAll(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in FindAll(c))
                    yield return child;
            }
        }

        private T Toolbar<T>(string field) => (T)Designer.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Designer);

        [Fact]
        public void ColorRotateAndRecentFileItems_ChangeTheSelection()
        {
            TextObject text = new TextObject();
            Data.Objects.Add(text);
            Select(text);
            PickColor("barStyleManager", System.Drawing.Color.Red);
            PickColor("dialogHelperB", System.Drawing.Color.Blue);
            PickColor("dialogHelperPage", System.Drawing.Color.Green);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), ((SolidFill)text.Fill).Color.ToArgb());
            Assert.Equal(System.Drawing.Color.Blue.ToArgb(), text.Border.Color.ToArgb());
            Assert.Equal(System.Drawing.Color.Green.ToArgb(), ((SolidFill)text.TextFill).Color.ToArgb());

            ButtonItem angle = Toolbar<Bar>("FTextToolbar").Items.OfType<ButtonItem>().Single(b => b.GetType().Name == "TextAngleButton");
            angle.PerformClick();
            FastReport.Forms.RotationForm rotation = Application.OpenForms.OfType<FastReport.Forms.RotationForm>().Single();
            rotation.Angle = 90;
            rotation.Close();
            Assert.Equal(90, text.Angle);

            string file = Path.Combine(folder, "recent.frx");
            report.Save(file);
            Designer.cmdRecentFiles.Update(file);
            ButtonItem open = Toolbar<Bar>("FStandardToolbar").Items.OfType<ButtonItem>().Single(b => b.GetType().Name == "RecentFilesButton");
            open.GetType().GetMethod("barItemRecents_PopupOpen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(open, new object[] { open, null });
            Designer.Modified = false;
            open.SubItems.OfType<ButtonItem>().Single(b => b.Text == file).PerformClick();
            Assert.Equal(file, Designer.Report.FileName);
        }

        private static T Field<T>(object obj, string name) => (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);

        [Fact]
        public void GridAndSnapPage_SavesItsSettings_ThatTheDesignerRestoresAndFollows()
        {
            DesignerPage view = FindView(form);
            object reportView = view.GetType().GetField("view", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            FastReport.Forms.DesignerOptionsPage page = ((IDesignerPlugin)reportView).GetOptionsPage();
            page.Init();
            Field<RadioButton>(page, "InchesRadioButton").Checked = true;
            Field<TextBox>(page, "SnapSizeTextBox").Text = "0.2";
            Field<CheckBox>(page, "ShowGridCheckBox").Checked = false;
            Field<CheckBox>(page, "AutoSaveCheckBox").Checked = false;
            page.Done(DialogResult.OK);
            Designer.SaveConfig();
            try
            {
                DesignerEnvironment.DesignerSettings.GridOptions.SetUnits(PageUnits.Millimeters);
                DesignerEnvironment.DesignerSettings.ShowGrid = true;
                DesignerEnvironment.DesignerSettings.AutoSave = true;
                DesignerEnvironment.DesignerSettings.GridOptions.SnapSizeInches = 0.1f;
                Designer.RestoreConfig();
                Assert.Equal(Units.Inches * 0.2f, DesignerEnvironment.DesignerSettings.GridOptions.SnapSize, 3);
                page = ((IDesignerPlugin)reportView).GetOptionsPage();
                page.Init();
                Assert.True(Field<RadioButton>(page, "InchesRadioButton").Checked);
                Assert.False(Field<CheckBox>(page, "ShowGridCheckBox").Checked);
                Assert.False(Field<CheckBox>(page, "AutoSaveCheckBox").Checked);
            }
            finally
            {
                DesignerEnvironment.DesignerSettings.GridOptions.SetUnits(PageUnits.Centimeters);
                DesignerEnvironment.DesignerSettings.GridOptions.SnapSizeInches = 0.1f;
                DesignerEnvironment.DesignerSettings.ShowGrid = true;
                DesignerEnvironment.DesignerSettings.AutoSave = true;
            }
        }

        [Fact]
        public void BarcodeSmartTag_BindsAColumnOfTheBandsDataSource()
        {
            DataTable table = new DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            TableDataSource ds = new TableDataSource { Name = "Sales", Table = table };
            ds.InitSchema();
            report.Dictionary.DataSources.Add(ds);
            Data.DataSource = ds;
            BarcodeObject barcode = new BarcodeObject();
            Data.Objects.Add(barcode);
            ContextMenuStrip menu = barcode.GetSmartTag().Show(form, new System.Drawing.Point(10, 10));
            menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Sales.Region").PerformClick();
            Assert.Equal("Sales.Region", barcode.DataColumn);
            Assert.True(Designer.Modified);
        }
    }
}
