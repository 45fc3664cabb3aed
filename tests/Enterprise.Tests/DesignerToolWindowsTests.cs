using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FastReport;
using FastReport.Controls;
using FastReport.Data;
using FastReport.Utils;
using DesignerHosting;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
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

        private static T FindControl<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? FindControl<T>(c);
                if (found != null)
                    return found;
            }
            return null;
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

        private static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void EditLabel(TreeView tree, TreeNode node, string label)
        {
            tree.SelectedNode = node;
            typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tree, new object[] { new NodeLabelEditEventArgs(node, label) });
        }

        private static TreeNode FindNode(TreeNodeCollection nodes, object tag)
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
            designer.SetModified(null, "AddData");
            TableDataSource table = (TableDataSource)connection.Tables[0];
            tree.SelectedNode = FindNode(tree.Nodes, table);
            Assert.NotNull(tree.SelectedNode);
            Get<ContextMenuItem>(window, "menuNewItemColumn").PerformClick();
            Column column = table.Columns[table.Columns.Count - 1];
            Assert.True(column.Calculated);
            Assert.Same(column, tree.SelectedNode.Tag);
            File.Delete(csv);
        }

        [Fact]
        public void MessagesWindow_ListsValidationErrorsAndWarnings()
        {
            Designer designer = CreateDesigner(out Report report, out TextObject text);
            MessagesWindow window = designer.MessagesWindow;
            TextObject second = new TextObject();
            second.Name = "Text1";
            second.Width = second.Height = 10;
            text.Parent.AddChild(second);
            text.Width = 0;
            designer.cmdReportValidation.Invoke();
            ListView list = window.Controls.OfType<ListView>().First();
            Assert.True(window.Visible);
            Assert.Equal(new[] { ". Duplicate name: Text1", ". The object Text1 has no size." }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            Get<ToolbarButton>(window, "showWarningsButton").PerformClick();
            Assert.Equal(". Duplicate name: Text1", list.Items.Cast<ListViewItem>().Single().Text);
        }

        [Fact]
        public void Dictionary_ColumnDroppedOnABandBecomesAText()
        {
            Config.Folder = Path.GetTempPath();
            Report report = new Report();
            using (DesignerForm form = new DesignerForm())
            {
                form.Designer.Report = report;
                form.Show();
                Application.DoEvents();
                DataBand band = report.AllObjects.OfType<DataBand>().First();
                Column column = new Column();
                column.Name = "Name";
                IList dragged = (IList)typeof(DictionaryWindow).GetField("draggedItems", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                dragged.Clear();
                dragged.Add(Activator.CreateInstance(typeof(DictionaryWindow.DraggedItem), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { column, "Customers.Name" }, null));
                DesignerPage view = FindControl<DesignerPage>(form);
                float zoom = form.Designer.ZoomDpi;
                Point screen = view.PointToScreen(new Point(view.Offset.X + (int)(40 * zoom), view.Offset.Y + (int)((band.Top + 5) * zoom)));
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(view, new object[] { new DragEventArgs(null, 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move) });
                TextObject text = band.Objects.OfType<TextObject>().Single();
                Assert.Equal("[Customers.Name]", text.Text);
                Assert.Same(text, form.Designer.SelectedObjects[0]);
                form.Designer.Modified = false;
                form.Close();
            }
        }
    }
}
