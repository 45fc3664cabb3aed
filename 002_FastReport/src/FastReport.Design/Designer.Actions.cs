using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Design
{
    public partial class Designer
    {
        private List<string> recentFiles;

        /// <summary>
        /// Gets or sets a value indicating that the format painter is on.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool FormatPainter { get; set; }

        /// <summary>
        /// Gets the page being designed, or null.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public PageBase ActivePage
        {
            get { return pagesPanel != null ? pagesPanel.CurrentPage() : null; }
        }


        /// <summary>
        /// Gets the recent files, newest first.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<string> RecentFiles
        {
            get
            {
                if (recentFiles == null)
                {
                    recentFiles = new List<string>();
                    string files = Config.Root.FindItem("Designer").FindItem("RecentFiles").GetProp("Files");
                    foreach (string file in files.Split('\r'))
                        if (file != "")
                            recentFiles.Add(file);
                }
                return recentFiles;
            }
        }

        /// <summary>
        /// Loads a report file into the designer.
        /// </summary>
        public bool LoadReport(string fileName, bool reThrowException)
        {
            return pagesPanel.SaveReportToPath(fileName, reThrowException);
        }

        /// <summary>
        /// Asks to save the changes; returns false when the user cancels closing.
        /// </summary>
        public bool CloseAll()
        {
            return pagesPanel == null || pagesPanel.CanClose();
        }

        /// <summary>
        /// Inserts the separator before the recent files in the File menu.
        /// </summary>
        public void AddRecentFilesMenuSeparator()
        {
        }

        /// <summary>
        /// Closes the designer's window.
        /// </summary>
        public void Exit(object sender, EventArgs e)
        {
            Form form = FindForm();
            if (form != null)
                form.Close();
        }

        private void NewReport()
        {
            pagesPanel.NewReport(true);
        }

        private void PreviewReport()
        {
            pagesPanel.PreviewReport();
        }

        private void PrinterSetup()
        {
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.UseEXDialog = true;
                dialog.ShowDialog();
            }
        }

        private void PageSetup()
        {
            ReportPage page = ActivePage as ReportPage;
            using (PageSetupDialogs.PageSetupForm form = new PageSetupDialogs.PageSetupForm())
            {
                form.Page = page;
                if (form.ShowDialog() != DialogResult.OK)
                    return;
            }
            SetModified(null, "Page.Size");
        }

        private void SelectLanguage()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "*.frl|*.frl";
                dialog.InitialDirectory = Res.LocaleFolder;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                Res.LoadLocale(dialog.FileName);
                Config.Root.FindItem("Language").SetProp("Name", Path.GetFileNameWithoutExtension(dialog.FileName));
            }
            Plugins.Localize();
            pagesPanel.Localize();
        }

        private void ShowOptions()
        {
            using (Form form = new Form())
            {
                TabControl tabs = new TabControl();
                tabs.Dock = DockStyle.Fill;
                form.Controls.Add(tabs);
                List<FastReport.Forms.DesignerOptionsPage> pages = new List<FastReport.Forms.DesignerOptionsPage>();
                System.Drawing.Size size = System.Drawing.Size.Empty;
                foreach (IDesignerPlugin plugin in System.Linq.Enumerable.Concat(Plugins, pagesPanel.Plugins))
                {
                    FastReport.Forms.DesignerOptionsPage page = plugin.GetOptionsPage();
                    if (page == null)
                        continue;
                    page.Init();
                    pages.Add(page);
                    size = new System.Drawing.Size(Math.Max(size.Width, page.ClientSize.Width), Math.Max(size.Height, page.ClientSize.Height));
                    TabPage tab = new TabPage(page.Text);
                    foreach (Control c in new System.Collections.ArrayList(page.Controls))
                        tab.Controls.Add(c);
                    tabs.TabPages.Add(tab);
                }
                Button ok = new Button();
                ok.Text = Res.Get("Buttons,OK");
                ok.DialogResult = DialogResult.OK;
                ok.Dock = DockStyle.Bottom;
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                form.ClientSize = new System.Drawing.Size(size.Width + tabs.Width - tabs.DisplayRectangle.Width,
                    size.Height + tabs.Height - tabs.DisplayRectangle.Height + ok.Height);
                form.Text = Res.Get("Designer,Menu,Tools,Options");
                form.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = form.ShowDialog();
                foreach (FastReport.Forms.DesignerOptionsPage page in pages)
                    page.Done(result);
            }
            SaveConfig();
            UpdatePlugins(null);
        }

        private void ShowHelp()
        {
            ProcessHelper.StartProcess(Res.Get("Designer,Menu,Help,Url"));
        }

        private void ShowAbout()
        {
            MessageBox.Show("FastReport " + GetType().Assembly.GetName().Version, Res.Get("Designer,Menu,Help,About"));
        }

        private bool CanUndo()
        {
            return pagesPanel != null && pagesPanel.HasUndo();
        }

        private bool CanRedo()
        {
            return pagesPanel != null && pagesPanel.HasRedo();
        }

        private void Undo(int count)
        {
            pagesPanel.UndoChanges(count);
        }

        private void Redo(int count)
        {
            pagesPanel.RedoChanges(count);
        }

        private void CopyToClipboard()
        {
            using (Report clip = new Report())
            {
                clip.Pages.Clear();
                ReportPage page = new ReportPage();
                clip.Pages.Add(page);
                DataBand band = new DataBand();
                band.Name = "ClipboardBand";
                band.Parent = page;
                foreach (Base obj in SelectedObjects)
                    if (obj is ReportComponentBase && !(obj is BandBase))
                        obj.Clone().Parent = band;
                Clipboard.SetText(clip.SaveToString(), TextDataFormat.UnicodeText);
            }
        }

        private bool CanDeleteSelection()
        {
            foreach (Base obj in SelectedObjects)
                if (!obj.HasFlag(Flags.CanDelete) || obj.HasRestriction(FastReport.Restrictions.DontDelete))
                    return false;
            return true;
        }

        private void DeleteSelection()
        {
            foreach (Base obj in SelectedObjects.ToArray())
                obj.Delete();
            SelectedObjects.Clear();
            if (ActivePage != null)
                SelectedObjects.Add(ActivePage);
            SetModified(null, "Delete");
            SelectionChanged(null);
        }

        private bool CanPaste()
        {
            return ActivePage is ReportPage && Clipboard.ContainsText() && Clipboard.GetText().Contains("ClipboardBand");
        }

        private void Paste()
        {
            BandBase target = SelectedObjects.Count > 0 ? SelectedObjects[0] as BandBase ?? (SelectedObjects[0] as ReportComponentBase)?.Band : null;
            if (target == null)
                foreach (Base obj in ActivePage.AllObjects)
                    if (obj is BandBase)
                    {
                        target = obj as BandBase;
                        break;
                    }
            if (target == null)
                return;
            using (Report clip = new Report())
            {
                clip.LoadFromString(Clipboard.GetText());
                SelectedObjects.Clear();
                foreach (Base obj in clip.AllObjects)
                    if (obj is ReportComponentBase && !(obj is BandBase) && obj.Parent is BandBase)
                    {
                        Base copy = obj.Clone();
                        copy.SetReport(report);
                        copy.Parent = target;
                        copy.CreateUniqueName();
                        foreach (Base child in copy.AllObjects)
                            child.CreateUniqueName();
                        SelectedObjects.Add(copy);
                    }
            }
            target.FixHeight();
            SetModified(null, "Paste");
            SelectionChanged(null);
        }

        private void SelectAll()
        {
            SelectedObjects.Clear();
            foreach (Base obj in ActivePage.AllObjects)
                if (obj is ReportComponentBase && !(obj is BandBase))
                    SelectedObjects.Add(obj);
            if (SelectedObjects.Count == 0)
                SelectedObjects.Add(ActivePage);
            SelectionChanged(null);
        }

        private void ChangeOrder(bool toFront)
        {
            foreach (Base obj in SelectedObjects)
                obj.ZOrder = toFront ? obj.Parent.ChildObjects.Count : 0;
            SetModified(null, toFront ? "BringToFront" : "SendToBack");
        }

        private void AddReportPage()
        {
            pagesPanel.AddReportPage();
        }

        private void AddDialogPage()
        {
            pagesPanel.AddDialogPage();
        }

        private void CopyPage()
        {
            pagesPanel.CopyCurrentPage();
        }

        private void DeletePage()
        {
            pagesPanel.DeleteCurrentPage();
        }

        private void ReportSettings()
        {
            using (Form form = new Form())
            {
                PropertyGrid grid = new PropertyGrid();
                grid.Dock = DockStyle.Fill;
                grid.SelectedObject = report.ReportInfo;
                form.Controls.Add(grid);
                form.Text = Res.Get("Designer,Menu,Report,Options");
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
            }
            SetModified(null, "ReportSettings");
        }

        private void ReportStyles()
        {
            using (Form form = new Form())
            {
                PropertyGrid grid = new PropertyGrid();
                grid.Dock = DockStyle.Fill;
                ListBox list = new ListBox();
                list.Dock = DockStyle.Left;
                foreach (Style style in report.Styles)
                    list.Items.Add(style);
                list.DisplayMember = "Name";
                list.SelectedIndexChanged += (s, e) => grid.SelectedObject = list.SelectedItem;
                Button add = new Button();
                add.Text = Res.Get("Buttons,Add");
                add.Dock = DockStyle.Bottom;
                add.Click += (s, e) =>
                {
                    Style style = new Style();
                    style.Name = "Style" + (report.Styles.Count + 1);
                    report.Styles.Add(style);
                    list.Items.Add(style);
                    list.SelectedItem = style;
                };
                form.Controls.AddRange(new Control[] { grid, list, add });
                form.Text = Res.Get("Designer,Menu,Report,Styles");
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
            }
            SetModified(null, "ReportStyles");
        }

        private void FindText(bool replace)
        {
            string what = Prompt(Res.Get(replace ? "Designer,Menu,Edit,Replace" : "Designer,Menu,Edit,Find"), Res.Get("Forms,SearchForm,Find"));
            if (String.IsNullOrEmpty(what))
                return;
            string with = replace ? Prompt(Res.Get("Designer,Menu,Edit,Replace"), Res.Get("Forms,SearchForm,Replace")) : null;
            if (with == null && replace)
                return;
            SelectedObjects.Clear();
            foreach (Base obj in ActivePage.AllObjects)
            {
                TextObjectBase text = obj as TextObjectBase;
                if (text == null || text.Text.IndexOf(what, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                if (replace)
                    text.Text = System.Text.RegularExpressions.Regex.Replace(text.Text, System.Text.RegularExpressions.Regex.Escape(what), with.Replace("$", "$$"), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                SelectedObjects.Add(obj);
            }
            if (SelectedObjects.Count == 0)
                SelectedObjects.Add(ActivePage);
            else if (replace)
                SetModified(null, "Replace");
            SelectionChanged(null);
        }

        private static string Prompt(string caption, string label)
        {
            using (Form form = new Form())
            {
                Label text = new Label();
                text.Text = label;
                text.Dock = DockStyle.Top;
                TextBox box = new TextBox();
                box.Dock = DockStyle.Top;
                Button ok = new Button();
                ok.Text = Res.Get("Buttons,OK");
                ok.DialogResult = DialogResult.OK;
                ok.Dock = DockStyle.Bottom;
                form.Controls.AddRange(new Control[] { box, text, ok });
                form.AcceptButton = ok;
                form.Text = caption;
                form.ClientSize = new System.Drawing.Size(300, 80);
                form.StartPosition = FormStartPosition.CenterParent;
                return form.ShowDialog() == DialogResult.OK ? box.Text : null;
            }
        }

        private void ValidateReport()
        {
            MessagesWindow.ClearMessages();
            List<string> names = new List<string>();
            foreach (Base obj in report.AllObjects)
            {
                if (String.IsNullOrEmpty(obj.Name))
                    continue;
                if (names.Contains(obj.Name))
                    MessagesWindow.AddMessage(String.Format(Res.Get("Messages,Validator,DuplicateName"), obj.Name), obj.Name);
                names.Add(obj.Name);
                ComponentBase c = obj as ComponentBase;
                if (c is ReportComponentBase && !(c is BandBase) && !(c is LineObject) && (c.Width <= 0 || c.Height <= 0))
                    MessagesWindow.AddMessage(String.Format(Res.Get("Messages,Validator,ZeroSize"), obj.Name), obj.Name, false);
            }
            MessagesWindow.Show();
        }

        private void ChooseData()
        {
            using (Form form = new Form())
            {
                CheckedListBox list = new CheckedListBox();
                list.Dock = DockStyle.Fill;
                list.CheckOnClick = true;
                foreach (Base obj in report.Dictionary.AllObjects)
                    if (obj is FastReport.Data.DataSourceBase)
                        list.Items.Add(obj.Name, (obj as FastReport.Data.DataSourceBase).Enabled);
                Button ok = new Button();
                ok.Text = Res.Get("Buttons,OK");
                ok.DialogResult = DialogResult.OK;
                ok.Dock = DockStyle.Bottom;
                form.Controls.AddRange(new Control[] { list, ok });
                form.Text = Res.Get("Designer,Menu,Data,Choose");
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                foreach (Base obj in report.Dictionary.AllObjects)
                    if (obj is FastReport.Data.DataSourceBase)
                        (obj as FastReport.Data.DataSourceBase).Enabled = list.CheckedItems.Contains(obj.Name);
            }
            SetModified(null, "ChooseData");
        }

        private void AddData()
        {
            FastReport.Data.DataSourceBase source = null;
            List<FastReport.Data.Column> selected = null;
            using (DataSourceWizard.ColumnSelectionPage page = new DataSourceWizard.ColumnSelectionPage())
            {
                page.InitWizard(report);
                // read before the window goes: Mono's tree view forgets its selection with its handle
                page.FormClosing += delegate
                {
                    source = page.DataSource;
                    selected = page.SelectedColumns;
                };
                if (page.ShowDialog() != DialogResult.OK || source == null)
                    return;
            }
            foreach (FastReport.Data.Column column in source.Columns)
                column.Enabled = selected.Count == 0 || selected.Contains(column);
            SetModified(null, "AddData");
        }

        private void SortDataSources()
        {
            SetModified(null, "SortDataSources");
        }

        private void SetPolygonMode(PolyLineObject.PolygonSelectionMode mode)
        {
            foreach (Base obj in SelectedObjects)
                if (obj is PolyLineObject)
                    (obj as PolyLineObject).SelectionMode = mode;
            UpdatePlugins(null);
        }
    }
}
