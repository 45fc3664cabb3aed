using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;
using ColorPickerMenus;
using FontPicking;
using FontSizing;
using LineStyleMenus;
using LineWidthMenus;

namespace FastReport.Design.StandardDesigner
{
    public partial class DesignerForm
    {
        private ItemContainer fileItem;
        private ButtonItem previewButton;
        private ButtonItem previewCloudButton;
        private ButtonItem inchesItem;
        private ButtonItem hundredthsOfInchItem;
        private RibbonBar reportBar;
        private ButtonItem zoomPageWidthItem;
        private ButtonItem zoomWholePageItem;
        private ButtonItem zoom100Item;

        /// <summary>
        /// Same as RegisterImageItem: the description serves as both text and tooltip.
        /// </summary>
        private void AddImageItem(BaseItem item, int imageIndex, string description, EventHandler handler)
        {
            RegisterItem(item, imageIndex, description, description, handler);
        }

        private void RegisterImageItem(BaseItem item, int imageIndex, string description, EventHandler handler)
        {
            RegisterItem(item, imageIndex, description, description, handler);
        }

        /// <summary>
        /// The image is taken at this form's current DPI.
        /// </summary>
        private Bitmap GetImage(int index)
        {
            return Res.GetImage(index, UIUtils.Dpi(this));
        }

        private Bitmap GetImage(string name)
        {
            // Checks ResourceLoader first, so an unknown name returns null instead of being passed
            // on to Res.GetImage.
            return ResourceLoader.GetBitmap(name) != null ? Res.GetImage(name, UIUtils.Dpi(this)) : null;
        }

        /// <summary>
        /// Returns the item it adds, so the caller can store it in a field on the same line.
        /// </summary>
        private static T Add<T>(SubItemsCollection items, T item) where T : BaseItem
        {
            items.Add(item);
            return item;
        }

        /// <summary>
        /// Each bar docks to the panel's left edge; SendToBack sets its place in the z-order, so
        /// the sequence of AddBar calls decides the layout.
        /// </summary>
        private static RibbonBar AddBar(RibbonPanel panel, params BaseItem[] items)
        {
            RibbonBar bar = new RibbonBar();
            bar.Dock = DockStyle.Left;
            bar.Items.AddRange(items);
            panel.Controls.Add(bar);
            bar.SendToBack();
            return bar;
        }

        private RibbonTabItem AddTab(RibbonPanel panel)
        {
            RibbonTabItem tab = new RibbonTabItem();
            // The panel joins the ribbon's controls before the tab is linked to it and added to
            // the items.
            ribbonControl.Controls.Add(panel);
            tab.Panel = panel;
            ribbonControl.Items.Add(tab);
            return tab;
        }

        private void InitializeRibbonUi()
        {
            components = new System.ComponentModel.Container();
            Name = "DesignerForm";
            Size = new Size(1000, 740);
            styleManager = new StyleManager();
            ribbonControl = new RibbonControl();

            // the application menu: file commands, then the recent files
            applicationButton = new ApplicationButton();
            ribbonControl.Items.Add(applicationButton);
            // Menu order follows this array, not the field names; twenty items come before
            // fileItem.
            foreach (ButtonItem b in new ButtonItem[] {
                newButton = new ButtonItem(), openButton = new ButtonItem(), saveButton = new ButtonItem(), saveAsButton = new ButtonItem(),
                closeButton = new ButtonItem(), extraButtonAP = new ButtonItem(), extraButtonAQ = new ButtonItem(), extraButtonAR = new ButtonItem(),
                printButton = new ButtonItem(), extraButtonAS = new ButtonItem(), extraButtonAT = new ButtonItem(), exitButton = new ButtonItem(),
                pageSetupButton = new ButtonItem(), extraButtonAU = new ButtonItem(), toolsButtonOne = new ButtonItem(), toolsButtonTwo = new ButtonItem(),
                extraButtonAV = new ButtonItem(), extraButtonAW = new ButtonItem(), extraButtonAX = new ButtonItem(), toolsButtonThree = new ButtonItem() })
                applicationButton.SubItems.Add(b);
            fileItem = Add(applicationButton.SubItems, new ItemContainer());
            // BeginGroup places a separator between the file commands and the container that holds
            // pageLabel.
            fileItem.BeginGroup = true;
            pageLabel = Add(fileItem.SubItems, new LabelItem());

            // Home: insert, clipboard, text, border and fill, styles, editing
            ribbonPanelMain = new RibbonPanel();
            homeTab = AddTab(ribbonPanelMain);
            insertBar = AddBar(ribbonPanelMain);
            clipboardBar = AddBar(ribbonPanelMain, insertButtonC = new ButtonItem(), insertButtonE = new ButtonItem(), insertButtonD = new ButtonItem(),
                insertButtonF = new ButtonItem(), insertButtonA = new ButtonItem(), insertButtonB = new ButtonItem());
            ribbonBarFormat = AddBar(ribbonPanelMain, reportProvider = new FontPickerComboBox(), pageProvider = new FontSizeComboBox(),
                pageButtonA = new ButtonItem(), pageButtonB = new ButtonItem(), pageButtonC = new ButtonItem(), dialogHelperPage = new ColorPickerItem(),
                pageButtonD = new ButtonItem(), pageButtonE = new ButtonItem(), pageButtonF = new ButtonItem(), pageButtonG = new ButtonItem(),
                pageButtonH = new ButtonItem(), pageButtonI = new ButtonItem(), pageButtonJ = new ButtonItem(), pageButtonK = new ButtonItem(),
                viewButtonB = new ButtonItem(), viewButtonA = new ButtonItem());
            fileBar = AddBar(ribbonPanelMain, dialogButtonC = new ButtonItem(), dialogButtonD = new ButtonItem(), dialogButtonE = new ButtonItem(),
                dialogButtonF = new ButtonItem(), dialogButtonA = new ButtonItem(), dialogButtonB = new ButtonItem(), barStyleManager = new ColorPickerItem(),
                dialogButtonH = new ButtonItem(), dialogHelperB = new ColorPickerItem(), toolSource = new LineWidthButton(), toolProvider = new LineStyleButton(),
                dialogButtonG = new ButtonItem());
            helpBar = AddBar(ribbonPanelMain, miscProvider = new MiscProviders.MiscProvider(), miscButton = new ButtonItem());
            editBar = AddBar(ribbonPanelMain, imageButtonA = new ButtonItem(), dataButtonA = new ButtonItem(), imageButtonB = new ButtonItem());
            // the insert buttons stand three to a column; the dialog controls (shown instead of the report objects
            // on a dialog page) in columns of their own
            ItemContainer column = null;
            bool columnOfControls = false;
            foreach (ObjectInfo info in RegisteredObjects.Objects)
            {
                // Only ReportComponentBase types become insert buttons; every other registered
                // object is skipped.
                if (!typeof(ReportComponentBase).IsAssignableFrom(info.Object))
                    continue;
                // Each click handler keeps its own copy of the object it inserts.
                ObjectInfo current = info;
                bool control = typeof(FastReport.Dialog.DialogControl).IsAssignableFrom(info.Object);
                // A new column starts when there is none yet, when the current one holds 3
                // buttons, or when it switches between dialog controls and report objects. Four
                // report objects followed by two controls give columns of 3, 1 and 2.
                if (column == null || column.SubItems.Count == 3 || control != columnOfControls)
                {
                    column = Add(insertBar.Items, new ItemContainer());
                    column.LayoutOrientation = eOrientation.Vertical;
                    columnOfControls = control;
                }
                ButtonItem button = Add(column.SubItems, new ButtonItem());
                button.Name = "Insert" + info.Object.Name;
                // The resource key drops "Object" from the type name: TextObject reads
                // "Objects,Text".
                button.Text = Res.Get("Objects," + info.Object.Name.Replace("Object", ""));
                button.Image = UIUtils.GetImage(this, info.ImageIndex);
                button.ButtonStyle = eButtonStyle.ImageAndText;
                button.Tag = info;
                button.Click += (s, e) => Designer.InsertionObject = current;
            }

            // Report: preview, validation, settings, data, pages, bands
            ribbonPanelSecondary = new RibbonPanel();
            reportTab = AddTab(ribbonPanelSecondary);
            reportBar = AddBar(ribbonPanelSecondary, previewButton = new ButtonItem(), previewCloudButton = new ButtonItem(),
                extraButtonAJ = new ButtonItem(), helpButton = new ButtonItem());
            ribbonBarFile = AddBar(ribbonPanelSecondary, sizeButtonA = new ButtonItem(), sizeButtonB = new ButtonItem());
            ribbonBarMisc = AddBar(ribbonPanelSecondary, sizeButtonC = new ButtonItem(), sizeButtonE = new ButtonItem(), sizeButtonD = new ButtonItem(),
                sizeButtonF = new ButtonItem(), sizeButtonG = new ButtonItem());
            ribbonBarLayout = AddBar(ribbonPanelSecondary, sizeButtonH = new ButtonItem(), sizeButtonI = new ButtonItem(),
                checkBoxA = new CheckBoxItem(), checkBoxC = new CheckBoxItem(), checkBoxD = new CheckBoxItem(), checkBoxB = new CheckBoxItem(),
                checkBoxG = new CheckBoxItem(), checkBoxE = new CheckBoxItem(), checkBoxF = new CheckBoxItem());

            // Layout: align, size, spacing, order, group; polygon points
            ribbonPanelTools = new RibbonPanel();
            fileTab = AddTab(ribbonPanelTools);
            ribbonBarExtra = AddBar(ribbonPanelTools, extraButtonA = new ButtonItem(), extraButtonB = new ButtonItem(), extraButtonC = new ButtonItem(),
                extraButtonL = new ButtonItem(), cutItem = new ButtonItem(), extraButtonY = new ButtonItem(), extraButtonZ = new ButtonItem(),
                extraButtonAA = new ButtonItem(), extraButtonAB = new ButtonItem());
            foreach (ButtonItem b in new ButtonItem[] { extraButtonD = new ButtonItem(), extraButtonE = new ButtonItem(), extraButtonF = new ButtonItem(),
                extraButtonG = new ButtonItem(), extraButtonH = new ButtonItem(), extraButtonI = new ButtonItem(), extraButtonJ = new ButtonItem(), extraButtonK = new ButtonItem() })
                extraButtonC.SubItems.Add(b);
            foreach (ButtonItem b in new ButtonItem[] { extraButtonM = new ButtonItem(), extraButtonN = new ButtonItem(), extraButtonO = new ButtonItem() })
                extraButtonL.SubItems.Add(b);
            foreach (ButtonItem b in new ButtonItem[] { extraButtonQ = new ButtonItem(), extraButtonR = new ButtonItem(), extraButtonS = new ButtonItem(),
                extraButtonT = new ButtonItem(), extraButtonU = new ButtonItem(), extraButtonV = new ButtonItem(), extraButtonW = new ButtonItem(), extraButtonX = new ButtonItem() })
                cutItem.SubItems.Add(b);
            ribbonBarAlign = AddBar(ribbonPanelTools, extraButtonAY = new ButtonItem(), extraButtonAZ = new ButtonItem(), extraButtonBA = new ButtonItem(),
                extraButtonBB = new ButtonItem(), extraButtonBC = new ButtonItem());

            // View: grid and guides, tool windows, units, zoom
            ribbonPanelExtra = new RibbonPanel();
            editTab = AddTab(ribbonPanelExtra);
            ribbonBarCheck = AddBar(ribbonPanelExtra, checkButtonA = new ButtonItem(), checkButtonB = new ButtonItem(), checkButtonC = new ButtonItem(),
                checkButtonD = new ButtonItem(), checkButtonE = new ButtonItem());
            arrangeBar = AddBar(ribbonPanelExtra, extraButtonAE = new ButtonItem());
            foreach (ButtonItem b in new ButtonItem[] { extraButtonAF = new ButtonItem(), extraButtonAG = new ButtonItem(), extraButtonAH = new ButtonItem(), extraButtonAI = new ButtonItem() })
                extraButtonAE.SubItems.Add(b);
            alignBar = AddBar(ribbonPanelExtra, extraButtonAK = new ButtonItem());
            foreach (ButtonItem b in new ButtonItem[] { extraButtonAL = new ButtonItem(), centimetersItem = new ButtonItem(), inchesItem = new ButtonItem(), hundredthsOfInchItem = new ButtonItem() })
                extraButtonAK.SubItems.Add(b);
            RibbonBar zoomBar = AddBar(ribbonPanelExtra, zoomPageWidthItem = new ButtonItem(), zoomWholePageItem = new ButtonItem(), zoom100Item = new ButtonItem());
            zoomBar.Text = Res.Get("Designer,Menu,View,Zoom");
            AddItemWithClick(zoomPageWidthItem, "Designer,Menu,View,ZoomPageWidth", (s, e) => Designer.GetPagesPanel().ZoomPageWidth());
            AddItemWithClick(zoomWholePageItem, "Designer,Menu,View,ZoomWholePage", (s, e) => Designer.GetPagesPanel().ZoomWholePage());
            // Zoom 1 is 100 percent.
            AddItemWithClick(zoom100Item, "Designer,Menu,View,Zoom100", (s, e) => Designer.GetPagesPanel().Zoom = 1);
            // Only checkButtonA to checkButtonC toggle themselves when clicked; the other four
            // listed here are set not to.
            foreach (ButtonItem b in new ButtonItem[] { checkButtonA, checkButtonB, checkButtonC, pageButtonA, pageButtonB, pageButtonC, insertButtonF })
                b.AutoCheckOnClick = b == checkButtonA || b == checkButtonB || b == checkButtonC;

            // the icons are blank placeholders: the ribbon's buttons show their captions too
            foreach (RibbonPanel panel in new RibbonPanel[] { ribbonPanelMain, ribbonPanelSecondary, ribbonPanelTools, ribbonPanelExtra })
                foreach (Control bar in panel.Controls)
                    foreach (BaseItem item in (bar as RibbonBar).Items)
                        if (item is ButtonItem)
                            (item as ButtonItem).ButtonStyle = eButtonStyle.ImageAndText;
            ribbonBarFile.Text = Res.Get("Designer,Menu,Data");
            ribbonBarMisc.Text = Res.Get("Designer,Menu,Report,Pages");
            Controls.Add(ribbonControl);
            // The ribbon is added to the form before the Home tab is selected.
            homeTab.Checked = true;
            Load += OnFormLoad;
            FormClosing += OnFormClosing;
            FormClosed += OnFormClosed;
            DragEnter += OnFileDragEnter;
            DragDrop += OnFileDragDrop;
        }
    }
}
