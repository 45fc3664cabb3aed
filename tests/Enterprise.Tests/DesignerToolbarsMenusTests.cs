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
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;
using Xunit;

namespace Enterprise.Tests
{
    public class DesignerToolbarsMenusTests : DesignerTestBase
    {
        private DataBand Data => report.AllObjects.OfType<DataBand>().First();


        private void Select(Base obj)
        {
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(obj);
            Designer.SelectionChanged(null);
        }

        // opens the selected object's context menu and clicks the item with the caption (a sub-item when two are given)
        private void ClickMenu(params string[] captions)
        {
            // Each caption goes one menu level down; First throws when a caption is missing.
            ContextMenuBase menu = Designer.SelectedObjects[0].GetContextMenu();
            menu.Show(form, new System.Drawing.Point(10, 10));
            ToolStripItemCollection items = menu.Items;
            ToolStripMenuItem item = null;
            foreach (string caption in captions)
            {
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text == caption);
                items = item.DropDownItems;
            }
            // The item of the last caption is clicked.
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
            // These items toggle a flag; the asserts rely on StartNewPage starting off and
            // CanBreak starting on.
            ClickMenu("Start New Page");
            Assert.True(data.StartNewPage);
            ClickMenu("Can Break");
            Assert.False(data.CanBreak);

            // The click below at x 110 lands inside this object, which spans 100 to 150, and 5
            // below the band top is within its height of 10.
            TextObject text = new TextObject { Left = 100, Width = 50, Height = 10 };
            data.Objects.Add(text);
            // a right-click on the object in the page view selects it and opens its menu
            DesignerPage view = FindView(form);
            // OnMouseUp is protected, so the right-click is raised through reflection.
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

        // picks a web color in the color popup of a color button of the ribbon
        private void PickColor(string field, System.Drawing.Color color)
        {
            ButtonItem button = (ButtonItem)typeof(DesignerForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Control panel = button.SubItems.OfType<ControlContainerItem>().Single().Control;
            ListBox web = (ListBox)FindAll(panel).Single(c => c is ListBox);
            // The list holds known colors, so the color is converted to its known form before
            // selection.
            web.SelectedItem = System.Drawing.Color.FromKnownColor(color.ToKnownColor());
        }

        /// <summary>
        /// Lazily yields every descendant, a parent before its children.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> FindAll(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in FindAll(c))
                    yield return child;
            }
        }

        private T Toolbar<T>(string field) => (T)Designer.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Designer);

        [Fact]
        public void ColorRotateAndRecentFileItems_ChangeTheSelection()
        {
            TextObject text = new TextObject();
            Data.Objects.Add(text);
            Select(text);
            PickColor("barStyleManager", System.Drawing.Color.Red);
            PickColor("dialogHelperB", System.Drawing.Color.Blue);
            PickColor("dialogHelperPage", System.Drawing.Color.Green);
            // Colors are compared by ARGB because Color equality also compares the name.
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), ((SolidFill)text.Fill).Color.ToArgb());
            Assert.Equal(System.Drawing.Color.Blue.ToArgb(), text.Border.Color.ToArgb());
            Assert.Equal(System.Drawing.Color.Green.ToArgb(), ((SolidFill)text.TextFill).Color.ToArgb());

            ButtonItem angle = Toolbar<Bar>("FTextToolbar").Items.OfType<ButtonItem>().Single(b => b.GetType().Name == "TextAngleButton");
            angle.PerformClick();
            // PerformClick has returned with the form open, so it is shown non-modally; setting
            // Angle and closing applies the rotation.
            FastReport.Forms.RotationForm rotation = Application.OpenForms.OfType<FastReport.Forms.RotationForm>().Single();
            rotation.Angle = 90;
            rotation.Close();
            Assert.Equal(90, text.Angle);

            string file = Path.Combine(folder, "recent.frx");
            report.Save(file);
            Designer.cmdRecentFiles.Update(file);
            ButtonItem open = Toolbar<Bar>("FStandardToolbar").Items.OfType<ButtonItem>().Single(b => b.GetType().Name == "RecentFilesButton");
            // The recent items are built by the popup-open handler, which is private.
            open.GetType().GetMethod("barItemRecents_PopupOpen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(open, new object[] { open, null });
            Designer.Modified = false;
            open.SubItems.OfType<ButtonItem>().Single(b => b.Text == file).PerformClick();
            Assert.Equal(file, Designer.Report.FileName);
        }

        private static T Field<T>(object obj, string name) => (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);

        [Fact]
        public void ViewZoomItems_FitThePageToTheViewAndRestore100()
        {
            ReportPage page = (ReportPage)report.Pages[0];
            DesignerPage view = FindView(form);
            float zoom = Designer.ZoomDpi;
            Field<ButtonItem>(form, "zoomPageWidthItem").PerformClick();
            // Fitting to width leaves about 20 pixels. Example: a client width of 800 gives a
            // drawn page width between 779 and 781.
            Assert.InRange(page.Width * Designer.ZoomDpi, view.ClientSize.Width - 21, view.ClientSize.Width - 19);
            Field<ButtonItem>(form, "zoomWholePageItem").PerformClick();
            // Paper height in millimeters times Units.Millimeters gives pixels at 100%; scaled by
            // the zoom, the whole page must fit the view height.
            Assert.InRange(page.PaperHeight * Units.Millimeters * Designer.ZoomDpi, 1, view.ClientSize.Height - 19);
            Field<ButtonItem>(form, "zoom100Item").PerformClick();
            // Assumes the test starts at the zoom that the 100% item restores.
            Assert.Equal(zoom, Designer.ZoomDpi);
        }

        [Fact]
        public void RibbonAtTheDesignersSize_EveryItemComesIntoReach_AndBandBoxesReadTheirNames()
        {
            form.WindowState = FormWindowState.Normal;
            form.Size = new System.Drawing.Size(1000, 740);
            RibbonControl ribbon = Field<RibbonControl>(form, "ribbonControl");
            foreach (RibbonTabItem tab in ribbon.Items.OfType<RibbonTabItem>())
            {
                tab.PerformClick();
                Application.DoEvents();
                RibbonPanel panel = tab.Panel;
                // The part of the panel that lies inside the form's client area; every strip must
                // fit in it once scrolled to.
                System.Drawing.Rectangle reach = System.Drawing.Rectangle.Intersect(panel.RectangleToScreen(panel.ClientRectangle), form.RectangleToScreen(form.ClientRectangle));
                foreach (ToolStrip strip in Strips(panel))
                {
                    // the panel's scroll bar brings the item to its left edge
                    panel.AutoScrollPosition = new System.Drawing.Point(panel.PointToClient(strip.PointToScreen(System.Drawing.Point.Empty)).X - panel.AutoScrollPosition.X, 0);
                    Assert.True(reach.Contains(strip.RectangleToScreen(strip.ClientRectangle)), tab.Text + ": " + strip.Items[0].Text);
                }
            }
            // the Bands group's check boxes show their captions
            CheckBox[] boxes = Strips(Field<RibbonPanel>(form, "ribbonPanelSecondary")).Select(s => s.Items[0]).OfType<ToolStripControlHost>()
                .Select(h => h.Control).OfType<CheckBox>().ToArray();
            Assert.Equal(new[] { "Report Title", "Page Header", "Column Header", "Report Summary", "Page Footer", "Column Footer", "Overlay" }, boxes.Select(b => b.Text));
            // No check box may be narrower than its measured caption.
            Assert.All(boxes, b => Assert.True(b.Width >= TextRenderer.MeasureText(b.Text, b.Font).Width, b.Text));
        }

        /// <summary>
        /// Descent stops at a ToolStrip, so strips nested inside another strip are not returned.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<ToolStrip> Strips(Control c) =>
            c is ToolStrip strip ? new[] { strip } : c.Controls.Cast<Control>().SelectMany(Strips);

        [Fact]
        public void GridAndSnapPage_SavesItsSettings_ThatTheDesignerRestoresAndFollows()
        {
            DesignerPage view = FindView(form);
            // The page's private view field is the plugin that supplies the options page.
            object reportView = view.GetType().GetField("view", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            FastReport.Forms.DesignerOptionsPage page = ((IDesignerPlugin)reportView).GetOptionsPage();
            page.Init();
            Field<RadioButton>(page, "InchesRadioButton").Checked = true;
            Field<TextBox>(page, "SnapSizeTextBox").Text = "0.2";
            Field<CheckBox>(page, "ShowGridCheckBox").Checked = false;
            Field<CheckBox>(page, "AutoSaveCheckBox").Checked = false;
            // Done with OK applies the page, then SaveConfig writes the settings.
            page.Done(DialogResult.OK);
            Designer.SaveConfig();
            try
            {
                // The settings are scrambled so that the asserts can only pass through
                // RestoreConfig. 0.2 inches comes back as Units.Inches * 0.2, compared to three
                // decimals.
                DesignerEnvironment.DesignerSettings.GridOptions.SetUnits(PageUnits.Millimeters);
                DesignerEnvironment.DesignerSettings.ShowGrid = true;
                DesignerEnvironment.DesignerSettings.AutoSave = true;
                DesignerEnvironment.DesignerSettings.GridOptions.SnapSizeInches = 0.1f;
                Designer.RestoreConfig();
                Assert.Equal(Units.Inches * 0.2f, DesignerEnvironment.DesignerSettings.GridOptions.SnapSize, 3);
                page = ((IDesignerPlugin)reportView).GetOptionsPage();
                page.Init();
                Assert.True(Field<RadioButton>(page, "InchesRadioButton").Checked);
                Assert.False(Field<CheckBox>(page, "ShowGridCheckBox").Checked);
                Assert.False(Field<CheckBox>(page, "AutoSaveCheckBox").Checked);
            }
            finally
            {
                // The designer settings are shared, so the defaults come back even when an assert
                // fails.
                DesignerEnvironment.DesignerSettings.GridOptions.SetUnits(PageUnits.Centimeters);
                DesignerEnvironment.DesignerSettings.GridOptions.SnapSizeInches = 0.1f;
                DesignerEnvironment.DesignerSettings.ShowGrid = true;
                DesignerEnvironment.DesignerSettings.AutoSave = true;
            }
        }

        [Fact]
        public void InterfaceAndTabPages_SaveTheirSettings_AndTheDesignerFollows()
        {
            FastReport.Forms.DesignerOptionsPage page = Designer.Plugins.OfType<DesignerMenu>().Single().GetOptionsPage();
            page.Init();
            Field<CheckBox>(page, "cbHotkeys").Checked = true;
            // The interval is in minutes; the timer gets 7 * 60000 = 420000 milliseconds.
            Field<NumericUpDown>(page, "numTimerInterval").Value = 7;
            Field<CheckBox>(page, "cbAutosaveEnabled").Checked = false;
            page.Done(DialogResult.OK);
            Assert.True(Config.DisableHotkeys);
            Assert.Equal(7 * 60000, Designer.AutoSaveTimer.Interval);
            Assert.False(Designer.AutoSaveTimer.Enabled);
            page = Designer.Plugins.OfType<DesignerMenu>().Single().GetOptionsPage();
            page.Init();
            Assert.Equal(7, Field<NumericUpDown>(page, "numTimerInterval").Value);
            Assert.False(Field<CheckBox>(page, "cbAutosaveEnabled").Checked);
            // The saved autosave entry and the hotkey flag are global and are put back for the
            // tests after this one.
            Config.Root.FindItem("Designer").FindItem("AutoSave").Clear();
            Config.DisableHotkeys = false;

            page = new DialogPageDesigner.DialogEditor(Designer).GetOptionsPage();
            page.Init();
            Field<CheckBox>(page, "chkEnable").Checked = true;
            Field<NumericUpDown>(page, "nmTabSize").Value = 8;
            try
            {
                page.Done(DialogResult.OK);
                Designer.SaveConfig();
                // TabSize is changed before RestoreConfig so that 8 can only come from the saved
                // config.
                ReportDesignerUI.LayoutOptions.TabSize = 4;
                Designer.RestoreConfig();
                Assert.Equal(8, ReportDesignerUI.LayoutOptions.TabSize);
                Assert.True(ReportDesignerUI.LayoutOptions.Enable);
            }
            finally
            {
                ReportDesignerUI.LayoutOptions.Enable = false;
                ReportDesignerUI.LayoutOptions.TabSize = 4;
            }
        }

        [Fact]
        public void OptionsCommand_OpensTheDialogWithThePages()
        {
            string[] captions = null;
            EventHandler idle = null;
            // The options dialog is modal and Invoke blocks; Idle still fires in the dialog's
            // loop. The handler removes itself on first sight of the dialog, so it runs once.
            idle = (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                Application.Idle -= idle;
                // Each tab's caption is read from the first control inside the tab page's first
                // control.
                captions = ((System.Windows.Forms.TabControl)dialog.Controls[0]).TabPages.Cast<TabPage>().Select(t => t.Controls[0].Controls[0].Text).ToArray();
                dialog.Controls.OfType<Button>().Single().PerformClick();
            };
            Application.Idle += idle;
            Designer.cmdOptions.Invoke();
            Assert.Contains("Interface", captions);
            Assert.Contains("General", captions);
        }

        [Fact]
        public void FontSettingsForm_SavesTheFont_AndResetGivesEachItemsPreset()
        {
            // The form's type is not public, so it is found by name and built through its
            // non-public constructor.
            Type type = typeof(Designer).Assembly.GetType("FontSettingsDialogs.FontSettingsForm");
            Form fonts = (Form)Activator.CreateInstance(type, true);
            fonts.Show();
            Field<ComboBox>(fonts, "richSize").Text = "12";
            Field<CheckBox>(fonts, "boldBox").Checked = true;
            Assert.Equal("Bold", Field<CheckBox>(fonts, "boldBox").Text);
            // Closing with OK writes the font to the config.
            fonts.DialogResult = DialogResult.OK;
            fonts.Close();
            Assert.Equal("12", Config.Root.FindItem("Designer").FindItem("Fnt").FindItem("Script").FindItem("Code").GetProp("Size"));
            // Rebuilding the tabs makes the editor read the saved font.
            Designer.Editor.CreateRibbonTabs();
            Assert.Equal(12, Designer.Editor.Edit.Font.Size);
            Assert.True(Designer.Editor.Edit.Font.Bold);

            fonts = (Form)Activator.CreateInstance(type, true);
            fonts.Show();
            Assert.Equal("12", Field<ComboBox>(fonts, "richSize").Text);
            Field<Button>(fonts, "button2").PerformClick();
            Assert.Equal("10", Field<ComboBox>(fonts, "richSize").Text);
            Assert.False(Field<CheckBox>(fonts, "boldBox").Checked);
            // the report font's item resets to the report font
            Field<ComboBox>(fonts, "richFont").SelectedIndex = 2;
            Field<Button>(fonts, "button2").PerformClick();
            Assert.Equal(((int)DrawUtils.DefaultReportFont.Size).ToString(), Field<ComboBox>(fonts, "richSize").Text);
            fonts.Close();
        }

        [Fact]
        public void ExportsOptionsEditor_HidesAndOrdersThePreviewsExports()
        {
            string name;
            using (FastReport.Forms.ExportsOptionsEditorForm editor = new FastReport.Forms.ExportsOptionsEditorForm())
            {
                editor.Show();
                TreeView tree = (TreeView)FindAll(editor).Single(c => c is TreeView);
                TreeNode first = tree.Nodes[0];
                // The name is read before the node moves.
                name = ((FastReport.Utils.ExportsOptions.ExportsTreeNode)first.Tag).Name;
                first.Checked = false;
                tree.Nodes.Remove(first);
                // Moving the first node to index 1 must put its name second in the saved order.
                tree.Nodes.Insert(1, first);
                Field<Button>(editor, "btnOk").PerformClick();
            }
            XmlItem exports = Config.Root.FindItem("Preview").FindItem("Exports");
            Assert.Equal(name, exports.GetProp("Order").Split(',')[1]);
            Assert.Contains(name, exports.GetProp("Hidden").Split(','));
            // the preview's menu of this run gets every export back, in name order
            FastReport.Utils.ExportsOptions.GetInstance().ExportsMenu.ForEach(n => n.Enabled = true);
            FastReport.Utils.ExportsOptions.GetInstance().ExportsMenu.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));
            // Removes the saved order and hidden list from the config.
            exports.Clear();
        }

        [Fact]
        public void BarcodeSmartTag_BindsAColumnOfTheBandsDataSource()
        {
            DataTable table = new DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            TableDataSource ds = new TableDataSource { Name = "Sales", Table = table };
            // InitSchema builds the data source's columns from the table, which the smart tag
            // lists as Sales.Region.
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
