using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using FastReport.Utils;
using System.Windows.Forms;
using FastReport.Design.Toolbars;
using FastReport.DevComponents.DotNetBar;
using FastReport.Design.StandardDesigner;
using FastReport.DevComponents;

namespace FastReport.Design.StandardDesigner
{
#if NETFRAMEWORK
    [ToolboxItem(true)]
    [System.Drawing.ToolboxBitmap(typeof(Report), "Resources.DesignerControl.bmp")]
#endif
    /// <summary>
    /// Represents a designer control that can be plugged to any window or form.
    /// </summary>
    public class DesignerControl : Designer
    {
        #region Private Fields

        private DesignerMenu FMainMenu;
        private DesignerStatusBar FStatusBar;
        private StandardToolbar FStandardToolbar;
        private ReportToolbar FReportToolbar;
        private TextToolbar FTextToolbar;
        private DrawingToolbar FDrawingToolbar;
        private AlignToolbar FAlignToolbar;
        private ContextMenuBar FContextMenuBar;
        private ButtonItem FContextMenuItem;
        private ToolsToolbar FToolsToolbar;
        private bool FShowMainMenu;
        private bool FShowStatusBar;

        #endregion // Private Fields

        #region Public Properties

        /// <summary>
        /// Gets the designer's main menu.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DesignerMenu MainMenu
        {
            get { return FMainMenu; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the main menu.
        /// </summary>
        [DefaultValue(true)]
        [SRCategory("Toolbars")]
        public bool ShowMainMenu
        {
            get { return FShowMainMenu; }
            set
            {
                FShowMainMenu = value;
                FMainMenu.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the status bar.
        /// </summary>
        [DefaultValue(true)]
        [SRCategory("Toolbars")]
        public bool ShowStatusBar
        {
            get { return FShowStatusBar; }
            set
            {
                FShowStatusBar = value;
                FStatusBar.Visible = value;
            }
        }

        #endregion // Public Properties

        #region Private Methods
        private void InitContextMenu()
        {
            FContextMenuBar = new FastReport.DevComponents.DotNetBar.ContextMenuBar();
            
            FContextMenuItem = new FastReport.DevComponents.DotNetBar.ButtonItem();            
            FContextMenuBar.Items.Add(FContextMenuItem);

            foreach (IDesignerPlugin plugin in Plugins)
            {
                if (plugin is DesignerToolbarBase)
                {
                    var item = new FastReport.DevComponents.DotNetBar.ButtonItem();
                    
                    item.Text = (plugin as DesignerToolbarBase).Text;
                    item.Tag = plugin;
                    item.Click += item_Click;
                    FContextMenuItem.SubItems.Add(item);

                }
            }


            FContextMenuItem.PopupOpen += ContextMenuOpen;
            FContextMenuBar.SetContextMenuEx(GetBarManager().ToolbarTopDockSite, FContextMenuItem);
        }
    
        private void ContextMenuOpen(object sender, PopupOpenEventArgs e)
        {

            FContextMenuBar.Style = GetBarManager().Style;
            foreach (BaseItem child in FContextMenuItem.SubItems)
            {
                (child as ButtonItem).Checked = (child.Tag as DesignerToolbarBase).Visible;
            }
        }

    

        private void item_Click(object sender, EventArgs e)
        {
            var item = (sender as ButtonItem).Tag as DesignerToolbarBase;
            item.Visible = !item.Visible;
        }
        #endregion // Private Methods
        #region Protected Methods

        /// <summary>
        /// Initializes plugins used in the designer.
        /// </summary>
        protected override void InitPlugins()
        {
            base.InitPlugins();

#if NETFRAMEWORK
            this.FMainMenu = new DesignerMenu(this);
            this.FStatusBar = new DesignerStatusBar(this);
            this.FStandardToolbar = new StandardToolbar(this);
            this.FReportToolbar = new ReportToolbar(this);
            this.FTextToolbar = new TextToolbar(this);
            this.FDrawingToolbar = new DrawingToolbar(this);
            this.FAlignToolbar = new AlignToolbar(this);
            this.FToolsToolbar = new ToolsToolbar(this);
            GetBarManager().ToolbarTopDockSite.Controls.Add(FStandardToolbar);
            FReportToolbar.DockLine = 1;
            GetBarManager().ToolbarTopDockSite.Controls.Add(FReportToolbar);
            FTextToolbar.DockLine = 1;
            GetBarManager().ToolbarTopDockSite.Controls.Add(FTextToolbar);
            FDrawingToolbar.DockLine = 0;
            FDrawingToolbar.Hide();
            GetBarManager().ToolbarTopDockSite.Controls.Add(FDrawingToolbar);
            FAlignToolbar.DockLine = 1;
            FAlignToolbar.Hide();
            GetBarManager().ToolbarTopDockSite.Controls.Add(FAlignToolbar);
            FToolsToolbar.DockLine = 1;            
            GetBarManager().ToolbarTopDockSite.Controls.Add(FToolsToolbar);
            Plugins.AddRange(new IDesignerPlugin[] { FMainMenu, FStatusBar, FStandardToolbar, FReportToolbar, FTextToolbar, FDrawingToolbar, FAlignToolbar, FToolsToolbar });
            InitContextMenu();
#endif
        }

        /// <inheritdoc/>
        public override void UpdateDpiDependencies(object sender)
        {
            if (FastReport.DevComponents.DpiHelper.HighDpiEnabled)
                FastReport.DevComponents.DpiHelper.ReInit(FastReport.Utils.UIUtils.Dpi(this), this);
            GetBarManager().SuspendLayout = true;
            base.UpdateDpiDependencies(sender);
            GetBarManager().SuspendLayout = false;
        }

        /// <inheritdoc/>
        public override void ShowStatus(string location, string size, string text, string distanceRight)
        {
            FStatusBar.UpdateLocationAndSize(location, size, distanceRight);
            FStatusBar.UpdateText(text);

        }
        #endregion // Protected Methods

        #region Constructors

#if NETFRAMEWORK
        /// <summary>
        /// Creates a new instance of the <see cref="DesignerControl"/> class.
        /// </summary>
        public DesignerControl()
        {
            ShowMainMenu = true;
            ShowStatusBar = true;
            
        }
#endif

        #endregion // Constructors
    }
}
