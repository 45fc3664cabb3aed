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
