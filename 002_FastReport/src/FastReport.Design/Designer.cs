using System;
using System.ComponentModel;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Design
{
    /// <summary>
    /// The base of the report designer control: the report, its selection, the plug-ins and the commands.
    /// </summary>
    [ToolboxItem(false)]
    public partial class Designer : UserControl
    {
        private Report report;
        private int lockCount;
        private bool modified;
        private UIStyle uiStyle;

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
            get { return modified; }
            set
            {
                modified = value;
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
            lockCount++;
            if (lockCount == 1)
                Plugins.Lock();
        }

        /// <summary>
        /// Unlocks the designer and refreshes its plug-ins.
        /// </summary>
        public void Unlock()
        {
            if (lockCount > 0)
                lockCount--;
            if (lockCount == 0)
                Plugins.Unlock();
        }

        /// <summary>
        /// Tells every plug-in but the initiator that the selection has changed.
        /// </summary>
        public void SelectionChanged(IDesignerPlugin initiator)
        {
            if (IsLocked)
                return;
            Plugins.SelectionChanged(initiator);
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
        public virtual void SetModified(object sender, string action, string objName)
        {
            modified = true;
            OnModified(sender, action, objName);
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

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Designer"/> class.
        /// </summary>
        public Designer()
        {
            SelectedObjects = new SelectedObjectCollection();
            Objects = new ObjectCollection();
            Plugins = new PluginCollection(this);
            Restrictions = new DesignerRestrictions();
            AskSave = true;
            InitCommands();
        }
    }
}
