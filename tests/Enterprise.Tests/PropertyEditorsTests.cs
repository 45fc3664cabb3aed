using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using FastReport;
using FastReport.Controls;
using FastReport.Data;
using FastReport.Design;
using FastReport.Format;
using Xunit;

namespace Enterprise.Tests
{
    public class PropertyEditorsTests
    {
        private class Host : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            public Action<Control> Drive;
            public object Instance { get; set; }
            public PropertyDescriptor PropertyDescriptor { get; set; }
            public IContainer Container { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type type) { return type == typeof(IWindowsFormsEditorService) ? this : null; }
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { Drive(control); }
            public DialogResult ShowDialog(Form dialog) { return dialog.ShowDialog(); }
        }

        // edits the property through the editor its [Editor] attribute names; drive works the drop-down control
        private static object Edit(object instance, string property, Action<Control> drive)
        {
            PropertyDescriptor pd = TypeDescriptor.GetProperties(instance)[property];
            UITypeEditor editor = (UITypeEditor)pd.GetEditor(typeof(UITypeEditor));
            Host host = new Host { Instance = instance, PropertyDescriptor = pd, Drive = drive };
            object old = pd.GetValue(instance);
            object value = editor.EditValue(host, host, old);
            // as the property grid: an unchanged value is not set back
            if (!Equals(old, value))
                pd.SetValue(instance, value);
            return value;
        }

        // works the modal dialog of type T once it is shown, then closes it by OK
        private static void OnDialog<T>(Action<T> drive) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form == null)
                    return;
                timer.Dispose();
                drive(form);
                ((Button)form.AcceptButton).PerformClick();
            };
            timer.Start();
        }

        private static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static Report CreateReport(out DataBand band, out TextObject text)
        {
            Report report = new Report();
            ReportPage page = new ReportPage { Name = "Page1" };
            report.Pages.Add(page);
            band = new DataBand { Name = "Data1" };
            page.AddChild(band);
            text = new TextObject { Name = "Text1", Text = "[Orders.Total]" };
            band.AddChild(text);
            DataTable table = new DataTable("Orders");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Total", typeof(decimal));
            TableDataSource source = new TableDataSource { Name = "Orders", Alias = "Orders", Table = table };
            report.Dictionary.DataSources.Add(source);
            source.InitSchema();
            return report;
        }

        private static TreeNode Find(TreeNodeCollection nodes, Func<TreeNode, bool> match)
        {
            foreach (TreeNode node in nodes)
            {
                if (match(node))
                    return node;
                TreeNode found = Find(node.Nodes, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void DropDownEditors_SetTheirProperties()
        {
            Report report = CreateReport(out DataBand band, out TextObject text);

            // a click straight under the dial's centre is 90 degrees
            Edit(text, "Angle", c => c.GetType().GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, c.Width / 2, c.Height - 2, 0) }));
            Assert.Equal(90, text.Angle);

            CheckBoxObject check = new CheckBoxObject { Name = "Check1" };
            band.AddChild(check);
            Edit(check, "DataColumn", c => ((DataTreeView)c).SelectedItem = "Orders.Total");
            Assert.Equal("Orders.Total", check.DataColumn);

            Edit(band, "DataSource", c => ((DataTreeView)c).SelectedNode = Find(((DataTreeView)c).Nodes, n => n.Tag is DataSourceBase));
            Assert.Same(report.GetDataSource("Orders"), band.DataSource);
            // the Properties window shows the data source by its name; a chart's and a matrix's DataSource have the same editor
            Assert.Equal("Orders", TypeDescriptor.GetProperties(band)["DataSource"].Converter.ConvertToString(band.DataSource));
            foreach (ReportComponentBase obj in new ReportComponentBase[] { new FastReport.MSChart.MSChartObject { Name = "Chart1" },
                new FastReport.Matrix.MatrixObject { Name = "Matrix1" }, new FastReport.AdvMatrix.AdvMatrixObject { Name = "Matrix2" } })
            {
                band.AddChild(obj);
                Edit(obj, "DataSource", c => ((DataTreeView)c).SelectedNode = Find(((DataTreeView)c).Nodes, n => n.Tag is DataSourceBase));
                Assert.Same(report.GetDataSource("Orders"), TypeDescriptor.GetProperties(obj)["DataSource"].GetValue(obj));
            }

            Column column = report.GetDataSource("Orders").Columns[0];
            Edit(column, "DataType", c => ((ListBox)c).SelectedItem = typeof(decimal));
            Assert.Equal(typeof(decimal), column.DataType);

            // the flags list checks the set flags; unchecking one clears it
            Edit(text, "PrintOn", c =>
            {
                CheckedListBox list = (CheckedListBox)c;
                Assert.True(list.GetItemChecked(list.Items.IndexOf("OddPages")));
                list.SetItemChecked(list.Items.IndexOf("OddPages"), false);
            });
            Assert.Equal(PrintOn.FirstPage | PrintOn.LastPage | PrintOn.EvenPages | PrintOn.RepeatedBand | PrintOn.SinglePage, text.PrintOn);

            // the subreport's own page is not offered
            ReportPage page2 = new ReportPage { Name = "Page2" };
            report.Pages.Add(page2);
            SubreportObject sub = new SubreportObject { Name = "Subreport1" };
            band.AddChild(sub);
            Edit(sub, "ReportPage", c =>
            {
                ListBox list = (ListBox)c;
                Assert.DoesNotContain(report.Pages[0], list.Items.Cast<object>());
                list.SelectedItem = page2;
            });
            Assert.Same(page2, sub.ReportPage);

            // with two subreports selected the property grid passes both in an array
            SubreportObject sub2 = new SubreportObject { Name = "Subreport2" };
            band.AddChild(sub2);
            PropertyDescriptor subPage = TypeDescriptor.GetProperties(sub)["ReportPage"];
            Host both = new Host { Instance = new object[] { sub, sub2 }, PropertyDescriptor = subPage, Drive = c => ((ListBox)c).SelectedItem = page2 };
            Assert.Same(page2, ((UITypeEditor)subPage.GetEditor(typeof(UITypeEditor))).EditValue(both, both, null));
        }

        [Fact]
        public void ModalEditors_SetTheirProperties()
        {
            Report report = CreateReport(out DataBand band, out TextObject text);
            Designer designer = new Designer();
            designer.Report = report;
            designer.SelectedObjects.Add(text);

            // the expression editor inserts the data item picked in its tree
            OnDialog<ExpressionEditors.ExpressionEditorDialog>(f =>
            {
                DataTreeView tree = f.Controls.OfType<DataTreeView>().First();
                tree.SelectedItem = "Orders.Id";
                f.ExpressionText = "";
                f.InsertSelectedItem();
            });
            Edit(band, "Filter", null);
            Assert.Equal("[Orders.Id]", band.Filter);

            // the format dialog's Number page with 3 digits
            OnDialog<FormatEditors.FormatEditorDialog>(f =>
            {
                Get<PageControl>(f, "pageControl1").ActivePageIndex = 1;
                Get<CheckBox>(f, "cbNumberUseLocale").Checked = false;
                Get<NumericUpDown>(f, "udNumberDecimalDigits").Value = 3;
                Get<ComboBox>(f, "cbxNumberDecimalSeparator").SelectedIndex = 2;
            });
            Edit(text, "Format", null);
            NumberFormat number = Assert.IsType<NumberFormat>(text.Format);
            Assert.Equal(3, number.DecimalDigits);
            Assert.False(number.UseLocale);
            // the separator None: the digits follow each other
            Assert.Equal("12500", number.FormatValue(12.5m));

            // the grid's columns: fetched from its data source, one added
            FastReport.Dialog.GridControl grid = new FastReport.Dialog.GridControl { Name = "Grid1" };
            FastReport.Dialog.DialogPage dialog = new FastReport.Dialog.DialogPage { Name = "Form1" };
            report.Pages.Add(dialog);
            dialog.AddChild(grid);
            grid.DataSource = report.GetDataSource("Orders");
            OnDialog<ColumnEditorDialogs.ColumnEditorForm>(f =>
            {
                Get<Button>(f, "btnFetchData").PerformClick();
                Get<Button>(f, "btnAdd").PerformClick();
            });
            Edit(grid, "Columns", null);
            Assert.Equal(3, grid.Columns.Count);
            Assert.Equal("Orders.Total", grid.Columns[1].DataColumn);
            Assert.Equal(3, ((DataGridView)grid.Control).Columns.Count);

            // the table's select command on the dialog's second page
            TableDataSource orders = (TableDataSource)report.GetDataSource("Orders");
            OnDialog<TableDataSourceDialogs.TableDataSourceDialog>(f =>
            {
                Assert.Equal(1, f.VisiblePanelIndex);
                Get<TextBox>(f, "tbSql").Text = "select * from Orders";
            });
            Edit(orders, "SelectCommand", null);
            Assert.Equal("select * from Orders", orders.SelectCommand);
        }

        [Fact]
        public void FormatDialog_ShowsASampleOfEachKind()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                using (FormatEditors.FormatEditorDialog form = new FormatEditors.FormatEditorDialog())
                {
                    form.SetTextObject(new TextObject { Text = "[A]" });
                    form.Show();
                    PageControl pages = Get<PageControl>(form, "pageControl1");
                    Label sample = Get<Label>(form, "lblSample");
                    string[] samples = new string[8];
                    for (int i = 0; i < 8; i++)
                    {
                        pages.ActivePageIndex = i;
                        samples[i] = sample.Text;
                    }
                    Assert.Equal(new string[] { "", "-12,345.00", "($12,345.00)", "11/30/2007", "1:30 PM", "123.00%", "False", "" },
                        samples.Select(s => s.Replace(" %", "%")).ToArray());
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void RelationEditor_JoinsTheChosenColumns()
        {
            Report report = CreateReport(out DataBand band, out TextObject text);
            TableDataSource lines = new TableDataSource { Name = "Lines", Alias = "Lines", Table = new DataTable("Lines") };
            lines.Table.Columns.Add("OrderId", typeof(int));
            report.Dictionary.DataSources.Add(lines);
            lines.InitSchema();
            Relation relation = new Relation();
            report.Dictionary.Relations.Add(relation);
            using (FastReport.Forms.RelationEditorDialog form = new FastReport.Forms.RelationEditorDialog(relation))
            {
                form.Show();
                ComboBox[] sources = form.Controls.OfType<ComboBox>().ToArray();
                sources[0].SelectedItem = report.GetDataSource("Orders");
                sources[1].SelectedItem = lines;
                Control row = form.Controls.OfType<DataRelationEditor.RelationEditorPanel>().First().Controls[0];
                ComboBox[] columns = row.Controls.OfType<ComboBox>().OrderBy(c => c.Left).ToArray();
                columns[0].SelectedItem = "Id";
                columns[1].SelectedItem = "OrderId";
                ((Button)form.AcceptButton).PerformClick();
            }
            Assert.Equal(new[] { "Id" }, relation.ParentColumns);
            Assert.Equal(new[] { "OrderId" }, relation.ChildColumns);
            Assert.Same(lines, relation.ChildDataSource);
        }

        [Fact]
        public void Connection_WithLoginPrompt_AsksForThePassword()
        {
            string csv = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "H2Orders.csv");
            System.IO.File.WriteAllText(csv, "Id\r\n1\r\n");
            try
            {
                CsvDataConnection connection = new CsvDataConnection { LoginPrompt = true };
                CsvConnectionStringBuilder builder = new CsvConnectionStringBuilder { CsvFile = csv, FieldNamesInFirstString = true };
                connection.ConnectionString = builder.ConnectionString;
                OnDialog<PasswordPrompt.PasswordForm>(f => f.Controls.OfType<TextBox>().First().Text = "s3cret");
                Assert.Equal(1, connection.DataSet.Tables[0].Rows.Count);
                Assert.Contains("Password=s3cret", connection.ConnectionString, StringComparison.OrdinalIgnoreCase);
            }
            finally
            {
                System.IO.File.Delete(csv);
            }
        }

        [Fact]
        public void BoardSettings_PresetSetsTheBoard()
        {
            using (Minesweeper.BoardSettingsForm form = new Minesweeper.BoardSettingsForm())
            {
                Assert.Equal(20, form.Bombs);
                ComboBox preset = Get<ComboBox>(form, "cbxPreset");
                preset.SelectedIndex = 5;
                Assert.Equal(new[] { 90, 25, 25 }, new[] { form.Bombs, form.Rows, form.Columns });
                // editing a number by hand switches to the custom preset
                Get<NumericUpDown>(form, "udRows").Value = 10;
                Assert.Equal(0, preset.SelectedIndex);
            }
        }

        [Fact]
        public void AddData_ThroughTheColumnSelectionStep()
        {
            string csv = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "H2Lines.csv");
            System.IO.File.WriteAllText(csv, "Id,Qty,Price\r\n1,2,3.5\r\n");
            try
            {
                Report report = new Report();
                Designer designer = new Designer();
                designer.Report = report;
                OnDialog<DataSourceWizard.ColumnSelectionPage>(f =>
                {
                    // a new connection from the page's button; its table is selected
                    OnDialog<DataConnectionDialogs.ConnectionDialog>(c =>
                    {
                        c.Controls.OfType<ComboBox>().First().SelectedIndex = 1;
                        c.FileName = csv;
                        c.Controls.OfType<TextBox>().Single(t => t.Visible && t.Text == ";").Text = ",";
                    });
                    Get<Button>(f, "newConnectionButton").PerformClick();
                    Assert.Equal("H2Lines", f.DataSource.Alias);
                    Get<Button>(f, "nextButton").PerformClick();
                    ListView available = Get<ListView>(f, "availableColumnsList");
                    available.Items[0].Selected = false;
                    available.Items[2].Selected = true;
                    Get<Button>(f, "addButton").PerformClick();
                });
                designer.cmdAddData.Invoke();
                DataSourceBase lines = report.GetDataSource("H2Lines");
                Assert.Equal(new[] { false, false, true }, lines.Columns.Cast<Column>().Select(c => c.Enabled).ToArray());
            }
            finally
            {
                System.IO.File.Delete(csv);
            }
        }
    }
}
