/*
 * Hosts the report's page designers behind a bottom tab strip, and runs open, save, autosave,
 * preview and undo/redo for one report. RebuildTabs builds the tabs from the report: an optional
 * Data tab, the Script tab, one tab per page, and a closing "+" tab. Selecting a tab calls
 * ActivateDesigner, which uses GetPlugin to fetch or lazily create one designer control per
 * designer type and points it at the page. Edits reach ExecuteCommand, which marks the report
 * modified, copies the script editor's text into Report.ScriptText, records an undo step and
 * rebuilds the tabs. The load and save paths lock the designer, call the Config.DesignerSettings
 * hooks, and set the panel up again through InitializeReport.
 */
namespace ReportDesignerUI
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using FastReport.DevComponents.DotNetBar;
    using FastReport.Utils;
    using DesignerControls;
    using UndoRedo;
    using ScriptPageDesigner;
    using CloudAuth;
    using DesignerMenus;
    using CloudTemplates;
    using DialogPageDesigner;

    /// <summary>
    /// A control that hosts the report page designers.
    /// </summary>
    internal class ReportPagesPanel : DesignerControlBase
    {
        /// <summary>
        /// The designer control that ActivateDesigner last activated. Zoom, undo/redo, paste
        /// cancelling and save all go through it. It stays null until the first activation.
        /// </summary>
        private PageDesignerControl curPageDesigner;
        private readonly TabStrip tabs;
        /// <summary>
        /// Set by tabs_TabMoved when a tab is dragged. tabs_MouseUp reads it, rewrites Report.Pages
        /// in the new tab order, and clears it.
        /// </summary>
        private bool tabsMoved;
        /// <summary>
        /// While true, tabs_SelectedTabChanged returns at once. This keeps RebuildTabs and
        /// ActivateDesigner from re-entering activation when they change the selected tab
        /// themselves.
        /// </summary>
        private bool activating;
        private readonly FastReport.Report report;
        private readonly FastReport.Design.Designer designer;
        /// <summary>
        /// Created in the constructor only when the designer is not a preview page designer, so it
        /// may be null. Dispose checks for that.
        /// </summary>
        private readonly UndoStack errorsForm;
        private bool modified;
        /// <summary>
        /// Report-level undo history. ResetModifiedState always seeds it with one "Modified" entry,
        /// which is why HasUndo needs more than one entry.
        /// </summary>
        private readonly CommandHistory undoRedo;
        private readonly FastReport.Design.PluginCollection plugins;

        /// <summary>
        /// Gets the report being edited.
        /// </summary>
        public FastReport.Report Report { get { return report; } }

        /// <summary>
        /// Gets the designer.
        /// </summary>
        public FastReport.Design.Designer Designer { get { return designer; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UndoStack GetUndoStack()
        {
            return errorsForm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FastReport.PageBase CurrentPage()
        {
            PageDesignerControl plugin = GetActiveDesigner();
            return plugin != null ? plugin.Page : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActivatePage(FastReport.PageBase page)
        {
            ActivateDesigner(page);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PageDesignerControl GetActiveDesigner()
        {
            return curPageDesigner;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetPageIndex()
        {
            // Converts a tab index into a page-relative index, where 0 is the Script tab and 1 is
            // the first report page. For example, with the Data tab enabled and the first page
            // selected at tab 2, this returns 1.
            return tabs.SelectedTabIndex - (LayoutOptions.Enable ? 1 : 0);    // Skip "Data" tab
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPageIndex(int value)
        {
            // Inverse of GetPageIndex. The clamp to Count - 2 stops at the last page tab and never
            // selects "+". With the Data tab, three pages give six tabs, so any value of 3 or more
            // lands on tab 4, the last page.
            int tabIndex = value + (LayoutOptions.Enable ? 1 : 0);                 // Skip "Data" tab
            tabs.SelectedTabIndex = Math.Min(tabIndex, tabs.Tabs.Count - 2);        // Skip "+" tab
        }

        /// <summary>
        /// Gets or set a value indicating that the report was modified.
        /// </summary>
        public bool Modified
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return modified; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { modified = value; }
        }

        /// <summary>
        /// Gets the designer's toolbars.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Bar> Bars
        {
            // Only the plugins that are themselves Bar instances are returned, in plugin
            // collection order.
            get { return System.Linq.Enumerable.OfType<Bar>(designer.Plugins); }
        }

        /// <summary>
        /// Rebuilds the page tabs, keeping the current page.
        /// </summary>
        public void ReplaceRibbonsTab()
        {
            // Passes the current page-relative index, so the same tab is selected again after the
            // tabs are recreated.
            RebuildTabs(GetPageIndex());
        }

        /// <summary>
        /// Gets the script editor control.
        /// </summary>
        public ReportPlugin Editor
        {
            // Looked up by exact type, so the first access creates and registers the script editor
            // control. Script reads and writes therefore always go through this one instance.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetPlugin(typeof(ReportPlugin), null) as ReportPlugin; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DialogEditor GetDialogEditor()
        {
            // Created on first use in the same way as Editor. ResetModifiedState calls this, so a
            // dialog editor exists after any report is initialized.
            return GetPlugin(typeof(DialogEditor), null) as DialogEditor;
        }

        /// <summary>
        /// Gets or sets the script text.
        /// </summary>
        public string Script
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Editor.Script; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Editor.Script = value; }
        }

        /// <summary>
        /// Gets the window caption.
        /// </summary>
        public string ReportName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // An unsaved report has an empty FileName and shows the localized "new file"
                // caption instead.
                return String.IsNullOrEmpty(Report.FileName) ? Res.Get("Misc,FileNew") : Report.FileName;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CommandHistory GetCommandHistory()
        {
            return undoRedo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool HasUndo()
        {
            // CurrentPage is null while the Script or Data tab is active, so the plugin's own undo
            // state decides. Otherwise there must be more than the baseline "Modified" entry that
            // ResetModifiedState always pushes.
            return CurrentPage() == null ? curPageDesigner.CanUndo() : undoRedo.UndoCount() > 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool HasRedo()
        {
            // Unlike undo, redo has no baseline entry, so any entry counts.
            return CurrentPage() == null ? curPageDesigner.CanRedo() : undoRedo.RedoCount() > 0;
        }

        /// <summary>
        /// Gets the plugin collection.
        /// </summary>
        public FastReport.Design.PluginCollection Plugins { [MethodImpl(MethodImplOptions.NoInlining)] get { return plugins; } }

        /// <summary>
        /// Gets or sets the zoom value.
        /// </summary>
        public float Zoom
        {
            // Returns 1 (100%) before any designer has been activated. The setter does nothing in
            // that case.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return curPageDesigner != null ? curPageDesigner.Zoom : 1f; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { if (curPageDesigner != null) curPageDesigner.Zoom = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PageDesignerControl GetPlugin(FastReport.PageBase pageBase)
        {
            // The page decides which designer type edits it, so pages of the same kind share one
            // designer instance.
            return GetPlugin(pageBase.GetPageDesignerType(), pageBase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PageDesignerControl GetPlugin(Type designerType)
        {
            return GetPlugin(designerType, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PageDesignerControl GetPlugin(Type designerType, FastReport.PageBase page)
        {
            // The match is on the exact runtime type, not assignability, so a subclass designer is
            // treated as a different plugin and gets its own instance.
            foreach (FastReport.Design.IDesignerPlugin p in Plugins)
                if (p.GetType() == designerType)
                    return p as PageDesignerControl;

            // The designer type must have a public constructor that takes the Designer. The new
            // control fills the container, is registered in Plugins so later lookups find it, and
            // then loads its saved state, UI style and DPI settings.
            PageDesignerControl pageDesigner = Activator.CreateInstance(designerType, new object[] { designer }) as PageDesignerControl;
            pageDesigner.Page = page;
            pageDesigner.Dock = DockStyle.Fill;
            GetContainer().Controls.Add(pageDesigner);
            Plugins.Add(pageDesigner);
            pageDesigner.RestoreState();
            pageDesigner.UpdateUIStyle();
            pageDesigner.UpdateDpiDependencies();
            return pageDesigner;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActivateDesigner(FastReport.PageBase page)
        {
            // Both overloads funnel into the two-argument version. Script and Data tabs pass a
            // null page.
            ActivateDesigner(GetPlugin(page), page);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActivateDesigner(Type designerType)
        {
            // Used for the Script and Data tabs, whose tags hold a designer Type instead of a
            // page.
            ActivateDesigner(GetPlugin(designerType), null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActivateDesigner(PageDesignerControl pageDesigner, FastReport.PageBase page)
        {
            // Re-selecting the same page in the same designer is a no-op, so a pending paste is
            // not cancelled.
            if (curPageDesigner == pageDesigner && curPageDesigner.Page == page)
                return;

            // deactivate
            if (curPageDesigner != null)
            {
                // Any pending paste is cancelled before leaving a designer, so an object being
                // inserted does not carry over to another page.
                curPageDesigner.CancelPaste();
                curPageDesigner.PageDeactivated();
            }

            // activate
            if (page != null && page.Report == null)
                return; // do not activate detached pages

            foreach (FastReport.DevComponents.DotNetBar.TabItem tab in tabs.Tabs)
            {
                // Keeps the tab strip in step when activation starts from code, such as
                // ActivatePage, rather than from a tab click. Plugin tabs have a null page and are
                // never matched here.
                if (tab.Tag == page && page != null)
                {
                    activating = true;  // To prevent recursive call
                    tabs.SelectedTab = tab;
                    activating = false;
                    break;
                }
            }

            // The shared designer is re-pointed at the new page before its objects are filled and
            // it is brought in front of the other designers in the container.
            pageDesigner.Page = page;
            pageDesigner.FillObjects(true);
            pageDesigner.BringToFront();
            pageDesigner.PageActivated();
            curPageDesigner = pageDesigner;
            // Notifies the designer after curPageDesigner is updated, so selection handlers see
            // the new active designer.
            designer.SelectionChanged(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tabs_TabItemClose(object sender, TabStripActionEventArgs e)
        {
            // A null Tag marks the "+" tab, which cannot be closed. Any other tab routes to the
            // designer's delete-page command.
            if (tabs.SelectedTab.Tag == null)   // "New" tab
                e.Cancel = true;
            else
                designer.cmdDeletePage.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tabs_DoubleClick(object sender, EventArgs e)
        {
            TabStrip tabStrip = sender as TabStrip;
            // Double-clicking an empty part of the strip adds a page. This happens only when the
            // pointer is neither over the selected tab nor over the navigation arrows.
            if (!tabStrip.SelectedTab.IsMouseOver && !tabStrip._TabSystemBox.IsMouseOverArrowControls)
                AddReportPage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tabs_TabMoved(object sender, TabStripTabMovedEventArgs e)
        {
            // prevent moving the first tab
            if (e.OldIndex == 0 || e.NewIndex == 0)
                e.Cancel = true;
            else
                tabsMoved = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tabs_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // check if user clicked at the "New Page" tab
                FastReport.DevComponents.DotNetBar.TabItem tab = tabs.HitTest(e.X, e.Y);
                // A null hit means empty strip space. Both that and the "+" tab get the general
                // designer menu. Script and Data tabs carry a Type tag and get no menu.
                if (tab == null || tab.Text == "+")
                {
                    DesignerContextMenu menu = new DesignerContextMenu(designer);
                    menu.Show(tabs, e.Location);
                }
                else
                {
                    // find the corresponding page object
                    FastReport.PageBase page = tab.Tag as FastReport.PageBase;
                    if (page != null)
                    {
                        // select it in the designer and show page menu
                        tabs.SelectedTab = tab;
                        // The clicked page becomes the only selected object before its own context
                        // menu opens, so menu commands act on that page.
                        designer.SelectedObjects.Clear();
                        designer.SelectedObjects.Add(page);
                        designer.SelectionChanged(this);

                        FastReport.ContextMenuBase contextMenu = page.GetContextMenu();
                        if (contextMenu != null)
                            contextMenu.Show(tabs, e.Location);
                    }
                }
            }
            else if (tabsMoved)
            {
                tabsMoved = false;
                // Rebuilds Report.Pages from the current tab order. Every page is removed first,
                // then each tab whose Tag is a page is added back in strip order; Script, Data and
                // "+" tabs are skipped.
                while (Report.Pages.Count > 0)
                {
                    Report.Pages.RemoveAt(0);
                }
                foreach (FastReport.DevComponents.DotNetBar.TabItem tab in tabs.Tabs)
                {
                    FastReport.PageBase page = tab.Tag as FastReport.PageBase;
                    if (page != null)
                    {
                        Report.Pages.Add(page);
                    }
                }
                // Records the reorder as a change, which goes through SetModified.
                designer.SetModified(null, "SwapPages");
            }
            else if (tabs.SelectedTab.Text == "+")
                AddReportPage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tabs_SelectedTabChanged(object sender, TabStripTabChangedEventArgs e)
        {
            // Programmatic selection changes made while RebuildTabs or ActivateDesigner run are
            // ignored.
            if (activating)
                return;

            object tag = tabs.SelectedTab.Tag;

            // If a page is selected.
            FastReport.PageBase page = tag as FastReport.PageBase;
            if (page != null)
            {
                ActivateDesigner(page);
                return;
            }

            // If the script or data tab is selected.
            Type designerType = tag as Type;
            // A null tag, as on the "+" tab, matches neither case, so the current designer stays
            // active.
            if (designerType != null)
                ActivateDesigner(designerType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first. The disposed flag then guards the panel's own
            // cleanup against running twice.
            base.Dispose(disposing);

            if (!disposed)
            {
                // Dispose plugins
                foreach (FastReport.Design.IDesignerPlugin p in Plugins)
                {
                    // Every plugin that implements IDisposable is disposed here.
                    if (p is IDisposable)
                    {
                        (p as IDisposable).Dispose();
                    }
                }

                // The report is disposed only in MDI mode.
                if (designer.MdiMode && report != null)
                    report.Dispose();
                undoRedo.Dispose();

                if (errorsForm != null)
                    errorsForm.Dispose();

                disposed = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanClose()
        {
            // The designer is deactivated before asking to save. If the user cancels, it is
            // activated again so editing continues.
            GetActiveDesigner().PageDeactivated();
            if (designer.AskSave && !PromptSaveChanges())
            {
                GetActiveDesigner().PageActivated();
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnActivated()
        {
            // Objects are refilled on activation, so changes made while the panel was inactive are
            // shown.
            GetActiveDesigner().FillObjects(true);
            GetActiveDesigner().PageActivated();
            UpdateTitle();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnDeactivated()
        {
            GetActiveDesigner().PageDeactivated();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void MarkModified()
        {
            Modified = true;
            UpdateTitle();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ExecuteCommand(object sender, string name, string data)
        {
            // if the script was modified, we have to cancel the paste operation,
            // because the page is deserialized from cliboard using the script
            if (GetActiveDesigner().IsInsertingObject() && name == "Script")
            {
                GetActiveDesigner().CancelPaste();
                designer.SelectedObjects.Clear();
                designer.SelectedObjects.Add(GetActiveDesigner().Page);
                designer.SelectionChanged(null);
            }

            Modified = true;

            // The script editor holds the live text, so it is copied into the report before the
            // undo snapshot is taken.
            Report.ScriptText = Script;            // update report's script
            // The "<NoUndo>" command name marks the report modified without adding a history
            // entry.
            if (name != "<NoUndo>")
            {
                GetCommandHistory().AddUndo(name, data);
                GetCommandHistory().UpdateButtons();           // updates undo/redo buttons state
            }
            
            // Only a "Page.Size" command resets zoom when the designer refills its objects. Other
            // edits keep the user's zoom.
            bool resetZoom = name == "Page.Size";
            GetActiveDesigner().FillObjects(resetZoom);
            
            // Page names or the page count may have changed, so the tabs are rebuilt at the same
            // page-relative index.
            RebuildTabs(GetPageIndex());
            UpdateTitle();              // update caption
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ResetModifiedState()
        {
            Modified = false;
            GetCommandHistory().Clear();              // reset history undo/redo
            GetCommandHistory().UpdateButtons();              // updates undo/redo buttons state
            // This baseline entry is the state every later undo returns to. HasUndo therefore
            // treats a single entry as having nothing to undo.
            GetCommandHistory().AddUndo("Modified", null);   // save initial modified state
            Editor.ResetModified();
            GetDialogEditor().ResetModified();
            UpdateTitle();              // update caption
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectFirstTab()
        {
            // Index 0 maps to the Script tab, which is tab 1 when the Data tab is shown.
            SetPageIndex(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateTitle()
        {
            // The panel's own Text gets just the report name. The form caption below adds a prefix
            // and a modified marker.
            Text = ReportName;

            string text = "";

            // update Form's caption
            if (String.IsNullOrEmpty(Config.DesignerSettings.Text))
                text = "FastReport " + ReportName;
            else
                text = Config.DesignerSettings.Text + ReportName;

            // add * in title if changed but not saved
            if (designer.cmdSave.Enabled) text += "*";

            // Search the parent Form to put "*" in Form.Text
            System.Windows.Forms.Form ownerForm = designer.FindForm();
            if(ownerForm != null)
            {
                // Only owner forms whose type name ends in "Form" or "Window" get their caption
                // changed.
                if (ownerForm.GetType().Name.EndsWith("Form") || ownerForm.GetType().Name.EndsWith("Window"))
                    ownerForm.Text = text;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeReport()
        {
            // check if report has at least one page. If not - add a page.
            bool hasPages = false;
            // Only a ReportPage counts. A report holding only dialog pages still gets a new report
            // page.
            foreach (FastReport.PageBase page in Report.Pages)
                if (page is FastReport.ReportPage)
                    hasPages = true;

            if (!hasPages)
            {
                // The new page is added to the report before CreateUniqueName, so its name is
                // chosen while it belongs to the report.
                FastReport.ReportPage reportPage = new FastReport.ReportPage();
                Report.Pages.Add(reportPage);
                reportPage.CreateUniqueName();
                reportPage.SetDefaults();
            }

            // create pages in designer
            Script = report.ScriptText;
            RebuildTabs(1);     // first page
            UpdateTitle();              // update caption
            // Runs after the tabs exist, so the initial undo baseline is recorded for the fully
            // built report.
            ResetModifiedState();              // reset the Modified flag
            Plugins.UpdateContent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RebuildTabs(int pageIndex)
        {
            // Clearing and adding tabs would otherwise fire SelectedTabChanged for every
            // intermediate selection.
            activating = true;

            // True on the very first build, when no index adjustment is needed.
            bool addPagesOnly = tabs.Tabs.Count == 0;
            // Checks whether the Data tab was present before the rebuild, by looking for it at
            // position 0.
            bool wasDataTabSelected = tabs.Tabs.Count > 0 && tabs.Tabs[0].Text == "Data";
            bool isDataTabEnabled = LayoutOptions.Enable;

            // Clear all pages.
            tabs.Tabs.Clear();

            // Init tabs.
            FastReport.DevComponents.DotNetBar.TabItem scriptTab = new TabItem();
            FastReport.DevComponents.DotNetBar.TabItem dataTab = new TabItem();

            scriptTab.Text = FastReport.Utils.Res.Get("Designer,ToolWindow,Script");
            scriptTab.Image = UIUtils.GetImage(Designer, 61);
            // The Script and Data tabs store a designer Type as their Tag. tabs_SelectedTabChanged
            // uses that to activate ReportPlugin or DialogEditor.
            scriptTab.Tag = typeof(ReportPlugin);

            dataTab.Text = "Data";
            dataTab.Image = UIUtils.GetImage(Designer, 61);
            dataTab.Tag = typeof(DialogEditor);

            if (LayoutOptions.Enable)
            {
                tabs.Tabs.Add(dataTab);
            }
            tabs.Tabs.Add(scriptTab);

            // The tab is still created but hidden, so the tab indexes stay the same whether or not
            // code editing is allowed.
            if (designer.Restrictions.DontEditCode)
                scriptTab.Visible = false;

            // Add pages.
            foreach (FastReport.PageBase page in Report.Pages)
            {
                FastReport.DevComponents.DotNetBar.TabItem item = new FastReport.DevComponents.DotNetBar.TabItem();
                item.Tag = page;
                item.Text = page.PageName;
                ObjectInfo info = FastReport.Utils.RegisteredObjects.FindObjectInfo(page);
                item.Image = UIUtils.GetImage(designer, info.ImageIndex);
                tabs.Tabs.Add(item);
            }

            // Add the "New" tab.
            FastReport.DevComponents.DotNetBar.TabItem newTab = new FastReport.DevComponents.DotNetBar.TabItem();
            newTab.Text = "+";
            tabs.Tabs.Add(newTab);

            // Reset before SetPageIndex, so the final selection activates a designer through
            // tabs_SelectedTabChanged.
            activating = false;

            // Activate the page.
            if (!addPagesOnly && wasDataTabSelected != isDataTabEnabled)
                pageIndex += isDataTabEnabled ? 1 : -1;

            SetPageIndex(pageIndex);

            tabs.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Localize()
        {
            Plugins.Localize();
            // Tab captions come from resources, so they are rebuilt after the plugins are
            // localized.
            RebuildTabs(GetPageIndex());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            Plugins.UpdateDpiDependencies(this);
            RebuildTabs(GetPageIndex());
            // The strip height is 25 logical units, converted for the current DPI.
            tabs.Height = UIUtils.LogicalToDevice(Designer, 25);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateUIStyle()
        {
            tabs.Style = UIStyleUtils.GetTabStripStyle1(designer.UIStyle);
            // The Metro style keeps its scheme and only makes hot and selected tab text white.
            // Other styles get a fresh scheme built from the tab style.
            if (StyleManager.Style == eStyle.Metro)
            {
                tabs.ColorScheme.TabItemHotText = Color.White;
                tabs.ColorScheme.TabItemSelectedText = Color.White;
            }
            else
                tabs.ColorScheme = new TabColorScheme(tabs.Style);

            Plugins.UpdateUIStyle();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ZoomPageWidth()
        {
            if (GetActiveDesigner() != null)
                GetActiveDesigner().ZoomPageWidth();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ZoomWholePage()
        {
            if (GetActiveDesigner() != null)
                GetActiveDesigner().ZoomWholePage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool PromptSaveChanges()
        {
            // Returns false only when the user picks Cancel. An unmodified report always returns
            // true.
            if (Modified)
            {
                DialogResult dr = ConfirmSaveChanges();
                if (dr == DialogResult.Cancel)
                    return false;

                // A preview page designer never saves from here. "No" only clears the designer's
                // Modified flag, and "Yes" does nothing further.
                if (designer.IsPreviewPageDesigner)
                {
                    if (dr == DialogResult.No)
                        designer.Modified = false;
                }
                else
                {
                    // "Yes" makes the result depend on the save. Cancelling the save dialog in
                    // SaveReport returns false, which aborts the caller.
                    if (dr == DialogResult.Yes)
                        return SaveReport(false);
                    else if (dr == DialogResult.No)
                        designer.Modified = false;
                }
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool NewReport(bool ask)
        {
            if (ask && !PromptSaveChanges())
                return false;

            // InitializeReport and Unlock sit in finally, so the panel is rebuilt and unlocked
            // even if clearing or the loaded handler throws.
            designer.Lock();
            try
            {
                Report.FileName = "";
                Report.SetCloudSource(null);
                report.Clear();
                report.Dictionary.ReRegisterData();
                Config.DesignerSettings.OnReportLoaded(this, new FastReport.Design.ReportLoadedEventArgs(Report));
            }
            finally
            {
                InitializeReport();
                designer.Unlock();
            }

            return true;
        }

        bool disposed = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DialogResult ConfirmSaveChanges()
        {
            string message;
            if (designer.IsPreviewPageDesigner)
                message = Res.Get("ComponentMenu,PageView,Modified");
            else
                message = String.Format(Res.Get("Messages,Save"), ReportName);
            return FRMessageBox.Confirm(message, MessageBoxButtons.YesNoCancel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OpenReport(ExportResult action)
        {
            // The report is loaded only after pending changes were saved or discarded.
            bool isSaveChangesSuccessful = PromptSaveChanges();

            if (isSaveChangesSuccessful)
            {
                try
                {
                    designer.Lock();

                    FastReport.Design.OpenSaveReportEventArgs saveArgs =
                    new FastReport.Design.OpenSaveReportEventArgs(this.Report, action.GetSource().FileName, null, false);

                    // The settings hook does the actual loading, from the stream the ExportResult
                    // supplies.
                    Config.DesignerSettings.OnCustomOpenReport(designer, saveArgs, action.GetStream());

                    this.Report.FileName = action.GetSource().FileName;
                    this.Report.SetCloudSource(action.GetSource());

                    Config.DesignerSettings.OnReportLoaded(this, new FastReport.Design.ReportLoadedEventArgs(Report));

                    designer.cmdRecentFiles.SetCloudFile(this.Report);

                    // Returning from inside try still runs the finally block below, so
                    // InitializeReport runs after a successful load.
                    return true;
                }
                catch (Exception ex)
                {
                    // Clearing the flag keeps finally from initializing a half-loaded report. The
                    // exception still reaches the caller after the designer is unlocked.
                    isSaveChangesSuccessful = false;
                    throw ex;
                }
                finally
                {
                    if (isSaveChangesSuccessful)
                        InitializeReport();

                    designer.Unlock();
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveReportToPath(string fileName, bool reThrowException)
        {
            FastReport.Design.OpenSaveDialogEventArgs openSaveDialogArgs =
                new FastReport.Design.OpenSaveDialogEventArgs(designer);

            if (String.IsNullOrEmpty(fileName))
            {
                // With no file name given, the custom open dialog supplies one. Cancelling it
                // returns false before any prompt to save.
                Config.DesignerSettings.OnCustomOpenDialog(designer, openSaveDialogArgs);
                if (openSaveDialogArgs.Cancel)
                    return false;

                fileName = openSaveDialogArgs.FileName;
            }

            // Kept so a failed load can put back the previous file name.
            string oldFileName = report.FileName;

            bool result = PromptSaveChanges();
            if (result)
            {
                try
                {
                    designer.Lock();

                    FastReport.Design.OpenSaveReportEventArgs args =
                      new FastReport.Design.OpenSaveReportEventArgs(report, fileName, openSaveDialogArgs.Data, false);

                    // The report is loaded through the custom open hook. The dialog's Data is
                    // passed along with the file name.
                    Config.DesignerSettings.OnCustomOpenReport(designer, args, null);

                    report.FileName = fileName;
                    report.SetCloudSource(null);
                    // The comparison ignores case. Only .frx files go into recent files; any other
                    // extension is replaced, so "a.rdl" becomes "a.frx" and later saves write an
                    // .frx file.
                    if (Path.GetExtension(fileName).ToLower() == ".frx")
                        designer.cmdRecentFiles.Update(fileName);
                    else
                        report.FileName = Path.ChangeExtension(fileName, ".frx");
                    
                    Config.DesignerSettings.OnReportLoaded(this, new FastReport.Design.ReportLoadedEventArgs(report));
                    result = true;
                }
                catch (Exception e)
                {
                    result = false;

                    report.FileName = oldFileName;
                    // NewReport(false) resets the report without asking and runs InitializeReport
                    // itself. result is false, so finally does not initialize again.
                    NewReport(false);

                    if (!reThrowException)
                        FRMessageBox.Error(String.Format(Res.Get("Messages,LoadError") + "\r\n\r\n" + e.Message, fileName));
                    else
                        throw e;
                }
                finally
                {
                    if (result)
                        InitializeReport();

                    designer.Unlock();
                }
            }

            return result;
        }

        // For autosaving
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RestoreFromAutoSave(string autosavePath)
        {
            FastReport.Design.OpenSaveDialogEventArgs openSaveDialogArgs = new FastReport.Design.OpenSaveDialogEventArgs(designer);

            // The content comes from the fixed autosave file, but the report takes on the
            // autosavePath given by the caller. Later saves write there rather than over the
            // autosave file.
            string autosaveFile = Config.AutoSaveFile;
            bool result = PromptSaveChanges();

            if (result)
            {
                try
                {
                    designer.Lock();

                    FastReport.Design.OpenSaveReportEventArgs args = new FastReport.Design.OpenSaveReportEventArgs(report, autosaveFile, openSaveDialogArgs.Data, false);

                    Config.DesignerSettings.OnCustomOpenReport(designer, args, null);

                    report.FileName = autosavePath;
                    report.SetCloudSource(null);

                    Config.DesignerSettings.OnReportLoaded(this, new FastReport.Design.ReportLoadedEventArgs(report));

                    result = true;
                }
                catch (Exception ex)
                {
                    // A failed restore leaves a fresh empty report and shows the error rather than
                    // rethrowing.
                    NewReport(false);
                    FRMessageBox.Error(String.Format(Res.Get("Messages,LoadError") + "\r\n\r\n" + ex.Message, autosaveFile));
                    result = false;
                }
                finally
                {
                    // Unlike the other load methods, this initializes in every case, including
                    // after NewReport already did so.
                    InitializeReport();
                    designer.Unlock();
                }
            }

            return result;
        }

        /// <summary>
        /// Save report file
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveReport(bool saveAs)
        {
            // delete autosave file
            if (File.Exists(Config.AutoSaveFileName))
                File.Delete(Config.AutoSaveFileName);
            // Both autosave files are deleted before saving, so a pending autosave is discarded
            // even if the save is cancelled.
            if (File.Exists(Config.AutoSaveFile))
                File.Delete(Config.AutoSaveFile);

            // A dialog editor's pending edits are committed into the report before it is
            // serialized.
            if (GetActiveDesigner() is DialogEditor)
                (GetActiveDesigner() as DialogEditor).CommitChanges();

            Report.ScriptText = Script; // update report's script

            // Loops until a save succeeds or the user cancels. A failed attempt switches to
            // save-as and asks again.
            while (true)
            {
                FastReport.Design.OpenSaveDialogEventArgs openSaveDialogArgs = new FastReport.Design.OpenSaveDialogEventArgs(designer);

                string fileName = Report.FileName;
                if (saveAs || string.IsNullOrEmpty(fileName))
                {
                    // The dialog suggests the current name without its folder, or the localized
                    // "new file" name when the report has none.
                    if (string.IsNullOrEmpty(fileName))
                        fileName = Res.Get("Misc,FileNew");
                    else
                        fileName = Path.GetFileName(fileName);
                    openSaveDialogArgs.FileName = fileName;
                    Config.DesignerSettings.OnCustomSaveDialog(designer, openSaveDialogArgs);
                    if (openSaveDialogArgs.Cancel)
                        return false;
                    fileName = openSaveDialogArgs.FileName;
                }

                FastReport.Design.OpenSaveReportEventArgs args = new FastReport.Design.OpenSaveReportEventArgs(report, fileName, openSaveDialogArgs.Data, openSaveDialogArgs.IsPlugin());

                // Save
                try
                {
                    // A cloud report is prepared through ReportAccess instead of the custom save
                    // hook. If that preparation fails, the method returns false and the title is
                    // left as it was.
                    if (report.IsCloudReport())
                    {
                        if (!ReportAccess.PrepareReport(report))
                            return false;
                    }
                    else
                        Config.DesignerSettings.OnCustomSaveReport(designer, args);

                    // For plugin-based saves, the name is taken from Report.FileName as it is
                    // after the save, not from the dialog.
                    if (openSaveDialogArgs.IsPlugin())
                        fileName = Report.FileName;

                    Report.FileName = fileName;

                    // Plain Save keeps the cloud source. Save As detaches the report from it.
                    if (saveAs) // We reset Project file name only in case of SaveAs operation
                        report.SetCloudSource(null);

                    if (GetActiveDesigner() is ReportPlugin) // If ScriptEditor is selected, save its text
                        (GetActiveDesigner() as ReportPlugin).CommitChanges();

                    Modified = false;
                    Designer.UpdatePlugins(null);
                    // Plugin-based saves are kept out of recent files.
                    if (!openSaveDialogArgs.IsPlugin())
                    {
                        designer.cmdRecentFiles.SetCloudFile(report);
                        designer.cmdRecentFiles.Update(fileName);
                    }
                    break;
                }
                catch
                {
                    FRMessageBox.Error(Res.Get("Messages,SaveError"));
                    // Forces the dialog on the next pass, so the user can choose a different
                    // location.
                    saveAs = true; // ask for another file name on the next attempt
                    continue;
                }
            }

            UpdateTitle();              // update caption
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveReportAs()
        {
            // delete autosave file
            if (File.Exists(Config.AutoSaveFileName))
                File.Delete(Config.AutoSaveFileName);
            // Same sequence as SaveReport, except the dialog is always shown, no cloud preparation
            // step runs, and the cloud source is always cleared.
            if (File.Exists(Config.AutoSaveFile))
                File.Delete(Config.AutoSaveFile);

            if (GetActiveDesigner() is DialogEditor)
                (GetActiveDesigner() as DialogEditor).CommitChanges();

            Report.ScriptText = Script; // update report's script

            while (true)
            {
                FastReport.Design.OpenSaveDialogEventArgs openSaveDialogArgs = new FastReport.Design.OpenSaveDialogEventArgs(designer);

                string fileName = Report.FileName;
                if (string.IsNullOrEmpty(fileName))
                    fileName = Res.Get("Misc,FileNew");
                else
                    fileName = Path.GetFileName (fileName);
                openSaveDialogArgs.FileName = fileName;
                Config.DesignerSettings.OnCustomSaveDialog(designer, openSaveDialogArgs);
                if (openSaveDialogArgs.Cancel)
                    return false;
                fileName = openSaveDialogArgs.FileName;

                FastReport.Design.OpenSaveReportEventArgs args =
                    new FastReport.Design.OpenSaveReportEventArgs(report, fileName, openSaveDialogArgs.Data, openSaveDialogArgs.IsPlugin());

                try
                {
                    Config.DesignerSettings.OnCustomSaveReport(designer, args);

                    if (openSaveDialogArgs.IsPlugin())
                        fileName = Report.FileName;

                    Report.FileName = fileName;
                    report.SetCloudSource(null);
                    Modified = false;
                    Designer.UpdatePlugins(null);
                    if (!openSaveDialogArgs.IsPlugin())
                        designer.cmdRecentFiles.Update(fileName);
                    break;
                }
                catch
                {
                    FRMessageBox.Error(Res.Get("Messages,SaveError"));
                    // saveAs is implicit here, so the dialog opens again on each retry.
                    continue;
                }
            }

            UpdateTitle();              // update caption
            return true;
        }

        /// <summary>
        /// Saves the report to the autosave file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WriteAutoSave()
        {
            bool isSuccessSaving = false;
            Report.ScriptText = Script; // update report's script
            try
            {
                Directory.CreateDirectory(Config.AutoSaveFolder);
                // FileMode.Create overwrites any earlier autosave. The folder is created first,
                // and CreateDirectory does nothing when it already exists.
                using (FileStream fs = new FileStream(Config.AutoSaveFile, FileMode.Create))
                {
                    report.Save(fs);
                }
                // A second file records the report's own file name next to the saved content.
                File.WriteAllText(Config.AutoSaveFileName, Report.FileName);
                isSuccessSaving= true;
            }
            catch
            {
                // Any failure, in either write, is reported only through the false return value.
                isSuccessSaving = false;
            }
            return isSuccessSaving;
        }
        /// <summary>
        /// Prepare report and show preview
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PreviewReport()
        {
            GetActiveDesigner().CancelPaste();
            // Remembered so the same page-relative tab is selected again after the undo below
            // rebuilds the report.
            int oldPageType = GetPageIndex();
            Report.ScriptText = Script; // update report's script

            designer.MessagesWindow.ClearMessages();

            // Preparing changes the report, so a snapshot is pushed first. finally undoes exactly
            // this one entry to restore the design state.
            GetCommandHistory().AddUndo("Designer,Undo,ReportPrepared", "Designer,Undo,ReportPreparedD");
            designer.Lock();
            designer.PropertiesWindow.SaveState();
            bool origShowProgress = Config.ReportSettings.ShowProgress;
            // Progress display is forced on for the designer preview. The caller's setting is
            // restored in finally.
            Config.ReportSettings.ShowProgress = true;

            try
            {
                if (report.Prepare())
                {
                    Config.DesignerSettings.OnCustomPreviewReport(Report, EventArgs.Empty);
                }
            }
            catch (Exception e)
            {
                // Script compile errors go to the messages window. Any other exception is shown in
                // a message box.
                if (e is CompilerException)
                {
                    designer.MessagesWindow.AddMessage(e.Message, -1, -1);
                    designer.MessagesWindow.Show();
                }
                else
                {
                    FRMessageBox.Error(e.Message);
                }
            }
            finally
            {
                Config.ReportSettings.ShowProgress = origShowProgress;
                Image previewPicture = null;
                // The preview picture is detached before the undo and attached again after it, so
                // the picture present after preparing is kept.
                if (Report.ReportInfo.SavePreviewPicture)
                {
                    previewPicture = Report.ReportInfo.Picture;
                    Report.ReportInfo.Picture = null;
                }
                GetCommandHistory().Undo(1);
                GetCommandHistory().UpdateButtons();           // updates undo/redo buttons state
                if (Report.ReportInfo.SavePreviewPicture)
                    Report.ReportInfo.Picture = previewPicture;
                // The undo replaced the report's objects, so the designer's object lists are
                // cleared before the tabs are rebuilt.
                designer.Objects.Clear();
                designer.SelectedObjects.Clear();
                RebuildTabs(oldPageType);
                designer.PropertiesWindow.RestoreState();
                designer.Unlock();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UndoChanges(int count)
        {
            // The Script and Data tabs use their plugin's own undo, which takes one step whatever
            // count is.
            if (CurrentPage() == null) // one of the plugins
            {
                GetActiveDesigner().Undo();
                return;
            }

            int oldPageType = GetPageIndex();

            designer.Lock();
            // The live script text is copied into the report before undoing. After the undo it is
            // read back, so the editor shows the script of the restored state.
            Report.ScriptText = Script;                 // save script, which may be changed
            GetCommandHistory().Undo(count);
            Script = Report.ScriptText;                 // restore script
            RebuildTabs(oldPageType);
            designer.Unlock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RedoChanges(int count)
        {
            if (CurrentPage() == null) // one of the plugins
            {
                GetActiveDesigner().Redo();
                return;
            }

            int oldPageType = GetPageIndex();
            designer.Lock();

            // Unlike undo, nothing is copied into the report first. The editor is only refreshed
            // from the redone report.
            GetCommandHistory().Redo(count);
            Script = Report.ScriptText;             // restore script
            RebuildTabs(oldPageType);

            designer.Unlock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddReportPage()
        {
            FastReport.ReportPage page = new FastReport.ReportPage();
            Report.Pages.Add(page);
            page.SetDefaults();
            page.CreateUniqueName();
            // Pages.Count used as a page-relative index selects the new last page. For example,
            // with no Data tab and three pages, index 3 is the third page tab, and the clamp keeps
            // it off "+".
            RebuildTabs(report.Pages.Count);          // Pages.Count
            designer.SetModified(this, "AddPage");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddDialogPage()
        {
            // Same steps as AddReportPage, for a dialog page.
            FastReport.Dialog.DialogPage page = new FastReport.Dialog.DialogPage();
            Report.Pages.Add(page);
            page.SetDefaults();
            page.CreateUniqueName();
            RebuildTabs(report.Pages.Count);          // Pages.Count
            designer.SetModified(this, "AddPage");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteCurrentPage()
        {
            designer.Lock();
            // CurrentPage still returns the removed page afterwards, because the active designer
            // keeps pointing at it until RebuildTabs activates another page.
            Report.Pages.Remove(CurrentPage());

            // remove also all subreports on this page, or exception will be raised later
            foreach (FastReport.Base child in CurrentPage().AllObjects)
            {
                if (child is FastReport.SubreportObject)
                    child.Delete();
            }
            CurrentPage().Delete();
            // Selects the new last page and activates it. The change is recorded only after the
            // designer is unlocked.
            RebuildTabs(report.Pages.Count);          // Pages.Count
            designer.Unlock();
            designer.SetModified(this, "DeletePage");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyCurrentPage()
        {
            designer.Lock();
            // Only report pages and dialog pages are copied. On the Script or Data tab CurrentPage
            // is null, and no page is added.
            if (CurrentPage() is FastReport.ReportPage)
            {
                FastReport.ReportPage page = new FastReport.ReportPage();
                // its all internal is safe - not depending on other pages
                page.AssignAll(CurrentPage());
                Report.Pages.Add(page);
                // The copy gets unique names for the page and every contained object, so none
                // clash with the source page.
                page.CreateUniqueName();

                foreach (Object obj in page.AllObjects)
                    if (obj is FastReport.Base)
                        (obj as FastReport.Base).CreateUniqueName();
            }
            else if (CurrentPage() is FastReport.Dialog.DialogPage)
            {
                FastReport.Dialog.DialogPage page = new FastReport.Dialog.DialogPage();
                // its all internal is safe - not depending on other pages
                page.AssignAll(CurrentPage());
                Report.Pages.Add(page);
                page.CreateUniqueName();

                foreach (Object obj in page.AllObjects)
                    if (obj is FastReport.Base)
                        (obj as FastReport.Base).CreateUniqueName();
            }
            RebuildTabs(report.Pages.Count);          // Pages.Count
            designer.Unlock();
            designer.SetModified(this, "ClonePage");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectNextPage()
        {
            // Moving forward past the last tab wraps to tab 0. SelectPreviousPage does not wrap.
            if (!tabs.SelectNextTab())
                tabs.SelectedTabIndex = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectPreviousPage()
        {
            tabs.SelectPreviousTab();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportPagesPanel(FastReport.Design.Designer designer, FastReport.Report report)
        {
            this.designer = designer;
            this.report = report;
            plugins = new FastReport.Design.PluginCollection(Designer);
            undoRedo = new CommandHistory(this);
            // The UndoStack exists only outside preview page designer mode, so GetUndoStack can
            // return null.
            if (!designer.IsPreviewPageDesigner)
                errorsForm = new UndoStack(false);

            tabs = new TabStrip();
            tabs.Dock = DockStyle.Bottom;
            tabs.TabAlignment = eTabStripAlignment.Bottom;
            tabs.TabLayoutType = eTabLayoutType.FixedWithNavigationBox;
            tabs.AutoHideSystemBox = true;
            tabs.ShowFocusRectangle = false;
            tabs.CloseButtonVisible = false;
            tabs.Margin = tabs.Margin;
            // Every strip interaction runs through these handlers. Selection changes drive
            // designer activation, and mouse up drives menus, reordering and the "+" tab.
            tabs.TabItemClose += new TabStrip.UserActionEventHandler(tabs_TabItemClose);
            tabs.TabMoved += new TabStrip.TabMovedEventHandler(tabs_TabMoved);
            tabs.MouseUp += new MouseEventHandler(tabs_MouseUp);
            tabs.SelectedTabChanged += new TabStrip.SelectedTabChangedEventHandler(tabs_SelectedTabChanged);
            tabs.DoubleClick += new EventHandler(tabs_DoubleClick);
            GetContainer().Controls.Add(tabs);

            // Runs last, because it needs the tab strip, the plugin collection and the command
            // history created above.
            InitializeReport();
            GetContainer().Focus();
        }
    }
}
