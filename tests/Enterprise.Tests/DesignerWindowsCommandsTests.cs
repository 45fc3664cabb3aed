using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DesignerHosting;
using FastReport;
using FastReport.Barcode;
using FastReport.Data;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The designer's tool windows, commands and page view on a report of a title text, a data band and a page footer.
    /// </summary>
    public class DesignerWindowsCommandsTests : DesignerTestBase
    {
        /// <summary>
        /// the base builds each test's designer from the report CreateReport returns
        /// </summary>
        public DesignerWindowsCommandsTests() : base(CreateReport)
        {
        }

        /// <summary>
        /// the tests look up "Title", "Data1" and the band names made here, so renaming them breaks
        /// the lookups; "Title" is also the name the rename test tries to take
        /// </summary>
        private static Report CreateReport()
        {
            Report report = new Report();
            ReportPage page = new ReportPage { Name = "Page1" };
            report.Pages.Add(page);
            page.ReportTitle = new ReportTitleBand { Name = "ReportTitle1", Height = 40 };
            page.ReportTitle.Objects.Add(new TextObject { Name = "Title", Width = 200, Height = 20, Text = "People" });
            page.Bands.Add(new DataBand { Name = "Data1", Height = 30 });
            page.PageFooter = new PageFooterBand { Name = "PageFooter1", Height = 30 };
            return report;
        }

        /// <summary>
        /// CreateReport adds only one data band, "Data1", so First always finds it
        /// </summary>
        private DataBand Data => report.AllObjects.OfType<DataBand>().First();

        /// <summary>
        /// walks the whole tree depth first, each node before its children; being lazy, every
        /// enumeration reads the tree as it is at that moment
        /// </summary>
        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                    yield return child;
            }
        }

        // when a message box opens, hands its text on and closes it
        internal static void OnMessageBox(Action<string> message)
        {
            // a Forms timer ticks on the UI thread, and the message box's own modal loop keeps it
            // ticking while the box is open
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // a box that exists but isn't shown yet is skipped until a later tick
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box == null)
                    return;
                // disposed before anything else so one call hands on exactly one box and no
                // further tick runs
                timer.Dispose();
                // takes the first non-null string field of the box that differs from its caption
                // as the message; if there is none, First throws
                message(box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(string))
                    .Select(f => (string)f.GetValue(box)).First(t => t != null && t != box.Text));
                box.Close();
            };
            timer.Start();
        }

        [Fact]
        public void NewReport_ToolWindowsShowTheNewReportAtOnce()
        {
            DataTable table = new DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            TableDataSource sales = new TableDataSource { Name = "Sales", Table = table };
            sales.InitSchema();
            report.Dictionary.DataSources.Add(sales);
            // SetModified makes the tool windows show the new data source; Modified is then reset
            // so New runs on a report without unsaved changes
            Designer.SetModified(null, "AddData");
            Designer.Modified = false;
            // the report name and status text are set here so the asserts after New show that New
            // clears them
            report.Name = "SalesReport";
            Designer.ShowStatus("1; 2", "3; 4", "Title", "");
            // both trees are taken before New, so the asserts check that New updates these same
            // controls
            TreeView reportTree = Designer.ReportTreeWindow.Controls.OfType<TreeView>().First();
            TreeView dataTree = Designer.GetDictionaryWindow().Controls.OfType<TreeView>().First();
            Assert.Contains(Nodes(reportTree.Nodes), n => n.Text == "Title");
            Assert.Contains(Nodes(dataTree.Nodes), n => n.Text == "Sales");

            Designer.cmdNew.Invoke();
            Assert.DoesNotContain(Nodes(reportTree.Nodes), n => n.Text == "Title");
            Assert.Contains(Nodes(reportTree.Nodes), n => n.Tag == report.Pages[0]);
            Assert.DoesNotContain(Nodes(dataTree.Nodes), n => n.Text == "Sales");
            // only the visible grid of the properties window counts
            PropertyGrid grid = Designer.PropertiesWindow.Controls.OfType<PropertyGrid>().First(g => g.Visible);
            Assert.Same(report.Pages[0], grid.SelectedObject);
            Assert.Equal("", report.Name);
            StatusStrip status = Designer.Controls.OfType<FastReport.Design.DesignerStatusBar>().First();
            // joining the first two items checks in one assert that both are empty
            Assert.Equal("", status.Items[0].Text + status.Items[1].Text);
        }

        [Fact]
        public void Paste_GivesThePastedTableAndItsCellsNamesUniqueInTheReport()
        {
            FastReport.Table.TableObject table = new FastReport.Table.TableObject { Name = "Table1" };
            // the table goes into the band before its size is set; 2 columns by 1 row gives two
            // cells, and each row, column and cell has a name that must stay unique after the
            // paste
            Data.Objects.Add(table);
            table.ColumnCount = 2;
            table.RowCount = 1;
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(table);
            Designer.cmdCopy.Invoke();
            Designer.cmdPaste.Invoke();
            // any duplicate name anywhere in the report makes Distinct shorter than the list
            List<string> names = report.AllObjects.Cast<Base>().Select(o => o.Name).ToList();
            Assert.Equal(2, report.AllObjects.OfType<FastReport.Table.TableObject>().Count());
            Assert.Equal(names.Count, names.Distinct().Count());
            // the report with the pasted copy must still prepare
            Assert.True(report.Prepare());
        }

        [Fact]
        public void ReportTreeRename_RefusesANameAnotherObjectHolds()
        {
            TextObject text = new TextObject { Name = "Text1", Width = 50, Height = 10 };
            Data.Objects.Add(text);
            // SetModified puts the new text into the report tree
            Designer.SetModified(null, "Insert");
            TreeView tree = Designer.ReportTreeWindow.Controls.OfType<TreeView>().First();
            // the tree has to be shown and its pending messages run before a label edit can start
            Designer.ReportTreeWindow.Show();
            Application.DoEvents();
            TreeNode node = Nodes(tree.Nodes).First(n => n.Tag == text);
            tree.SelectedNode = node;
            string message = null;
            // armed before EndEdit, since the duplicate-name box opens during EndEdit and blocks
            // it until closed
            OnMessageBox(m => message = m);
            node.BeginEdit();
            // while a label is edited, its edit box is the tree's only TextBox
            tree.Controls.OfType<TextBox>().Single().Text = "Title";
            // false commits the edit; "Title" is already held by the title's text object
            node.EndEdit(false);
            Assert.Equal("Text1", text.Name);
            Assert.Equal("Text1", node.Text);
            Assert.Equal("Duplicate name: Title", message);
        }

        [Fact]
        public void Rename_RefusesANameTheDictionaryHolds()
        {
            report.Dictionary.DataSources.Add(new TableDataSource { Name = "fruits" });
            TextObject title = (TextObject)report.FindObject("Title");
            // names in the data dictionary count as taken, and a refused name leaves the old one
            Assert.Throws<DuplicateNameException>(() => title.Name = "fruits");
            Assert.Equal("Title", title.Name);
        }

        [Fact]
        public void Options_OpensWithEachPageWholeAndEachTabCaptioned()
        {
            List<string> captions = new List<string>();
            List<string> clipped = new List<string>();
            // armed before cmdOptions, which returns only after the dialog closes
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // the dialog is found by its caption "Options"
                Form options = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Options");
                if (options == null)
                    return;
                timer.Dispose();
                TabControl tabs = options.Controls.OfType<TabControl>().First();
                // each tab is selected and its messages run so its layout is done before sizes are
                // read
                foreach (TabPage tab in tabs.TabPages)
                {
                    tabs.SelectedTab = tab;
                    Application.DoEvents();
                    captions.Add(tab.Text);
                    foreach (TabControl inner in tab.Controls.OfType<TabControl>())
                        foreach (TabPage page in inner.TabPages)
                        {
                            inner.SelectedTab = page;
                            Application.DoEvents();
                            foreach (Control c in page.Controls)
                                if (c.Visible && (c.Right > page.ClientSize.Width || c.Bottom > page.ClientSize.Height))
                                    clipped.Add(tab.Text + "/" + page.Text + "/" + c.Name);
                        }
                }
                options.Close();
            };
            timer.Start();
            Designer.cmdOptions.Invoke();
            // tab captions are checked in order
            Assert.Equal(new[] { "Interface", "Grid and Snap", "Tabs" }, captions);
            Assert.Empty(clipped);
        }

        [Fact]
        public void BarcodeSmartTag_ListsTheColumnsOfAConnectionsTable()
        {
            string csv = System.IO.Path.Combine(folder, "People.csv");
            // the header line gives the column names and ";" separates the fields
            System.IO.File.WriteAllText(csv, "Name;City\r\nAnn;Oslo\r\n");
            CsvConnectionStringBuilder builder = new CsvConnectionStringBuilder { CsvFile = csv, Separator = ";", FieldNamesInFirstString = true };
            CsvDataConnection connection = new CsvDataConnection { Name = "Connection1", ConnectionString = builder.ToString() };
            report.Dictionary.Connections.Add(connection);
            // builds the connection's tables from the file; the data band is bound to the first
            // one
            connection.CreateAllTables();
            Data.DataSource = connection.Tables[0] as DataSourceBase;
            BarcodeObject barcode = new BarcodeObject { Left = 300, Top = 5, Width = 100, Height = 20 };
            Data.Objects.Add(barcode);
            Designer.SetModified(null, "Insert");
            ContextMenuStrip menu = barcode.GetSmartTag().Show(form, new Point(10, 10));
            // one menu item per column, named table and column, in the file's column order
            Assert.Equal(new[] { "People.Name", "People.City" }, menu.Items.OfType<ToolStripMenuItem>().Select(i => i.Text));
            // the last item is the City column
            menu.Items.OfType<ToolStripMenuItem>().Last().PerformClick();
            Assert.Equal("People.City", barcode.DataColumn);
            // closed so the menu doesn't stay open after the test
            menu.Close();
        }

        [Fact]
        public void Preview_ListsTheCompileErrorOfAnExpressionInMessages()
        {
            // the expression names "Orders", which no data source of the report has, so the
            // compile fails with one message naming it
            Data.Objects.Add(new TextObject { Name = "Amount", Width = 100, Height = 20, Text = "[Orders.Amount * 2]" });
            Designer.cmdPreview.Invoke();
            ListView list = Designer.MessagesWindow.Controls.OfType<ListView>().First();
            Assert.True(Designer.MessagesWindow.Visible);
            Assert.Contains("Orders", list.Items.Cast<ListViewItem>().Single().Text);
        }

        [Fact]
        public void Preview_ShowsTheReportFunctionsOwnMessage()
        {
            // the expected text comes from calling the function directly, so the test needn't hold
            // its wording; if the call didn't throw, Message would fail on null
            string expected = Record.Exception(() => StdFunctions.ToRoman(3999)).Message;
            ((TextObject)report.FindObject("Title")).Text = "[ToRoman(3999)]";
            string message = null;
            // armed again before each preview, as one call handles a single box
            OnMessageBox(m => message = m);
            Designer.cmdPreview.Invoke();
            Assert.Equal(expected, message);

            expected = Record.Exception(() => StdFunctions.ToWords(1, "XYZ")).Message;
            ((TextObject)report.FindObject("Title")).Text = "[ToWords(1, \"XYZ\")]";
            OnMessageBox(m => message = m);
            Designer.cmdPreview.Invoke();
            Assert.Equal(expected, message);
        }

        [Fact]
        public void FormatPainter_ClickedObjectTakesTheFormat()
        {
            TextObject title = (TextObject)report.FindObject("Title");
            // each format property is set to a non-default value so every assert below checks
            // something that was copied
            title.Font = new Font("Arial", 14, FontStyle.Bold);
            title.TextColor = Color.Red;
            title.FillColor = Color.Yellow;
            title.Border.Lines = BorderLines.All;
            title.HorzAlign = HorzAlign.Center;
            TextObject name = new TextObject { Name = "Name", Left = 10, Top = 5, Width = 100, Height = 20 };
            Data.Objects.Add(name);
            Designer.SetModified(null, "Insert");
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(title);
            // the designer learns of the selection here, so the format painter takes its format
            // from the title
            Designer.SelectionChanged(null);
            Designer.cmdFormatPainter.Invoke();

            DesignerPage view = FindView(form);
            // OnMouseDown is protected and is invoked directly as a left click; x 20 falls inside
            // the target's 10..110 and y 10 below the band's top inside its 5..25
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view,
                new object[] { new MouseEventArgs(MouseButtons.Left, 1, view.Offset.X + 20, view.Offset.Y + (int)(Data.Top + 10), 0) });
            Assert.Equal(14, name.Font.Size);
            Assert.True(name.Font.Bold);
            // colours are compared by ARGB because Color equality also compares names, and a
            // copied Red need not keep its name
            Assert.Equal(Color.Red.ToArgb(), name.TextColor.ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), name.FillColor.ToArgb());
            Assert.Equal(BorderLines.All, name.Border.Lines);
            Assert.Equal(HorzAlign.Center, name.HorzAlign);
            // the painter turns itself off after one use
            Assert.False(Designer.FormatPainter);
        }

        [Fact]
        public void NewPage_GivesTheDefaultBandsNamesUniqueInTheReport()
        {
            // the new page's default bands must not take names like "PageFooter1" that the first
            // page already uses
            Designer.cmdNewPage.Invoke();
            Assert.Equal(2, report.Pages.Count);
            List<string> names = report.AllObjects.Cast<Base>().Select(o => o.Name).ToList();
            Assert.Equal(names.Count, names.Distinct().Count());
        }
    }
}
