/*
 * Hosts the report designer in a ribbon window. The form builds its ribbon, docks a
 * DesignerControl into the remaining client area and registers itself as one of that control's
 * plugins. Each ribbon item is recorded in itemInfos with a page index, group, description and
 * help text, and its click handler can be wired in the same call. Lookups of the active report
 * view go through the designer's pages panel and yield null when there is no panel or the active
 * designer is not an ActiveReportView. Form-level key handling lets Ctrl+Tab cycle pages, and an
 * optional one-shot Shown handler can open the welcome command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FastReport;
using FastReport.Design;
using FastReport.Utils;
using System.Drawing;
using FastReport.Forms;
using FastReport.DevComponents.DotNetBar;
using FontPicking;
using FontSizing;
using ColorPickerMenus;
using LineStyleMenus;
using LineWidthMenus;

namespace FastReport.Design.StandardDesigner
{
    /// <summary>
    /// Represents the report designer form.
    /// </summary>
    /// <remarks>
    /// In most cases you don't need to use this class directly, use the <see cref="Report.Design()"/> method instead.
    /// </remarks>
    /// <example>This example shows how to use this class in code:
    /// <code>
    /// // create report instance
    /// Report report = new Report();
    /// // design report
    /// report.Design();
    /// // show report
    /// report.Show();
    /// </code>
    /// </example>
    public partial class DesignerForm : BaseForm, IDesignerPlugin
    {
        /// <summary>
        /// Metadata for every registered ribbon item, keyed by the item itself. RegisterItem and
        /// RegisterTextItem fill it during InitializeRibbonItems, so the dictionary must exist
        /// before InitializeLayout runs.
        /// </summary>
        private Dictionary<BaseItem, DesignerItemInfo> itemInfos;
        private DesignerControl designerControl;
        /// <summary>
        /// Stays null until the Items getter first runs, which then fills it once and returns the
        /// same instance on every later call.
        /// </summary>
        private Dictionary<string, ButtonItem> buttonItemsByName;
        private Timer refreshTimer;
        private Timer dpiTimer;
        private IContainer components;
        private RibbonControl ribbonControl;
        private RibbonPanel ribbonPanelMain;
        private RibbonBar ribbonBarFile;
        private RibbonPanel ribbonPanelSecondary;
        private ApplicationButton applicationButton;
        private ItemContainer fileItemContainer;
        private ItemContainer editItemContainer;
        private ItemContainer mainItemContainer;
        private ButtonItem newButton;
        private ButtonItem openButton;
        private ButtonItem saveButton;
        private ButtonItem saveAsButton;
        private ButtonItem closeButton;
        private ButtonItem printButton;
        private ButtonItem pageSetupButton;
        private ButtonItem exitButton;
        private LabelItem pageLabel;
        private ItemContainer toolsItemContainer;
        private ButtonItem toolsButtonOne;
        private ButtonItem toolsButtonTwo;
        private ButtonItem toolsButtonThree;
        private RibbonTabItem homeTab;
        private RibbonTabItem reportTab;
        private StyleManager styleManager;
        private ButtonItem insertButton;
        private RibbonBar clipboardBar;
        private ItemContainer itemContainerInsertA;
        private ButtonItem insertButtonA;
        private ButtonItem insertButtonB;
        private ButtonItem insertButtonC;
        private ItemContainer itemContainerInsertB;
        private ButtonItem insertButtonD;
        private ButtonItem insertButtonE;
        private ButtonItem insertButtonF;
        private RibbonBar ribbonBarFormat;
        private ItemContainer itemContainerFormatA;
        private ItemContainer itemContainerFormatB;
        private FontPickerComboBox reportProvider;
        private FontSizeComboBox pageProvider;
        private ItemContainer itemContainerPage;
        private ButtonItem pageButtonA;
        private ButtonItem pageButtonB;
        private ButtonItem pageButtonC;
        private RibbonBar insertBar;
        private ButtonItem pageButtonD;
        private ButtonItem pageButtonE;
        private ButtonItem pageButtonF;
        private ButtonItem pageButtonG;
        private ButtonItem pageButtonH;
        private ButtonItem pageButtonI;
        private ButtonItem pageButtonJ;
        private ColorPickerItem dialogHelperPage;
        private ButtonItem pageButtonK;
        private ItemContainer itemContainerDialog;
        private ItemContainer itemContainerDialogB;
        private ButtonItem dialogButtonA;
        private ButtonItem dialogButtonB;
        private ButtonItem dialogButtonC;
        private ButtonItem dialogButtonD;
        private ButtonItem dialogButtonE;
        private ButtonItem dialogButtonF;
        private ButtonItem dialogButtonG;
        private ItemContainer itemContainerDialogC;
        private ColorPickerItem barStyleManager;
        private ButtonItem dialogButtonH;
        private ColorPickerItem dialogHelperB;
        private LineStyleButton toolProvider;
        private LineWidthButton toolSource;
        private RibbonPanel ribbonPanelTools;
        private RibbonPanel ribbonPanelExtra;
        private RibbonTabItem fileTab;
        private RibbonTabItem editTab;
        private RibbonBar fileBar;
        private ButtonItem viewButtonA;
        private ButtonItem viewButtonB;
        private ItemContainer itemContainerView;
        private RibbonBar editBar;
        private RibbonBar alignBar;
        private ItemContainer itemContainerData;
        private ButtonItem imageButtonA;
        private ButtonItem dataButtonA;
        private ButtonItem imageButtonB;
        private RibbonBar arrangeBar;
        private ItemContainer itemContainerMisc;
        private MiscProviders.MiscProvider miscProvider;
        private ButtonItem miscButton;
        private ItemContainer itemContainerMiscB;
        private RibbonBar ribbonBarMisc;
        private ButtonItem helpButton;
        private RibbonBar ribbonBarLayout;
        private RibbonBar ribbonBarAlign;
        private RibbonBar helpBar;
        private ButtonItem sizeButtonA;
        private ButtonItem sizeButtonB;
        private ItemContainer itemContainerSize;
        private ButtonItem sizeButtonC;
        private ButtonItem sizeButtonD;
        private ButtonItem sizeButtonE;
        private ButtonItem sizeButtonF;
        private ButtonItem sizeButtonG;
        private ButtonItem sizeButtonH;
        private ButtonItem sizeButtonI;
        private ItemContainer itemContainerAlignA;
        private ItemContainer itemContainerAlignB;
        private ItemContainer itemContainerAlignC;
        private CheckBoxItem checkBoxA;
        private CheckBoxItem checkBoxB;
        private CheckBoxItem checkBoxC;
        private ItemContainer itemContainerCheck;
        private CheckBoxItem checkBoxD;
        private CheckBoxItem checkBoxE;
        private CheckBoxItem checkBoxF;
        private CheckBoxItem checkBoxG;
        private RibbonBar ribbonBarCheck;
        private ButtonItem checkButtonA;
        private ButtonItem checkButtonB;
        private ItemContainer itemContainerCheckB;
        private ButtonItem checkButtonC;
        private ButtonItem checkButtonD;
        private ButtonItem checkButtonE;
        private RibbonBar ribbonBarExtra;
        private ButtonItem extraButtonA;
        private ButtonItem extraButtonB;
        private ButtonItem extraButtonC;
        private ButtonItem extraButtonD;
        private ButtonItem extraButtonE;
        private ButtonItem extraButtonF;
        private ButtonItem extraButtonG;
        private ButtonItem extraButtonH;
        private ButtonItem extraButtonI;
        private ButtonItem extraButtonJ;
        private ButtonItem extraButtonK;
        private ButtonItem extraButtonL;
        private ButtonItem extraButtonM;
        private ButtonItem extraButtonN;
        private ButtonItem extraButtonO;
        private ButtonItem cutItem;
        private ButtonItem extraButtonQ;
        private ButtonItem extraButtonR;
        private ButtonItem extraButtonS;
        private ButtonItem extraButtonT;
        private ButtonItem extraButtonU;
        private ButtonItem extraButtonV;
        private ButtonItem extraButtonW;
        private ButtonItem extraButtonX;
        private ButtonItem extraButtonY;
        private ButtonItem extraButtonZ;
        private ButtonItem extraButtonAA;
        private ButtonItem extraButtonAB;
        private ButtonItem extraButtonAC;
        private ButtonItem extraButtonAD;
        private ButtonItem extraButtonAE;
        private ButtonItem extraButtonAF;
        private ButtonItem extraButtonAG;
        private ButtonItem extraButtonAH;
        private ButtonItem extraButtonAI;
        private ButtonItem extraButtonAJ;
        private ButtonItem extraButtonAK;
        private ButtonItem extraButtonAL;
        private ButtonItem centimetersItem;
        private ButtonItem extraButtonAN;
        private ButtonItem extraButtonAO;
        private ButtonItem extraButtonAP;
        private ButtonItem extraButtonAQ;
        private ButtonItem extraButtonAR;
        private ButtonItem extraButtonAS;
        private ButtonItem extraButtonAT;
        private ButtonItem extraButtonAU;
        private ItemContainer itemContainerExtraA;
        private ButtonItem extraButtonAV;
        private ButtonItem extraButtonAW;
        private ButtonItem extraButtonAX;
        private ItemContainer itemContainerExtraB;
        private ItemContainer itemContainerExtraC;
        private ItemContainer itemContainerExtraD;
        private ButtonItem extraButtonAY;
        private ButtonItem extraButtonAZ;
        private ButtonItem extraButtonBA;
        private ButtonItem extraButtonBB;
        private ButtonItem extraButtonBC;
        private ItemContainer itemContainerExtraE;


        #region Public Methods

        /// <summary>
        /// Obtains the <see cref="DesignerControl"/> control, the main design area.
        /// </summary>
        public DesignerControl Designer
        {
            // Returns the control created in InitializeLayout, so it is non-null after either
            // constructor has finished.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return designerControl; }
        }

        /// <summary>
        /// Gets the main ribbon buttons by their names.
        /// </summary>
        public Dictionary<string, ButtonItem> Items
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Lazy initialization: the map is built on first access, after the ribbon buttons
                // already exist, and is reused afterwards.
                if (buttonItemsByName == null)
                {
                    buttonItemsByName = new Dictionary<string, ButtonItem>();
                    // Keys are strings fetched from the string table by numeric id. Dictionary.Add
                    // throws ArgumentException if two of the fetched strings are equal, so every
                    // id in this block must resolve to a distinct string.
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458318), newButton);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458342), openButton);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458368), saveButton);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458402), saveAsButton);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458444), closeButton);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458470), extraButtonAP);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458500), extraButtonAQ);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458554), extraButtonAR);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458586), extraButtonAS);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458618), exitButton);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458660), pageSetupButton);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458706), extraButtonAV);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458730), extraButtonAW);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(191496), extraButtonAX);
                    buttonItemsByName.Add(Localization4.StringTable.GetString(458748), extraButtonAU);
                }
                // Callers get the live dictionary rather than a copy, so changes they make to it
                // persist for later reads of Items.
                return buttonItemsByName;
            }
        }
        #endregion // Public Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DesignerEnvironment.ReportViewInfo SelectedReportInfo()
        {
            // The type test runs before the cast on the next line, so that cast cannot throw. If
            // there is no pages panel or the active designer is a different kind, the method falls
            // through to null.
            if (designerControl.GetPagesPanel() != null && designerControl.GetPagesPanel().GetActiveDesigner() is DesignerHosting.ActiveReportView)
            {
                // Designer returns the same designerControl, so this reads the same active
                // designer that the condition just tested.
                return ((DesignerHosting.ActiveReportView)Designer.GetPagesPanel().GetActiveDesigner()).GetViewInfo();
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DesignerHosting.ActiveReportView GetActiveView()
        {
            // The panel is fetched once and reused, unlike SelectedReportInfo, which calls
            // GetPagesPanel again for each check.
            ReportDesignerUI.ReportPagesPanel pagesPanel = Designer.GetPagesPanel();
            if (pagesPanel != null)
            {
                // The as-cast yields null when the active designer is not an ActiveReportView, so
                // callers get null for both the missing-panel case and the wrong-type case.
                return pagesPanel.GetActiveDesigner() as DesignerHosting.ActiveReportView;
            }
            return null;
        }

        /// <summary>
        /// Null when no ActiveReportView is active; otherwise the page shown by that view.
        /// </summary>
        private PageBase Page { [MethodImpl( MethodImplOptions.NoInlining)] get { DesignerHosting.ActiveReportView activeView = GetActiveView(); if (activeView == null) { return null; } return activeView.Page; } }

        /// <summary>
        /// Initializes an instance of the <b>DesignerForm</b> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DesignerForm()
        {
            // Created before InitializeLayout because the ribbon setup inside it registers items
            // into this dictionary.
            itemInfos = new Dictionary<BaseItem, DesignerItemInfo>();
            InitializeLayout();
        }

        /// <summary>
        /// With welcome set, the form subscribes Form_Shown so the welcome command can run once the
        /// window first appears. With it clear, behaviour matches the parameterless constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DesignerForm(bool welcome)
        {
            itemInfos = new Dictionary<BaseItem, DesignerItemInfo>();
            InitializeLayout();
            if (welcome)
                Shown += new EventHandler(Form_Shown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeLayout()
        {
            // Set before the ribbon is built so the ribbon items are created under the configured
            // reading direction.
            RightToLeft = Config.RightToLeft ? RightToLeft.Yes : RightToLeft.No;
            InitializeRibbonUi();
            // imageButtonA and imageButtonB exist only after InitializeRibbonUi, so their image
            // positions are mirrored here, after that call.
            if (Config.RightToLeft)
            {
                imageButtonA.ImagePosition = eImagePosition.Right;
                imageButtonB.ImagePosition = eImagePosition.Right;
            }
            Font = DrawUtils.DefaultFont;
            Icon = Config.DesignerSettings.Icon;
            // The designer control is created after the ribbon and before InitializeRibbonItems,
            // because the ribbon item handlers and Localize may refer to it.
            designerControl = new DesignerControl();
            ribbonControl.AllowDrop = true;
            AllowDrop = true;
            ribbonControl.RecalcLayout();
            Controls.Add(designerControl);
            designerControl.Dock = DockStyle.Fill;
            // WinForms docks controls from the back of the z-order to the front. Bringing the
            // fill-docked control to the front makes it dock last, so it takes only the space the
            // ribbon leaves.
            designerControl.BringToFront();
            // Registering the form as a plugin lets the designer control call back into it through
            // IDesignerPlugin.
            designerControl.Plugins.Add(this);
            designerControl.ShowStatusBar = true;
            // Items are registered and their handlers wired before Localize and
            // UpdateDpiDependencies run, so both of those steps see the complete item set.
            InitializeRibbonItems();
            Localize();
            UpdateDpiDependencies();
            // KeyPreview routes key presses to the form before the focused child control, which
            // OnDesignerKeyDown needs in order to catch Ctrl+Tab anywhere in the designer.
            KeyPreview = true;
            KeyDown += new KeyEventHandler(OnDesignerKeyDown);
            designerControl.UIStyle = Config.UIStyle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m)
        {
            // 0x1C is WM_ACTIVATEAPP, and a zero WParam means the application is being
            // deactivated. Open popups are closed at that point so they do not stay on screen over
            // other applications. The message is always passed on to the base handler afterwards.
            if (m.Msg == 0x1C && m.WParam == (IntPtr)0)
                PopupManager.CloseAllPopups();
            base.WndProc(ref m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDesignerKeyDown(object sender, KeyEventArgs e)
        {
            // KeyValue 9 is Tab. Only Ctrl+Tab and Ctrl+Shift+Tab are intercepted; every other key
            // passes through untouched.
            if (e.KeyValue == 9 && e.Control)
            {
                if (e.Shift)
                    Designer.GetPagesPanel().SelectPreviousPage();
                else
                    Designer.GetPagesPanel().SelectNextPage();
                // Marking the event handled stops the focused control from also treating Tab as
                // focus navigation.
                e.Handled = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Form_Shown(object sender, EventArgs e)
        {
            // The handler unsubscribes itself first, so the welcome check runs only on the first
            // Shown event even if the event fires again.
            Shown -= new EventHandler(Form_Shown);
            // The welcome command runs only when both welcome settings are on and the loaded
            // report has a null or empty FileName. For example, a report opened from disk keeps
            // its file name and skips the welcome.
            if (Config.WelcomeEnabled && Config.WelcomeShowOnStartup && String.IsNullOrEmpty(designerControl.Report.FileName))
                Designer.cmdWelcome.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddItem(BaseItem item, string description)
        {
            // Page -1 and a null handler are passed through, and the description doubles as the
            // help text.
            RegisterItem(item, -1, description, description, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddItemWithClick(BaseItem item, string description, EventHandler handler)
        {
            RegisterItem(item, -1, description, description, handler);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddItemWithId(BaseItem item, int page, string description)
        {
            // Same as AddItem, but with an explicit page index passed through to DesignerItemInfo.
            RegisterItem(item, page, description, description, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddItemWithIdAndClick(BaseItem item, int page, string description, EventHandler handler)
        {
            RegisterItem(item, page, description, description, handler);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterItem(BaseItem item, int page, string description, string helptext, EventHandler handler)
        {
            // Dictionary.Add throws ArgumentException if the same item is registered twice, so
            // each BaseItem may go through RegisterItem or RegisterTextItem only once. The second
            // constructor argument is an empty group.
            itemInfos.Add(item, new DesignerItemInfo(page, "", description, helptext));
            // A null handler records metadata only. A non-null one is added to Click, so
            // registering the same handler twice would make it fire twice per click.
            if (handler != null)
                item.Click += handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddTextItem(BaseItem item, string group, string description, EventHandler handler)
        {
            RegisterTextItem(item, group, description, description, handler);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterTextItem(BaseItem item, string group, string description, string helptext, EventHandler handler)
        {
            // Text items always get page -1 and carry a group name instead. They share itemInfos
            // with the other items, so the one-registration-per-item rule applies across both
            // methods.
            itemInfos.Add(item, new DesignerItemInfo(-1, group, description, helptext));
            if (handler != null)
                item.Click += handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeRibbonItems()
        {
            // The five builders run in this fixed sequence. Each one adds entries to itemInfos, so
            // none of them may register an item that another has already registered.
            BuildFileMenu();
            BuildEditMenu();
            BuildDataAndPageMenu();
            BindMainMenuCommands();
            BindViewMenuCommands();
        }
    }
}
