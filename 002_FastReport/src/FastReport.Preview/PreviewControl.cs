using System;
using System.IO;
using System.Windows.Forms;
using FastReport.Cloud.StorageClient.Dropbox;
using FastReport.Cloud.StorageClient.FastCloud;
using FastReport.Cloud.StorageClient.Ftp;
using FastReport.Cloud.StorageClient.GoogleDrive;
using FastReport.Cloud.StorageClient.SkyDrive;
using FastReport.Export;
using FastReport.Utils;
using PreviewUI;
using DotNetBarTabControl = FastReport.DevComponents.DotNetBar.TabControl;

namespace FastReport.Preview
{
    /// <summary>
    /// The preview control: a toolbar (print, open, save, export, e-mail, find, zoom, pages, page setup,
    /// watermark, edit) over tabs of prepared reports.
    /// </summary>
    public class PreviewControl : UserControl
    {
        private DotNetBarTabControl tabControl = new DotNetBarTabControl();
        private ToolStrip toolbar = new ToolStrip();
        private ToolStripTextBox tbFind = new ToolStripTextBox() { AutoSize = false, Width = 120 };
        private ToolStripLabel lblStatus = new ToolStripLabel();

        /// <summary>
        /// Gets the Export menu: an item for each export that <see cref="ExportsOptions"/> lists.
        /// </summary>
        public ToolStripDropDownButton ExportMenu { get; private set; } = new ToolStripDropDownButton();

        /// <summary>
        /// Gets the Send to cloud menu: FTP, Dropbox, Google Drive and FastCloud, each opening its form for the current report.
        /// </summary>
        public ToolStripDropDownButton CloudMenu { get; private set; } = new ToolStripDropDownButton();

        /// <summary>
        /// Gets or sets the style of the tabs.
        /// </summary>
        public UIStyle UIStyle { get; set; } = Config.UIStyle;

        private PreviewTab CurrentTab
        {
            get { return tabControl.SelectedTab as PreviewTab; }
        }

        /// <summary>
        /// Gets the report of the current tab.
        /// </summary>
        public Report Report
        {
            get { return CurrentTab == null ? null : CurrentTab.Report; }
        }

        /// <summary>
        /// Gets or sets the current page number (1-based).
        /// </summary>
        public int PageNo
        {
            get { return CurrentTab.GetCurrentPage(); }
            set
            {
                CurrentTab.SetCurrentPage(value);
                UpdateStatus();
            }
        }

        /// <summary>
        /// Gets the number of pages of the current tab.
        /// </summary>
        public int PageCount
        {
            get { return CurrentTab.GetPageCount(); }
        }

        /// <summary>
        /// Adds a tab showing the report's prepared pages.
        /// </summary>
        public void AddPreviewTab(Report report, string text)
        {
            PreviewTab tab = new PreviewTab(this, report, text, null);
            tab.AddToTabControl(tabControl);
            tabControl.SelectedTab = tab;
            UpdateStatus();
        }

        /// <summary>
        /// Shows the text in the status part of the toolbar.
        /// </summary>
        public void WritePerformance(string text)
        {
            lblStatus.Text = text.Trim();
        }

        private void UpdateStatus()
        {
            if (CurrentTab != null)
                lblStatus.Text = String.Format(Res.Get("Misc,PageNofM"), CurrentTab.GetCurrentPage(), CurrentTab.GetPageCount());
        }

        /// <summary>
        /// Finds the text from the current page on. Returns false when it isn't there.
        /// </summary>
        public bool Find(string text, bool matchCase, bool wholeWord)
        {
            bool result = CurrentTab.FindFirst(text, matchCase, wholeWord);
            if (result)
                CurrentTab.SetCurrentPage(CurrentTab.GetSearcher().currentPage);
            UpdateStatus();
            return result;
        }

        /// <summary>
        /// Finds the next place of the text. Returns false when there is none.
        /// </summary>
        public bool FindNext(string text, bool matchCase, bool wholeWord)
        {
            bool result = CurrentTab.FindNext(text, matchCase, wholeWord);
            if (result)
                CurrentTab.SetCurrentPage(CurrentTab.GetSearcher().currentPage);
            UpdateStatus();
            return result;
        }

        /// <summary>
        /// Saves the prepared pages of the current tab to a .fpx file.
        /// </summary>
        public void Save(string fileName)
        {
            CurrentTab.SaveToFile(fileName);
        }

        /// <summary>
        /// Shows the pages of a .fpx file in the current tab.
        /// </summary>
        public void Load(string fileName)
        {
            CurrentTab.LoadFromFile(fileName);
            UpdateStatus();
        }

        /// <summary>
        /// Edits the watermark of the current page (or all pages) in the watermark editor.
        /// </summary>
        public void EditWatermark()
        {
            CurrentTab.EditWatermark();
        }

        /// <summary>
        /// Edits the paper size and margins of the current page (or all pages).
        /// </summary>
        public void PageSetup()
        {
            CurrentTab.EditPageSettings();
            UpdateStatus();
        }

        /// <summary>
        /// Runs an export on the current tab's report: its options form, then a save dialog.
        /// Returns the file written, or null when cancelled.
        /// </summary>
        public string Export(ExportBase export)
        {
            export.SetReport(Report);
            export.CurPage = CurrentTab.GetCurrentPage();
            if (!export.ShowDialog())
                return null;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = export.FileFilter;
                string ext = export.FileFilter.Contains("*.") ? export.FileFilter.Substring(export.FileFilter.LastIndexOf("*.") + 2) : "";
                dialog.DefaultExt = ext;
                dialog.FileName = Path.GetFileNameWithoutExtension(Report.FileName) + (ext == "" ? "" : "." + ext);
                if (dialog.ShowDialog() != DialogResult.OK)
                    return null;
                DateTime start = DateTime.Now;
                export.Export(Report, dialog.FileName);
                if (Config.ReportSettings.ShowPerformance)
                    WritePerformance(String.Format(Res.Get("Messages,ExportFinished"), (DateTime.Now - start).TotalMilliseconds));
                return dialog.FileName;
            }
        }

        private void FillExportMenu()
        {
            ExportMenu.DropDownItems.Clear();
            foreach (ExportsOptions.ExportsTreeNode node in ExportsOptions.GetInstance().ExportsMenu)
            {
                if (!node.Enabled || node.ExportType == null)
                    continue;
                ToolStripMenuItem item = new ToolStripMenuItem(node.ToString());
                Type type = node.ExportType;
                item.Tag = type;
                item.Click += (s, e) =>
                {
                    try
                    {
                        Export((ExportBase)Activator.CreateInstance(type));
                    }
                    catch (Exception ex)
                    {
                        FRMessageBox.Error(ex.Message);
                    }
                };
                ExportMenu.DropDownItems.Add(item);
            }
        }

        private void AddCloudItem(string text, Func<Form> createForm)
        {
            CloudMenu.DropDownItems.Add(text, null, (s, e) =>
            {
                if (CurrentTab != null)
                {
                    using (Form form = createForm())
                        form.ShowDialog();
                }
            });
        }

        private void AddButton(string key, Action action)
        {
            ToolStripButton button = new ToolStripButton(Res.Get("Preview," + key));
            button.Name = key;
            button.Click += (s, e) =>
            {
                if (CurrentTab != null)
                {
                    action();
                    UpdateStatus();
                }
            };
            toolbar.Items.Add(button);
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        public PreviewControl()
        {
            AddButton("Print", () => CurrentTab.PrintPages());
            AddButton("Open", () => CurrentTab.ShowOpenDialog());
            AddButton("Save", () => CurrentTab.ShowSaveDialog());
            ExportMenu.Text = Res.Get("Preview,Export");
            ExportMenu.DropDownOpening += (s, e) => FillExportMenu();
            toolbar.Items.Add(ExportMenu);
            AddButton("Email", () => CurrentTab.SendByEmail());
            CloudMenu.Text = Res.Get("Preview,Cloud");
            AddCloudItem("FTP", () => new FtpStorageClientForm(Report));
            AddCloudItem("Dropbox", () => new DropboxStorageClientForm("", Report));
            AddCloudItem("Google Drive", () => new GoogleDriveStorageClientForm(new ClientInfo("", "", ""), Report));
            AddCloudItem("FastCloud", () => new FastCloudStorageClientSimpleForm(Report));
            toolbar.Items.Add(CloudMenu);
            toolbar.Items.Add(tbFind);
            AddButton("Find", () => { if (!FindNext(tbFind.Text, false, false)) Find(tbFind.Text, false, false); });
            AddButton("ZoomIn", () => CurrentTab.ZoomIn());
            AddButton("ZoomOut", () => CurrentTab.ZoomOut());
            AddButton("Outline", () => CurrentTab.ShowTools());
            AddButton("First", () => CurrentTab.ShowFirstPage());
            AddButton("Prior", () => CurrentTab.GoToPreviousPage());
            AddButton("Next", () => CurrentTab.GoToNextPage());
            AddButton("Last", () => CurrentTab.GoToLastPage());
            AddButton("PageSetup", PageSetup);
            AddButton("Watermark", EditWatermark);
            AddButton("Edit", () => CurrentTab.DesignPage());
            AddButton("CopyPage", () => CurrentTab.CopyPage());
            AddButton("DeletePage", () => CurrentTab.DeletePage());
            AddButton("Float", () => CurrentTab.ShowFloatingWindow());
            toolbar.Items.Add(lblStatus);
            FillExportMenu();
            tabControl.Dock = DockStyle.Fill;
            toolbar.Dock = DockStyle.Top;
            toolbar.LayoutStyle = ToolStripLayoutStyle.Flow;
            Controls.Add(tabControl);
            Controls.Add(toolbar);
        }
    }
}
