/*
 * Wires the designer form's file, help, edit, formatting, border, search, polygon, data, page and
 * band controls to their keys and click handlers. Each build method fetches keys from
 * StringTable.J1xn0ktl0sW, often by joining a shared prefix with a per-item suffix. It passes
 * them, together with a Designer command's Invoke or a form handler, to the AddTextItem,
 * AddItemWithClick, RegisterItem, RegisterTextItem, RegisterImageItem, AddItem and AddItemWithId
 * helpers. BuildEditMenu also creates and starts refreshTimer, and BuildDataAndPageMenu creates
 * dpiTimer without starting it. Every event is joined with +=, so running a method twice would
 * attach its handlers twice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.DevComponents.DotNetBar;
using FastReport.Forms;
using StringTable = Localization4.StringTable;

namespace FastReport.Design.StandardDesigner
{
    /// <summary>
    /// Represents a design form's UI.
    /// </summary>
    public partial class DesignerForm : BaseForm, IDesignerPlugin
    {
        #region Private Methods

        /// <summary>
        /// Sets up the application button's popup and the file, options and help entries, each with
        /// a prefixed key and a handler.
        /// </summary>
        private void BuildFileMenu()
        {
            // The 32 passed through Utils.UIUtils.LogicalToDevice with this form gives the edge of
            // a square bitmap. That single instance becomes the Image of extraButtonAQ,
            // pageSetupButton and extraButtonAV, so all three share one object.
            int size = Utils.UIUtils.LogicalToDevice(this, 32);
            Bitmap dummyImage = new Bitmap(size, size);

            // OnRecentFilesMenuOpening runs each time applicationButton raises PopupOpen, not once
            // here.
            applicationButton.PopupOpen += OnRecentFilesMenuOpening;
            // imageName is a common prefix: each entry below appends its own suffix to it to form
            // the second argument, while the first argument is a separate key.
            string imageName = StringTable.J1xn0ktl0sW(458776);

            // format File popup menu
            AddTextItem(newButton, StringTable.J1xn0ktl0sW(458818), imageName + StringTable.J1xn0ktl0sW(131346), (EventHandler) Designer.cmdNew.Invoke);
            // The (EventHandler) cast turns the command's Invoke method group into a delegate
            // bound to that command object, so a click goes straight to Designer's command rather
            // than through a form handler.
            AddTextItem(openButton, StringTable.J1xn0ktl0sW(458850), imageName + StringTable.J1xn0ktl0sW(70872), (EventHandler) Designer.cmdOpen.Invoke);
            AddTextItem(saveButton, StringTable.J1xn0ktl0sW(458850), imageName + StringTable.J1xn0ktl0sW(458884), (EventHandler) Designer.cmdOpenPage.Invoke);
            AddTextItem(saveAsButton, StringTable.J1xn0ktl0sW(458904), imageName + StringTable.J1xn0ktl0sW(190382), (EventHandler) Designer.cmdOpenViaCloud.Invoke);
            AddTextItem(closeButton, StringTable.J1xn0ktl0sW(458948), imageName + StringTable.J1xn0ktl0sW(53626), (EventHandler) Designer.cmdSave.Invoke);
            AddTextItem(printButton, StringTable.J1xn0ktl0sW(458982), imageName + StringTable.J1xn0ktl0sW(459026), (EventHandler) Designer.cmdSaveToCloudCommand.Invoke);
            AddTextItem(extraButtonAP, StringTable.J1xn0ktl0sW(458948), imageName + StringTable.J1xn0ktl0sW(459052), (EventHandler) Designer.cmdSaveAs.Invoke);

            // AddItemWithClick gets only the prefixed key and the handler, with no separate text
            // key; the shared placeholder bitmap is then set as the Image.
            AddItemWithClick(extraButtonAQ, imageName + StringTable.J1xn0ktl0sW(459068), (EventHandler) Designer.cmdSaveWithRandomData.Invoke);
            extraButtonAQ.Image = dummyImage;

            AddTextItem(extraButtonAR, StringTable.J1xn0ktl0sW(458948), imageName + StringTable.J1xn0ktl0sW(459108), (EventHandler) Designer.cmdSaveAll.Invoke);
            AddTextItem(exitButton, StringTable.J1xn0ktl0sW(459126), imageName + StringTable.J1xn0ktl0sW(186292), (EventHandler) Designer.cmdPrinterSetup.Invoke);
            // extraButtonAS calls no command directly: OnStartTimer is the same handler that
            // previewButton uses in BuildDataAndPageMenu.
            AddTextItem(extraButtonAS, StringTable.J1xn0ktl0sW(459162), imageName + StringTable.J1xn0ktl0sW(25756), OnStartTimer);

            AddItemWithClick(pageSetupButton, imageName + StringTable.J1xn0ktl0sW(146960), (EventHandler) Designer.cmdSelectLanguage.Invoke);
            pageSetupButton.Image = dummyImage;

            // Designer.Exit is passed as a method group rather than a command's Invoke, so it must
            // match EventHandler's (object, EventArgs) signature.
            AddTextItem(toolsButtonThree, StringTable.J1xn0ktl0sW(459200), imageName + StringTable.J1xn0ktl0sW(459234), (EventHandler) Designer.Exit);

            // From here through the Help entries, toolsButtonOne, toolsButtonTwo, extraButtonAW
            // and extraButtonAX take both keys as fetched, with no imageName in front.
            AddTextItem(toolsButtonOne, StringTable.J1xn0ktl0sW(459246),
                StringTable.J1xn0ktl0sW(459286), (EventHandler) Designer.cmdOptions.Invoke);

            AddTextItem(toolsButtonTwo, StringTable.J1xn0ktl0sW(459342),
                StringTable.J1xn0ktl0sW(459382), (EventHandler) Designer.cmdAccount.Invoke);

            AddItemWithClick(extraButtonAV, StringTable.J1xn0ktl0sW(459438), (EventHandler) Designer.cmdWelcome.Invoke);
            // Visibility copies cmdWelcome.Enabled once, when the menu is built; if that flag
            // changes later, this line does not update extraButtonAV.
            extraButtonAV.Visible = Designer.cmdWelcome.Enabled;
            extraButtonAV.Image = dummyImage;

            // format Help popup menu
            AddTextItem(extraButtonAW, StringTable.J1xn0ktl0sW(459488),
                StringTable.J1xn0ktl0sW(459538), (EventHandler) Designer.cmdHelpContents.Invoke);
            AddTextItem(extraButtonAX, StringTable.J1xn0ktl0sW(459596),
                StringTable.J1xn0ktl0sW(459632),
                (EventHandler) Designer.cmdAbout.Invoke);

            AddItemWithClick(extraButtonAU, imageName + StringTable.J1xn0ktl0sW(70884), (EventHandler) Designer.cmdClose.Invoke);

            // extraButtonAT is bound to the same cmdPreviewCloud command as previewCloudButton in
            // BuildDataAndPageMenu, so both items trigger one command object.
            AddTextItem(extraButtonAT, StringTable.J1xn0ktl0sW(459684),
                imageName + StringTable.J1xn0ktl0sW(459730),
                (EventHandler) Designer.cmdPreviewCloud.Invoke);
        }

        /// <summary>
        /// Fills the edit, text, border, search and polygon controls. textKey is reassigned between
        /// groups, so each entry reads whatever prefix was set most recently above it.
        /// </summary>
        private void BuildEditMenu()
        {
            string textKey = StringTable.J1xn0ktl0sW(459758);
            string tooltipKey = StringTable.J1xn0ktl0sW(459800);

            // Undo, redo, cut and copy add the same suffix to textKey and to tooltipKey, so an
            // item's text and tooltip keys differ only in prefix. For example, undo uses the
            // J1xn0ktl0sW(144904) suffix on both.
            RegisterItem(insertButtonA, 8, textKey + StringTable.J1xn0ktl0sW(144904), tooltipKey + StringTable.J1xn0ktl0sW(144904), (EventHandler) Designer.cmdUndo.Invoke);
            RegisterItem(insertButtonB, 9, textKey + StringTable.J1xn0ktl0sW(144916), tooltipKey + StringTable.J1xn0ktl0sW(144916), (EventHandler) Designer.cmdRedo.Invoke);
            RegisterItem(insertButtonE, 5, textKey + StringTable.J1xn0ktl0sW(459856), tooltipKey + StringTable.J1xn0ktl0sW(459856), (EventHandler) Designer.cmdCut.Invoke);
            RegisterItem(insertButtonD, 6, textKey + StringTable.J1xn0ktl0sW(103842), tooltipKey + StringTable.J1xn0ktl0sW(103842), (EventHandler) Designer.cmdCopy.Invoke);
            RegisterTextItem(insertButtonC, StringTable.J1xn0ktl0sW(459866), textKey + StringTable.J1xn0ktl0sW(129602), tooltipKey + StringTable.J1xn0ktl0sW(129602), (EventHandler) Designer.cmdPaste.Invoke);
            RegisterImageItem(insertButtonF, 18, tooltipKey + StringTable.J1xn0ktl0sW(459902), (EventHandler) Designer.cmdFormatPainter.Invoke);

            // A Windows Forms timer raises Tick on the UI thread, so UpdatePasteItem can touch
            // controls directly. At 500 ms it runs about twice a second from Start until the timer
            // is stopped.
            refreshTimer = new System.Windows.Forms.Timer();
            refreshTimer.Interval = 500;
            refreshTimer.Tick += UpdatePasteItem;
            refreshTimer.Start();

            // text formatting
            textKey = StringTable.J1xn0ktl0sW(459932);
            // The font name and size pickers are added with AddItem and then get change handlers,
            // so OnFontNameChanged and OnFontSizeChanged fire when a value changes rather than on
            // a click.
            AddItem(reportProvider, textKey + StringTable.J1xn0ktl0sW(21056));
            reportProvider.AddFontNameChangedHandler(new EventHandler(OnFontNameChanged));
            AddItem(pageProvider, textKey + StringTable.J1xn0ktl0sW(50994));
            pageProvider.AddFontSizeChangedHandler(new EventHandler(OnFontSizeChanged));
            RegisterImageItem(dialogHelperPage, 23, textKey + StringTable.J1xn0ktl0sW(74456), OnTextColorClick);
            // Applies designerControl's current UIStyle to the text-colour item once, after it has
            // been registered.
            dialogHelperPage.ApplyStyle(designerControl.UIStyle);

            // Bold, italic, underline, the six alignment buttons and the angle button each go to
            // their own form handler rather than to a Designer command.
            RegisterImageItem(pageButtonA, 20, textKey + StringTable.J1xn0ktl0sW(106076), OnBoldClick);
            RegisterImageItem(pageButtonB, 21, textKey + StringTable.J1xn0ktl0sW(106060), OnItalicClick);
            RegisterImageItem(pageButtonC, 22, textKey + StringTable.J1xn0ktl0sW(145020), OnUnderlineClick);
            RegisterImageItem(pageButtonD, 25, textKey + StringTable.J1xn0ktl0sW(21796), OnTextAlignLeftClick);
            RegisterImageItem(pageButtonE, 26, textKey + StringTable.J1xn0ktl0sW(145042), OnTextAlignCenterClick);
            RegisterImageItem(pageButtonF, 27, textKey + StringTable.J1xn0ktl0sW(144028), OnTextAlignRightClick);
            RegisterImageItem(pageButtonG, 28, textKey + StringTable.J1xn0ktl0sW(145058), OnAlignJustifyClick);
            RegisterImageItem(pageButtonH, 29, textKey + StringTable.J1xn0ktl0sW(21808), OnTextAlignTopClick);
            RegisterImageItem(pageButtonI, 30, textKey + StringTable.J1xn0ktl0sW(276496), OnTextAlignMiddleClick);
            RegisterImageItem(pageButtonJ, 31, textKey + StringTable.J1xn0ktl0sW(144042), OnTextAlignBottomClick);
            RegisterImageItem(pageButtonK, 64, textKey + StringTable.J1xn0ktl0sW(24332), OnTextAngleClick);

            // borders and fill
            textKey = StringTable.J1xn0ktl0sW(459980);
            // The border buttons reuse suffixes from the alignment group: 21808, 144042, 21796 and
            // 144028 appear under both prefixes. Only the different textKey prefix keeps their
            // keys apart.
            RegisterImageItem(dialogButtonC, 32, textKey + StringTable.J1xn0ktl0sW(21808), OnBorderTopClick);
            RegisterImageItem(dialogButtonD, 33, textKey + StringTable.J1xn0ktl0sW(144042), OnBorderBottomClick);
            RegisterImageItem(dialogButtonE, 34, textKey + StringTable.J1xn0ktl0sW(21796), OnBorderLeftClick);
            RegisterImageItem(dialogButtonF, 35, textKey + StringTable.J1xn0ktl0sW(144028), OnBorderRightClick);
            RegisterImageItem(dialogButtonA, 36, textKey + StringTable.J1xn0ktl0sW(127684), OnBorderAllClick);
            RegisterImageItem(dialogButtonB, 37, textKey + StringTable.J1xn0ktl0sW(75170), OnBorderNoneClick);
            // The fill-colour item starts with a transparent icon colour, while the line-colour
            // item below starts with black.
            RegisterImageItem(barStyleManager, 38, textKey + StringTable.J1xn0ktl0sW(84846), OnFillColorClick);
            barStyleManager.SetIconColor(Color.Transparent);
            RegisterImageItem(dialogButtonH, 141, textKey + StringTable.J1xn0ktl0sW(460032), OnFillEditorClick);
            RegisterImageItem(dialogHelperB, 39, textKey + StringTable.J1xn0ktl0sW(54592), OnLineColorClick);
            dialogHelperB.SetIconColor(Color.Black);

            // The line width and style pickers go through AddItemWithId with an integer id, then
            // subscribe OnLineWidthClick and OnLineStyleClick to their change events.
            AddItemWithId(toolSource, 71, textKey + StringTable.J1xn0ktl0sW(21818));
            toolSource.AddLineWidthChangedHandler(new EventHandler(OnLineWidthClick));
            AddItemWithId(toolProvider, 85, textKey + StringTable.J1xn0ktl0sW(23766));
            toolProvider.AddLineStyleChangedHandler(new EventHandler(OnLineStyleClick));
            RegisterImageItem(dialogButtonG, 40, textKey + StringTable.J1xn0ktl0sW(460054), OnBorderEditorClick);

            AddTextItem(viewButtonB, StringTable.J1xn0ktl0sW(460068), StringTable.J1xn0ktl0sW(460112), OnHighlightEditorClick);
            AddTextItem(viewButtonA, StringTable.J1xn0ktl0sW(460178), StringTable.J1xn0ktl0sW(51464), OnFormatsClick);
            // miscProvider is passed to no registration helper here; only its style-selected event
            // is wired, to OnStyleClick.
            miscProvider.AddStyleSelectedHandler(new EventHandler(OnStyleClick));
            RegisterImageItem(miscButton, 87, StringTable.J1xn0ktl0sW(460216), (EventHandler) Designer.cmdReportStyles.Invoke);

            // textKey returns to the first edit prefix, the same argument used at the top of the
            // method, so find, replace and select all share the undo/redo key prefix.
            textKey = StringTable.J1xn0ktl0sW(459758);
            RegisterImageItem(imageButtonA, 181, textKey + StringTable.J1xn0ktl0sW(146032), (EventHandler) Designer.cmdFind.Invoke);
            AddTextItem(dataButtonA, StringTable.J1xn0ktl0sW(460274), textKey + StringTable.J1xn0ktl0sW(146044), (EventHandler) Designer.cmdReplace.Invoke);
            RegisterImageItem(imageButtonB, 100, textKey + StringTable.J1xn0ktl0sW(460314), (EventHandler) Designer.cmdSelectAll.Invoke);

            // polygon editing
            textKey = StringTable.J1xn0ktl0sW(460336);
            // Each polygon tool is bound to a different CmdPolySelect command, all under the
            // polygon textKey prefix set just above.
            RegisterImageItem(extraButtonAY, 256, textKey + StringTable.J1xn0ktl0sW(460390), (EventHandler) Designer.CmdPolySelectMove.Invoke);
            RegisterImageItem(extraButtonAZ, 252, textKey + StringTable.J1xn0ktl0sW(89852), (EventHandler) Designer.CmdPolySelectPointer.Invoke);
            RegisterImageItem(extraButtonBA, 253, textKey + StringTable.J1xn0ktl0sW(460412), (EventHandler) Designer.CmdPolySelectAddPoint.Invoke);
            RegisterImageItem(extraButtonBB, 254, textKey + StringTable.J1xn0ktl0sW(460432), (EventHandler) Designer.CmdPolySelectBezier.Invoke);
            RegisterImageItem(extraButtonBC, 255, textKey + StringTable.J1xn0ktl0sW(460448), (EventHandler) Designer.CmdPolySelectRemovePoint.Invoke);
        }

        /// <summary>
        /// Fills the preview, report, data, page and band controls and prepares dpiTimer.
        /// groupImage serves as the prefix variable and is reassigned before each group.
        /// </summary>
        private void BuildDataAndPageMenu()
        {
            // RegisterTextItem takes three keys. The local preview routes through OnStartTimer, as
            // extraButtonAS does, while the cloud preview calls its command directly.
            RegisterTextItem(previewButton, StringTable.J1xn0ktl0sW(459162), StringTable.J1xn0ktl0sW(460474), StringTable.J1xn0ktl0sW(460530), OnStartTimer);
            RegisterTextItem(previewCloudButton, StringTable.J1xn0ktl0sW(459684), StringTable.J1xn0ktl0sW(460600), StringTable.J1xn0ktl0sW(460666), (EventHandler) Designer.cmdPreviewCloud.Invoke);

            RegisterImageItem(extraButtonAJ, 70, StringTable.J1xn0ktl0sW(460746), (EventHandler) Designer.cmdReportValidation.Invoke);
            RegisterImageItem(helpButton, 198, StringTable.J1xn0ktl0sW(460808), (EventHandler) Designer.cmdReportSettings.Invoke);

            string groupImage = StringTable.J1xn0ktl0sW(460868);
            AddTextItem(sizeButtonA, StringTable.J1xn0ktl0sW(460910), groupImage + StringTable.J1xn0ktl0sW(175824), (EventHandler) Designer.cmdChooseData.Invoke);
            AddTextItem(sizeButtonB, StringTable.J1xn0ktl0sW(460956), groupImage + StringTable.J1xn0ktl0sW(73656), (EventHandler) Designer.cmdAddData.Invoke);

            // format Pages
            groupImage = StringTable.J1xn0ktl0sW(459800);
            // This prefix comes from the same argument as tooltipKey in BuildEditMenu, so the page
            // items share that key prefix.
            RegisterImageItem(sizeButtonC, 10, groupImage + StringTable.J1xn0ktl0sW(461008), (EventHandler) Designer.cmdNewPage.Invoke);
            RegisterImageItem(sizeButtonD, 6, groupImage + StringTable.J1xn0ktl0sW(190886), (EventHandler) Designer.cmdCopyPage.Invoke);
            RegisterImageItem(sizeButtonE, 11, groupImage + StringTable.J1xn0ktl0sW(461026), (EventHandler) Designer.cmdNewDialog.Invoke);
            RegisterImageItem(sizeButtonF, 12, groupImage + StringTable.J1xn0ktl0sW(190906), (EventHandler) Designer.cmdDeletePage.Invoke);
            AddTextItem(sizeButtonG, StringTable.J1xn0ktl0sW(461048), groupImage + StringTable.J1xn0ktl0sW(190864), (EventHandler) Designer.cmdPageSetup.Invoke);

            groupImage = StringTable.J1xn0ktl0sW(461092);
            // sizeButtonH runs the form handler OnPageSetupClick, while sizeButtonG above runs the
            // cmdPageSetup command, so the two items take different code paths.
            AddTextItem(sizeButtonH, StringTable.J1xn0ktl0sW(461138), groupImage + StringTable.J1xn0ktl0sW(292362), OnPageSetupClick);
            AddTextItem(sizeButtonI, StringTable.J1xn0ktl0sW(461174), groupImage + StringTable.J1xn0ktl0sW(461216), OnDictionaryClick);

            // bands
            groupImage = StringTable.J1xn0ktl0sW(461242);
            // Each band check box gets its own toggle handler through AddItemWithClick; checkBoxF
            // differs in using OnOverlayCheckedChanged.
            AddItemWithClick(checkBoxA, groupImage + StringTable.J1xn0ktl0sW(180858), OnReportTitleToggle);
            AddItemWithClick(checkBoxB, groupImage + StringTable.J1xn0ktl0sW(181040), OnReportSummaryToggle);
            AddItemWithClick(checkBoxC, groupImage + StringTable.J1xn0ktl0sW(180834), OnPageHeaderToggle);
            AddItemWithClick(checkBoxG, groupImage + StringTable.J1xn0ktl0sW(181070), OnPageFooterToggle);
            AddItemWithClick(checkBoxD, groupImage + StringTable.J1xn0ktl0sW(180884), OnColumnHeaderToggle);
            AddItemWithClick(checkBoxE, groupImage + StringTable.J1xn0ktl0sW(181012), OnColumnFooterToggle);
            AddItemWithClick(checkBoxF, groupImage + StringTable.J1xn0ktl0sW(181108), OnOverlayCheckedChanged);

            // dpiTimer is created and subscribed but not started here. OnPreviewClick runs only
            // after other code calls Start, and then every 20 ms, about 50 times a second, until
            // the timer is stopped.
            dpiTimer = new System.Windows.Forms.Timer();
            dpiTimer.Interval = 20;
            dpiTimer.Tick += OnPreviewClick;
        }

        #endregion
    }
}
