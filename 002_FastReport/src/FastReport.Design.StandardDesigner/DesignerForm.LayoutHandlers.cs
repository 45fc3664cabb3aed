/*
 * Runs the standard designer form's ribbon and toolbar commands and implements its designer plugin
 * members. The alignment, sizing and spacing handlers each pass the call to an operation on the
 * designer's SelectedComponents. The grid and snap toggles write the shared DesignerEnvironment
 * settings and then refresh the selected report. The window toggles switch the designer control's
 * tool windows on or off. The drag handlers accept a single file whose extension matches a
 * string-table entry and open it. SelectionChanged, Unlock, Localize and the units handler all end
 * in UpdateContent, which recomputes item states through UpdateAllItemStates.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FastReport.Utils;
using FastReport.Forms;
using FastReport.Design;
using System.ComponentModel;
using FastReport.DevComponents.DotNetBar;
using FastReport.Design.Toolbars;

namespace FastReport.Design.StandardDesigner
{
    public partial class DesignerForm : BaseForm, IDesignerPlugin
    {
        #region Protected Methods

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only when disposing is true, while base
            // disposal runs in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion // Protected Methods

        #region Event Handlers

        private void OnOverlayCheckedChanged(object sender, EventArgs e)
        {
            // The overlay is stored on the current page cast to ReportPage, and the checkbox state
            // decides whether a band is created or cleared.
            ReportPage page = Page as ReportPage;

            if ((sender as CheckBoxItem).Checked)
            {
                // A new OverlayBand replaces any existing one and is then initialized and selected
                // in the active view, so it is ready for editing at once.
                page.Overlay = new OverlayBand();
                GetActiveView().InitializeBand(page.Overlay);
                GetActiveView().SelectObject(page.Overlay);
            }
            else
            {
                // Unchecking removes the overlay by clearing the page's reference to it.
                page.Overlay = null;
            }

            // Both branches mark the active view modified, so adding or removing the overlay is
            // recorded as a change.
            GetActiveView().SetModified();
        }

        /// <summary>
        /// These handlers hold no layout logic of their own; each passes the call to the matching
        /// operation on the designer's current selection.
        /// </summary>
        private void OnAlignToGridClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.AlignToGrid();
        }

        private void OnAlignLeftClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.AlignLeft();
        }

        private void OnAlignCenterClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.AlignCenter();
        }

        private void OnAlignRightClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.AlignRight();
        }

        private void OnAlignTopClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.AlignTop();
        }

        private void OnAlignMiddleClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.AlignMiddle();
        }

        private void OnAlignBottomClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.AlignBottom();
        }

        private void OnSameWidthClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.SameWidth();
        }

        private void OnSameHeightClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.SameHeight();
        }

        private void OnSameSizeClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.SameSize();
        }

        private void OnCenterHorizontallyClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.CenterHorizontally();
        }

        private void OnCenterVerticallyClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.CenterVertically();
        }

        private void OnSizeToGridClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.SizeToGrid();
        }

        private void OnSpaceHorizontallyClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.SpaceHorizontally();
        }

        private void OnIncreaseHorizontalSpacingClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.IncreaseHorizontalSpacing();
        }

        private void OnDecreaseHorizontalSpacingClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.DecreaseHorizontalSpacing();
        }

        private void OnRemoveHorizontalSpacingClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.RemoveHorizontalSpacing();
        }

        private void OnSpaceVerticallyClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.SpaceVertically();
        }

        private void OnIncreaseVerticalSpacingClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.IncreaseVerticalSpacing();
        }

        private void OnDecreaseVerticalSpacingClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.DecreaseVerticalSpacing();
        }

        private void OnRemoveVerticalSpacingClick(object sender, EventArgs e)
        {
            Designer.SelectedComponents.RemoveVerticalSpacing();
        }

        private void OnShowGridChanged(object sender, EventArgs e)
        {
            // The grid flag is read from checkButtonA and written to the shared designer settings.
            // The refresh then redraws the selected report, so the change shows immediately.
            DesignerEnvironment.DesignerSettings.ShowGrid = checkButtonA.Checked;
            SelectedReportInfo().Refresh();
        }

        private void OnSnapToGridChanged(object sender, EventArgs e)
        {
            // The snap-to-grid flag comes from checkButtonB and goes into the same shared settings
            // object.
            DesignerEnvironment.DesignerSettings.SnapToGrid = checkButtonB.Checked;
            SelectedReportInfo().Refresh();
        }

        private void OnSnapToObjectsChanged(object sender, EventArgs e)
        {
            // The snap-to-objects flag comes from checkButtonC.
            DesignerEnvironment.DesignerSettings.SnapToObjects = checkButtonC.Checked;
            SelectedReportInfo().Refresh();
            // Unlike the other two toggles, this one also recomputes all item states after the
            // refresh.
            UpdateAllItemStates();
        }

        private void OnUndoClick(object sender, EventArgs e)
        {
            // The handler clears the horizontal guides of the selected report.
            SelectedReportInfo().DeleteHGuides();
        }

        private void OnRedoClick(object sender, EventArgs e)
        {
            // The handler clears the vertical guides of the selected report.
            SelectedReportInfo().DeleteVGuides();
        }

        private void OnMessagesWindowToggle(object sender, EventArgs e)
        {
            // Each window toggle reads the current Visible flag and calls the opposite of Hide or
            // Show, so repeated clicks alternate the window's visibility.
            if (designerControl.MessagesWindow.Visible)
                designerControl.MessagesWindow.Hide();
            else
                designerControl.MessagesWindow.Show();
        }

        private void OnReportTreeWindowToggle(object sender, EventArgs e)
        {
            if (designerControl.ReportTreeWindow.Visible)
                designerControl.ReportTreeWindow.Hide();
            else
                designerControl.ReportTreeWindow.Show();
        }

        private void OnDictionaryWindowToggle(object sender, EventArgs e)
        {
            // The dictionary window is fetched through a method call each time it is needed.
            if (designerControl.GetDictionaryWindow().Visible)
                designerControl.GetDictionaryWindow().Hide();
            else
                designerControl.GetDictionaryWindow().Show();
        }

        private void OnPropertiesWindowToggle(object sender, EventArgs e)
        {
            if (designerControl.PropertiesWindow.Visible)
                designerControl.PropertiesWindow.Hide();
            else
                designerControl.PropertiesWindow.Show();

        }

        private void OnPageUnitsClick(object sender, EventArgs args)
        {
            // The sender's identity picks the unit. extraButtonAL gives millimeters,
            // centimetersItem gives centimeters, inchesItem gives inches, and any other sender
            // falls through to hundredths of an inch.
            if (sender == extraButtonAL)
            {
                DesignerEnvironment.DesignerSettings.GridOptions.SetUnits(PageUnits.Millimeters);
            }
            else if (sender == centimetersItem)
            {
                DesignerEnvironment.DesignerSettings.GridOptions.SetUnits(PageUnits.Centimeters);
            }
            else if (sender == inchesItem)
            {
                DesignerEnvironment.DesignerSettings.GridOptions.SetUnits(PageUnits.Inches);
            }
            else
            {
                DesignerEnvironment.DesignerSettings.GridOptions.SetUnits(PageUnits.HundrethsOfInch);
            }
            // Item states are recomputed after the grid units change.
            UpdateContent();
        }

        private void OnFileDragEnter(object sender, DragEventArgs e)
        {
            // The drag data is read as a file list. If it is not a file drop, names is null and
            // the effect is left untouched, so the drop is not offered.
            string[] names = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Only a single file is accepted, and its extension is lowercased before it is
            // compared with a string-table entry. For example, dragging two files or one file with
            // another extension leaves the effect unset.
            if (names != null && names.Length == 1 && Path.GetExtension(names[0]).ToLower() == Localization4.StringTable.Get(262192))
            {
                e.Effect = DragDropEffects.Move;
            }            
        }

        private void OnFileDragDrop(object sender, DragEventArgs e)
        {
            string[] names = (string[])e.Data.GetData(DataFormats.FileDrop);
            // The drop repeats the count and extension test from OnFileDragEnter before anything
            // is opened.
            if (names.Length == 1 && Path.GetExtension(names[0]).ToLower() == Localization4.StringTable.Get(262192))
            {
                // The matching file is opened through the designer's open command, with false
                // passed as the second argument.
                Designer.cmdOpen.LoadFile(names[0], false);
            }
        }

        #region IDesignerPlugin Members


        /// <inheritdoc/>
        public string PluginName => Name;

        /// <inheritdoc/>
        public void SaveState()
        {

        }

        /// <inheritdoc/>
        public void RestoreState()
        {

        }

        /// <inheritdoc/>
        public void SelectionChanged()
        {
            // SelectionChanged, Unlock and Localize all route through UpdateContent, so item
            // states are recomputed from one place.
            UpdateContent();
        }

        /// <inheritdoc/>
        public void UpdateContent()
        {
            UpdateAllItemStates();
        }

        /// <inheritdoc/>
        public void Lock()
        {

        }

        /// <inheritdoc/>
        public void Unlock()
        {
            UpdateContent();
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            // Each item in itemInfos takes its text from its info's subtitle key. A null or empty
            // hint gives an empty tooltip instead of a resource lookup.
            foreach (var kvp in itemInfos)
            {
                kvp.Key.Text = Res.Get(kvp.Value.GetSubtitle());
                kvp.Key.Tooltip = string.IsNullOrEmpty(kvp.Value.GetHint()) ? "" : Res.Get(kvp.Value.GetHint());
            }

            // The remaining captions are resolved through a MyRes built from a string-table entry,
            // and each key also comes from the string table. The same key feeds reportTab and
            // reportBar, fileTab and ribbonBarExtra, and editTab and ribbonBarCheck.
            MyRes res = new MyRes(Localization4.StringTable.Get(462830));
            applicationButton.Text = res.Get(Localization4.StringTable.Get(47174));
            homeTab.Text = res.Get(Localization4.StringTable.Get(462864));
            reportTab.Text = res.Get(Localization4.StringTable.Get(46974));
            fileTab.Text = res.Get(Localization4.StringTable.Get(51164));
            editTab.Text = res.Get(Localization4.StringTable.Get(98844));
            pageLabel.Text = res.Get(Localization4.StringTable.Get(462876));

            reportBar.Text = res.Get(Localization4.StringTable.Get(46974));
            ribbonBarExtra.Text = res.Get(Localization4.StringTable.Get(51164));
            ribbonBarCheck.Text = res.Get(Localization4.StringTable.Get(98844));
            clipboardBar.Text = res.Get(Localization4.StringTable.Get(462892));
            ribbonBarFormat.Text = res.Get(Localization4.StringTable.Get(30592));
            insertBar.Text = res.Get(Localization4.StringTable.Get(462914));
            fileBar.Text = res.Get(Localization4.StringTable.Get(30898));
            arrangeBar.Text = res.Get(Localization4.StringTable.Get(26302));
            alignBar.Text = Res.Get(Localization4.StringTable.Get(462944));
            editBar.Text = res.Get(Localization4.StringTable.Get(462996));
            helpBar.Text = res.Get(Localization4.StringTable.Get(26944));
            ribbonBarAlign.Text = res.Get(Localization4.StringTable.Get(279598));
            ribbonBarLayout.Text = res.Get(Localization4.StringTable.Get(292362));
            extraButtonC.Text = res.Get(Localization4.StringTable.Get(272502));
            extraButtonL.Text = res.Get(Localization4.StringTable.Get(50994));
            cutItem.Text = res.Get(Localization4.StringTable.Get(30986));
            extraButtonAE.Text = res.Get(Localization4.StringTable.Get(463014));

            // Item states are recomputed once all texts have been replaced.
            UpdateContent();
        }

        /// <inheritdoc/>
        public FastReport.Forms.DesignerOptionsPage GetOptionsPage()
        {
            // Returning null means the form supplies no options page.
            return null;
        }

        /// <inheritdoc/>
        public void UpdateUIStyle()
        {
            // In ribbon mode the main menu is hidden and the ribbon is shown. Every bar in the bar
            // manager that is a DesignerToolbarBase is hidden, and other bars are left as they
            // are.
            if (Config.UseRibbon)
            {
                designerControl.ShowMainMenu = false;
                ribbonControl.Visible = true;
                foreach (Bar bar in designerControl.GetBarManager().Bars)
                {
                    if (bar is DesignerToolbarBase)
                        bar.Hide();
                }
            }
            else
            {
                // In menu mode the ribbon is hidden, but toolbars hidden by the ribbon branch are
                // not shown again here.
                designerControl.ShowMainMenu = true;
                ribbonControl.Visible = false;
            }

            // In both modes the designer control's current UI style is then applied to the three
            // styling helpers.
            dialogHelperPage.ApplyStyle(designerControl.UIStyle);
            barStyleManager.ApplyStyle(designerControl.UIStyle);
            dialogHelperB.ApplyStyle(designerControl.UIStyle);
        }
        #endregion

        #endregion // Event Handlers
    }
}
