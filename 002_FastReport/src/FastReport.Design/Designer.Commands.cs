using System;
using System.Windows.Forms;

namespace FastReport.Design
{
    public partial class Designer
    {
        #region Commands
        /// <summary>Creates a new report.</summary>
        public DesignerCommand cmdNew;
        /// <summary>Opens a report file.</summary>
        public OpenCommand cmdOpen;
        /// <summary>Saves the report.</summary>
        public DesignerCommand cmdSave;
        /// <summary>Saves the report under another name.</summary>
        public DesignerCommand cmdSaveAs;
        /// <summary>Saves the report filled with random data.</summary>
        public DesignerCommand cmdSaveWithRandomData;
        /// <summary>Saves all open reports.</summary>
        public DesignerCommand cmdSaveAll;
        /// <summary>Closes the report.</summary>
        public DesignerCommand cmdClose;
        /// <summary>Opens a report page file.</summary>
        public DesignerCommand cmdOpenPage;
        /// <summary>Opens a report from the cloud.</summary>
        public DesignerCommand cmdOpenViaCloud;
        /// <summary>Saves the report to the cloud.</summary>
        public DesignerCommand cmdSaveToCloudCommand;
        /// <summary>Previews the report.</summary>
        public DesignerCommand cmdPreview;
        /// <summary>Previews the report in the cloud.</summary>
        public DesignerCommand cmdPreviewCloud;
        /// <summary>Sets up the printer.</summary>
        public DesignerCommand cmdPrinterSetup;
        /// <summary>Sets up the page.</summary>
        public DesignerCommand cmdPageSetup;
        /// <summary>Selects the UI language.</summary>
        public DesignerCommand cmdSelectLanguage;
        /// <summary>Shows the Options dialog.</summary>
        public DesignerCommand cmdOptions;
        /// <summary>Edits the selected object.</summary>
        public DesignerCommand cmdEdit;
        /// <summary>Shows the account window.</summary>
        public DesignerCommand cmdAccount;
        /// <summary>Shows the welcome window.</summary>
        public DesignerCommand cmdWelcome;
        /// <summary>Shows the help.</summary>
        public DesignerCommand cmdHelpContents;
        /// <summary>Shows the About window.</summary>
        public DesignerCommand cmdAbout;
        /// <summary>Undoes the last change.</summary>
        public DesignerCommand cmdUndo;
        /// <summary>Redoes the undone change.</summary>
        public DesignerCommand cmdRedo;
        /// <summary>Cuts the selection to the clipboard.</summary>
        public DesignerCommand cmdCut;
        /// <summary>Copies the selection to the clipboard.</summary>
        public DesignerCommand cmdCopy;
        /// <summary>Pastes from the clipboard.</summary>
        public DesignerCommand cmdPaste;
        /// <summary>Toggles the format painter.</summary>
        public DesignerCommand cmdFormatPainter;
        /// <summary>Deletes the selection.</summary>
        public DesignerCommand cmdDelete;
        /// <summary>Selects all objects of the page.</summary>
        public DesignerCommand cmdSelectAll;
        /// <summary>Groups the selection.</summary>
        public DesignerCommand cmdGroup;
        /// <summary>Ungroups the selection.</summary>
        public DesignerCommand cmdUngroup;
        /// <summary>Brings the selection to front.</summary>
        public DesignerCommand cmdBringToFront;
        /// <summary>Sends the selection to back.</summary>
        public DesignerCommand cmdSendToBack;
        /// <summary>Inserts a band.</summary>
        public DesignerCommand cmdInsertBand;
        /// <summary>Adds a report page.</summary>
        public DesignerCommand cmdNewPage;
        /// <summary>Adds a dialog page.</summary>
        public DesignerCommand cmdNewDialog;
        /// <summary>Copies the page.</summary>
        public DesignerCommand cmdCopyPage;
        /// <summary>Deletes the page.</summary>
        public DesignerCommand cmdDeletePage;
        /// <summary>Shows the report settings.</summary>
        public DesignerCommand cmdReportSettings;
        /// <summary>Shows the report styles.</summary>
        public DesignerCommand cmdReportStyles;
        /// <summary>Finds a text.</summary>
        public DesignerCommand cmdFind;
        /// <summary>Replaces a text.</summary>
        public DesignerCommand cmdReplace;
        /// <summary>Validates the report.</summary>
        public DesignerCommand cmdReportValidation;
        /// <summary>The recent files.</summary>
        public RecentFilesCommand cmdRecentFiles;
        /// <summary>Chooses the report's data.</summary>
        public DesignerCommand cmdChooseData;
        /// <summary>Adds a data source.</summary>
        public DesignerCommand cmdAddData;
        /// <summary>Sorts the data sources.</summary>
        public DesignerCommand cmdSortDataSources;
        /// <summary>Polygon: move and scale.</summary>
        public DesignerCommand CmdPolySelectMove;
        /// <summary>Polygon: select points.</summary>
        public DesignerCommand CmdPolySelectPointer;
        /// <summary>Polygon: add points.</summary>
        public DesignerCommand CmdPolySelectAddPoint;
        /// <summary>Polygon: add bezier points.</summary>
        public DesignerCommand CmdPolySelectBezier;
        /// <summary>Polygon: remove points.</summary>
        public DesignerCommand CmdPolySelectRemovePoint;
        #endregion

        private bool HasReport()
        {
            return report != null;
        }

        /// <summary>
        /// Only the first selected object is tested: it must be a component and not a page. A
        /// selected page therefore disables copy, cut, delete and the order commands.
        /// </summary>
        private bool HasSelection()
        {
            return SelectedObjects.Count > 0 && SelectedObjects[0] is ComponentBase && !(SelectedObjects[0] is PageBase);
        }

        private void OpenFromCloud()
        {
            CloudTemplates.ExportResult result = CloudAuth.ReportAccess.LoadTemplate();
            // A null result opens nothing.
            if (result != null)
                pagesPanel.OpenReport(result);
        }

        private void PreviewInCloud()
        {
            // The report goes on to the cloud only when Prepare returns true.
            if (report.Prepare())
                CloudAuth.ReportAccess.PickReportForSave(report);
        }

        /// <summary>
        /// Runs from the constructor before any report is set. The predicates are lambdas read at
        /// call time, so they see the report and pagesPanel as they are later, not the nulls of
        /// this moment.
        /// </summary>
        private void InitCommands()
        {
            cmdNew = new DesignerCommand(this, () => NewReport(), () => !Restrictions.DontCreateReport);
            cmdOpen = new OpenCommand(this);
            // Save needs unsaved changes, while Save As below does not test Modified.
            cmdSave = new DesignerCommand(this, () => pagesPanel.SaveReport(false), () => HasReport() && !Restrictions.DontSaveReport && Modified);
            cmdSaveAs = new DesignerCommand(this, () => pagesPanel.SaveReportAs(), () => HasReport() && !Restrictions.DontSaveReport);
            // The enable predicate always returns false, whatever the action is.
            cmdSaveWithRandomData = new DesignerCommand(this, () => pagesPanel.SaveReportAs(), () => false);
            cmdSaveAll = new DesignerCommand(this, () => pagesPanel.SaveReport(false), () => HasReport() && !Restrictions.DontSaveReport && Modified);
            // Close applies only in MdiMode. FindForm gives null when the control is on no form,
            // and the ?. then skips the call.
            cmdClose = new DesignerCommand(this, () => FindForm()?.Close(), () => MdiMode);
            // This and cmdWelcome, cmdGroup and cmdUngroup have an empty action and a predicate
            // that always returns false.
            cmdOpenPage = new DesignerCommand(this, () => { }, () => false);
            cmdOpenViaCloud = new DesignerCommand(this, OpenFromCloud, () => !Restrictions.DontLoadReport);
            cmdSaveToCloudCommand = new DesignerCommand(this, () => CloudAuth.ReportAccess.SaveTemplate(report), () => HasReport() && !Restrictions.DontSaveReport);
            cmdPreview = new DesignerCommand(this, PreviewReport, () => HasReport() && !Restrictions.DontPreviewReport);
            cmdPreviewCloud = new DesignerCommand(this, PreviewInCloud, () => HasReport() && !Restrictions.DontPreviewReport);
            cmdPrinterSetup = new DesignerCommand(this, PrinterSetup, HasReport);
            // A dialog page or no active page gives false.
            cmdPageSetup = new DesignerCommand(this, PageSetup, () => ActivePage is ReportPage);
            cmdSelectLanguage = new DesignerCommand(this, SelectLanguage, null);
            cmdOptions = new DesignerCommand(this, ShowOptions, null);
            // The predicate asks for exactly one selected component with a registered editor, and
            // the action edits that first object. Only a true result from Invoke records a
            // "Change" step and marks the report modified.
            cmdEdit = new DesignerCommand(this, () => { if (ObjectEditors.Invoke(SelectedObjects[0] as ComponentBase)) SetModified(null, "Change"); },
                () => SelectedObjects.Count == 1 && SelectedObjects[0] is ComponentBase && ObjectEditors.HasEditor(SelectedObjects[0] as ComponentBase));
            cmdAccount = new DesignerCommand(this, () => { using (FastReport.Auth.AuthForm form = new FastReport.Auth.AuthForm()) form.ShowDialog(); }, null);
            cmdWelcome = new DesignerCommand(this, () => { }, () => false);
            cmdHelpContents = new DesignerCommand(this, ShowHelp, null);
            cmdAbout = new DesignerCommand(this, ShowAbout, null);
            // Undo and Redo step one change at a time.
            cmdUndo = new DesignerCommand(this, () => Undo(1), CanUndo);
            cmdRedo = new DesignerCommand(this, () => Redo(1), CanRedo);
            // Cut copies before it deletes, so the clipboard receives the objects while they are
            // still in the report and still selected.
            cmdCut = new DesignerCommand(this, () => { CopyToClipboard(); DeleteSelection(); }, () => HasSelection() && CanDeleteSelection());
            cmdCopy = new DesignerCommand(this, CopyToClipboard, HasSelection);
            cmdPaste = new DesignerCommand(this, Paste, CanPaste);
            // The format painter needs exactly one selected report component as its source, and
            // the action toggles the mode on and off.
            cmdFormatPainter = new DesignerCommand(this, () => FormatPainter = !FormatPainter, () => SelectedObjects.Count == 1 && SelectedObjects[0] is ReportComponentBase);
            cmdDelete = new DesignerCommand(this, DeleteSelection, () => HasSelection() && CanDeleteSelection());
            cmdSelectAll = new DesignerCommand(this, SelectAll, () => ActivePage != null);
            cmdGroup = new DesignerCommand(this, () => { }, () => false);
            cmdUngroup = new DesignerCommand(this, () => { }, () => false);
            cmdBringToFront = new DesignerCommand(this, () => ChangeOrder(true), HasSelection);
            cmdSendToBack = new DesignerCommand(this, () => ChangeOrder(false), HasSelection);
            cmdInsertBand = new DesignerCommand(this, () => { }, () => ActivePage is ReportPage);
            cmdNewPage = new DesignerCommand(this, AddReportPage, () => HasReport() && !Restrictions.DontCreatePage);
            cmdNewDialog = new DesignerCommand(this, AddDialogPage, () => HasReport() && !Restrictions.DontCreatePage);
            cmdCopyPage = new DesignerCommand(this, CopyPage, () => ActivePage != null && !Restrictions.DontCreatePage);
            // The page count must be above one, so the last page can never be deleted. ActivePage
            // is tested first, so report.Pages is read only when a page is active.
            cmdDeletePage = new DesignerCommand(this, DeletePage, () => ActivePage != null && report.Pages.Count > 1 && !Restrictions.DontDeletePage);
            cmdReportSettings = new DesignerCommand(this, ReportSettings, HasReport);
            cmdReportStyles = new DesignerCommand(this, ReportStyles, HasReport);
            cmdFind = new DesignerCommand(this, () => FindText(false), () => ActivePage != null);
            cmdReplace = new DesignerCommand(this, () => FindText(true), () => ActivePage != null);
            cmdReportValidation = new DesignerCommand(this, ValidateReport, HasReport);
            cmdRecentFiles = new RecentFilesCommand(this);
            cmdChooseData = new DesignerCommand(this, ChooseData, () => HasReport() && !Restrictions.DontEditData);
            cmdAddData = new DesignerCommand(this, AddData, () => HasReport() && !Restrictions.DontEditData);
            cmdSortDataSources = new DesignerCommand(this, SortDataSources, () => HasReport() && !Restrictions.DontEditData);
            // The five polygon commands each switch the polygon selection mode only. They get no
            // predicate of their own.
            CmdPolySelectMove = new DesignerCommand(this, () => SetPolygonMode(PolyLineObject.PolygonSelectionMode.MoveAndScale), null);
            CmdPolySelectPointer = new DesignerCommand(this, () => SetPolygonMode(PolyLineObject.PolygonSelectionMode.Normal), null);
            CmdPolySelectAddPoint = new DesignerCommand(this, () => SetPolygonMode(PolyLineObject.PolygonSelectionMode.AddToLine), null);
            CmdPolySelectBezier = new DesignerCommand(this, () => SetPolygonMode(PolyLineObject.PolygonSelectionMode.AddBezier), null);
            CmdPolySelectRemovePoint = new DesignerCommand(this, () => SetPolygonMode(PolyLineObject.PolygonSelectionMode.Delete), null);
        }
    }
}
