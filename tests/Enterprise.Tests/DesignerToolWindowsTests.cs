using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FastReport;
using FastReport.Controls;
using FastReport.Data;
using FastReport.Design;
using FastReport.Design.ToolWindows;
using Xunit;

namespace Enterprise.Tests
{
    public class DesignerToolWindowsTests
    {
        /// <summary>
        /// Builds one page with a data band named Data1 holding a text object named Text1. The tool
        /// windows are set up after the report is attached.
        /// </summary>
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

        /// <summary>
        /// Depth-first search for the first row with this label that has a property descriptor, so
        /// a category row sharing the label never matches. Returns null when nothing matches.
        /// </summary>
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
            // The selection list is changed directly, so the tool windows are told about it by
            // hand.
            designer.SelectionChanged(null);
            // The window holds more than one grid, and only the visible one belongs to the current
            // tab.
            PropertyGrid grid = designer.PropertiesWindow.Controls.OfType<PropertyGrid>().First(g => g.Visible);
            GridItem root = grid.SelectedGridItem;
            // SelectedGridItem can be any row; climbing to the top lets FindItem search the whole
            // grid.
            while (root.Parent != null)
                root = root.Parent;
            GridItem item = FindItem(root, "Text");
            Assert.Equal("LocalizedPropertyDescriptor", item.PropertyDescriptor.GetType().Name);
            item.PropertyDescriptor.SetValue(text, "Hello");
            Assert.Equal("Hello", text.Text);
            Assert.Null(FindItem(root, "BeforePrintEvent"));

            // the events tab lists the script handlers only
            Get<ToolbarButton>(designer.PropertiesWindow, "eventsButton").PerformClick();
            // Switching tabs makes another grid visible, so it is looked up again.
            grid = designer.PropertiesWindow.Controls.OfType<PropertyGrid>().First(g => g.Visible);
            root = grid.SelectedGridItem;
            while (root.Parent != null)
                root = root.Parent;
            Assert.NotNull(FindItem(root, "BeforePrintEvent"));
            Assert.Null(FindItem(root, "Text"));
        }

        /// <summary>
        /// Reads a non-public instance field by name; a renamed field gives a null FieldInfo and
        /// the call throws.
        /// </summary>
        private static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Ends an in-place edit without an edit box. OnAfterLabelEdit is protected, hence the
        /// reflection.
        /// </summary>
        private static void EditLabel(TreeView tree, TreeNode node, string label)
        {
            tree.SelectedNode = node;
            typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tree, new object[] { new NodeLabelEditEventArgs(node, label) });
        }

        /// <summary>
        /// Depth-first search by reference equality on Tag; null when no node carries the object.
        /// </summary>
        internal static TreeNode FindNode(TreeNodeCollection nodes, object tag)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == tag)
                    return node;
                TreeNode found = FindNode(node.Nodes, tag);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void ReportTree_RenamesAnObject()
        {
            Designer designer = CreateDesigner(out Report report, out TextObject text);
            ReportTreeWindow window = designer.ReportTreeWindow;
            window.UpdateContent();
            TreeView tree = window.Controls.OfType<TreeView>().First();
            EditLabel(tree, FindNode(tree.Nodes, text), "Title");
            Assert.Equal("Title", text.Name);
            Assert.Same(text, report.FindObject("Title"));
            Assert.True(designer.Modified);
        }

        [Fact]
        public void Dictionary_AddsParameterAndDataSourceColumn()
        {
            Designer designer = CreateDesigner(out Report report, out TextObject text);
            DictionaryWindow window = designer.GetDictionaryWindow();
            window.UpdateContent();
            TreeView tree = window.Controls.OfType<TreeView>().First();
            Get<ContextMenuItem>(window, "menuNewItemParameter").PerformClick();
            Parameter parameter = report.Dictionary.Parameters[0];
            Assert.Equal("Parameter", parameter.Name);
            Assert.Same(parameter, tree.SelectedNode.Tag);
            EditLabel(tree, tree.SelectedNode, "MinTotal");
            Assert.Equal("MinTotal", parameter.Name);

            // The first line holds the field names, so the file gives columns Id and Name and one
            // row.
            string csv = Path.Combine(Path.GetTempPath(), "G1TCustomers.csv");
            File.WriteAllText(csv, "Id;Name\r\n1;Ann\r\n");
            CsvDataConnection connection = new CsvDataConnection();
            connection.Name = "Connection";
            CsvConnectionStringBuilder builder = new CsvConnectionStringBuilder();
            builder.CsvFile = csv;
            builder.Separator = ";";
            builder.FieldNamesInFirstString = true;
            connection.ConnectionString = builder.ConnectionString;
            report.Dictionary.Connections.Add(connection);
            connection.CreateAllTables();
            // The connection is added outside the designer; SetModified lets the designer take in
            // the change before the tree is searched.
            designer.SetModified(null, "AddData");
            TableDataSource table = (TableDataSource)connection.Tables[0];
            tree.SelectedNode = FindNode(tree.Nodes, table);
            Assert.NotNull(tree.SelectedNode);
            Get<ContextMenuItem>(window, "menuNewItemColumn").PerformClick();
            Column column = table.Columns[table.Columns.Count - 1];
            Assert.True(column.Calculated);
            Assert.Same(column, tree.SelectedNode.Tag);
            File.Delete(csv);

            tree.SelectedNode = FindNode(tree.Nodes, parameter);
            Get<ToolbarButton>(window, "cmdDelete").PerformClick();
            Assert.Equal(0, report.Dictionary.Parameters.Count);

            // a new total, its editor closed by OK
            Timer timer = new Timer();
            // The total's editor is modal, so the click below blocks until it closes; the timer
            // ticks inside that dialog's message loop and presses OK.
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form editor = Application.OpenForms.OfType<FastReport.Forms.TotalEditorDialog>().FirstOrDefault();
                if (editor == null)
                    return;
                // Disposing first stops the timer, so OK is pressed only once.
                timer.Dispose();
                ((Button)editor.AcceptButton).PerformClick();
            };
            timer.Start();
            Get<ContextMenuItem>(window, "menuNewItemTotal").PerformClick();
            Assert.Equal("Total", report.Dictionary.Totals[0].Name);
            Assert.Same(report.Dictionary.Totals[0], tree.SelectedNode.Tag);

            // a function shows its signature under the tree
            MethodInfo function = FastReport.Utils.RegisteredObjects.Functions.First(m => m.Name == "ToRoman");
            tree.SelectedNode = FindNode(tree.Nodes, function);
            Panel help = Get<Panel>(window, "helpPanel");
            // The help text is the signature followed by two line breaks, with parameter names in
            // bold.
            Assert.StartsWith("string ToRoman(object value)<br><br>", help.Controls[0].Text);
            Assert.Contains("<b>value</b>", help.Controls[0].Text);
        }

        [Fact]
        public void MessagesWindow_ListsValidationErrorsAndWarnings()
        {
            Designer designer = CreateDesigner(out Report report, out TextObject text);
            MessagesWindow window = designer.MessagesWindow;
            // Reusing the name Text1 gives a duplicate, and the first object's zero width gives a
            // missing size.
            TextObject second = new TextObject();
            second.Name = "Text1";
            second.Width = second.Height = 10;
            text.Parent.AddChild(second);
            text.Width = 0;
            designer.cmdReportValidation.Invoke();
            ListView list = window.Controls.OfType<ListView>().First();
            Assert.True(window.Visible);
            Assert.Equal(new[] { ". Duplicate name: Text1", ". The object Text1 has no size." }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            // Only the duplicate name remains after this toggle, so the missing size counts as a
            // warning.
            Get<ToolbarButton>(window, "showWarningsButton").PerformClick();
            Assert.Equal(". Duplicate name: Text1", list.Items.Cast<ListViewItem>().Single().Text);
        }
    }
}
