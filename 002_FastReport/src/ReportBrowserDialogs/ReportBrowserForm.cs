/*
 * Implements a dialog for browsing a cloud folder tree of templates or reports, either to open a
 * file or to save the current report. TryConnect sets up the session, opens the current workspace
 * (trying the other workspaces on a payment-required response), then fills the workspace box, path
 * bar and captions. Navigation keeps two parallel lists: paths holds display names and GUIDList
 * holds folder ids, and index i in both describes the same level. The last GUIDList entry is the
 * folder being listed, and refresh, sort, filter, new folder and save all act on it. Selection
 * drives which buttons are enabled or visible; opening sets Result and closes, and saving uploads
 * and closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Forms;
using FastReport.Utils;
using System.Linq;
using System.IO;
using System.Net;
using App.Reporting.Session;
using AppSettings;
using CloudTemplates;
using ExportModels;
using CloudServices;
using FileListing;
using CloudFiles;
using Reporting.Layout.Text;
using CloudFile = CloudFiles.CloudFile;
using NamedItem = Labels.NamedItem;
using Workspace = Workspaces.Workspace;
using CatalogItem = Catalog.CatalogItem;
using FileListPage = FileListing.FileListPage;
using PreparedReport = ReportContent.PreparedReport;
using StringTable = Localization4.StringTable;

namespace ReportBrowserDialogs
{
    internal partial class ReportBrowserForm : BaseForm
    {
        /// <summary>
        /// Entry last passed to SelectEntry; null when nothing is selected, which is why the rename
        /// and delete handlers return early.
        /// </summary>
        private FileEntry selectedEntry;
        /// <summary>
        /// Display names of the folder chain from the root; RebuildPathBar pairs paths[i] with
        /// GUIDList[i], so both lists must stay the same length.
        /// </summary>
        private List<string> paths;
        /// <summary>
        /// Folder ids of the chain from the root; the last element is the folder currently shown.
        /// </summary>
        private readonly List<string> GUIDList;
        private MyRes res;
        /// <summary>
        /// Search text passed to every list query; starts empty so the first listing is unfiltered.
        /// </summary>
        private string filterString;
        /// <summary>
        /// Sort field sent with every list query; SortBy resets it to None when the same column is
        /// clicked twice.
        /// </summary>
        private FileSortField currIconSortOrder;
        /// <summary>
        /// Chooses open or save behaviour; it must be set before TryConnect, because
        /// SetupOpenButton, Localize and SelectEntry all read it.
        /// </summary>
        public EditMode OpenMode;
        /// <summary>
        /// Set only by OpenFile, so it stays null when the dialog is cancelled or used for saving.
        /// </summary>
        private ExportResult exportResult;
        /// <summary>
        /// Report uploaded by SaveReport; the caller assigns it before the user saves.
        /// </summary>
        private Report report;
        /// <summary>
        /// File returned by the upload in template mode; reports mode leaves it unassigned.
        /// </summary>
        private CloudFile savedFile;

        /// <summary>
        /// Read by the caller after the dialog closes to get the downloaded stream and its
        /// location.
        /// </summary>
        internal ExportResult Result
        {
            get { return exportResult; }
            private set { exportResult = value; }
        }

        internal Report Report
        {
            get { return report; }
            set { report = value; }
        }

        internal CloudFile SavedFile
        {
            get { return savedFile; }
            set { savedFile = value; }
        }

        /// <summary>
        /// Runs UpdateDpiDependencies after InitializeComponent, because it assigns images and
        /// widths to controls created there.
        /// </summary>
        public ReportBrowserForm()
        {
            paths = new List<string>();
            GUIDList = new List<string>();
            res = new MyRes(StringTable.GetString(102556));
            filterString = "";
            InitializeComponent();
            UIUtils.CheckRTL(this);
            UpdateDpiDependencies();
        }

        /// <summary>
        /// Recomputes every caption from the resource set; it is called at the end of TryConnect,
        /// once OpenMode is known, so save mode can replace the title and the Open button caption.
        /// </summary>
        public override void Localize()
        {
            buttonOpen.Text = res.Get(StringTable.GetString(96176));
            buttonCancel.Text = res.Get(StringTable.GetString(95378));
            searchBox.SetPlaceholder(res.Get(StringTable.GetString(102596)));
            buttonUpp.Text = res.Get(StringTable.GetString(70872));
            bCopy.Text = StringTable.GetString(5690) + res.Get(StringTable.GetString(102612));
            bNewProjectFolder.Text = StringTable.GetString(5690) + res.Get(StringTable.GetString(102632));
            bRename.Text = StringTable.GetString(5690) + res.Get(StringTable.GetString(102270));
            bDelete.Text = StringTable.GetString(5690) + res.Get(StringTable.GetString(73666));
            columnHeaderName.Text = res.Get(StringTable.GetString(102660));
            columnHeaderModify.Text = res.Get(StringTable.GetString(102692));
            columnHeaderSize.Text = res.Get(StringTable.GetString(102722));
            columnHeaderType.Text = res.Get(StringTable.GetString(102754));
            if (OpenMode == EditMode.Save)
            {
                this.Text = res.Get(StringTable.GetString(102786));
                buttonOpen.Text = res.Get(StringTable.GetString(53626));
            }
            else
            {
                this.Text = res.Get(StringTable.GetString(102820));
            }
        }

        /// <summary>
        /// Reloads icons and converts the logical sizes to device pixels for the form's current
        /// DPI, so column widths and the minimum size scale with the display.
        /// </summary>
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            this.Icon = Res.GetIcon(259, UIUtils.Dpi(this));
            // CreateListViewItem picks its image indexes (66 and 134) from this list.
            listView.SmallImageList = GetImages();
            OutPath.Image = GetImage(66);
            bCopy.Image = (Image)GetImage(6);
            bNewProjectFolder.Image = (Image)GetImage(258);
            bRename.Image = (Image)GetImage(68);
            bDelete.Image = (Image)GetImage(51);
            buttonUp.Image = (Image)GetImage(257);
            searchBox.Image = GetImage(181);
            MinimumSize = UIUtils.LogicalToDevice(this, new Size(637, 380));
            columnHeaderName.Width = UIUtils.LogicalToDevice(this, 250);
            columnHeaderModify.Width = UIUtils.LogicalToDevice(this, 200);
            columnHeaderType.Width = UIUtils.LogicalToDevice(this, 125);
            columnHeaderSize.Width = UIUtils.LogicalToDevice(this, 100);
        }

        /// <summary>
        /// Returns true only when the session is set up and a workspace opens; each failure path
        /// returns false, sometimes after showing an error box.
        /// </summary>
        internal bool TryConnect(CloudCredentials credentials)
        {
            try
            {
                ReportSession.Setup(credentials, AppEnvironment.GetOpenMode());
            }
            catch (WebException ex)
            {
                // Only a response with a body gets a message: unauthorized gets the credentials
                // error, otherwise one is shown if the account lists no workspaces; any other
                // failure returns false silently.
                if (ex.Response != null)
                {
                    if ((ex.Response as HttpWebResponse).StatusCode == HttpStatusCode.Unauthorized)
                    {
                        MessageBox.Show(res.Get(StringTable.GetString(102854)),
                            res.Get(StringTable.GetString(102926)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (credentials.GetWorkspaceList().GetWorkspaces().Count == 0)
                    {
                        MessageBox.Show(res.Get(StringTable.GetString(102976)),
                            res.Get(StringTable.GetString(103052)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                return false;
            }
            // Navigation starts at a workspace root, so there is no parent to go up to yet.
            buttonUp.Enabled = false;
            // The Open button must get its handler before the first listing, because SelectEntry
            // toggles that button.
            SetupOpenButton();
            FillExtensionBox();
            try
            {
                try
                {
                    OpenWorkspace(ReportSession.GetWorkspace());
                }
                catch (WebException ex)
                {
                    // on 402 try the other workspaces
                    bool exceptionFlag = true;
                    HttpWebResponse response = ex.Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.PaymentRequired)
                    {
                        int i = 0;
                        // Walks the shards in order and skips the current workspace by name; for
                        // shards A, B, C with B current, it tries A, and if A throws it tries C.
                        while (i < ReportSession.GetShards().Count && exceptionFlag)
                        {
                            Workspace currentRootContent = ReportSession.GetShards().ElementAt(i);
                            if (currentRootContent.Name != ReportSession.GetWorkspace().Name)
                            {
                                try
                                {
                                    OpenWorkspace(currentRootContent);
                                    exceptionFlag = false;
                                    // The session switches only after OpenWorkspace succeeds, so a
                                    // failing shard never becomes the session workspace.
                                    ReportSession.SetWorkspace(currentRootContent);
                                    break;
                                }
                                catch (WebException)
                                {
                                    i++;
                                }
                            }
                            else
                                i++;
                        }
                    }
                    // Any status other than payment required, or every shard failing, rethrows to
                    // the outer handler, which shows the connection error.
                    if (exceptionFlag)
                        throw;
                }
            }
            catch (WebException)
            {
                MessageBox.Show(res.Get(StringTable.GetString(102976)),
                            res.Get(StringTable.GetString(103052)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Filled after the workspace is final so the selected index matches it; setting
            // SelectedIndex there raises comboBoxBoard_SelectedIndexChanged, which opens that
            // workspace again.
            FillWorkspaceBox();
            RebuildPathBar();
            Localize();
            return true;
        }

        /// <summary>
        /// With clear true, it empties the list and selection and fetches the first 100 entries;
        /// with clear false it appends the next page, using the current item count as offset (100
        /// items shown gives offset 100, limit 100).
        /// </summary>
        internal void RefreshList(string folderId, bool clear = true)
        {
            FileListPage page;
            if (clear)
            {
                listView.Items.Clear();
                SelectEntry(null);
                QueryOptions.QueryOptions options = new QueryOptions.QueryOptions();
                options.SetLimit(100);
                options.SetFilter(filterString);
                options.SetSortOrder(currIconSortOrder);
                page = CloudTemplateStore.GetFiles(folderId, options);
            }
            else
            {
                QueryOptions.QueryOptions options = new QueryOptions.QueryOptions();
                options.SetOffset(listView.Items.Count);
                options.SetLimit(100);
                options.SetFilter(filterString);
                options.SetSortOrder(currIconSortOrder);
                page = CloudTemplateStore.GetFiles(folderId, options);
            }
            // An empty page adds nothing, so a cleared list stays empty.
            if (page.Count > 0L)
                AddItems(page);
        }

        /// <summary>
        /// Up is enabled only below the root (more than one level); each path item carries its
        /// folder id in Tag, which OutPath_ItemClick reads back.
        /// </summary>
        internal void RebuildPathBar()
        {
            buttonUp.Enabled = paths.Count > 1;
            OutPath.SetPath(Path.DirectorySeparatorChar.ToString());
            OutPath.GetItems().Clear();
            for (int i = 0; i < paths.Count; i++)
            {
                TextLayoutItem item = new TextLayoutItem { Text = paths[i], Tag = GUIDList[i] };
                OutPath.GetItems().Add(item);
            }
            OutPath.RefreshItems();
        }

        internal void SetFileName(string name)
        {
            textBoxName.Text = name;
        }

        /// <summary>
        /// Shows the single upper-cased extension and disables the box so the user cannot pick
        /// another.
        /// </summary>
        private void FillExtensionBox()
        {
            comboBoxExtension.Enabled = false;
            comboBoxExtension.Items.Add(AppEnvironment.GetFileExtension().ToUpper());
            comboBoxExtension.SelectedIndex = 0;
        }

        /// <summary>
        /// The same button serves both modes with a different handler; in open mode it starts
        /// disabled until a file is selected.
        /// </summary>
        private void SetupOpenButton()
        {
            buttonOpen.Visible = true;
            textBoxName.Visible = true;
            if (OpenMode == EditMode.Save)
            {
                buttonOpen.Click += new EventHandler(buttonSave_Click);
                return;
            }
            buttonOpen.Enabled = false;
            buttonOpen.Click += new EventHandler(buttonOpen_Click);
        }

        /// <summary>
        /// Resets navigation to the workspace's templates or reports root, depending on the
        /// application open mode; the path bar is not touched here, so RebuildPathBar must run to
        /// show the new chain.
        /// </summary>
        private void OpenWorkspace(Workspace workspace)
        {
            GUIDList.Clear();
            paths.Clear();
            string folderId;
            if (AppEnvironment.GetOpenMode() == global::OpenMode.Template)
            {
                folderId = workspace.TemplatesFolder.FolderId;
                paths.Add(res.Get(StringTable.GetString(103128)));
            }
            else
            {
                folderId = workspace.ReportsFolder.FolderId;
                paths.Add(res.Get(StringTable.GetString(103170)));
            }
            GUIDList.Add(folderId);
            RefreshList(folderId, true);
        }

        /// <summary>
        /// Items are added in shard order, so the matching shard's position is its combo index; if
        /// no shard matches the session workspace, nothing is selected.
        /// </summary>
        private void FillWorkspaceBox()
        {
            foreach (Workspace workspace in ReportSession.GetShards())
            {
                comboBoxBoard.Items.Add(workspace.Name);
            }
            int index = 0;
            foreach (Workspace workspace in ReportSession.GetShards())
            {
                if (workspace == ReportSession.GetWorkspace())
                {
                    comboBoxBoard.SelectedIndex = index;
                    return;
                }
                index++;
            }
        }

        /// <summary>
        /// Wraps each cloud file in a folder or file entry carrying its id; the size is cast to int
        /// for file entries.
        /// </summary>
        private void AddItems(FileListPage page)
        {
            foreach (CloudFile file in page.Files)
            {
                if (file.Type == FileKind.Folder)
                {
                    FileEntry entry = FileEntry.CreateFolder(file.Name, file.ModifiedTime, null);
                    entry.SetId(file.Id);
                    listView.Items.Add(CreateListViewItem(entry));
                }
                else
                {
                    FileEntry entry = FileEntry.CreateFile(file.Name, file.ModifiedTime, (int)file.Size, null);
                    entry.SetId(file.Id);
                    listView.Items.Add(CreateListViewItem(entry));
                }
            }
        }

        /// <summary>
        /// Text is the entry name and Tag is the entry itself; other handlers find entries by
        /// either, and the same FileType comparison decides the folder icon here and the FileKind
        /// in rename and delete.
        /// </summary>
        private static ListViewItem CreateListViewItem(FileEntry entry)
        {
            ListViewItem item = new ListViewItem();
            item.Text = entry.FileName;
            item.Tag = entry;
            if (entry.FileType == StringTable.GetString(103208))
                item.ImageIndex = 66;
            else
                item.ImageIndex = 134;
            // Sub items follow the Modify, Type and Size columns; a size of 0 shows blank, and the
            // id is added after the last column.
            item.SubItems.AddRange(new string[]
            {
                entry.GetModifiedTime().ToString(),
                entry.FileType,
                entry.Size == 0 ? "" : entry.Size.ToString(),
                entry.GetId()
            });
            return item;
        }

        /// <summary>
        /// Keeps ids up to and including folderId and the same number of names; ids [r, a, b, c]
        /// with folderId a become [r, a], and paths keeps its first two names.
        /// </summary>
        private void TrimPathTo(string folderId)
        {
            List<string> ids = new List<string>();
            foreach (string id in GUIDList)
            {
                ids.Add(id);
                if (id == folderId)
                    break;
            }
            GUIDList.Clear();
            GUIDList.AddRange(ids);
            List<string> names = new List<string>();
            for (int i = 0; i < ids.Count; i++)
            {
                names.Add(paths[i]);
            }
            paths.Clear();
            paths.AddRange(names);
        }

        /// <summary>
        /// Pushes one level onto both lists before rebuilding the bar and listing the folder's
        /// contents.
        /// </summary>
        private void EnterFolder(FileEntry entry)
        {
            paths.Add(entry.FileName);
            GUIDList.Add(entry.GetId());
            RebuildPathBar();
            RefreshList(entry.GetId(), true);
        }

        /// <summary>
        /// A null entry (nothing selected, or no match for a typed name) shows a message; otherwise
        /// the file is downloaded at once and Result records the stream, name plus extension, id,
        /// parent folder id and modified time.
        /// </summary>
        private void OpenFile(FileEntry entry)
        {
            if (entry == null)
            {
                MessageBox.Show(res.Get(StringTable.GetString(103240)));
                return;
            }
            Result = new ExportResult(CloudTemplateStore.DownloadFile(entry.GetId()).Stream,
                entry.FileName + AppEnvironment.GetFileExtension(), entry.GetId(),
                GUIDList[GUIDList.Count - 1], entry.GetModifiedTime());
            Close();
        }

        /// <summary>
        /// A null ResultName means the dialog was cancelled. If the name box holds the old name
        /// before its first dot (old name Sales, box Sales plus extension), it is updated to the
        /// new name plus extension.
        /// </summary>
        private void RenameEntry(FileEntry entry)
        {
            using (NameDialog dialog = new NameDialog(NameDialog.DialogMode.Rename))
            {
                dialog.SetName(entry.FileName);
                dialog.ShowDialog();
                if (dialog.ResultName != null)
                {
                    CloudFile file = new CloudFile();
                    file.Id = entry.GetId();
                    file.Type = entry.FileType == StringTable.GetString(103208) ? FileKind.Folder : FileKind.File;
                    NamedItem newName = new NamedItem();
                    newName.Name = dialog.ResultName;
                    if (textBoxName.Text.Split('.')[0] == entry.FileName)
                        textBoxName.Text = newName.Name + AppEnvironment.GetFileExtension();
                    CloudTemplateStore.Rename(file, newName);
                    // Only the first list item whose text equals the old name is renamed, along
                    // with its entry.
                    foreach (ListViewItem item in listView.Items)
                    {
                        if (item.Text == entry.FileName)
                        {
                            item.Text = newName.Name;
                            entry.FileName = newName.Name;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only after a Yes on the confirmation naming the quoted file, then removes the
        /// first list item with that name and clears the selection.
        /// </summary>
        private void DeleteFile(CloudFile file)
        {
            string quotedName = StringTable.GetString(6402) + file.Name + StringTable.GetString(6402);
            if (FRMessageBox.Confirm(string.Format(res.Get(StringTable.GetString(103294)), quotedName), MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            CloudTemplateStore.Delete(file);
            for (int i = 0; i < listView.Items.Count; i++)
            {
                if (listView.Items[i].Text == file.Name)
                {
                    listView.Items.RemoveAt(i);
                    break;
                }
            }
            SelectEntry(null);
        }

        /// <summary>
        /// Returns the entry of the first item whose text equals name, or null when none does.
        /// </summary>
        private FileEntry FindEntry(string name)
        {
            foreach (ListViewItem item in listView.Items)
            {
                if (item.Text == name)
                    return item.Tag as FileEntry;
            }
            return null;
        }

        /// <summary>
        /// Clicking Name twice gives Name and then None; the current folder is fetched again so the
        /// server applies the order.
        /// </summary>
        private void SortBy(FileSortField order)
        {
            currIconSortOrder = order == currIconSortOrder ? FileSortField.None : order;
            RefreshList(GUIDList[GUIDList.Count - 1], true);
        }

        /// <summary>
        /// With no entry, rename, delete and Open are disabled in open mode and the name box is
        /// cleared; save mode never touches the typed name.
        /// </summary>
        private void SelectEntry(FileEntry entry)
        {
            selectedEntry = entry;
            if (entry == null)
            {
                bRename.Enabled = false;
                bDelete.Enabled = false;
                buttonUpp.Visible = false;
                buttonOpen.Visible = true;
                if (OpenMode == EditMode.Open)
                {
                    buttonOpen.Enabled = false;
                    textBoxName.Text = "";
                }
                return;
            }
            bRename.Enabled = true;
            bDelete.Enabled = true;
            // A file enables Open and fills the name box in open mode; a folder hides Open and
            // shows buttonUpp, which enters that folder.
            if (!entry.IsFolder())
            {
                buttonOpen.Enabled = true;
                buttonOpen.Visible = true;
                buttonUpp.Visible = false;
                if (OpenMode == EditMode.Open)
                    textBoxName.Text = entry.FileName + AppEnvironment.GetFileExtension();
            }
            else
            {
                if (OpenMode == EditMode.Open)
                    textBoxName.Text = null;
                buttonUpp.Visible = true;
                buttonOpen.Visible = false;
            }
        }

        /// <summary>
        /// Uploads into the current folder under the typed name: reports mode sends a prepared
        /// report, and any other mode sends a save request and keeps the returned file in
        /// SavedFile.
        /// </summary>
        private void SaveReport()
        {
            string folderId = GUIDList[GUIDList.Count - 1];
            if (AppEnvironment.GetOpenMode() == global::OpenMode.Reports)
            {
                CloudTemplateStore.Upload(folderId, new PreparedReport
                {
                    Name = textBoxName.Text,
                    Report = Report
                });
            }
            else
            {
                SavedFile = CloudTemplateStore.Upload(folderId, new SaveRequest
                {
                    Name = textBoxName.Text,
                    Report = Report
                });
            }
            Close();
        }

        /// <summary>
        /// Refetches the current folder with the new filter, then moves focus to the list.
        /// </summary>
        private void ApplyFilter(string text)
        {
            filterString = text;
            RefreshList(GUIDList[GUIDList.Count - 1], true);
            listView.Focus();
        }

        /// <summary>
        /// Columns 0, 1 and 3 sort by name, modified time and size; the type column (2) does
        /// nothing.
        /// </summary>
        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            switch (e.Column)
            {
                case 1:
                    SortBy(FileSortField.ModifiedTime);
                    break;
                case 0:
                    SortBy(FileSortField.Name);
                    break;
                case 3:
                    SortBy(FileSortField.Size);
                    break;
            }
        }

        /// <summary>
        /// A click that leaves nothing selected passes null, which resets the buttons.
        /// </summary>
        private void listView_MouseClick(object sender, MouseEventArgs e)
        {
            FileEntry selectedContent = listView.SelectedItems.Count > 0 ? listView.SelectedItems[0].Tag as FileEntry : null;
            SelectEntry(selectedContent);
        }

        /// <summary>
        /// Only a left double-click acts: folders are entered in either mode, files open only in
        /// open mode. FileName is refreshed from the item text first.
        /// </summary>
        private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem selected = listView.SelectedItems[0];
            FileEntry selectedContent = selected.Tag as FileEntry;
            if (selectedContent != null && e.Button == MouseButtons.Left)
            {
                selectedContent.FileName = selected.Text;
                if (selectedContent.IsFolder())
                {
                    EnterFolder(selectedContent);
                }
                else if (OpenMode == EditMode.Open)
                {
                    OpenFile(selectedContent);
                }
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Creates the folder under the current folder, then reloads it so the new folder appears.
        /// </summary>
        private void bNewProjectFolder_Click(object sender, EventArgs e)
        {
            using (NameDialog newFolder = new NameDialog(NameDialog.DialogMode.CreateFolder))
            {
                newFolder.ShowDialog();
                if (newFolder.ResultName != null)
                {
                    CatalogItem newFolderForBack = new CatalogItem();
                    newFolderForBack.Name = newFolder.ResultName;
                    string folder = GUIDList[GUIDList.Count - 1];
                    CloudTemplateStore.CreateFolder(folder, newFolderForBack);
                    RefreshList(folder, true);
                }
            }
        }

        /// <summary>
        /// Copies the path text currently held by the path bar.
        /// </summary>
        private void bCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(OutPath.Path);
        }

        /// <summary>
        /// Path items are laid out again to fit the new width.
        /// </summary>
        private void ReportBrowserForm_SizeChanged(object sender, EventArgs e)
        {
            OutPath.RefreshItems();
        }

        /// <summary>
        /// The parent is the second-to-last id; this is reached only when Up is enabled, that is
        /// with at least two levels.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            TrimPathTo(GUIDList[GUIDList.Count - 2]);
            RebuildPathBar();
            RefreshList(GUIDList[GUIDList.Count - 1], true);
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            OpenFile(selectedEntry);
        }

        /// <summary>
        /// Shown only while a folder is selected, so selectedEntry is that folder.
        /// </summary>
        private void buttonUpp_Click(object sender, EventArgs e)
        {
            EnterFolder(selectedEntry);
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveReport();
        }

        /// <summary>
        /// Switches the session to the workspace whose name matches the combo text; on failure it
        /// shows a payment or connection error, then restores and reopens the previous workspace.
        /// </summary>
        private void comboBoxBoard_SelectedIndexChanged(object sender, EventArgs e)
        {
            Workspace previous = ReportSession.GetWorkspace();
            ComboBox comboBox = sender as ComboBox;
            foreach (Workspace workspace in ReportSession.GetShards())
            {
                if (workspace.Name == comboBox.Text)
                {
                    ReportSession.SetWorkspace(workspace);
                    break;
                }
            }
            try
            {
                OpenWorkspace(ReportSession.GetWorkspace());
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.PaymentRequired)
                {
                    MessageBox.Show(res.Get(StringTable.GetString(103324)),
                        res.Get(StringTable.GetString(103406)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(res.Get(StringTable.GetString(102976)),
                        res.Get(StringTable.GetString(103052)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                ReportSession.SetWorkspace(previous);
                comboBox.Text = previous.Name;
                OpenWorkspace(ReportSession.GetWorkspace());
            }
        }

        /// <summary>
        /// Owner-drawn so items render as plain text through the shared helper; index -1 draws only
        /// the background.
        /// </summary>
        private void comboBoxBoard_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                UIUtils.DrawImageAndText(this, e, null, comboBoxBoard.Items[e.Index].ToString());
            }
        }

        /// <summary>
        /// Same drawing as the workspace box, for the single extension item.
        /// </summary>
        private void comboBoxExtension_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                UIUtils.DrawImageAndText(this, e, null, comboBoxExtension.Items[e.Index].ToString());
            }
        }

        /// <summary>
        /// In open mode Enter strips the extension from the typed name and opens the matching list
        /// entry; in save mode Enter saves. Any other key in open mode disables Open until an entry
        /// is selected again.
        /// </summary>
        private void textBoxName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (OpenMode == EditMode.Open)
                {
                    OpenFile(FindEntry(textBoxName.Text.Replace(AppEnvironment.GetFileExtension(), "")));
                    return;
                }
                SaveReport();
            }
            else
            {
                if (OpenMode == EditMode.Open)
                {
                    buttonOpen.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Resolves a typed path. Both slash kinds are unified and split, and leading names equal
        /// to the current chain reuse their ids. For chain [Templates, A] and input Templates/A/B,
        /// two names match, then the children of A are searched for a folder named B.
        /// </summary>
        private void OutPath_PathChanged(object sender, EventArgs e)
        {
            bool result = true;
            List<string> stack = OutPath.Path.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar).ToList();
            int nSame = 0;
            for (int i = 0; i < paths.Count && i < stack.Count; i++)
            {
                if (paths[i] == stack[i])
                    nSame++;
                else
                    break;
            }

            List<string> newPaths = new List<string>();
            // If even the first name differs from the root, nothing can be resolved and the path
            // is rejected.
            if (nSame > 0)
            {
                for (int i = 0; i < nSame; i++)
                {
                    newPaths.Add(GUIDList[i]);
                }
            }
            else
            {
                result = false;
            }

            for (int i = nSame; i < stack.Count & result; i++)
            {
                FileListPage s = CloudTemplateStore.GetFiles(newPaths[newPaths.Count - 1], null);
                if (s.Count == 0)
                {
                    result = false;
                    break;
                }

                foreach (CloudFile m in s.Files)
                {
                    if (m.Name == stack[i] && m.Type == FileKind.Folder)
                    {
                        newPaths.Add(m.Id);
                        result = true;
                        break;
                    }
                    result = false;
                }
            }

            // Both lists are replaced together only on success; on failure navigation is unchanged
            // and the message shows the normalised path.
            if (result)
            {
                GUIDList.Clear();
                paths.Clear();
                for (int i = 0; i < newPaths.Count; i++)
                {
                    GUIDList.Add(newPaths[i]);
                }
                for (int i = 0; i < stack.Count; i++)
                {
                    paths.Add(stack[i]);
                }
                RebuildPathBar();
                RefreshList(newPaths[newPaths.Count - 1], true);
            }
            else
            {
                string message = res.Get(StringTable.GetString(103488));
                string path = string.Join(Path.DirectorySeparatorChar.ToString(), stack);
                MessageBox.Show(string.Format(message, path), res.Get(StringTable.GetString(103546)), MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
        }

        /// <summary>
        /// The sender is the clicked path item, whose Tag holds the folder id set in
        /// RebuildPathBar; navigation is cut back to that folder.
        /// </summary>
        private void OutPath_ItemClick(object sender, EventArgs e)
        {
            string path = (sender as TextLayoutItem).Tag as string;
            if (path == null) throw new Exception(StringTable.GetString(103608));
            TrimPathTo(path);
            RebuildPathBar();
            RefreshList(path, true);
        }

        /// <summary>
        /// Runs a new server query with the box text as the filter.
        /// </summary>
        private void searchBox_Search(object sender, EventArgs e)
        {
            ApplyFilter(searchBox.Text);
        }

        /// <summary>
        /// Nothing happens without a selection.
        /// </summary>
        private void bRename_Click(object sender, EventArgs e)
        {
            if (selectedEntry == null)
                return;
            RenameEntry(selectedEntry);
        }

        /// <summary>
        /// Builds a CloudFile from the selected entry, using the same FileType test as the icon to
        /// pick folder or file.
        /// </summary>
        private void bDelete_Click(object sender, EventArgs e)
        {
            if (selectedEntry == null)
                return;
            DeleteFile(new CloudFile
            {
                Name = selectedEntry.FileName,
                Id = selectedEntry.GetId(),
                Type = selectedEntry.FileType == StringTable.GetString(103208) ? FileKind.Folder : FileKind.File
            });
        }
    }
}
