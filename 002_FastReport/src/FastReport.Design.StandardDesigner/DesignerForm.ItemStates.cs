/*
 * Connects the designer form's menu and toolbar items to localized text and click handlers, and
 * refreshes their Enabled, Checked and Visible states from the current designer. The two Bind
 * methods pass each item to AddTextItem, AddImageItem or AddItemWithClick with a shared per-group
 * prefix joined to an item-specific string. The View binder also subscribes to the VisibleChanged
 * events of four tool windows. UpdateAllItemStates runs the file, edit, page, selection and view
 * refreshers in turn; each reads Designer command flags and the current selection when it is
 * called.
 */
using System.Runtime.CompilerServices;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;

namespace FastReport.Design.StandardDesigner;

public partial class DesignerForm
{
	/// <summary>
	/// Each call receives an item, either a caption string or an image index, a string built by
	/// prefix concatenation, and a handler. `text` is the prefix for the first group and is
	/// replaced partway through, so every later item uses the second prefix.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void BindMainMenuCommands()
	{
		string text = Localization4.StringTable.GetString(461274);
		AddTextItem(extraButtonA, Localization4.StringTable.GetString(461326), text + Localization4.StringTable.GetString(461374), this.OnAlignToGridClick);
		AddTextItem(extraButtonB, Localization4.StringTable.GetString(461400), text + Localization4.StringTable.GetString(461444), this.OnSizeToGridClick);
		AddImageItem(extraButtonD, 41, text + Localization4.StringTable.GetString(21796), this.OnAlignLeftClick);
		AddImageItem(extraButtonE, 42, text + Localization4.StringTable.GetString(145042), this.OnAlignCenterClick);
		AddImageItem(extraButtonF, 45, text + Localization4.StringTable.GetString(144028), this.OnAlignRightClick);
		AddImageItem(extraButtonG, 46, text + Localization4.StringTable.GetString(21808), this.OnAlignTopClick);
		AddImageItem(extraButtonH, 47, text + Localization4.StringTable.GetString(276496), this.OnAlignMiddleClick);
		AddImageItem(extraButtonI, 50, text + Localization4.StringTable.GetString(144042), this.OnAlignBottomClick);
		AddImageItem(extraButtonM, 83, text + Localization4.StringTable.GetString(461468), this.OnSameWidthClick);
		AddImageItem(extraButtonN, 84, text + Localization4.StringTable.GetString(461490), this.OnSameHeightClick);
		AddImageItem(extraButtonO, 91, text + Localization4.StringTable.GetString(461514), this.OnSameSizeClick);
		AddImageItem(extraButtonQ, 44, text + Localization4.StringTable.GetString(461534), this.OnSpaceHorizontallyClick);
		AddImageItem(extraButtonR, 92, text + Localization4.StringTable.GetString(461572), this.OnIncreaseHorizontalSpacingClick);
		AddImageItem(extraButtonS, 93, text + Localization4.StringTable.GetString(461626), this.OnDecreaseHorizontalSpacingClick);
		AddImageItem(extraButtonT, 94, text + Localization4.StringTable.GetString(461680), this.OnRemoveHorizontalSpacingClick);
		AddImageItem(extraButtonU, 49, text + Localization4.StringTable.GetString(461730), this.OnSpaceVerticallyClick);
		AddImageItem(extraButtonV, 95, text + Localization4.StringTable.GetString(461764), this.OnIncreaseVerticalSpacingClick);
		AddImageItem(extraButtonW, 96, text + Localization4.StringTable.GetString(461814), this.OnDecreaseVerticalSpacingClick);
		AddImageItem(extraButtonX, 97, text + Localization4.StringTable.GetString(461864), this.OnRemoveVerticalSpacingClick);
		AddImageItem(extraButtonJ, 43, text + Localization4.StringTable.GetString(461910), this.OnCenterHorizontallyClick);
		AddImageItem(extraButtonK, 48, text + Localization4.StringTable.GetString(461950), this.OnCenterVerticallyClick);
		// These two items, and the group items further down, are bound to the Invoke method of a
		// designer command rather than to a form method.
		AddTextItem(extraButtonY, Localization4.StringTable.GetString(461986), text + Localization4.StringTable.GetString(462036), this.Designer.cmdBringToFront.Invoke);
		AddTextItem(extraButtonZ, Localization4.StringTable.GetString(462064), text + Localization4.StringTable.GetString(462110), this.Designer.cmdSendToBack.Invoke);
		// These three items get an empty second string and a null handler, unlike the rest of the
		// group.
		AddTextItem(extraButtonC, Localization4.StringTable.GetString(462134), "", null);
		AddTextItem(extraButtonL, Localization4.StringTable.GetString(462178), "", null);
		AddTextItem(cutItem, Localization4.StringTable.GetString(462220), "", null);
		// Switching the prefix here means only the two grouping items below are built with it.
		text = Localization4.StringTable.GetString(459800);
		AddTextItem(extraButtonAA, Localization4.StringTable.GetString(462268), text + Localization4.StringTable.GetString(96206), this.Designer.cmdGroup.Invoke);
		AddTextItem(extraButtonAB, Localization4.StringTable.GetString(462304), text + Localization4.StringTable.GetString(462344), this.Designer.cmdUngroup.Invoke);
	}

	/// <summary>
	/// Binds View-menu items in three prefix groups: grid and undo toggles, tool-window toggles,
	/// and page-unit choices.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void BindViewMenuCommands()
	{
		string text = Localization4.StringTable.GetString(462362);
		AddTextItem(checkButtonA, Localization4.StringTable.GetString(462404), text + Localization4.StringTable.GetString(63256), this.OnShowGridChanged);
		AddTextItem(checkButtonB, Localization4.StringTable.GetString(462456), text + Localization4.StringTable.GetString(20642), this.OnSnapToGridChanged);
		AddItemWithClick(checkButtonC, text + Localization4.StringTable.GetString(462502), this.OnSnapToObjectsChanged);
		AddItemWithClick(checkButtonD, text + Localization4.StringTable.GetString(462526), this.OnUndoClick);
		AddItemWithClick(checkButtonE, text + Localization4.StringTable.GetString(462556), this.OnRedoClick);
		text = Localization4.StringTable.GetString(462586);
		AddTextItem(extraButtonAE, Localization4.StringTable.GetString(462630), "", null);
		AddImageItem(extraButtonAF, 68, text + Localization4.StringTable.GetString(163798), this.OnPropertiesWindowToggle);
		AddImageItem(extraButtonAG, 72, text + Localization4.StringTable.GetString(26278), this.OnDictionaryWindowToggle);
		AddImageItem(extraButtonAH, 189, text + Localization4.StringTable.GetString(462668), this.OnReportTreeWindowToggle);
		AddImageItem(extraButtonAI, 70, text + Localization4.StringTable.GetString(80426), this.OnMessagesWindowToggle);
		// Subscribing to VisibleChanged lets the four window items refresh their checks whenever a
		// window is shown or hidden, not only when its menu item is clicked. Each call to this
		// method adds another subscription.
		designerControl.PropertiesWindow.VisibleChanged += this.UpdatePropertiesItemChecked;
		designerControl.GetDictionaryWindow()
			.VisibleChanged += this.UpdateDictionaryItemChecked;
		designerControl.ReportTreeWindow.VisibleChanged += this.UpdateReportTreeItemChecked;
		designerControl.MessagesWindow.VisibleChanged += this.UpdateMessagesItemChecked;
		text = Localization4.StringTable.GetString(462692);
		// Unlike its neighbours, this item's second string is used without the prefix, and it gets
		// no handler.
		AddTextItem(extraButtonAK, Localization4.StringTable.GetString(462744), Localization4.StringTable.GetString(462778), null);
		// All four unit items share OnPageUnitsClick.
		AddItemWithClick(extraButtonAL, text + Localization4.StringTable.GetString(187674), this.OnPageUnitsClick);
		AddItemWithClick(centimetersItem, text + Localization4.StringTable.GetString(187618), this.OnPageUnitsClick);
		AddItemWithClick(inchesItem, text + Localization4.StringTable.GetString(187572), this.OnPageUnitsClick);
		AddItemWithClick(hundredthsOfInchItem, text + Localization4.StringTable.GetString(188740), this.OnPageUnitsClick);
	}

	/// <summary>
	/// Calls the five refreshers in a fixed order. Nothing is cached, so the items reflect designer
	/// state only as of the moment this runs.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void UpdateAllItemStates()
	{
		UpdateFileItems();
		UpdateEditItems();
		UpdatePageItems();
		UpdateSelectionMenuState();
		UpdateViewMenuState();
	}

	/// <summary>
	/// Mostly copies each command's Enabled flag onto its item. extraButtonAU and extraButtonAR are
	/// also shown only in MDI mode, but their Enabled flag is set in either mode.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void UpdateFileItems()
	{
		newButton.Enabled = Designer.cmdNew.Enabled;
		openButton.Enabled = Designer.cmdOpen.Enabled;
		saveButton.Enabled = Designer.cmdOpenPage.Enabled;
		extraButtonAU.Enabled = Designer.cmdClose.Enabled;
		extraButtonAU.Visible = Designer.MdiMode;
		closeButton.Enabled = Designer.cmdSave.Enabled;
		extraButtonAP.Enabled = Designer.cmdSaveAs.Enabled;
		extraButtonAQ.Enabled = Designer.cmdSaveWithRandomData.Enabled;
		extraButtonAR.Visible = Designer.MdiMode;
		extraButtonAR.Enabled = Designer.cmdSaveAll.Enabled;
		exitButton.Enabled = Designer.cmdPrinterSetup.Enabled;
		extraButtonAS.Enabled = Designer.cmdPreview.Enabled;
		extraButtonAT.Enabled = Designer.cmdPreviewCloud.Enabled;
		extraButtonAV.Enabled = Designer.cmdWelcome.Enabled;
		extraButtonAW.Enabled = Designer.cmdHelpContents.Enabled;
	}

	/// <summary>
	/// Refreshes edit, text-format, border, fill, style and polyline controls from the designer
	/// commands and the current selection.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void UpdateEditItems()
	{
		insertButtonA.Enabled = Designer.cmdUndo.Enabled;
		insertButtonB.Enabled = Designer.cmdRedo.Enabled;
		insertButtonE.Enabled = Designer.cmdCut.Enabled;
		insertButtonD.Enabled = Designer.cmdCopy.Enabled;
		insertButtonC.Enabled = Designer.cmdPaste.Enabled;
		insertButtonF.Enabled = Designer.cmdFormatPainter.Enabled;
		// This item's checked state mirrors whether format painting is active, separately from
		// whether the command can run.
		insertButtonF.Checked = Designer.FormatPainter;
		// One flag gates the font name, size, style, alignment and text-color controls together.
		bool enabled = Designer.SelectedTextObjects.Enabled;
		reportProvider.Enabled = enabled;
		pageProvider.Enabled = enabled;
		pageButtonA.Enabled = enabled;
		pageButtonB.Enabled = enabled;
		pageButtonC.Enabled = enabled;
		pageButtonD.Enabled = enabled;
		pageButtonE.Enabled = enabled;
		pageButtonF.Enabled = enabled;
		pageButtonG.Enabled = enabled;
		pageButtonH.Enabled = enabled;
		pageButtonI.Enabled = enabled;
		pageButtonJ.Enabled = enabled;
		dialogHelperPage.Enabled = enabled;
		pageButtonK.Enabled = enabled;
		// Only the first selected text object is read. For example, if two text objects are
		// selected and only the second is bold, pageButtonA stays unchecked.
		if (enabled)
		{
			TextObject first = Designer.SelectedTextObjects.First;
			reportProvider.FontName = first.Font.Name;
			pageProvider.FontSize = first.Font.Size;
			pageButtonA.Checked = first.Font.Bold;
			pageButtonB.Checked = first.Font.Italic;
			pageButtonC.Checked = first.Font.Underline;
			// HorzAlign holds one value, so at most one of pageButtonD through pageButtonG ends up
			// checked.
			pageButtonD.Checked = first.HorzAlign == HorzAlign.Left;
			pageButtonE.Checked = first.HorzAlign == HorzAlign.Center;
			pageButtonF.Checked = first.HorzAlign == HorzAlign.Right;
			pageButtonG.Checked = first.HorzAlign == HorzAlign.Justify;
			pageButtonH.Checked = first.VertAlign == VertAlign.Top;
			pageButtonI.Checked = first.VertAlign == VertAlign.Center;
			pageButtonJ.Checked = first.VertAlign == VertAlign.Bottom;
			// The text color is updated only for a SolidFill. With any other fill,
			// dialogHelperPage keeps whatever color it showed before.
			if (first.TextFill is SolidFill)
			{
				dialogHelperPage.Color = (first.TextFill as SolidFill).Color;
			}
		}
		else
		{
			// Only the check states are cleared here. The font name, size and color controls keep
			// their last values while disabled.
			pageButtonA.Checked = false;
			pageButtonB.Checked = false;
			pageButtonC.Checked = false;
			pageButtonD.Checked = false;
			pageButtonE.Checked = false;
			pageButtonF.Checked = false;
			pageButtonG.Checked = false;
			pageButtonH.Checked = false;
			pageButtonI.Checked = false;
			pageButtonJ.Checked = false;
		}
		enabled = Designer.SelectedReportComponents.Enabled;
		bool simpleBorder = Designer.SelectedReportComponents.SimpleBorder;
		bool borderEnabled = Designer.SelectedReportComponents.BorderEnabled;
		// The line-toggle buttons need an enabled selection with a non-simple, enabled border. For
		// example, Enabled true and SimpleBorder true give false, so all six are disabled.
		bool enabled2 = enabled && !simpleBorder && borderEnabled;
		dialogButtonC.Enabled = enabled2;
		dialogButtonD.Enabled = enabled2;
		dialogButtonE.Enabled = enabled2;
		dialogButtonF.Enabled = enabled2;
		dialogButtonA.Enabled = enabled2;
		dialogButtonB.Enabled = enabled2;
		// The fill controls depend on FillEnabled, not on border state.
		barStyleManager.Enabled = enabled && Designer.SelectedReportComponents.FillEnabled;
		dialogButtonH.Enabled = enabled && Designer.SelectedReportComponents.FillEnabled;
		// The border color, width and style controls need only borderEnabled, so they stay usable
		// for simple borders that the line toggles reject.
		dialogHelperB.Enabled = enabled && borderEnabled;
		toolSource.Enabled = enabled && borderEnabled;
		toolProvider.Enabled = enabled && borderEnabled;
		dialogButtonG.Enabled = enabled2;
		// Values come from the first selected component's Border. Lines is a flag set, so Top|Left
		// checks dialogButtonC and dialogButtonE and leaves the other two unchecked.
		if (enabled)
		{
			Border border = Designer.SelectedReportComponents.First.Border;
			dialogButtonC.Checked = (border.Lines & BorderLines.Top) != 0;
			dialogButtonD.Checked = (border.Lines & BorderLines.Bottom) != 0;
			dialogButtonE.Checked = (border.Lines & BorderLines.Left) != 0;
			dialogButtonF.Checked = (border.Lines & BorderLines.Right) != 0;
			dialogHelperB.Color = border.Color;
			// As with text color, the fill color is refreshed only for a SolidFill.
			if (Designer.SelectedReportComponents.First.Fill is SolidFill)
			{
				barStyleManager.Color = (Designer.SelectedReportComponents.First.Fill as SolidFill).Color;
			}
			toolSource.LineWidth = border.Width;
			toolProvider.LineStyle = border.Style;
		}
		viewButtonB.Enabled = Designer.SelectedTextObjects.Enabled;
		viewButtonA.Enabled = Designer.SelectedTextObjects.Enabled;
		imageButtonA.Enabled = Designer.cmdFind.Enabled;
		dataButtonA.Enabled = Designer.cmdReplace.Enabled;
		imageButtonB.Enabled = Designer.cmdSelectAll.Enabled;
		// miscProvider.Report is assigned even when nothing is selected. Style is read only when
		// there is a selection.
		enabled = Designer.SelectedReportComponents.Enabled;
		miscProvider.Enabled = enabled;
		miscProvider.Report = Designer.ActiveReport;
		if (enabled)
		{
			miscProvider.Style = Designer.SelectedReportComponents.First.Style;
		}
		// The polyline controls are enabled only for a single selected PolyLineObject. Two
		// polylines selected together, or one polyline plus another object, disables them.
		enabled = Designer.SelectedObjects.Count == 1 && Designer.SelectedObjects[0] is PolyLineObject;
		extraButtonAY.Enabled = enabled;
		extraButtonAZ.Enabled = enabled;
		extraButtonBB.Enabled = enabled;
		extraButtonBA.Enabled = enabled;
		extraButtonBC.Enabled = enabled;
		// With no single polyline selected, the checks are reset as if the mode were MoveAndScale,
		// which leaves extraButtonAY checked.
		if (!enabled)
		{
			UpdatePolygonModeChecks(PolyLineObject.PolygonSelectionMode.MoveAndScale);
			return;
		}
		PolyLineObject polyLineObject = Designer.SelectedObjects[0] as PolyLineObject;
		UpdatePolygonModeChecks(polyLineObject.SelectionMode);
	}

	/// <summary>
	/// Clears all five mode checks, then checks the one matching mode. A value not listed in the
	/// switch leaves all five unchecked.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void UpdatePolygonModeChecks(PolyLineObject.PolygonSelectionMode mode)
	{
		extraButtonAY.Checked = false;
		extraButtonAZ.Checked = false;
		extraButtonBB.Checked = false;
		extraButtonBA.Checked = false;
		extraButtonBC.Checked = false;
		switch (mode)
		{
		default:
			return;
		case PolyLineObject.PolygonSelectionMode.Normal:
			extraButtonAZ.Checked = true;
			return;
		case PolyLineObject.PolygonSelectionMode.AddBezier:
			extraButtonBB.Checked = true;
			return;
		case PolyLineObject.PolygonSelectionMode.AddToLine:
			extraButtonBA.Checked = true;
			return;
		case PolyLineObject.PolygonSelectionMode.Delete:
			extraButtonBC.Checked = true;
			return;
		case PolyLineObject.PolygonSelectionMode.MoveAndScale:
			extraButtonAY.Checked = true;
			return;
		}
	}

	/// <summary>
	/// Refreshes preview, data, page and band commands, the insert palette, and the band check
	/// boxes for the active page.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void UpdatePageItems()
	{
		previewButton.Enabled = Designer.cmdPreview.Enabled;
		previewCloudButton.Enabled = Designer.cmdPreviewCloud.Enabled;
		helpButton.Enabled = Designer.cmdReportSettings.Enabled;
		sizeButtonA.Enabled = Designer.cmdChooseData.Enabled;
		sizeButtonB.Enabled = Designer.cmdAddData.Enabled;
		sizeButtonC.Enabled = Designer.cmdNewPage.Enabled;
		sizeButtonD.Enabled = Designer.cmdCopyPage.Enabled;
		sizeButtonE.Enabled = Designer.cmdNewDialog.Enabled;
		sizeButtonF.Enabled = Designer.cmdDeletePage.Enabled;
		sizeButtonG.Enabled = Designer.cmdPageSetup.Enabled;
		// insertBar has two levels: its items each hold sub-items. Every sub-item is expected to
		// carry an ObjectInfo in Tag; if it does not, `as` yields null and reading Object throws.
		foreach (BaseItem column in insertBar.Items)
		{
			foreach (BaseItem item in column.SubItems)
			{
				// Dialog controls are visible only on a DialogPage, and every other object only on
				// a non-dialog page. For example, on a ReportPage a dialog item gets Visible false
				// and Enabled false, while a band object gets Visible true and Enabled true.
				bool control = typeof(FastReport.Dialog.DialogControl).IsAssignableFrom((item.Tag as ObjectInfo).Object);
				item.Visible = control == (Designer.ActivePage is FastReport.Dialog.DialogPage);
				// A non-dialog item is enabled only on a ReportPage, so on any other non-dialog
				// page type it is visible but disabled.
				item.Enabled = control ? item.Visible : Designer.ActivePage is ReportPage;
			}
		}
		bool enabled = Designer.cmdInsertBand.Enabled;
		sizeButtonH.Enabled = enabled;
		sizeButtonI.Enabled = enabled;
		ReportPage reportPage = null;
		// Any exception while reading Page leaves reportPage null, which sends control to the
		// branch that disables every band check box.
		try
		{
			reportPage = Page as ReportPage;
		}
		catch
		{
		}
		if (reportPage != null)
		{
			// On a page with a Subreport, the band check boxes are disabled but still show which
			// bands exist.
			bool flag = reportPage.Subreport != null;
			checkBoxA.Enabled = enabled && !flag;
			checkBoxB.Enabled = enabled && !flag;
			checkBoxC.Enabled = enabled && !flag;
			checkBoxG.Enabled = enabled && !flag;
			checkBoxD.Enabled = enabled && !flag;
			checkBoxE.Enabled = enabled && !flag;
			checkBoxF.Enabled = enabled && !flag;
			checkBoxA.Checked = reportPage.ReportTitle != null;
			checkBoxB.Checked = reportPage.ReportSummary != null;
			checkBoxC.Checked = reportPage.PageHeader != null;
			checkBoxG.Checked = reportPage.PageFooter != null;
			checkBoxD.Checked = reportPage.ColumnHeader != null;
			checkBoxE.Checked = reportPage.ColumnFooter != null;
			checkBoxF.Checked = reportPage.Overlay != null;
		}
		else
		{
			// Only Enabled is cleared here. The check marks keep their previous values.
			checkBoxA.Enabled = false;
			checkBoxB.Enabled = false;
			checkBoxC.Enabled = false;
			checkBoxG.Enabled = false;
			checkBoxD.Enabled = false;
			checkBoxE.Enabled = false;
			checkBoxF.Enabled = false;
		}
	}
}
