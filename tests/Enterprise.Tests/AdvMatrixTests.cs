using System.Data;
using System.Linq;
using AdvMatrixHeaders;
using FastReport;
using FastReport.AdvMatrix;
using FastReport.Data;
using FastReport.Table;
using MatrixTableCells;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Each test builds a 3-region by 2-year matrix with a total row and a total column over the
    /// sales data below, then checks the templates and the prepared tables.
    /// </summary>
    public class AdvMatrixTests
    {
        // Sales: A 2020 10+5, A 2021 7, B 2020 1, B 2021 2, C 2021 30
        private static AdvMatrixObject Build(System.Action<AdvMatrixObject> setup = null)
        {
            AdvMatrixObject m = new AdvMatrixObject { Name = "Matrix1" };
            m.DataSource = MatrixEngineTests.SalesReport(m).GetDataSource("Sales");
            m.Data.Columns.Descriptor.Add(new HeaderDescriptor("[Sales.Year]"));
            m.Data.Columns.Descriptor.Add(new HeaderDescriptor { DisplayText = "Total" });
            m.Data.Rows.Descriptor.Add(new HeaderDescriptor("[Sales.Region]"));
            m.Data.Rows.Descriptor.Add(new HeaderDescriptor { DisplayText = "Total" });
            if (setup != null)
                setup(m);
            // BuildTemplate has to run first: it sets RowCount and ColumnCount and creates the
            // cells that the loop below fills.
            m.BuildTemplate();
            // Row headers take the first Rows.Size columns and column headers take the first
            // Columns.Size rows, so this loop reaches only the data cells.
            for (int c = m.Data.Rows.Size; c < m.ColumnCount; c++)
                for (int r = m.Data.Columns.Size; r < m.RowCount; r++)
                    m[c, r].Text = "[Sum([Sales.Amount])]";
            m.GetData();
            return m;
        }

        /// <summary>
        /// Returns the text of every cell in row r, left to right.
        /// </summary>
        private static string[] Row(TableBase t, int r)
        {
            return Enumerable.Range(0, t.ColumnCount).Select(c => t[c, r].Text).ToArray();
        }

        [Fact]
        public void PreparedMatrixHasHeadersCellsTotalsAndContextFunctions()
        {
            AdvMatrixObject m = Build();
            m[1, 1].Text = "[Matrix1.Data.Context.GetPercentOfPreviousColumn(Sum([Sales.Amount]))]";
            Assert.True(m.Report.Prepare());
            TableResult t = m.Report.PreparedPages.GetPage(0).AllObjects.OfType<TableResult>().Single();
            // This is A in 2021 (7) against A in 2020 (10 + 5 = 15). The 2020 column has no
            // previous column, so its cell stays empty.
            Assert.Equal(7.0 / 15, double.Parse(t[2, 1].Text), 6);
            Assert.Equal("", t[1, 1].Text);
            // Sum is restored before saving, so the reloaded report must give plain sums.
            m[1, 1].Text = "[Sum([Sales.Amount])]";
            Report loaded = new Report();
            loaded.LoadFromString(m.Report.SaveToString());
            ((TableDataSource)loaded.GetDataSource("Sales")).Table = ((TableDataSource)m.DataSource).Table;
            loaded.Prepare();
            t = loaded.PreparedPages.GetPage(0).AllObjects.OfType<TableResult>().Single();
            Assert.Equal(new[] { "", "2020", "2021", "Total" }, Row(t, 0));
            Assert.Equal(new[] { "A", "15", "7", "22" }, Row(t, 1));
            Assert.Equal(new[] { "B", "1", "2", "3" }, Row(t, 2));
            Assert.Equal(new[] { "C", "", "30", "30" }, Row(t, 3));
            // 16 = 15 + 1; 39 = 7 + 2 + 30; 55 = 16 + 39.
            Assert.Equal(new[] { "Total", "16", "39", "55" }, Row(t, 4));
        }

        [Fact]
        public void DataCellWithADataColumnPrepares()
        {
            AdvMatrixObject m = Build();
            m[1, 1].Text = "[Sales.Amount]";
            Assert.True(m.Report.Prepare());
            TableResult t = m.Report.PreparedPages.GetPage(0).AllObjects.OfType<TableResult>().Single();
            // the data row of each row header (DataRowPriority = Rows) gives the column's value
            Assert.Equal(new[] { "A", "5", "5", "22" }, Row(t, 1));
            Assert.Equal(new[] { "C", "30", "30", "30" }, Row(t, 3));
        }

        [Fact]
        public void CountAggregateCountsRows()
        {
            AdvMatrixObject m = Build();
            m[1, 1].Text = "[Count([Sales.Amount])]";
            // Reset drops the result that Build made, so GetData builds it again with the Count
            // text.
            m.Data.Reset();
            m.GetData();
            // A has two rows in 2020 and one in 2021. The total column still holds the Sum text,
            // so it shows 22.
            Assert.Equal(new[] { "A", "2", "1", "22" }, Row(m.ResultTable, 1));
        }

        [Fact]
        public void TopNShowsFirstRowsByTotalAndOthers()
        {
            TableResult t = Build(m =>
            {
                HeaderDescriptor region = m.Data.Rows.Descriptor.Items[0];
                region.SortByTotal = "[Sum([Sales.Amount])]";
                region.Sort = SortOrder.Descending;
                region.TopN.Count = 1;
            }).ResultTable;
            // The three regions become C plus one Others row, so 5 rows drop to 4.
            Assert.Equal(5 - 1, t.RowCount);
            Assert.Equal(new[] { "C", "", "30", "30" }, Row(t, 1));
            // Others is A + B: 15 + 1 = 16, 7 + 2 = 9, 22 + 3 = 25.
            Assert.Equal(new[] { "Others", "16", "9", "25" }, Row(t, 2));
            Assert.Equal(new[] { "Total", "16", "39", "55" }, Row(t, 3));
        }

        // clicks the sort button in the column header "2021" of the preview's first page
        private static void ClickSortButton(FastReport.Forms.PreviewForm form)
        {
            PreviewPanels.PreviewPanel panel = FindControl<PreviewPanels.PreviewPanel>(form);
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // The panel's layout is read by reflection to find where page 0 sits on the canvas.
            var layout = (App.Layout.LayoutCollection)typeof(PreviewPanels.PreviewPanel).GetField("layout", flags).GetValue(panel);
            System.Drawing.Rectangle bounds = layout.GetItemBounds(0);
            ReportPage page = form.Preview.Report.PreparedPages.GetPage(0);
            MatrixSortButton button = page.AllObjects.OfType<TableResult>().Single()[2, 0].Objects.OfType<MatrixSortButton>().Single();
            System.Drawing.RectangleF r = button.AbsBounds;
            // The click goes to the button's centre. Page margins are converted from millimetres
            // to pixels and added to the page's place in the panel.
            int x = bounds.Left + (int)(r.Left + r.Width / 2 + page.LeftMargin * FastReport.Utils.Units.Millimeters);
            int y = bounds.Top + (int)(r.Top + r.Height / 2 + page.TopMargin * FastReport.Utils.Units.Millimeters);
            // The handler is called directly with a null sender.
            typeof(PreviewPanels.PreviewPanel).GetMethod("Canvas_MouseDown", flags).Invoke(panel,
                new object[] { null, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Searches depth first and returns the first match, or null if there is none.
        /// </summary>
        private static T FindControl<T>(System.Windows.Forms.Control parent) where T : System.Windows.Forms.Control
        {
            foreach (System.Windows.Forms.Control c in parent.Controls)
            {
                T found = c as T ?? FindControl<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void SortButtonClickInPreviewOrdersRowsByColumnValues()
        {
            AdvMatrixObject m = Build();
            m[1, 0].AddSortButton();
            m.Report.Prepare();
            using (var form = new FastReport.Forms.PreviewForm(m.Report))
            {
                form.Show();
                // Reads the prepared page again on each call, so it sees the table as it is after
                // a click.
                System.Func<string[]> rows = () => Enumerable.Range(1, 4).Select(r => m.Report.PreparedPages.GetPage(0).AllObjects.OfType<TableResult>().Single()[0, r].Text).ToArray();
                Assert.Equal(new[] { "A", "B", "C", "Total" }, rows());
                ClickSortButton(form);
                // The first click sorts ascending by 2021 (B 2, A 7, C 30); the second sorts
                // descending. Total stays last.
                Assert.Equal(new[] { "B", "A", "C", "Total" }, rows());
                ClickSortButton(form);
                Assert.Equal(new[] { "C", "A", "B", "Total" }, rows());
            }
        }

        [Fact]
        public void CollapseButtonClickHidesNestedRows()
        {
            AdvMatrixObject m = Build(x => x.Data.Rows.Descriptor.Items[0].Add(new HeaderDescriptor("[Sales.Year]")));
            // Header row + A (2020, 2021) + B (2020, 2021) + C (2021) + Total = 7.
            Assert.Equal(7, m.ResultTable.RowCount);
            m[0, 1].AddCollapseButton();
            // GetData has to run again so the result table carries the new button.
            m.GetData();
            MatrixCollapseButton button = m.ResultTable[0, 1].Objects.OfType<MatrixCollapseButton>().Single();
            Assert.False(button.Collapsed);
            button.OnClick(System.EventArgs.Empty);
            TableResult t = m.ResultTable;
            // Collapsing A folds its two year rows into one, so 7 rows become 6.
            Assert.Equal(6, t.RowCount);
            Assert.Equal(new[] { "A", "", "15", "7", "22" }, Row(t, 1));
            Assert.True(t[0, 1].Objects.OfType<MatrixCollapseButton>().Single().Collapsed);
            Assert.Equal(new[] { "B", "2020", "1", "", "1" }, Row(t, 2));
        }

        [Fact]
        public void HeaderEditsOfTheMenusRelayTheTemplate()
        {
            AdvMatrixObject m = Build();
            HeaderDescriptor year = m.Data.Columns.Descriptor.Items[0];
            // The wrap adds a column header row and "Years" above year. InsertAfter adds "All
            // years" as a sibling of year.
            HeaderDescriptor parent = HeaderDescriptorTools.HeaderDescriptorExtensions.WrapInNewParent(year, new HeaderDescriptor { DisplayText = "Years" });
            HeaderDescriptorTools.HeaderDescriptorExtensions.InsertAfter(year, new HeaderDescriptor { DisplayText = "All years" });
            m.BuildTemplate();
            // 2 header rows + region row + total row = 4. Row header column + year + "All years" +
            // Total = 4.
            Assert.Equal(new[] { 4, 4 }, new[] { m.RowCount, m.ColumnCount });
            Assert.Same(m[1, 0], parent.GetTableCell());
            // The parent spans year and "All years".
            Assert.Equal(2, m[1, 0].ColSpan);
            Assert.Same(m[2, 1], m.Data.Columns.Descriptor.Items[0].Items[1].GetTableCell());
            // the data cells move down with their rows; the inserted header shows its own text
            Assert.Equal(new[] { "", "[Sum([Sales.Amount])]", "[Sum([Sales.Amount])]", "[Sum([Sales.Amount])]" }, Row(m, 2));
            Assert.Equal("All years", m[2, 1].Text);
            Assert.True(m.Report.Prepare());
            TableResult t = m.Report.PreparedPages.GetPage(0).AllObjects.OfType<TableResult>().Single();
            // Row 2 is now the first region row. "All years" does not group, so it shows all of A
            // (22).
            Assert.Equal(new[] { "A", "15", "7", "22", "22" }, Row(t, 2));
            HeaderDescriptorTools.HeaderDescriptorExtensions.PromoteChildren(parent);
            m.BuildTemplate();
            // Promoting the children removes the extra header row and puts year back at the top
            // level.
            Assert.Equal(new[] { 3, 4 }, new[] { m.RowCount, m.ColumnCount });
            Assert.Same(year, m.Data.Columns.Descriptor.Items[0]);
        }

        [Fact]
        public void ContextFunctionsReadNeighbourAndTotalValues()
        {
            AdvMatrixObject m = Build();
            Context context = m.Data.Context;
            // The context is set by hand to cell A / 2021, the way preparing the report would set
            // it.
            context.Data = m[1, 1].GetCellData();
            context.CurrentCell = null;
            context.ColumnHeader = m.Data.Columns.Data.First(n => Equals(n.Value, 2021));
            context.RowHeader = m.Data.Rows.Data.First(n => Equals(n.Value, "A"));
            // 15 is A's 2020 value. 2021 is the last year, so there is no next column.
            Assert.Equal(15, context.GetPreviousColumn());
            Assert.Null(context.GetNextColumn());
            Assert.Equal(7.0 / 15, (double)context.GetPercentOfPreviousColumn(), 6);
            Assert.Equal(15, context.GetRowMaxValue());
            // The next row is B in 2021.
            Assert.Equal(2, context.GetNextRow());
            Assert.Equal(7, context.GetAggregate("Sum", "[Sales.Amount]"));
        }
    }
}
