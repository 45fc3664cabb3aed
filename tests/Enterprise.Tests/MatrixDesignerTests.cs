using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DesignerHosting;
using AdvMatrixDialogs;
using FastReport;
using FastReport.AdvMatrix;
using FastReport.Data;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
using FastReport.Matrix;
using FastReport.Table;
using FastReport.Utils;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Each test opens the report built by SalesReport in the designer that the base class sets up.
    /// </summary>
    public class MatrixDesignerTests : DesignerTestBase
    {
        public MatrixDesignerTests() : base(SalesReport)
        {
        }

        /// <summary>
        /// The table has columns but no rows, because the designer tests only need the schema. The
        /// engine tests add data where they prepare.
        /// </summary>
        private static Report SalesReport()
        {
            Report report = new Report();
            DataTable table = new DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Year", typeof(int));
            table.Columns.Add("Amount", typeof(int));
            TableDataSource ds = new TableDataSource { Name = "Sales", Table = table };
            ds.InitSchema();
            report.Dictionary.DataSources.Add(ds);
            return report;
        }

        /// <summary>
        /// Every matrix goes on the first data band. First throws if the report has none.
        /// </summary>
        private BandBase Band => report.AllObjects.OfType<DataBand>().First();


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
                // First throws when no item has the caption, so a renamed menu item fails here.
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text == caption);
                items = item.DropDownItems;
            }
            // At least one caption is required, because with none the item stays null.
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
            // The descriptors' TemplateCell and TemplateTotalCell are used below, so the template
            // is built after every descriptor is added.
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
            // OnMouseUp is protected, so it is called through reflection. The point is the cell's
            // top-left corner in the page view (offset + matrix + cell, band + matrix + row), plus
            // 2 pixels so it falls inside the cell rather than on its border.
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

            // Edit writes the data cell's text, the expression it prints
            ObjectEditorsTests.OnOpen<ExpressionEditors.ExpressionEditorDialog>(f => f.ExpressionText = "[Sales.Region]", "btnOk");
            ClickMenu(cell.TemplateCell, "Edit");
            Assert.Equal("[Sales.Region]", cell.Expression);

            // the smart tag of the data cell binds another column
            ContextMenuStrip tag = cell.TemplateCell.GetSmartTag().Show(form, new System.Drawing.Point(10, 10));
            // Single fails if the tag lists the column twice or not at all.
            tag.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Sales.Year").PerformClick();
            Assert.Equal("[Sales.Year]", cell.Expression);
        }
        private AdvMatrixObject Adv()
        {
            // One column header (year) and one row header (region). After BuildTemplate, [1, 1] is
            // the data cell, indexed column first.
            AdvMatrixObject m = new AdvMatrixObject { Name = "Matrix2", Left = 10 };
            Band.Objects.Add(m);
            m.DataSource = report.Dictionary.DataSources[0] as DataSourceBase;
            m.Data.Columns.Descriptor.Add(new HeaderDescriptor("[Sales.Year]"));
            m.Data.Rows.Descriptor.Add(new HeaderDescriptor("[Sales.Region]"));
            m.BuildTemplate();
            m[1, 1].Text = "[Sum([Sales.Amount])]";
            m.UpdateCells(false);
            return m;
        }

        [Fact]
        public void AdvMatrix_HeaderCellAndStyleMenus_ChangeTheMatrix()
        {
            AdvMatrixObject m = Adv();
            HeaderDescriptor region = m.Data.Rows.Descriptor.Items[0];
            // The new header goes after region, so region keeps index 0.
            ClickMenu(region.GetTableCell(), "Insert Header", "After");
            Assert.Equal(2, m.Data.Rows.Descriptor.Items.Count);
            Assert.Same(region, m.Data.Rows.Descriptor.Items[0]);
            // The total goes before region and takes index 0.
            ClickMenu(region.GetTableCell(), "Total", "Insert Before");
            Assert.Equal("Total", m.Data.Rows.Descriptor.Items[0].DisplayText);
            // the data cell's menu changes its aggregate; the smart tag its column
            TableCell data = m[m.Data.Rows.Size, m.Data.Columns.Size];
            data.Text = "[Sum([Sales.Amount])]";
            m.UpdateCells(false);
            ClickMenu(data, "Aggregate", "Count");
            Assert.Equal("[Count([Sales.Amount])]", data.Text);
            ContextMenuStrip tag = data.GetSmartTag().Show(form, new System.Drawing.Point(10, 10));
            tag.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Sales.Year").PerformClick();
            Assert.Equal("[Count([Sales.Year])]", data.Text);
            // The data function wraps the whole existing aggregate.
            ClickMenu(data, "Data Function", "Percent of Row Total");
            Assert.Equal("[GetPercentOfRowTotal(Count([Sales.Year]))]", data.Text);
            // a cleared data cell gets the column's sum
            data.Text = "";
            m.UpdateCells(false);
            tag = data.GetSmartTag().Show(form, new System.Drawing.Point(10, 10));
            tag.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Sales.Amount").PerformClick();
            Assert.Equal("[Sum([Sales.Amount])]", data.Text);

            HeaderDescriptor year = m.Data.Columns.Descriptor.Items[0];
            // The same item toggles the sort button: the first click adds it, the second removes
            // it.
            ClickMenu(year.GetTableCell(), "Sort Button");
            Assert.NotNull(MatrixTableCells.TableCellMatrixExtensions.GetSortButton(year.GetTableCell()));
            ClickMenu(year.GetTableCell(), "Sort Button");
            Assert.Null(MatrixTableCells.TableCellMatrixExtensions.GetSortButton(year.GetTableCell()));
            // The year header has no children, so removing it leaves the columns empty.
            ClickMenu(year.GetTableCell(), "Remove Header", "Keep Children");
            Assert.Empty(m.Data.Columns.Descriptor.Items);

            // the matrix's own menu sets and resets its style
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(m);
            ContextMenuBase menu = m.GetContextMenu();
            menu.Show(form, new System.Drawing.Point(10, 10));
            // The Blue style paints the corner cell [0, 0] SteelBlue. Reset Style clears the style
            // name and leaves that fill transparent.
            menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "Style").DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == "Blue").PerformClick();
            Assert.Equal("Blue", m.Style);
            Assert.Equal(System.Drawing.Color.SteelBlue, ((SolidFill)m[0, 0].Fill).Color);
            // A fresh menu is built after the style change rather than reusing the first one.
            menu = m.GetContextMenu();
            menu.Show(form, new System.Drawing.Point(10, 10));
            menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "Reset Style").PerformClick();
            Assert.Equal("", m.Style);
            Assert.True(((SolidFill)m[0, 0].Fill).IsTransparent);
        }

        [Fact]
        public void AdvMatrix_SparklineFromTheCellMenu_SavesWholeInTheManagedTableDump()
        {
            AdvMatrixObject m = Adv();
            ClickMenu(m[1, 1], "Insert", "Sparkline");
            string file = Path.Combine(folder, "dump.xml");
            // AnswerDialogs answers the save dialog with this file and filter until it is
            // disposed.
            using (ReportImportSaveTests.AnswerDialogs(file, "*.xml"))
                new ReportExport.ReportDumpPlugin().SaveReport(report, file);
            // Single also checks that the sparkline became exactly one chart.
            XElement chart = XDocument.Load(file).Descendants("MSChart").Single();
            Assert.Equal("Line", chart.Element("ChartType").Value);
            Assert.Equal("false", chart.Element("Legend").Element("Enabled").Value);
            Assert.NotNull(chart.Element("GraphTitle"));
        }

        [Fact]
        public void AdvMatrix_PreparesWhileItsReportIsOpenInTheDesigner()
        {
            AdvMatrixObject m = Adv();
            // The matrix moves to the report title. Unique names are given to all of its objects,
            // because Adv names only the matrix itself.
            m.Parent = report.AllObjects.OfType<ReportTitleBand>().First();
            foreach (Base obj in m.AllObjects)
                obj.CreateUniqueName();
            DataTable table = ((TableDataSource)report.Dictionary.DataSources[0]).Table;
            // Rows are added only now. East 2022 sums to 6, which the first data cell must show.
            table.Rows.Add("East", 2022, 6);
            table.Rows.Add("West", 2022, 4);
            Assert.True(report.Prepare());
            TableResult result = report.PreparedPages.GetPage(0).AllObjects.OfType<TableResult>().Single();
            Assert.Equal("6", result[1, 1].Text);
        }

        [Fact]
        public void AdvMatrix_HeaderDialog_SetsTheDescriptorOnOk()
        {
            AdvMatrixObject m = Adv();
            HeaderDescriptor region = m.Data.Rows.Descriptor.Items[0];
            using (HeaderDescriptorDialog dialog = new HeaderDescriptorDialog(region))
            {
                dialog.Show();
                // The dialog's controls are private fields, so they are set through reflection.
                Control Field(string name) => (Control)typeof(HeaderDescriptorDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                ((ComboBox)Field("cbxSort")).SelectedIndex = 2;
                ((NumericUpDown)Field("udTopNCount")).Value = 3;
                ((CheckBox)Field("cbOthers")).Checked = true;
                Field("tbFilter").Text = "[Sales.Amount] > 1";
                // OK is set before Close, so closing writes the controls into the descriptor that
                // is checked after disposal.
                dialog.DialogResult = DialogResult.OK;
                dialog.Close();
            }
            Assert.Equal(FastReport.SortOrder.Descending, region.Sort);
            Assert.Equal(3, region.TopN.Count);
            Assert.True(region.TopN.Others.Visible);
            Assert.Equal("[Sales.Amount] > 1", region.Filter);
        }
    }
}
