using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DesignerHosting;
using FastReport;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
using FastReport.DevComponents.DotNetBar;
using FastReport.Dialog;
using FastReport.Utils;
using Xunit;

namespace Enterprise.Tests
{
    public class DesignerTests : DesignerTestBase
    {
        /// <summary>
        /// Reads a private field of DesignerForm by name.
        /// </summary>
        private T Item<T>(string field) => (T)typeof(DesignerForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        private static Control Find(Control parent, string typeName)
        {
            foreach (Control c in parent.Controls)
            {
                if (c.GetType().Name == typeName)
                    return c;
                Control found = Find(c, typeName);
                if (found != null)
                    return found;
            }
            return null;
        }

        private DesignerPage View => (DesignerPage)Find(form, "DesignerPage");

        private DataBand Data => Designer.Report.AllObjects.OfType<DataBand>().First();

        /// <summary>
        /// Only button items one level below each item of the insert ribbon bar are taken.
        /// </summary>
        private IEnumerable<ButtonItem> InsertButtons => Item<RibbonBar>("insertBar").Items.Cast<BaseItem>().SelectMany(c => c.SubItems.OfType<ButtonItem>());

        /// <summary>
        /// Calls the protected handler directly with a single left-button event, so no real input
        /// is needed.
        /// </summary>
        private static void Mouse(Control c, string handler, int x, int y)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        // a mouse drag on the page view from one page point to another
        private void Drag(float x1, float y1, float x2, float y2)
        {
            DesignerPage view = View;
            Mouse(view, "OnMouseDown", view.Offset.X + (int)x1, view.Offset.Y + (int)y1);
            Mouse(view, "OnMouseMove", view.Offset.X + (int)x2, view.Offset.Y + (int)y2);
            Mouse(view, "OnMouseUp", view.Offset.X + (int)x2, view.Offset.Y + (int)y2);
        }

        /// <summary>
        /// y is measured from the top of the data band. The new object is left selected.
        /// </summary>
        private T Insert<T>(float x, float y) where T : ReportComponentBase
        {
            InsertButtons.First(b => b.Name == "Insert" + typeof(T).Name).PerformClick();
            Drag(x, Data.Top + y, x, Data.Top + y);
            return (T)Designer.SelectedObjects[0];
        }

        [Fact]
        public void InsertFromTheRibbon_ThenUndoAndRedo()
        {
            Insert<TextObject>(10, 5);
            Insert<PictureObject>(200, 5);
            LineObject line = Insert<LineObject>(400, 5);
            Assert.Equal(new[] { "TextObject", "PictureObject", "LineObject" }, Data.Objects.Cast<Base>().Select(o => o.ClassName));
            Assert.Equal(Data, line.Parent);
            // A click with no drag gives the line zero height.
            Assert.Equal(0, line.Height);

            // Undo takes the count from 3 to 2, and redo brings it back to 3, leaving nothing to
            // redo.
            Item<ButtonItem>("insertButtonA").PerformClick();
            Assert.Equal(2, Data.Objects.Count);
            Item<ButtonItem>("insertButtonB").PerformClick();
            Assert.Equal(3, Data.Objects.Count);
            Assert.False(Designer.cmdRedo.Enabled);
        }

        [Fact]
        public void InsertEachRegisteredObject_PreparesAfterSaveAndLoad()
        {
            List<ButtonItem> buttons = InsertButtons.Where(b => b.Visible).ToList();
            // The visible buttons must be exactly the registered report components, without dialog
            // controls, in the same order.
            Assert.Equal(RegisteredObjects.Objects.Where(i => typeof(ReportComponentBase).IsAssignableFrom(i.Object) && !typeof(DialogControl).IsAssignableFrom(i.Object))
                .Select(i => "Insert" + i.Object.Name), buttons.Select(b => b.Name));
            foreach (ButtonItem button in buttons)
            {
                // Cleared so that cmdNew does not prompt. Each object gets a fresh report.
                Designer.Modified = false;
                Designer.cmdNew.Invoke();
                button.PerformClick();
                Drag(10, Data.Top + 5, 10, Data.Top + 5);
                ReportComponentBase obj = (ReportComponentBase)Designer.SelectedObjects[0];
                if (obj is FastReport.Table.TableBase)
                    Assert.True(obj.AllObjects.OfType<FastReport.Table.TableCell>().Any(), obj.Name);
                Report loaded = new Report();
                // Prepared after a round trip through save and load, so that an object must also
                // survive serialization.
                loaded.LoadFromString(Designer.Report.SaveToString());
                Assert.True(loaded.Prepare(), obj.Name);
                // one page, the object on it; a subreport prints the band of its own page in its place
                Assert.Equal(1, loaded.PreparedPages.Count);
                string printed = obj is SubreportObject ? ((SubreportObject)obj).ReportPage.Bands[0].Name : obj.Name;
                Assert.Contains(printed, loaded.PreparedPages.GetPage(0).AllObjects.Cast<Base>().Select(o => o.Name));
            }
        }

        [Fact]
        public void DialogPage_ControlsInsertedByClick_MoveDeleteAndPrintWhatIsTyped()
        {
            Designer.cmdNewDialog.Invoke();
            DialogPage dialog = report.Pages.OfType<DialogPage>().Single();
            Control editor = Find(form, "DialogEditor");
            // On a dialog page, report object buttons are hidden.
            Assert.False(InsertButtons.Single(b => b.Name == "InsertTextObject").Visible);
            InsertButtons.Single(b => b.Name == "InsertTextBoxControl").PerformClick();
            // On the dialog editor, a single press inserts.
            Mouse(editor, "OnMouseDown", 60, 60);
            TextBoxControl box = (TextBoxControl)Designer.SelectedObjects.Single();
            // The name TextBox1 is used later by the expression [TextBox1.Text].
            Assert.Equal("TextBox1", box.Name);
            Assert.Contains(box, dialog.Controls.Cast<Base>());
            Assert.Same(dialog.Form, box.Control.Parent);

            // a drag moves it; a label clicked in and Delete removes it
            Point location = box.Location;
            Mouse(editor, "OnMouseDown", 62, 62);
            Mouse(editor, "OnMouseMove", 72, 67);
            Mouse(editor, "OnMouseUp", 72, 67);
            // The pointer moved from (62,62) to (72,67), so the control must move by exactly
            // (10,5).
            Assert.Equal(new Point(location.X + 10, location.Y + 5), box.Location);
            InsertButtons.Single(b => b.Name == "InsertLabelControl").PerformClick();
            Mouse(editor, "OnMouseDown", 60, 120);
            LabelControl label = (LabelControl)Designer.SelectedObjects.Single();
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { new KeyEventArgs(Keys.Delete) });
            Assert.DoesNotContain(label, dialog.Controls.Cast<Base>());
            Assert.Null(label.Control.Parent);

            // a click beside the form inserts nothing
            int count = dialog.Controls.Count;
            InsertButtons.Single(b => b.Name == "InsertButtonControl").PerformClick();
            Mouse(editor, "OnMouseDown", dialog.Form.Width + 60, 60);
            Assert.Equal(count, dialog.Controls.Count);

            ((TabStrip)Find(form, "TabStrip")).SelectedTabIndex = 1;
            Insert<TextObject>(10, 5).Text = "[TextBox1.Text]";
            Report loaded = new Report();
            loaded.LoadFromString(report.SaveToString());
            DialogPageTests.AnswerDialog(loaded, d => d.Form.Controls.OfType<TextBox>().Single().Text = "Ann", "OK");
            Assert.True(loaded.Prepare());
            Assert.Contains("Ann", ReportEngineTests.Texts(loaded.PreparedPages.GetPage(0)));
        }

        [Fact]
        public void EditAfterInsert_OpensTheEditorOfTheInsertedObject()
        {
            // This is a global setting, restored in finally so that other tests see the default.
            DesignerEnvironment.DesignerSettings.EditAfterInsert = true;
            try
            {
                // Queued before the insert, because the editor opens modally as the object is
                // inserted.
                ObjectEditorsTests.OnOpen<FastReport.Forms.BarcodeEditorForm>(f => ObjectEditorsTests.Field<TextBox>(f, "DataBox").Text = "ABC-123", "btnOk");
                Assert.Equal("ABC-123", Insert<FastReport.Barcode.BarcodeObject>(10, 5).Text);
                Assert.True(Designer.Modified);
            }
            finally
            {
                DesignerEnvironment.DesignerSettings.EditAfterInsert = false;
            }
        }

        [Fact]
        public void AdvMatrixFromTheRibbon_HeaderEditSetsTheHeader()
        {
            FastReport.AdvMatrix.AdvMatrixObject matrix = Insert<FastReport.AdvMatrix.AdvMatrixObject>(10, 5);
            ObjectEditorsTests.OnOpen<AdvMatrixDialogs.HeaderDescriptorDialog>(f => ObjectEditorsTests.Field<Control>(f, "cbxExpression").Text = "[Sales.Year]", "btnOk");
            matrix.HandleCellDoubleClick(matrix[1, 0]);
            Assert.Equal("[Sales.Year]", matrix.Data.Columns.Descriptor.Items[0].Expression);
        }

        [Fact]
        public void SelectMoveResizeAlignDelete_ByMouseAndRibbon()
        {
            TextObject text1 = Insert<TextObject>(10, 5);
            TextObject text2 = Insert<TextObject>(150, 10);
            float snap = DesignerEnvironment.DesignerSettings.GridOptions.SnapSize;

            // click selects, drag moves by whole grid steps
            float left = text1.Left;
            // The drag is two whole grid steps, so snapping leaves it exact. Compared to 2
            // decimals.
            Drag(text1.Left + 5, Data.Top + text1.Top + 5, text1.Left + 5 + snap * 2, Data.Top + text1.Top + 5);
            Assert.Same(text1, Designer.SelectedObjects.Single());
            Assert.Equal(left + snap * 2, text1.Left, 2);

            // the bottom right handle resizes
            float width = text1.Width;
            // Starts on the bottom-right corner, which is where the resize handle is.
            Drag(text1.Right, Data.Top + text1.Bottom, text1.Right + snap * 3, Data.Top + text1.Bottom);
            Assert.Equal(width + snap * 3, text1.Width, 2);

            // a rubber band on the empty band selects both; the ribbon aligns their tops and deletes them
            Drag(1, Data.Top + 1, text2.Right + 5, Data.Top + text2.Bottom + 2);
            Assert.Equal(2, Designer.SelectedObjects.Count);
            Item<ButtonItem>("extraButtonG").PerformClick();
            Assert.Equal(text1.Top, text2.Top);

            // the ribbon's copy and paste add copies with names of their own
            Item<ButtonItem>("insertButtonD").PerformClick();
            Item<ButtonItem>("insertButtonC").PerformClick();
            Assert.Equal(4, Data.Objects.Count);
            Assert.Equal(4, Data.Objects.Cast<Base>().Select(o => o.Name).Distinct().Count());
            Designer.cmdSelectAll.Invoke();
            Designer.cmdDelete.Invoke();
            Assert.Empty(Data.Objects);
            // With every object deleted, the page itself becomes the selection.
            Assert.IsType<ReportPage>(Designer.SelectedObjects.Single());
        }

        [Fact]
        public void SaveButton_WritesTheReport_ThatLoadsBack()
        {
            string file = Path.Combine(folder, "saved.frx");
            // With FileName set, saving writes there without a file dialog.
            report.FileName = file;
            Insert<TextObject>(10, 5).Text = "Hello";
            Assert.True(Designer.Modified);
            form.Items["btnFileSave"].PerformClick();
            Assert.False(Designer.Modified);
            Assert.False(Designer.cmdSave.Enabled);

            Report loaded = new Report();
            loaded.Load(file);
            Assert.Equal("Hello", loaded.AllObjects.OfType<TextObject>().Single().Text);
            Assert.Equal(4, loaded.AllObjects.OfType<BandBase>().Count());

            // reopened in the designer, the unsaved insert is gone
            Insert<TextObject>(200, 5);
            // Cleared so that LoadFile drops the unsaved insert without a prompt.
            Designer.Modified = false;
            Designer.cmdOpen.LoadFile(file, true);
            Assert.Equal("Hello", report.AllObjects.OfType<TextObject>().Single().Text);
            Assert.Same(report.Pages[0], Designer.ActivePage);
        }

        [Fact]
        public void FailedOpen_LeavesANewReportInTheViews_WhereEditingGoesOn()
        {
            Insert<TextObject>(10, 5);
            // Cleared so that opening does not prompt first.
            Designer.Modified = false;
            string file = Path.Combine(folder, "damaged.frx");
            File.WriteAllText(file, "plain text");
            string message = null;
            // Queued before LoadFile, whose failure is shown in a message box.
            DesignerWindowsCommandsTests.OnMessageBox(m => message = m);
            Assert.False(Designer.cmdOpen.LoadFile(file, false));
            Assert.StartsWith("Could not load the report", message);

            // the view shows the new report's page: a text inserted there is the report's and prints
            Assert.Same(report.Pages[0], Designer.ActivePage);
            Insert<TextObject>(10, 5).Text = "After";
            Assert.Equal("After", report.AllObjects.OfType<TextObject>().Single().Text);
            Assert.True(report.Prepare());
        }

        [Fact]
        public void ViewButtons_SnapToGridAndGuides()
        {
            bool snap = DesignerEnvironment.DesignerSettings.SnapToGrid;
            // Clicked twice, which restores the global setting for other tests.
            Item<ButtonItem>("checkButtonB").PerformClick();
            Assert.Equal(!snap, DesignerEnvironment.DesignerSettings.SnapToGrid);
            Item<ButtonItem>("checkButtonB").PerformClick();

            // a click on the vertical ruler adds a guide to the band; the View button deletes it
            Control ruler = Find(form, "VerticalGuideRuler");
            int y = View.Offset.Y + (int)(Data.Top + 10);
            Mouse(ruler, "OnMouseDown", 10, y);
            Mouse(ruler, "OnMouseUp", 10, y);
            Assert.Single(Data.Guides);
            Item<ButtonItem>("checkButtonD").PerformClick();
            Assert.Empty(Data.Guides);

            // dragging the band's bottom edge on the ruler makes the band higher
            float height = Data.Height;
            int bottom = View.Offset.Y + (int)Data.Bottom + 2;
            // A move with no button first, as a pointer would hover over the edge before it
            // presses.
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ruler, new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, bottom, 0) });
            Mouse(ruler, "OnMouseDown", 10, bottom);
            Mouse(ruler, "OnMouseMove", 10, bottom + 40);
            Mouse(ruler, "OnMouseUp", 10, bottom + 40);
            Assert.True(Data.Height > height + 30);
        }

        [Fact]
        public void BandCheckBoxesAndDoubleClick_ChangeTheReport()
        {
            ReportPage page = (ReportPage)report.Pages[0];
            Item<CheckBoxItem>("checkBoxB").PerformClick();
            Assert.NotNull(page.ReportSummary);
            Item<CheckBoxItem>("checkBoxC").PerformClick();
            Assert.Null(page.PageHeader);
            // the overlay band is named and has its height, as the other bands
            Item<CheckBoxItem>("checkBoxF").PerformClick();
            Assert.Equal("Overlay1", page.Overlay.Name);
            // The height Units.Centimeters is one centimetre.
            Assert.Equal(Units.Centimeters, page.Overlay.Height);

            // a double-click opens the object's editor: the text's, closed by OK
            TextObject text = Insert<TextObject>(10, 5);
            // Queued before the double-click, because the editor opens modally.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                ExpressionEditors.ExpressionEditorDialog editor = Application.OpenForms.OfType<ExpressionEditors.ExpressionEditorDialog>().FirstOrDefault(f => f.Visible);
                if (editor == null)
                    return;
                timer.Dispose();
                editor.ExpressionText = "Edited";
                editor.btnOk.PerformClick();
            };
            timer.Start();
            // Cleared so that the check at the end shows the edit set it.
            Designer.Modified = false;
            typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(View, new object[] { new MouseEventArgs(MouseButtons.Left, 2, View.Offset.X + (int)text.Left + 5, View.Offset.Y + (int)(Data.Top + text.Top) + 5, 0) });
            Assert.Equal("Edited", text.Text);
            Assert.True(Designer.Modified);
        }

        [Fact]
        public void ValidationButton_ListsTheFaultsInTheMessagesWindow()
        {
            Insert<TextObject>(10, 5).Width = 0;
            Item<ButtonItem>("extraButtonAJ").PerformClick();
            Assert.True(Designer.MessagesWindow.Visible);
            ListView list = (ListView)Find(Designer.MessagesWindow, "MessageListView");
            Assert.Contains("Text1", list.Items.Cast<ListViewItem>().Single().Text);
        }

        [Fact]
        public void PageButtons_AddCopyAndDeletePages()
        {
            Item<ButtonItem>("sizeButtonC").PerformClick();
            Assert.Equal(2, report.Pages.Count);
            Assert.Same(report.Pages[1], Designer.ActivePage);
            Item<ButtonItem>("sizeButtonD").PerformClick();
            Assert.Equal(3, report.Pages.Count);
            Assert.Equal(4, report.Pages[2].AllObjects.OfType<BandBase>().Count());
            Item<ButtonItem>("sizeButtonF").PerformClick();
            Assert.Equal(2, report.Pages.Count);
            Assert.Equal(new[] { "Page1", "Page2" }, report.Pages.Cast<Base>().Select(p => p.Name));
        }

        [Fact]
        public void ScriptTab_EditsTheReportScript()
        {
            TabStrip tabs = (TabStrip)Find(form, "TabStrip");
            tabs.SelectedTabIndex = 0;
            // On the script tab, no page is active.
            Assert.Null(Designer.ActivePage);
            Designer.Editor.Edit.Text += "// edited";
            tabs.SelectedTabIndex = 1;
            Assert.EndsWith("// edited", report.ScriptText);
            Assert.True(Designer.Modified);
            Assert.Same(report.Pages[0], Designer.ActivePage);
        }

        [Fact]
        public void PreviewButton_PreparesTheReport()
        {
            Insert<TextObject>(10, 5).Text = "Row";
            // -1 means the preview has not been prepared yet. The loop waits at most 100 × 20 ms,
            // pumping messages.
            int pages = -1;
            EventHandler handler = (s, e) => pages = ((Report)s).PreparedPages.Count;
            Config.DesignerSettings.CustomPreviewReport += handler;
            try
            {
                Item<ButtonItem>("previewButton").PerformClick();
                for (int i = 0; i < 100 && pages < 0; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
            }
            finally
            {
                // The event belongs to global settings, so the handler is removed in finally.
                Config.DesignerSettings.CustomPreviewReport -= handler;
            }
            Assert.Equal(1, pages);
            // Previewing must not add objects to the report.
            Assert.Single(report.AllObjects.OfType<TextObject>());
        }
    }
}
