using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DesignerHosting;
using FastReport;
using FastReport.Data;
using FastReport.Design.ToolWindows;
using Xunit;

namespace Enterprise.Tests
{
    public class DictionaryDropTests : DesignerTestBase
    {
        /// <summary>
        /// one path for the class; each test writes the report's data there and deletes the file in
        /// its finally block
        /// </summary>
        private static readonly string Csv = ReportEngineTests.TempFile(".csv");

        public DictionaryDropTests() : base(() => ReportEngineTests.SalesReport(Csv, 0))
        {
        }

        /// <summary>
        /// invokes a protected On... handler found by the exact type of the args; if none matches,
        /// GetMethod returns null and the Invoke throws
        /// </summary>
        private static void Raise(Control control, string method, System.EventArgs args)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        // drags the node of the Data window onto the data band, 250 px in; returns the page view's answer to the drag over it
        private DragEventArgs DragOntoDataBand(TreeView tree, TreeNode node)
        {
            DesignerPage view = FindView(form);
            DataBand data = (DataBand)report.FindObject("Data1");
            float zoom = Designer.ZoomDpi;
            // 250 and 2 are page units scaled by the zoom: at zoom 1 the point is 250 px in, at
            // zoom 2 it is 500 px; 2 puts it just below the band's top
            Point screen = view.PointToScreen(new Point(view.Offset.X + (int)(250 * zoom), view.Offset.Y + (int)((data.Top + 2) * zoom)));
            // Move is allowed and no effect is set yet, so the returned Effect is what the view's
            // drag-over set
            DragEventArgs over = new DragEventArgs(new DataObject(), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.None);
            // while the dictionary's drag runs (Mono's loop of it dispatches the call): the mouse over the data band,
            // the drop, then the drag ends as Esc ends it
            view.BeginInvoke((System.Action)delegate
            {
                Raise(view, "OnDragOver", over);
                Raise(view, "OnDragDrop", new DragEventArgs(new DataObject(), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move));
                BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
                // reaches into the X11 driver's drag state, so this only runs on Mono under X11
                object dnd = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Dnd", flags).GetValue(null);
                dnd.GetType().GetMethod("QueryContinue", flags).Invoke(dnd, new object[] { true, DragAction.Cancel });
            });
            // returns after the queued call has ended the drag
            Raise(tree, "OnItemDrag", new ItemDragEventArgs(MouseButtons.Left, node));
            return over;
        }

        private TreeView DataTree()
        {
            DictionaryWindow window = Designer.GetDictionaryWindow();
            // refreshes the tree from the report before nodes are looked up
            window.UpdateContent();
            return window.Controls.OfType<TreeView>().First();
        }

        private TreeNode ColumnNode(TreeView tree, string name)
        {
            // the node is matched by its column object, not its text
            return DesignerToolWindowsTests.FindNode(tree.Nodes, report.GetDataSource("Sales").Columns.Cast<Column>().First(c => c.Name == name));
        }

        [Fact]
        public void ColumnDraggedFromTheDataWindowOntoADataBandBecomesABoundText()
        {
            try
            {
                TreeView tree = DataTree();
                tree.SelectedNode = ColumnNode(tree, "Name");
                Assert.Equal(DragDropEffects.Move, DragOntoDataBand(tree, tree.SelectedNode).Effect);

                DataBand data = (DataBand)report.FindObject("Data1");
                TextObject text = data.Objects.OfType<TextObject>().Single(t => t.Text == "[Sales.Name]");
                // the drop point is 250 in; the text's left may land up to 10 short of it
                Assert.InRange(text.Left, 240, 250);
                Assert.Same(text, Designer.SelectedObjects[0]);
                report.Prepare();
                // the three-letter texts are the Name values of the data rows
                Assert.Equal(new[] { "Bob", "Eve", "Ann", "Dan", "Cid" },
                    ReportEngineTests.Texts(report.PreparedPages.GetPage(0)).Where(s => s.Length == 3).ToArray());
            }
            finally
            {
                File.Delete(Csv);
            }
        }

        [Fact]
        public void ColumnDraggedWithoutBeingClicked_DropsThatColumn()
        {
            try
            {
                TreeView tree = DataTree();
                // the selection stays on Name while Amount is dragged, so the dropped column must
                // come from the dragged node
                tree.SelectedNode = ColumnNode(tree, "Name");
                DragOntoDataBand(tree, ColumnNode(tree, "Amount"));
                DataBand data = (DataBand)report.FindObject("Data1");
                Assert.Equal("[Sales.Amount]", data.Objects.OfType<TextObject>().Single(t => t.Text.StartsWith("[Sales.")).Text);
            }
            finally
            {
                File.Delete(Csv);
            }
        }
    }
}
