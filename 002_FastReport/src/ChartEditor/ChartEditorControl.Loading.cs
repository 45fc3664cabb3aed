/*
 * Copies the current settings of a report chart and its underlying chart object into the editor's
 * form controls. LoadChart fills the data binding, chart appearance, legend and title pages.
 * LoadChartArea fills the fields of the selected chart area and then rebuilds the axis list.
 * LoadAxis fills one axis and ends by refreshing its grid, tick marks, strip line and custom
 * label. Each loader raises isUpdating while it writes into controls and lowers it when done, so
 * code that reads the flag can tell these writes from user edits. OnChanged forwards a change
 * notification to changedHandler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using FastReport;
using FastReport.Data;
using FastReport.Utils;
using FastReport.DataVisualization.Charting;
using FastReport.Design;
using FastReport.Editor;

namespace ChartEditor
{
    internal partial class ChartEditorControl : UserControl
    {
        /// <summary>
        /// Main function for refresh data in form controls.
        /// </summary>
        private void LoadChart()
        {
            // The flag stays raised through the whole refill, including the button recolouring
            // done by UpdateLegendButtons and UpdateTitleButtons, and is lowered only at the very
            // end.
            isUpdating = true;

            // Item 0 is the localized "no data source" entry and stays selected unless a listed
            // source matches the chart. Any later index i refers to the i-th enabled data source
            // in Report.Dictionary.AllObjects order.
            dataSourceCombo.Items.Clear();
            dataSourceCombo.Items.Add(Res.Get("DataVisualization,ChartCustomizeForm,Page1,NoDataSource"));
            dataSourceCombo.SelectedIndex = 0;
            foreach (object obj in Report.Dictionary.AllObjects)
            {
                // Disabled data sources are never added, so a chart bound to a disabled source
                // leaves the combo on the "no data source" entry.
                if (obj is DataSourceBase && (obj as DataSourceBase).Enabled)
                {
                    dataSourceCombo.Items.Add((obj as DataSourceBase).Alias);
                    // Matching is by reference against Chart.DataSource, and the selection moves
                    // to the item just added, which is the last one at that moment.
                    if (Chart.DataSource == obj)
                        dataSourceCombo.SelectedIndex = dataSourceCombo.Items.Count - 1;
                }
            }

            dataSourceTextButton.Text = Chart.Filter;
            seriesColumnCombo.Report = Report;
            seriesColumnCombo.Text = Chart.AutoSeriesColumn;

            autoSeriesColorCombo.Report = Report;
            autoSeriesColorCombo.Text = Chart.AutoSeriesColor;

            // Each enum-to-index cast in this file assumes the combo lists its items in the enum's
            // declaration order. An index at or past the item count makes ComboBox throw
            // ArgumentOutOfRangeException.
            chartTypeCombo.SelectedIndex = (int)Chart.AutoSeriesSortOrder;
            alignXValuesCheck.Checked = Chart.AlignXValues;
            autoSeriesForceCheck.Checked = Chart.AutoSeriesForce;

            backColorBox.Color = GetNativeChart().BackColor;
            backSecondaryColorBox.Color = GetNativeChart().BackSecondaryColor;
            backGradientCombo.SelectedIndex = (int)GetNativeChart().BackGradientStyle;
            axisLabelStyleCombo.SelectedIndex = (int)GetNativeChart().BackHatchStyle;
            borderSkinCombo.SelectedIndex = (int)GetNativeChart().BorderSkin.SkinStyle;
            axisColorCombo.Color = GetNativeChart().BorderlineColor;
            borderlineDashCombo.SelectedIndex = (int)GetNativeChart().BorderlineDashStyle;
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the converted number
            // lies outside the control's Minimum and Maximum. The same holds for every decimal
            // assignment in this file.
            axisWidthUpDown.Value = (decimal)GetNativeChart().BorderlineWidth;
            axisCombo2.SelectedIndex = (int)GetNativeChart().Palette;

            // With no legend, the whole page is disabled and its controls keep whatever values
            // they held before.
            if (Legend == null)
            {
                legendPage.Enabled = false;
            }
            else
            {
                legendPage.Enabled = true;
                legendEnabledCheck.Checked = Legend.Enabled;
                customLabelListCombo.SelectedIndex = (int)Legend.LegendStyle;
                UpdateLegendButtons();
                // The box is ticked only when the legend is docked inside a chart area and
                // DockedToChartArea equals Const.NoName. A legend docked inside a named area shows
                // as unticked.
                legendDockedInsideCheck.Checked = Legend.IsDockedInsideChartArea && (Legend.DockedToChartArea == Const.NoName);
                legendBackColorBox.Color = Legend.BackColor;
                legendBackSecondaryColorBox.Color = Legend.BackSecondaryColor;
                legendAlignCombo.SelectedIndex = (int)Legend.BackGradientStyle;
                legendHatchCombo.SelectedIndex = (int)Legend.BackHatchStyle;
                legendBorderColorBox.Color = Legend.BorderColor;
                legendBorderDashCombo.SelectedIndex = (int)Legend.BorderDashStyle;
                legendBorderWidthUpDown.Value = (decimal)Legend.BorderWidth;
                legendBackColorCombo.Color = Legend.ShadowColor;
                legendMarginUpDown.Value = (decimal)Legend.ShadowOffset;
                legendFontBox.Text = Converter.ToString(Legend.Font);
                legendForeColorBox.Color = Legend.ForeColor;
            }
            // As with the legend, a missing title disables the page and leaves its controls
            // unrefreshed.
            if (Title == null)
            {
                titlePage.Enabled = false;
            }
            else
            {
                titlePage.Enabled = true;
                showBorderCheckBox.Checked = Title.Visible;
                seriesNameTextBox.Text = Title.Text;
                seriesStyleCombo.SelectedIndex = (int)Title.TextOrientation;
                seriesCombo.SelectedIndex = (int)Title.TextStyle;
                UpdateTitleButtons();
                // Same rule as for the legend: docked inside and DockedToChartArea equal to
                // Const.NoName.
                titleDockedInsideCheck.Checked = Title.IsDockedInsideChartArea && (Title.DockedToChartArea == Const.NoName);
                titleBackColorBox.Color = Title.BackColor;
                titleBackSecondaryColorBox.Color = Title.BackSecondaryColor;
                titleBackGradientCombo.SelectedIndex = (int)Title.BackGradientStyle;
                titleAlignCombo.SelectedIndex = (int)Title.BackHatchStyle;
                titleBorderColorBox.Color = Title.BorderColor;
                titleBorderDashCombo.SelectedIndex = (int)Title.BorderDashStyle;
                titleBorderWidthUpDown.Value = (decimal)Title.BorderWidth;
                titleBackColorCombo.Color = Title.ShadowColor;
                titleOffsetUpDown.Value = (decimal)Title.ShadowOffset;
                titleCaptionButton.Text = Converter.ToString(Title.Font);
                titleCaptionColorCombo.Color = Title.ForeColor;
            }
            
            isUpdating = false;
        }

        /// <summary>
        /// Turns orange the one position button whose Tag equals Docking * 3 + Alignment and sets
        /// every other button to ButtonFace. The tags are thus read as rows of three alignment
        /// columns per docking value. Each Tag must hold an integer string, or int.Parse throws.
        /// Example: docking value 2 and alignment value 1 give 2 * 3 + 1 = 7, so only the button
        /// tagged 7 is highlighted.
        /// </summary>
        private void UpdateLegendButtons()
        {
            Button[] buttons = new Button[] { legendPositionButton1,
                legendPositionButton2,
                legendColorButton,
                legendClearButton,
                legendMoveDownButton,
                legendPositionButton6,
                legendBorderButton,
                legendFontButton,
                legendEditButton,
                legendPositionButton10,
                legendMoveUpButton,
                legendAddButton};
            // Legend is used here without a null check. LoadChart calls this method only in its
            // branch where Legend is not null.
            int index = (int)Legend.Docking * 3 + (int)Legend.Alignment;
            foreach (Button btn in buttons)
            {
                btn.BackColor = (int.Parse(btn.Tag.ToString()) == index) ? Color.Orange : SystemColors.ButtonFace;
            }
        }

        /// <summary>
        /// Works like UpdateLegendButtons, but the column comes from the horizontal part of the
        /// title's ContentAlignment and the vertical part is ignored. Example: BottomRight maps to
        /// column 2, and with docking value 1 the index is 1 * 3 + 2 = 5.
        /// </summary>
        private void UpdateTitleButtons()
        {
            Button[] buttons = new Button[] { titleEditButton,
                titleClearButton,
                titleMoveDownButton,
                titleAddButton,
                titlePositionButton5,
                titleColorButton,
                titlePositionButton7,
                titleMoveUpButton,
                titlePositionButton9,
                titleMarkerButton,
                titleBorderButton,
                titleFontButton};
            // An alignment matching none of the nine listed cases keeps column 0, the left column.
            int align = 0;
            switch (Title.Alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    align = 0;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    align = 1;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    align = 2;
                    break;
            }
            int index = (int)Title.Docking * 3 + align;
            foreach (Button btn in buttons)
            {
                btn.BackColor = (int.Parse(btn.Tag.ToString()) == index) ? Color.Orange : SystemColors.ButtonFace;
            }
        }

        /// <summary>
        /// Every value is read through GetSelectedChartArea(). Inclination, rotation and
        /// perspective are each written both to a track bar and to an up-down. TrackBar.Value
        /// throws ArgumentOutOfRangeException outside its Minimum and Maximum, as NumericUpDown
        /// does.
        /// </summary>
        private void LoadChartArea()
        {
            isUpdating = true;
            {
                areaBackColorBox.Color = GetSelectedChartArea().BackColor;
                areaBackSecondaryColorBox.Color = GetSelectedChartArea().BackSecondaryColor;
                areaBackGradientCombo.SelectedIndex = (int)GetSelectedChartArea().BackGradientStyle;
                areaHatchCombo.SelectedIndex = (int)GetSelectedChartArea().BackHatchStyle;
                areaBorderColorBox.Color = GetSelectedChartArea().BorderColor;
                areaBorderDashCombo.SelectedIndex = (int)GetSelectedChartArea().BorderDashStyle;
                areaBorderWidthUpDown.Value = (decimal)GetSelectedChartArea().BorderWidth;
                areaShadowColorBox.Color = GetSelectedChartArea().ShadowColor;
                areaShadowOffsetUpDown.Value = (decimal)GetSelectedChartArea().ShadowOffset;
                area3DEnableCheck.Checked = GetSelectedChartArea().Area3DStyle.Enable3D;
                inclinationTrack.Value = GetSelectedChartArea().Area3DStyle.Inclination;
                areaInclinationUpDown.Value = (decimal)GetSelectedChartArea().Area3DStyle.Inclination;
                legendHeightTrackBar.Value = GetSelectedChartArea().Area3DStyle.Rotation;
                areaRotationUpDown.Value = (decimal)GetSelectedChartArea().Area3DStyle.Rotation;
                legendWidthTrackBar.Value = GetSelectedChartArea().Area3DStyle.Perspective;
                areaPerspectiveUpDown.Value = (decimal)GetSelectedChartArea().Area3DStyle.Perspective;
                areaWallWidthUpDown.Value = (decimal)GetSelectedChartArea().Area3DStyle.WallWidth;
                areaPointDepthUpDown.Value = (decimal)GetSelectedChartArea().Area3DStyle.PointDepth;
                legendPositionCombo.SelectedIndex = (int)GetSelectedChartArea().Area3DStyle.LightStyle;
                areaClusteredCheck.Checked = GetSelectedChartArea().Area3DStyle.IsClustered;
            }
            // The flag is lowered before LoadAxisList runs, so the axis combo is refilled and its
            // first item selected with isUpdating false.
            isUpdating = false;
            // The axis list is rebuilt after the area fields so that the axis combo shows the axes
            // of the newly loaded area.
            LoadAxisList();
        }

        private void LoadAxis()
        {
            isUpdating = true;
            {
                // Any value other than AxisEnabled.False ticks the box, so the check box cannot
                // show a difference between the non-False states.
                axisEnabledCheck.Checked = (Axis.Enabled == AxisEnabled.False ? false : true);
                axisMarginCheck.Checked = Axis.IsMarginVisible;
                axisLogarithmicCheck.Checked = Axis.IsLogarithmic;
                axisReversedCheck.Checked = Axis.IsReversed;
                axisIntervalUpDown.Value = (decimal)Axis.Interval;
                axisIntervalTypeCombo.SelectedIndex = (int)Axis.IntervalType;
                axisLineColorBox.Color = Axis.LineColor;
                axisLineDashCombo.SelectedIndex = (int)Axis.LineDashStyle;
                axisLineWidthUpDown.Value = (decimal)Axis.LineWidth;
                axisInterlacedCheck.Checked = Axis.IsInterlaced;
                customLabelTextColorCombo.Color = Axis.InterlacedColor;
                axisLabelEnabledCheck.Checked = Axis.LabelStyle.Enabled;
                axisLabelFormatBox.Text = Axis.LabelStyle.Format;
                axisLabelFontBox.Text = Converter.ToString(Axis.LabelStyle.Font);
                axisLabelColorBox.Color = Axis.LabelStyle.ForeColor;
                axisLabelAngleUpDown.Value = (decimal)Axis.LabelStyle.Angle;
                axisTitleBox.Text = Axis.Title;
                axisTitleFontBox.Text = Converter.ToString(Axis.TitleFont);
                axisTitleColorBox.Color = Axis.TitleForeColor;

                // Both combos go back to their first entry each time an axis is loaded; the
                // earlier choice is not kept.
                gridTypeCombo.SelectedIndex = 0;
                labelModeCombo.SelectedIndex = 0;
                // Every custom label is listed under the same localized caption, so entries differ
                // only by position. A list index matches the index in Axis.CustomLabels, and the
                // first entry is selected when there is at least one.
                customLabelList.Items.Clear();
                foreach (CustomLabel cLabel in Axis.CustomLabels)
                {
                    customLabelList.Items.Add(Res.Get("DataVisualization,ChartCustomizeForm,Page10,CustomLables"));
                }
                if (customLabelList.Items.Count > 0)
                    customLabelList.SelectedIndex = 0;

                // Strip lines follow the same rule: identical captions, position-matched to
                // Axis.StripLines, with the first selected when any exist.
                stripLineList.Items.Clear();
                foreach (StripLine sLine in Axis.StripLines)
                {
                    stripLineList.Items.Add(Res.Get("DataVisualization,ChartCustomizeForm,Page11,StripLines"));
                }
                if (stripLineList.Items.Count > 0)
                    stripLineList.SelectedIndex = 0;
            }
            // The flag is lowered before the four sub-loaders run, and each of them raises and
            // lowers it on its own.
            isUpdating = false;
            // Move-down shows only when axis index 1 is selected, and move-up only for indices
            // above 1. With index 0 neither button is visible.
            customLabelMoveDownButton.Visible = (axisCombo.SelectedIndex == 1);
            customLabelMoveUpButton.Visible = (axisCombo.SelectedIndex > 1);
            
            LoadGrid();
            LoadTickMarks();
            LoadStripLine();
            LoadCustomLabel();
        }

        /// <summary>
        /// Grid is dereferenced without a null check, so a grid must exist for the current axis
        /// when this runs.
        /// </summary>
        private void LoadGrid()
        {
            isUpdating = true;
            enableLogScaleCheckBox.Checked = Grid.Enabled;
            gridLineColorBox.Color = Grid.LineColor;
            gridLineDashCombo.SelectedIndex = (int)Grid.LineDashStyle;
            gridLineWidthUpDown2.Value = (decimal)Grid.LineWidth;

            isUpdating = false;
        }

        private void LoadTickMarks()
        {
            isUpdating = true;

            // Each field is read through a fresh GetSelectedTickMark() call rather than a single
            // cached reference.
            showMinorGridCheckBox.Checked = GetSelectedTickMark().Enabled;
            tickMarkAlignCombo.SelectedIndex = (int)GetSelectedTickMark().TickMarkStyle;
            tickMarkWidthUpDown.Value = (decimal)GetSelectedTickMark().Size;
            gridBorderColorCombo.Color = GetSelectedTickMark().LineColor;
            tickGridDashCombo.SelectedIndex = (int)GetSelectedTickMark().LineDashStyle;
            gridLineWidthUpDown.Value = (decimal)GetSelectedTickMark().LineWidth;

            isUpdating = false;
        }
        #region CustomLabels
        private void LoadCustomLabel()
        {
            isUpdating = true;

            // With no custom label, the panel is disabled and its fields keep their previous
            // values.
            if (CustomLabel == null)
            {
                customLabelPanel.Enabled = false;
            }
            else
            {
                customLabelPanel.Enabled = true;
                
                customLabelTextBox.Text = CustomLabel.Text;
                customLabelFromUpDown.Value = (decimal)CustomLabel.FromPosition;
                customLabelToUpDown.Value = (decimal)CustomLabel.ToPosition;
                // RowIndex is converted to decimal for the up-down and is subject to the same
                // Minimum and Maximum range rule.
                customLabelRowUpDown.Value = (decimal)CustomLabel.RowIndex;
                customLabelForeColorBox.Color = CustomLabel.ForeColor;
                customLabelMarkColorBox.Color = CustomLabel.MarkColor;
                customLabelMarkCombo.SelectedIndex = (int)CustomLabel.LabelMark;
            }

            isUpdating = false;
        }
        #endregion CustomLabels

        #region StripLines
        private void LoadStripLine()
        {
            isUpdating = true;

            // With no strip line, all strip line tabs are disabled and their controls are not
            // refreshed.
            if (GetSelectedStripLine() == null)
            {
                stripLineTabs.Enabled = false;
            }
            else
            {
                stripLineTabs.Enabled = true;
                customLabelWidthUpDown.Value = (decimal)GetSelectedStripLine().IntervalOffset;
                stripLineWidthUpDown.Value = (decimal)GetSelectedStripLine().StripWidth;
                stripIntervalUpDown.Value = (decimal)GetSelectedStripLine().Interval;
                // These three combos are offset by one, so combo item 0 corresponds to enum value
                // 1. An enum value of 0 gives index -1, which leaves the combo with no selection.
                customLabelAngleCombo.SelectedIndex = (int)GetSelectedStripLine().IntervalOffsetType - 1;
                customLabelFormatCombo.SelectedIndex = (int)GetSelectedStripLine().StripWidthType - 1;
                customLabelAlignCombo.SelectedIndex = (int)GetSelectedStripLine().IntervalType - 1;
                customLabelBorderColorCombo.Color = GetSelectedStripLine().BackColor;
                customLabelBackColorCombo.Color = GetSelectedStripLine().BackSecondaryColor;
                stripGradientCombo.SelectedIndex = (int)GetSelectedStripLine().BackGradientStyle;
                stripHatchCombo.SelectedIndex = (int)GetSelectedStripLine().BackHatchStyle;
                customLabelColorCombo.Color = GetSelectedStripLine().BorderColor;
                stripBorderDashCombo.SelectedIndex = (int)GetSelectedStripLine().BorderDashStyle;
                customLabelOffsetUpDown.Value = (decimal)GetSelectedStripLine().BorderWidth;
                customLabelTextBox2.Text = GetSelectedStripLine().Text;
                stripFontBox.Text = Converter.ToString(GetSelectedStripLine().Font);
                customLabelValueColorCombo.Color = GetSelectedStripLine().ForeColor;
                customLabelFormatStyleCombo.SelectedIndex = (int)GetSelectedStripLine().TextAlignment;
                customLabelValueCombo.SelectedIndex = (int)GetSelectedStripLine().TextLineAlignment;
                customLabelFormatFieldCombo.SelectedIndex = (int)GetSelectedStripLine().TextOrientation;
            }
            isUpdating = false;
        }
        #endregion StripLines

        /// <summary>
        /// Rebuilds the chart area combo from the names in GetNativeChart().ChartAreas and selects
        /// the first area when there is one. The axes pages and the grid page are enabled only if
        /// at least one area exists. Unlike the other loaders, it does not touch isUpdating.
        /// </summary>
        public void LoadChartAreaList()
        {
            chartAreaCombo.Items.Clear();
            foreach (ChartArea area in GetNativeChart().ChartAreas)
            {
                chartAreaCombo.Items.Add(area.Name);
            }
            // LoadAxisList later sets axesPage.Enabled again from the axis count of the selected
            // area, so this value for axesPage can be overwritten.
            axesPage.Enabled = axesPage2.Enabled = gridPage.Enabled = chartAreaCombo.Items.Count > 0;
            if (chartAreaCombo.Items.Count > 0)
                chartAreaCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the axis combo from the names of GetSelectedChartArea().Axes and selects the
        /// first axis when any exist. If the area has no axes, the axes page is disabled.
        /// </summary>
        private void LoadAxisList()
        {
            axisCombo.Items.Clear();
            foreach (Axis axis in GetSelectedChartArea().Axes)
            {
                axisCombo.Items.Add(axis.Name);
            }
            axesPage.Enabled = axisCombo.Items.Count > 0;
            if (axisCombo.Items.Count > 0)
                axisCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Invokes changedHandler with this control and EventArgs.Empty when a handler is set. When
        /// it is null, nothing happens.
        /// </summary>
        private void OnChanged()
        {
            if (changedHandler != null)
                changedHandler(this, EventArgs.Empty);
        }
    }
}
