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
        public virtual PageBase ActivePage
        {
            get { return SelectedObjects.Count > 0 ? SelectedObjects[0] as PageBase ?? SelectedObjects[0].Page : null; }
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
        public virtual bool LoadReport(string fileName, bool reThrowException)
        {
            try
            {
                Lock();
                report.Load(fileName);
                cmdRecentFiles.Update(fileName);
            }
            catch (Exception e)
            {
                if (reThrowException)
                    throw;
                MessageBox.Show(e.Message);
                return false;
            }
            finally
            {
                Unlock();
            }
            OnReportChanged();
            return true;
        }

        /// <summary>
        /// Called when a new report is set or loaded.
        /// </summary>
        protected virtual void OnReportChanged()
        {
            SelectedObjects.Clear();
            modified = false;
            UpdatePlugins(null);
        }

        /// <summary>
        /// Called when the report is modified.
        /// </summary>
        protected virtual void OnModified(object sender, string action, string objName)
        {
        }

        private void NewReport()
        {
            report.Clear();
            report.Pages.Add(new ReportPage());
            OnReportChanged();
        }

        private void SaveReport(bool saveAs)
        {
            string fileName = report.FileName;
            if (saveAs || String.IsNullOrEmpty(fileName))
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = Res.Get("FileFilters,Report");
                    dialog.DefaultExt = "frx";
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    fileName = dialog.FileName;
                }
            }
            report.Save(fileName);
            cmdRecentFiles.Update(fileName);
            Modified = false;
        }

        private void PreviewReport()
        {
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
        }

        private void SelectLanguage()
        {
        }

        private void ShowOptions()
        {
        }

        private void ShowHelp()
        {
        }

        private void ShowAbout()
        {
            MessageBox.Show("FastReport", Res.Get("Designer,Menu,Help,About"));
        }

        private bool CanUndo()
        {
            return false;
        }

        private bool CanRedo()
        {
            return false;
        }

        private void Undo(int count)
        {
        }

        private void Redo(int count)
        {
        }

        private void CopyToClipboard()
        {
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
            SetModified(null, "Delete");
        }

        private bool CanPaste()
        {
            return false;
        }

        private void Paste()
        {
        }

        private void SelectAll()
        {
        }

        private void ChangeOrder(bool toFront)
        {
            foreach (Base obj in SelectedObjects)
                obj.ZOrder = toFront ? obj.Parent.ChildObjects.Count : 0;
            SetModified(null, toFront ? "BringToFront" : "SendToBack");
        }

        private void AddReportPage()
        {
        }

        private void AddDialogPage()
        {
        }

        private void CopyPage()
        {
        }

        private void DeletePage()
        {
        }

        private void ReportSettings()
        {
        }

        private void ReportStyles()
        {
        }

        private void FindText(bool replace)
        {
        }

        private void ValidateReport()
        {
        }

        private void ChooseData()
        {
        }

        private void AddData()
        {
        }

        private void SortDataSources()
        {
        }

        private void SetPolygonMode(PolyLineObject.PolygonSelectionMode mode)
        {
        }
    }
}
