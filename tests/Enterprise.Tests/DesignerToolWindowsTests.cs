using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using FastReport.Design;
using FastReport.Design.ToolWindows;
using Xunit;

namespace Enterprise.Tests
{
    public class DesignerToolWindowsTests
    {
        private static Designer CreateDesigner(out Report report, out TextObject text)
        {
            report = new Report();
            ReportPage page = new ReportPage();
            page.Name = "Page1";
            report.Pages.Add(page);
            DataBand band = new DataBand();
            band.Name = "Data1";
            page.AddChild(band);
            text = new TextObject();
            text.Name = "Text1";
            band.AddChild(text);
            Designer designer = new Designer();
            designer.Report = report;
            designer.InitToolWindows();
            return designer;
        }

        private static GridItem FindItem(GridItem item, string label)
        {
            if (item.Label == label && item.PropertyDescriptor != null)
                return item;
            foreach (GridItem child in item.GridItems)
            {
                GridItem found = FindItem(child, label);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void PropertiesWindow_EditsTheSelectedObject()
        {
            Designer designer = CreateDesigner(out Report report, out TextObject text);
            designer.SelectedObjects.Clear();
            designer.SelectedObjects.Add(text);
            designer.SelectionChanged(null);
            PropertyGrid grid = designer.PropertiesWindow.Controls.OfType<PropertyGrid>().First(g => g.Visible);
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
                root = root.Parent;
            GridItem item = FindItem(root, "Text");
            Assert.Equal("LocalizedPropertyDescriptor", item.PropertyDescriptor.GetType().Name);
            item.PropertyDescriptor.SetValue(text, "Hello");
            Assert.Equal("Hello", text.Text);
        }
    }
}
