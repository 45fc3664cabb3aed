/*
 * Handles the standard designer form's events and keeps its ribbon state in step with the
 * designer. Load restores the window and designer config and starts autosave. Closing asks the
 * designer to close every report first and cancels the close if it refuses; only then are the
 * window state and config saved. Closed resets the settings and stops autosave. Most ribbon
 * handlers flip their own button's checked state and pass the new value to
 * Designer.SelectedTextObjects or SelectedReportComponents. The two Update…MenuState methods
 * recompute enabled and checked flags from the current selection and settings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FastReport.Utils;
using System.Collections.Generic;
using FastReport.Design;
using FastReport.Forms;
using System.Drawing;
using System.Drawing.Design;
using FastReport.Design.PageDesigners.Page;
using System.Drawing.Printing;
using static FastReport.Utils.Config;
using FastReport.DevComponents.DotNetBar;

namespace FastReport.Design.StandardDesigner
{
	/// <summary>
	/// Standard designer form. Contains all menus, toolbars and other controls.
	/// </summary>
	public partial class DesignerForm : BaseForm, IDesignerPlugin
	{
        #region Public Methods

        /// <inheritdoc/>
        public override void UpdateDpiDependencies()
        {
            // The base form updates first, then the designer updates the controls it hosts on this
            // form, before the ribbon items here are resized.
            base.UpdateDpiDependencies();
            Designer.UpdateDpiDependencies(this);

            // Layout stays suspended while images and combo sizes change, so the ribbon is laid
            // out once at ResumeLayout at the end.
            ribbonControl.SuspendLayout();

            // update toolstrips and toolbars
            foreach (KeyValuePair<BaseItem, DesignerItemInfo> it in itemInfos)
            {
                ButtonItem bit = it.Key as ButtonItem;
                if (bit != null)
                {
                    // An item may have both an image index and a title. When the title is
                    // non-empty, its image is assigned second and replaces the one set from the
                    // index.
                    if (it.Value.ImageIndex != -1)
                        bit.Image = GetImage(it.Value.ImageIndex);
                    if (!String.IsNullOrEmpty(it.Value.GetTitle()))
                        bit.Image = GetImage(it.Value.GetTitle());
                }
            }

            // Fonts are updated before the font list is refilled, so the refilled list reflects
            // the updated fonts.
            reportProvider.UpdateFonts(this);
            reportProvider.FillFonts();
            // Widths and heights are written in logical units and converted for this form's
            // current DPI on every call.
            reportProvider.ComboWidth = UIUtils.LogicalToDevice(this, 110);

            pageProvider.ComboWidth = UIUtils.LogicalToDevice(this, 45);
            pageProvider.DropDownHeight = UIUtils.LogicalToDevice(this, 300);
            pageProvider.ItemHeight = UIUtils.LogicalToDevice(this, 14);

            miscProvider.ComboWidth = UIUtils.LogicalToDevice(this, 120);
            miscProvider.DropDownHeight = UIUtils.LogicalToDevice(this, 300);
            miscProvider.DropDownWidth = UIUtils.LogicalToDevice(this, 150);
            miscProvider.ItemHeight = UIUtils.LogicalToDevice(this, 14);

            ribbonBarFormat.Width += 1;
            arrangeBar.Width += 1;
            ribbonControl.ResumeLayout();
        }
        #endregion
        private void OnFormLoad(object sender, EventArgs e)
        {
            // RestoreFormState returns true when the default state applies. A restored window is
            // also treated as default when its left or top edge is more than 10 pixels off-screen,
            // for example Left = -50.
            bool defaultState = Storage.RestoreFormState(true);
            if (!defaultState)
            {
                if (Left < -10 || Top < -10)
                    defaultState = true;
            }
            // Config is restored after the position check and before the window is maximized for
            // the default case.
            Designer.RestoreConfig();
            if (defaultState)
                WindowState = FormWindowState.Maximized;

            // SetDefault is called like an event handler, with the designer as sender.
            DesignerSettings.SetDefault(Designer, EventArgs.Empty);
            Designer.StartAutoSave();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// When CloseAll returns false the close is cancelled, and neither the form state nor
			// the designer config is saved.
			if (!Designer.CloseAll())
			{
				e.Cancel = true;
				return;
			}
			Storage.SaveFormState();
			Designer.SaveConfig();
		}

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // Undoes the settings hook made in OnFormLoad and stops the autosave started there, so
            // both run only while the form exists.
            DesignerSettings.Reset(Designer, EventArgs.Empty);
            Designer.StopAutoSave();
        }

        private void OnRecentFilesMenuOpening(object sender, PopupOpenEventArgs e)
        {
            // Every ButtonItem is removed before rebuilding; other item types, such as separators,
            // stay. After a removal the next item shifts into slot i, so i-- makes the loop test
            // that slot again. With [separator, fileA, fileB], i = 1 removes fileA, fileB moves to
            // index 1, and it is tested next.
            for (int i = 0; i < fileItem.SubItems.Count; i++)
            {
                BaseItem item = fileItem.SubItems[i];
                if (item is ButtonItem)
                {
                    item.Dispose();
                    fileItem.SubItems.Remove(item);
                    i--;
                }
            }

            // The recent-file entries are added only when the command is enabled and the list has
            // entries. Otherwise the menu keeps only the non-button items left above.
            if (Designer.cmdRecentFiles.Enabled && Designer.RecentFiles.Count > 0)
            {
                // add all files from the list
                Designer.AddRecentFilesMenuSeparator();
                // Each new item is inserted at index 1, pushing earlier ones down, so the menu
                // shows the list in reverse. Files [a, b, c] appear as c, b, a.
                foreach (String file in Designer.RecentFiles)
                {
                    ButtonItem bi = new ButtonItem();
                    bi.ButtonStyle = eButtonStyle.ImageAndText;
                    bi.Text = Path.GetFileName(file);
                    // Text shows only the file name, while Tag and the tooltip keep the full path;
                    // OnRecentFileClick loads the file from Tag.
                    bi.Tag = file;
                    bi.Tooltip = file;
                    // Cloud files get their own image; other files have none.
                    if (Designer.cmdRecentFiles.IsCloudFile(file))
                    {
                        bi.Image = UIUtils.GetImage(Designer, 259);
                    }
                    bi.Click += new EventHandler(OnRecentFileClick);
                    fileItem.SubItems.Insert(1, bi);
                }
            }
        }

        private void OnRecentFileClick(object sender, EventArgs e)
        {
            // Loads the full path stored in the clicked item's Tag by OnRecentFilesMenuOpening.
            Designer.cmdRecentFiles.LoadFile((sender as ButtonItem).Tag as string);
        }

        private void UpdatePasteItem(object sender, EventArgs e)
        {
            // The insert button's enabled state copies the paste command's, so both enable and
            // disable together.
            insertButtonC.Enabled = Designer.cmdPaste.Enabled;
        }

        private void OnFontNameChanged(object sender, EventArgs e)
        {
            (Designer.GetActiveReportTab().GetActiveDesigner() as DesignerHosting.ActiveReportView).GetWorkspace().Focus();
            // Focus is moved back to the active report view's workspace on the line above before
            // the chosen font name is applied to every selected text object.
            Designer.SelectedTextObjects.SetFontName(reportProvider.FontName);
        }

		private void OnFontSizeChanged(object sender, EventArgs e)
        {
            (Designer.GetActiveReportTab().GetActiveDesigner() as DesignerHosting.ActiveReportView).GetWorkspace().Focus();
            // Works like OnFontNameChanged, using the size held by pageProvider.
            Designer.SelectedTextObjects.SetFontSize(pageProvider.FontSize);
        }

		private void OnBoldClick(object sender, EventArgs e)
        {
            // The button is toggled first and its new checked state is passed on, so checking it
            // adds bold and unchecking it removes bold. The italic and underline handlers below
            // follow the same pattern.
            pageButtonA.Checked = !pageButtonA.Checked;
            Designer.SelectedTextObjects.ToggleFontStyle(FontStyle.Bold, pageButtonA.Checked);
        }

		private void OnItalicClick(object sender, EventArgs e)
        {
            pageButtonB.Checked = !pageButtonB.Checked;
            Designer.SelectedTextObjects.ToggleFontStyle(FontStyle.Italic, pageButtonB.Checked);
        }

		private void OnUnderlineClick(object sender, EventArgs e)
        {
            pageButtonC.Checked = !pageButtonC.Checked;
            Designer.SelectedTextObjects.ToggleFontStyle(FontStyle.Underline, pageButtonC.Checked);
        }

        private void OnTextAlignLeftClick(object sender, EventArgs e)
        {
            // Alignment buttons are not toggles: each one sets a fixed horizontal or vertical
            // alignment on every selected text object.
            Designer.SelectedTextObjects.SetHAlign(HorzAlign.Left);
        }

        private void OnTextAlignCenterClick(object sender, EventArgs e)
        {
            Designer.SelectedTextObjects.SetHAlign(HorzAlign.Center);
        }

        private void OnTextAlignRightClick(object sender, EventArgs e)
        {
            Designer.SelectedTextObjects.SetHAlign(HorzAlign.Right);
        }

        private void OnAlignJustifyClick(object sender, EventArgs e)
        {
            Designer.SelectedTextObjects.SetHAlign(HorzAlign.Justify);
        }

        private void OnTextAlignTopClick(object sender, EventArgs e)
        {
            Designer.SelectedTextObjects.SetVAlign(VertAlign.Top);
        }

        private void OnTextAlignMiddleClick(object sender, EventArgs e)
        {
            Designer.SelectedTextObjects.SetVAlign(VertAlign.Center);
        }

        private void OnTextAlignBottomClick(object sender, EventArgs e)
        {
            Designer.SelectedTextObjects.SetVAlign(VertAlign.Bottom);
        }

        private void OnTextColorClick(object sender, EventArgs e)
        {
            // Applies the color currently held by dialogHelperPage, not one picked at click time.
            Designer.SelectedTextObjects.SetTextColor(dialogHelperPage.Color);
        }

        private void OnTextAngleClick(object sender, EventArgs e)
        {
            AnglePopup rotate = new AnglePopup(this.Designer.FindForm());
            // The popup starts at the first selected text object's angle. OnAngleChanged then
            // applies each new value to all selected text objects.
            rotate.Angle = this.Designer.SelectedTextObjects.First.Angle;
            rotate.AddAngleChangedHandler(new EventHandler(OnAngleChanged));
            // The popup opens at the bottom-right corner of ribbonBarFormat.
            rotate.Show(this, ribbonBarFormat.Right, ribbonBarFormat.Bottom);
        }

        private void OnAngleChanged(Object sender, EventArgs e)
        {
            this.Designer.SelectedTextObjects.SetAngle((sender as AnglePopup).Angle);
        }

        private void OnBorderTopClick(object sender, EventArgs e)
        {
            // Each border side button toggles itself and then adds or removes that side's line on
            // every selected report component.
            dialogButtonC.Checked = !dialogButtonC.Checked;
            Designer.SelectedReportComponents.ToggleLine(BorderLines.Top, dialogButtonC.Checked);
        }

		private void OnBorderBottomClick(object sender, EventArgs e)
        {
            dialogButtonD.Checked = !dialogButtonD.Checked;
            Designer.SelectedReportComponents.ToggleLine(BorderLines.Bottom, dialogButtonD.Checked);
        }

		private void OnBorderLeftClick(object sender, EventArgs e)
        {
            dialogButtonE.Checked = !dialogButtonE.Checked;
            Designer.SelectedReportComponents.ToggleLine(BorderLines.Left, dialogButtonE.Checked);
        }

		private void OnBorderRightClick(object sender, EventArgs e)
        {
            dialogButtonF.Checked = !dialogButtonF.Checked;
            Designer.SelectedReportComponents.ToggleLine(BorderLines.Right, dialogButtonF.Checked);
        }

		private void OnBorderAllClick(object sender, EventArgs e)
        {
            // All and None both pass BorderLines.All; only the true or false flag decides whether
            // the lines are added or removed.
            Designer.SelectedReportComponents.ToggleLine(BorderLines.All, true);
        }

		private void OnBorderNoneClick(object sender, EventArgs e)
        {
          Designer.SelectedReportComponents.ToggleLine(BorderLines.All, false);
        }

        private void OnLineColorClick(object sender, EventArgs e)
        {
            Designer.SelectedReportComponents.SetLineColor(dialogHelperB.Color);
        }

        private void OnFillColorClick(object sender, EventArgs e)
        {
            // The fill color comes from barStyleManager, and the line color above comes from
            // dialogHelperB.
            Designer.SelectedReportComponents.SetColor(barStyleManager.Color);
        }

        private void OnFillEditorClick(object sender, EventArgs e)
        {
            Designer.SelectedReportComponents.InvokeFillEditor();
        }

		private void OnLineWidthClick(object sender, EventArgs e)
        {
            // Width and style come from their own providers, toolSource and toolProvider, rather
            // than from the event.
            Designer.SelectedReportComponents.SetWidth(toolSource.LineWidth);
        }

		private void OnLineStyleClick(object sender, EventArgs e)
        {
            Designer.SelectedReportComponents.SetLineStyle(toolProvider.LineStyle);
        }

		private void OnBorderEditorClick(object sender, EventArgs e)
        {
            Designer.SelectedReportComponents.InvokeBorderEditor();
        }

        private void OnHighlightEditorClick(object sender, EventArgs e)
        {
            Designer.SelectedTextObjects.InvokeHighlightEditor();
        }

        private void OnFormatsClick(object sender, EventArgs e)
        {
            using (FormatEditors.FormatEditorDialog form = new FormatEditors.FormatEditorDialog())
            {
                // The applier gathers the cells to format from designerControl. After Update, its
                // first item seeds the dialog, and the chosen formats are written back only when
                // the dialog returns OK.
                CellFormatApplier applier = new CellFormatApplier(designerControl);
                applier.Update();
                form.SetTextObject(applier.First);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    applier.SetFormats(form.Formats);
                    // Marks the report modified with a localized description, which happens only
                    // for a confirmed dialog.
                    Designer.SetModified(null, Localization4.StringTable.GetString(15806));
                }
            }
        }

        private void OnStyleClick(object sender, EventArgs e)
        {
            (Designer.GetActiveReportTab().GetActiveDesigner() as DesignerHosting.ActiveReportView).GetWorkspace().Focus();
            // Like the font handlers, this focuses the workspace before applying miscProvider's
            // style to the selected components.
            Designer.SelectedReportComponents.SetStyle(miscProvider.Style);
        }

        private void OnStartTimer(object sender, EventArgs e)
        {
            // The timer started here is stopped in OnPreviewClick before preview runs.
            this.dpiTimer.Start();
        }

        private void OnPreviewClick(object sender, EventArgs e)
        {
            this.dpiTimer.Stop();
            // The click is passed on to the designer's preview command with the original sender
            // and arguments.
            Designer.cmdPreview.Invoke(sender, e);
        }

        private void OnPageSetupClick(object sender, EventArgs e)
        {
            using (BandTreeDesigner.BandTreeDialog form = new BandTreeDesigner.BandTreeDialog(Designer))
            {
                // Page is cast with as, so a page that is not a ReportPage reaches the dialog as
                // null.
                form.Page = this.Page as ReportPage;
                form.ShowDialog();
            }
        }

        private void OnDictionaryClick(object sender, EventArgs e)
        {
            using (ProcessAtForm form = new ProcessAtForm(Designer))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The report is marked modified only when the ProcessAtForm dialog closes with
                    // OK.
                    Designer.SetModified(null, Localization4.StringTable.GetString(143070));
                }
            }
        }

        private void OnReportTitleToggle(object sender, EventArgs e)
        {
            ReportPage page = this.Page as ReportPage;
            // When checked, a new band is created, assigned to the page and initialized by the
            // active view; when unchecked, the band is removed by setting it to null. UpdateBands
            // runs in both cases. The five handlers below follow the same pattern for their bands.
            if ((sender as CheckBoxItem).Checked)
            {
                page.ReportTitle = new ReportTitleBand();
                GetActiveView().InitializeBand(page.ReportTitle);
            }
            else page.ReportTitle = null;

            GetActiveView().UpdateBands();
        }

        private void OnReportSummaryToggle(object sender, EventArgs e)
        {
            ReportPage page = this.Page as ReportPage;
            if ((sender as CheckBoxItem).Checked)
            {
                page.ReportSummary = new ReportSummaryBand();
                GetActiveView().InitializeBand(page.ReportSummary);
            }
            else page.ReportSummary = null;
            GetActiveView().UpdateBands();
        }

        private void OnPageHeaderToggle(object sender, EventArgs e)
        {
            ReportPage page = this.Page as ReportPage;
            if ((sender as CheckBoxItem).Checked)
            {
                page.PageHeader = new PageHeaderBand();
                GetActiveView().InitializeBand(page.PageHeader);
            }
            else page.PageHeader = null;
            GetActiveView().UpdateBands();
        }

        private void OnPageFooterToggle(object sender, EventArgs e)
        {
            ReportPage page = this.Page as ReportPage;
            if ((sender as CheckBoxItem).Checked)
            {
                page.PageFooter = new PageFooterBand();
                GetActiveView().InitializeBand(page.PageFooter);
            }
            else page.PageFooter = null;
            GetActiveView().UpdateBands();
        }

        private void OnColumnHeaderToggle(object sender, EventArgs e)
        {
            ReportPage page = this.Page as ReportPage;
            if ((sender as CheckBoxItem).Checked)
            {
                page.ColumnHeader = new ColumnHeaderBand();
                GetActiveView().InitializeBand(page.ColumnHeader);
            }
            else page.ColumnHeader = null;
            GetActiveView().UpdateBands();
        }

        private void OnColumnFooterToggle(object sender, EventArgs e)
        {
            ReportPage page = this.Page as ReportPage;
            if ((sender as CheckBoxItem).Checked)
            {
                page.ColumnFooter = new ColumnFooterBand();
                GetActiveView().InitializeBand(page.ColumnFooter);
            }
            else page.ColumnFooter = null;
            GetActiveView().UpdateBands();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateSelectionMenuState()
        {
            // Three thresholds apply: selAny means one or more components, selMul means two or
            // more, and selMany means three or more.
            bool selAny = Designer.SelectedComponents.Count > 0;
            bool selMany = Designer.SelectedComponents.Count >= 3;
            bool selMul = Designer.SelectedComponents.Count > 1;
            // The move, resize and order flags come only from the first selected component, even
            // when several are selected.
            bool canClipboard = selAny && Designer.SelectedComponents.First.HasFlag(Flags.CanChangeOrder);
            bool canMove = selAny && Designer.SelectedComponents.First.HasFlag(Flags.CanMove);
            bool canResize = selAny && Designer.SelectedComponents.First.HasFlag(Flags.CanResize);

            // Each flag pairs a count threshold with a capability. For example, two components
            // whose first can move enable extraButtonD, but extraButtonQ stays disabled because it
            // needs three.
            extraButtonA.Enabled = selAny && canMove;
            extraButtonD.Enabled = selMul && canMove;
            extraButtonE.Enabled = selMul && canMove;
            extraButtonF.Enabled = selMul && canMove;
            extraButtonG.Enabled = selMul && canMove;
            extraButtonH.Enabled = selMul && canMove;
            extraButtonI.Enabled = selMul && canMove;
            extraButtonM.Enabled = selMul && canResize;
            extraButtonN.Enabled = selMul && canResize;
            extraButtonO.Enabled = selMul && canResize;
            extraButtonB.Enabled = selAny && canResize;
            extraButtonQ.Enabled = selMany && canMove;
            extraButtonR.Enabled = selMul && canMove;
            extraButtonS.Enabled = selMul && canMove;
            extraButtonT.Enabled = selMul && canMove;
            extraButtonU.Enabled = selMany && canMove;
            extraButtonV.Enabled = selMul && canMove;
            extraButtonW.Enabled = selMul && canMove;
            extraButtonX.Enabled = selMul && canMove;
            extraButtonJ.Enabled = selAny && canMove;
            extraButtonK.Enabled = selAny && canMove;
            extraButtonY.Enabled = canClipboard;
            extraButtonZ.Enabled = canClipboard;
            // The last two buttons copy the group and ungroup commands' enabled state instead of
            // the selection flags.
            extraButtonAA.Enabled = Designer.cmdGroup.Enabled;
            extraButtonAB.Enabled = Designer.cmdUngroup.Enabled;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateViewMenuState()
        {
            // Grid and snap options apply only while a report is selected; otherwise all five
            // check buttons are disabled.
            if (SelectedReportInfo() != null)
            {
                checkButtonA.Enabled = true;
                checkButtonB.Enabled = true;

                checkButtonA.Checked = DesignerEnvironment.DesignerSettings.ShowGrid;
                checkButtonB.Checked = DesignerEnvironment.DesignerSettings.SnapToGrid;

                checkButtonC.Enabled = true;
                bool snapToObjects = DesignerEnvironment.DesignerSettings.SnapToObjects;
                checkButtonC.Checked = snapToObjects;
                // Buttons D and E are enabled only while snapping to objects is off.
                checkButtonD.Enabled = !snapToObjects;
                checkButtonE.Enabled = !snapToObjects;
            }
            else
            {
                checkButtonA.Enabled = false;
                checkButtonB.Enabled = false;
                checkButtonC.Enabled = false;
                checkButtonD.Enabled = false;
                checkButtonE.Enabled = false;
            }

            // Tool window checks copy the current visibility of each window, so they match even
            // after a window is closed by other means.
            extraButtonAF.Checked = designerControl.PropertiesWindow.Visible;
            extraButtonAG.Checked = designerControl.GetDictionaryWindow().Visible;
            extraButtonAH.Checked = designerControl.ReportTreeWindow.Visible;
            extraButtonAI.Checked = designerControl.MessagesWindow.Visible;
            // Each unit item is checked when its unit matches the grid units, so at most one of
            // the four is checked.
            extraButtonAL.Checked = DesignerEnvironment.DesignerSettings.GridOptions.GetUnits() == PageUnits.Millimeters;
            centimetersItem.Checked = DesignerEnvironment.DesignerSettings.GridOptions.GetUnits() == PageUnits.Centimeters;
            inchesItem.Checked = DesignerEnvironment.DesignerSettings.GridOptions.GetUnits() == PageUnits.Inches;
            hundredthsOfInchItem.Checked = DesignerEnvironment.DesignerSettings.GridOptions.GetUnits() == PageUnits.HundrethsOfInch;
        }
	}
}
