using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DesignerHosting;
using FastReport;
using FastReport.Data;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
using FastReport.Matrix;
using FastReport.Table;
using FastReport.Utils;
using Xunit;

namespace Enterprise.Tests
{
    public class MatrixDesignerTests : IDisposable
    {
        private readonly string folder;
        private readonly DesignerForm form;
        private readonly Report report;

        public MatrixDesignerTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "MatrixDesignerTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Config.Folder = folder;
            report = new Report();
            DataTable table = new DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Year", typeof(int));
            table.Columns.Add("Amount", typeof(int));
            TableDataSource ds = new TableDataSource { Name = "Sales", Table = table };
            ds.InitSchema();
            report.Dictionary.DataSources.Add(ds);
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

        private BandBase Band => report.AllObjects.OfType<DataBand>().First();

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

        // selects the cell, opens its context menu and clicks the item with the caption (a sub-item when two are given)
        private void ClickMenu(TableCell cell, params string[] captions)
        {
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(cell);
            ContextMenuBase menu = cell.GetContextMenu();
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

        private MatrixObject Classic()
        {
            MatrixObject m = new MatrixObject { Name = "Matrix1", Left = 10 };
            Band.Objects.Add(m);
            m.DataSource = report.Dictionary.DataSources[0] as DataSourceBase;
            m.Data.Columns.Add(new MatrixHeaderDescriptor { Expression = "Sales.Year", Totals = true });
            m.Data.Rows.Add(new MatrixHeaderDescriptor { Expression = "Sales.Region", Totals = true });
            m.Data.Cells.Add(new MatrixCellDescriptor("Sales.Amount", MatrixAggregateFunction.Sum));
            m.BuildTemplate();
            return m;
        }

        [Fact]
        public void ClassicMatrix_CellAndHeaderMenusAndSmartTag_ChangeTheDescriptors()
        {
            MatrixObject m = Classic();
            MatrixCellDescriptor cell = m.Data.Cells[0];
            MatrixHeaderDescriptor column = m.Data.Columns[0];

            // a right-click on the data cell in the page view selects the cell and its menu sets the function
            DesignerPage view = FindView(form);
            TableCell target = cell.TemplateCell;
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view,
                new object[] { new MouseEventArgs(MouseButtons.Right, 1, view.Offset.X + (int)(m.Left + target.Left + 2), view.Offset.Y + (int)(Band.Top + m.Top + ((TableRow)target.Parent).Top) + 2, 0) });
            Assert.Same(target, Designer.SelectedObjects.Single());

            ClickMenu(cell.TemplateCell, "Function", "Count");
            Assert.Equal(MatrixAggregateFunction.Count, cell.Function);
            ClickMenu(cell.TemplateCell, "Percent", "Of Grand Total");
            Assert.Equal(MatrixPercent.GrandTotal, cell.Percent);
            Assert.True(Designer.Modified);

            ClickMenu(column.TemplateCell, "Sort", "Descending");
            Assert.Equal(FastReport.SortOrder.Descending, column.Sort);
            ClickMenu(column.TemplateCell, "Totals First");
            Assert.True(column.TotalsFirst);
            // Delete on the total cell turns the totals off; on the header cell it removes the header
            ClickMenu(column.TemplateTotalCell, "Delete");
            Assert.False(column.Totals);
            ClickMenu(m.Data.Rows[0].TemplateCell, "Delete");
            Assert.Equal(0, m.Data.Rows.Count);

            // the smart tag of the data cell binds another column
            ContextMenuStrip tag = cell.TemplateCell.GetSmartTag().Show(form, new System.Drawing.Point(10, 10));
            tag.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Sales.Year").PerformClick();
            Assert.Equal("[Sales.Year]", cell.Expression);
        }
    }
}
