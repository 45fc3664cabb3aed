using System;
using System.ComponentModel;
using System.Windows.Forms;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;
using ReportDesignerUI;

namespace FastReport.Design
{
    /// <summary>
    /// The base of the report designer control: the report, its selection, the plug-ins and the commands.
    /// </summary>
    [ToolboxItem(false)]
    public partial class Designer : UserControl
    {
        private Report report;
        /// <summary>
        /// Depth of nested Lock calls; zero means unlocked.
        /// </summary>
        private int lockCount;
        private UIStyle uiStyle;
        private ReportPagesPanel pagesPanel;
        private DotNetBarManager barManager;
        private Timer autoSaveTimer;

        /// <summary>
        /// Gets the timer that autosaves the report.
        /// </summary>
        public Timer AutoSaveTimer
        {
            get { return autoSaveTimer; }
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the report being designed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Report Report
        {
            get { return report; }
            set
            {
                // The report gets its back-reference before OnReportChanged builds the pages panel
                // for it. Assigning the same report again still rebuilds the panel. Assigning null
                // clears the selection and removes the panel.
                report = value;
                if (report != null)
                    report.Designer = this;
                OnReportChanged();
            }
        }

        /// <summary>
        /// Gets the report shown in the designer now.
        /// </summary>
        [Browsable(false)]
        public Report ActiveReport
        {
            get { return report; }
        }

        /// <summary>
        /// Gets the objects selected in the designer.
        /// </summary>
        [Browsable(false)]
        public SelectedObjectCollection SelectedObjects { get; private set; }

        /// <summary>
        /// Gets the objects of the active page (the page and everything on it).
        /// </summary>
        [Browsable(false)]
        public ObjectCollection Objects { get; private set; }

        /// <summary>
        /// Gets the designer's plug-ins: tool windows, toolbars, the main menu and the form.
        /// </summary>
        [Browsable(false)]
        public PluginCollection Plugins { get; private set; }

        /// <summary>
        /// Gets what the user may not do in the designer.
        /// </summary>
        [Browsable(false)]
        public DesignerRestrictions Restrictions { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating that the report was modified.
        /// </summary>
        [Browsable(false)]
        public bool Modified
        {
            // With no pages panel, Modified reads false and setting it does nothing, not even a
            // plug-in update.
            get { return pagesPanel != null && pagesPanel.Modified; }
            set
            {
                if (pagesPanel == null)
                    return;
                if (value)
                    pagesPanel.MarkModified();
                else
                    pagesPanel.ResetModifiedState();
                // Plug-ins are refreshed so their content reflects the new state.
                UpdatePlugins(null);
            }
        }

        /// <summary>
        /// Gets a value indicating that the designer is locked.
        /// </summary>
        [Browsable(false)]
        public bool IsLocked
        {
            get { return lockCount > 0; }
        }

        /// <summary>
        /// Gets or sets the visual style.
        /// </summary>
        public UIStyle UIStyle
        {
            get { return uiStyle; }
            set
            {
                uiStyle = value;
                Plugins.UpdateUIStyle();
            }
        }

        /// <summary>
        /// Gets a value indicating that the designer edits several reports in tabs.
        /// </summary>
        [Browsable(false)]
        public bool MdiMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to ask to save changes before closing.
        /// </summary>
        [DefaultValue(true)]
        public bool AskSave { get; set; }

        /// <summary>
        /// Gets a value indicating that the designer edits a page of a preview.
        /// </summary>
        [Browsable(false)]
        public bool IsPreviewPageDesigner { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Locks the designer and its plug-ins while the report is being reloaded.
        /// </summary>
        public void Lock()
        {
            // Only the first of nested Lock calls locks the plug-ins. Later calls only raise the
            // count.
            lockCount++;
            if (lockCount == 1)
                Plugins.Lock();
        }

        /// <summary>
        /// Unlocks the designer and refreshes its plug-ins.
        /// </summary>
        public void Unlock()
        {
            // The count never goes below zero. An Unlock at count zero still runs the plug-ins'
            // Unlock.
            if (lockCount > 0)
                lockCount--;
            if (lockCount == 0)
            {
                Plugins.Unlock();
                // The pages panel's plug-ins are unlocked too, when a panel exists.
                pagesPanel?.Plugins.Unlock();
            }
        }

        /// <summary>
        /// Tells every plug-in but the initiator that the selection has changed.
        /// </summary>
        public void SelectionChanged(IDesignerPlugin initiator)
        {
            // While locked, the notice is dropped, not queued, and Unlock does not send it later.
            if (IsLocked)
                return;
            Plugins.SelectionChanged(initiator);
            // The active page designer is notified as well, unless it started the change.
            if (pagesPanel != null && pagesPanel.GetActiveDesigner() != null && pagesPanel.GetActiveDesigner() != initiator)
                pagesPanel.GetActiveDesigner().SelectionChanged();
        }

        /// <summary>
        /// Marks the report modified.
        /// </summary>
        public void SetModified()
        {
            SetModified(null, "Change");
        }

        /// <summary>
        /// Marks the report modified by an action (the undo history keeps a step named after it) and refreshes the plug-ins.
        /// </summary>
        public void SetModified(object sender, string action)
        {
            SetModified(sender, action, null);
        }

        /// <summary>
        /// Marks the report modified by an action on the named object.
        /// </summary>
        public void SetModified(object sender, string action, string objName)
        {
            // With no pages panel the change is neither recorded nor sent to the plug-ins.
            if (pagesPanel == null)
                return;
            pagesPanel.ExecuteCommand(sender, action, objName);
            // A sender that is not a plug-in gives null here, so every plug-in is updated.
            UpdatePlugins(sender as IDesignerPlugin);
        }

        /// <summary>
        /// Calls UpdateContent of every plug-in but the initiator.
        /// </summary>
        public void UpdatePlugins(IDesignerPlugin initiator)
        {
            if (IsLocked)
                return;
            foreach (IDesignerPlugin plugin in Plugins.ToArray())
                if (plugin != initiator)
                    plugin.UpdateContent();
        }

        /// <summary>
        /// Gets the zoom of the active page view multiplied by the screen's DPI factor.
        /// </summary>
        [Browsable(false)]
        public float ZoomDpi
        {
            get
            {
                // With no active page designer the zoom counts as 1. For example, zoom 2 with a
                // DPI factor of 1.5 gives 3.
                float zoom = pagesPanel != null && pagesPanel.GetActiveDesigner() != null ? pagesPanel.GetActiveDesigner().Zoom : 1;
                return zoom * UIUtils.DpiMultiplier(this);
            }
        }

        /// <summary>
        /// Gets or sets the object the next click on the page inserts (chosen on the objects toolbar), or null.
        /// </summary>
        [Browsable(false)]
        public ObjectInfo InsertionObject { get; set; }

        /// <summary>
        /// Gets the selected objects as components to align and size.
        /// </summary>
        [Browsable(false)]
        public SelectedComponents SelectedComponents { get; private set; }

        /// <summary>
        /// Gets the selected report components to change the border, fill and style of.
        /// </summary>
        [Browsable(false)]
        public SelectedReportComponents SelectedReportComponents { get; private set; }

        /// <summary>
        /// Gets the selected text objects to change the font and alignment of.
        /// </summary>
        [Browsable(false)]
        public SelectedTextObjects SelectedTextObjects { get; private set; }

        /// <summary>
        /// Gets the script editor.
        /// </summary>
        [Browsable(false)]
        public ScriptPageDesigner.ReportPlugin Editor
        {
            get { return pagesPanel.Editor; }
        }

        /// <summary>
        /// Gets the designer that holds the report (this one).
        /// </summary>
        public Designer GetMainDesigner()
        {
            return this;
        }

        /// <summary>
        /// Gets the toolbars' manager.
        /// </summary>
        public DotNetBarManager GetBarManager()
        {
            return barManager;
        }

        internal ReportPagesPanel GetPagesPanel()
        {
            return pagesPanel;
        }

        internal ReportPagesPanel GetActiveReportTab()
        {
            return pagesPanel;
        }

        internal ReportPagesPanel MainForm
        {
            get { return pagesPanel; }
        }

        /// <summary>
        /// Shows the mouse location, the selected object's size and a text in the status bar.
        /// </summary>
        public virtual void ShowStatus(string location, string size, string text, string distanceRight)
        {
        }

        /// <summary>
        /// Creates the plug-ins; a descendant adds its menus and toolbars.
        /// </summary>
        protected virtual void InitPlugins()
        {
            barManager = new DotNetBarManager();
            Controls.Add(barManager.ToolbarTopDockSite);
            // Tool windows are created before the import and export plug-ins are added.
            InitToolWindows();
            Plugins.AddRange(new IDesignerPlugin[] { new ImportPlugins.StimulSoft.StimulSoftImportPlugin(this),
                new ExportPlugins.FR3.FR3ExportPlugin(this), new ReportExport.ReportDumpPlugin(this) });
        }

        /// <summary>
        /// Updates the sizes that depend on the screen's DPI.
        /// </summary>
        public virtual void UpdateDpiDependencies(object sender)
        {
            Plugins.UpdateDpiDependencies(sender);
            if (pagesPanel != null)
                pagesPanel.UpdateDpiDependencies();
        }

        /// <summary>
        /// Restores the designer's settings (the grid units) from the settings file.
        /// </summary>
        public void RestoreConfig()
        {
            // An empty Units value keeps the current units. Enum.Parse throws on a name that is
            // not a PageUnits member.
            string units = Config.Root.FindItem("Designer").FindItem("Report").GetProp("Units");
            if (units != "")
                DesignerEnvironment.DesignerSettings.GridOptions.SetUnits((PageUnits)Enum.Parse(typeof(PageUnits), units));
            DesignerEnvironment.DesignerSettings.Restore();
            Plugins.RestoreState();
        }

        /// <summary>
        /// Saves the designer's settings to the settings file.
        /// </summary>
        public void SaveConfig()
        {
            // Units are stored as the enum name, which RestoreConfig parses back.
            Config.Root.FindItem("Designer").FindItem("Report").SetProp("Units", DesignerEnvironment.DesignerSettings.GridOptions.GetUnits().ToString());
            DesignerEnvironment.DesignerSettings.Save();
            Plugins.SaveState();
            // The settings file is written last, after the units, designer settings and plug-in
            // state have been put into Config.
            Config.SaveSettings();
        }

        /// <summary>
        /// Offers to restore the report autosaved before the designer last closed unexpectedly, then starts
        /// writing the report to the autosave file each minute.
        /// </summary>
        public void StartAutoSave()
        {
            // A restore is offered only when both files exist and the user answers Yes. The report
            // text comes from AutoSaveFileName.
            if (System.IO.File.Exists(Config.AutoSaveFile) && System.IO.File.Exists(Config.AutoSaveFileName) &&
                FRMessageBox.Confirm(Res.Get("Messages,RestoreAutoSave"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                pagesPanel.RestoreFromAutoSave(System.IO.File.ReadAllText(Config.AutoSaveFileName));
            autoSaveTimer = new Timer();
            XmlItem autoSave = Config.Root.FindItem("Designer").FindItem("AutoSave");
            int minutes;
            // The interval is given in minutes. It defaults to 5 when the value is missing or is
            // not a number, so "3" gives 180000 ms. Zero or negative minutes give an interval of
            // zero or less, which the WinForms Timer rejects with an exception.
            autoSaveTimer.Interval = (int.TryParse(autoSave.GetProp("Interval"), out minutes) ? minutes : 5) * 60000;
            autoSaveTimer.Tick += (s, e) =>
            {
                // Two switches gate each write: this setting in DesignerSettings, and the Enabled
                // property in the config that starts the timer. A write also needs unsaved
                // changes.
                if (Modified && DesignerEnvironment.DesignerSettings.AutoSave)
                    pagesPanel.WriteAutoSave();
            };
            // Any value other than exactly "False" enables the timer.
            autoSaveTimer.Enabled = autoSave.GetProp("Enabled") != "False";
        }

        /// <summary>
        /// Stops the autosave and deletes the autosave files.
        /// </summary>
        public void StopAutoSave()
        {
            // This also works when StartAutoSave never ran: the timer is checked for null and each
            // file is deleted only if it exists.
            if (autoSaveTimer != null)
                autoSaveTimer.Dispose();
            autoSaveTimer = null;
            if (System.IO.File.Exists(Config.AutoSaveFile))
                System.IO.File.Delete(Config.AutoSaveFile);
            if (System.IO.File.Exists(Config.AutoSaveFileName))
                System.IO.File.Delete(Config.AutoSaveFileName);
        }

        private void OnReportChanged()
        {
            // The selection belongs to the previous report, so it is cleared before the old panel
            // is disposed.
            SelectedObjects.Clear();
            if (pagesPanel != null)
            {
                Controls.Remove(pagesPanel);
                pagesPanel.Dispose();
                pagesPanel = null;
            }
            // With a null report the designer is left with no pages panel.
            if (report == null)
                return;
            ReportPagesPanel panel = new ReportPagesPanel(this, report);
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
            panel.BringToFront();
            // pagesPanel is assigned before OnActivated and the notifications, since
            // SelectionChanged and UpdatePlugins read it.
            pagesPanel = panel;
            panel.OnActivated();
            SelectionChanged(null);
            UpdatePlugins(null);
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Designer"/> class.
        /// </summary>
        public Designer()
        {
            // The collections and restrictions must exist before InitCommands and InitPlugins.
            // InitPlugins fills Plugins, and the command predicates read SelectedObjects and
            // Restrictions.
            SelectedObjects = new SelectedObjectCollection();
            Objects = new ObjectCollection();
            Plugins = new PluginCollection(this);
            Restrictions = new DesignerRestrictions();
            AskSave = true;
            SelectedComponents = new SelectedComponents(this);
            SelectedReportComponents = new SelectedReportComponents(this);
            SelectedTextObjects = new SelectedTextObjects(this);
            InitCommands();
            InitPlugins();
            // With the chart editor registered, cmdEdit can offer an editor for chart objects.
            ObjectEditors.Register(typeof(FastReport.MSChart.MSChartObject), ChartEditor.ChartEditorForm.Edit);
        }
    }
}
