/*
 * Connects the chart editor's controls to a report chart object and its underlying
 * DataVisualization chart. Most handlers read one control and write one property, then call
 * OnChanged. The property can sit on Chart, on the native chart, on the selected chart area, on
 * the current Axis or on the current CustomLabel. Most handlers return at once while isUpdating is
 * set, so LoadChart, LoadChartArea, LoadAxis and LoadCustomLabel can fill the controls without
 * their values being written back. Many combos cast SelectedIndex straight to an enum, so their
 * item order must match the enum's declaration order. Whole charts are loaded from files or
 * embedded templates, and saved to files, with the serializer set to its full content.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using FastReport;
using FastReport.Utils;
using FastReport.Data;
using FastReport.DataVisualization.Charting;
using ChartPropertyEditor;

namespace ChartEditor
{
	internal partial class ChartEditorControl : UserControl
	{
        /// <summary>
        /// Re-applies sizes and images that depend on the control's display scale. The list item
        /// height is passed through UIUtils.LogicalToDevice as a logical 14 rather than a fixed
        /// pixel count. The four font boxes and the title caption button all share image index 59.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyScaledImages()
        {
            stripLinesListBox.ItemHeight = FastReport.Utils.UIUtils.LogicalToDevice(this, 14);
            dataSourceTextButton.Image = FastReport.Utils.UIUtils.GetImage(this, 52);
            axisLabelFontBox.Image = FastReport.Utils.UIUtils.GetImage(this, 59);
            axisTitleFontBox.Image = FastReport.Utils.UIUtils.GetImage(this, 59);
            chartTitleFontBox.Image = FastReport.Utils.UIUtils.GetImage(this, 59);
            legendFontBox.Image = FastReport.Utils.UIUtils.GetImage(this, 59);
            titleCaptionButton.Image = FastReport.Utils.UIUtils.GetImage(this, 59);
}
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChartEditorControl()
        {
            // InitializeComponent must run first, because PopulateOptionLists fills controls that
            // only exist once the designer code has created them.
            InitializeComponent();
            PopulateOptionLists();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnDataSourceChanged(object a, EventArgs b)
        {
            // Skipped while the editor is loading its own values, so a programmatic selection does
            // not re-assign the data source.
            if (isUpdating) return;
            // Turns the selected combo entry, a data source name, into the report's data source
            // object. The combo is read by SelectedIndex, so a selection is expected here.
            DataSourceBase dt = Report.GetDataSource((string)dataSourceCombo.Items[dataSourceCombo.SelectedIndex]);
            // The same source object goes to the chart and to both auto-series combos, so all
            // three stay bound to one source.
            Chart.DataSource = dt;
            seriesColumnCombo.DataSource = dt;
            autoSeriesColorCombo.DataSource = dt;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnEditExpressionClick(object a, EventArgs b)
        {
            // Opens the expression editor on the current text and writes its result back to the
            // button. The chart's Filter itself is assigned in OnFilterChanged.
            dataSourceTextButton.Text = FastReport.Utils.Editors.EditExpression(Report, dataSourceTextButton.Text);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnFilterChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // The filter is taken from the button text, the same text the expression editor fills.
            Chart.Filter = dataSourceTextButton.Text;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSeriesColumnChanged(object a, EventArgs b)
        {
            // Unlike most handlers here, this one has no isUpdating check, so it also writes to
            // Chart whenever the combo text changes, including while values are being loaded.
            Chart.AutoSeriesColumn = seriesColumnCombo.Text;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSeriesColorChanged(object a, EventArgs b)
        {
            // Also has no isUpdating check, so a change made while loading is written to Chart and
            // reported through OnChanged.
            Chart.AutoSeriesColor = autoSeriesColorCombo.Text;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSeriesSortOrderChanged(object a, EventArgs b)
        {
            // SelectedIndex is cast directly to FastReport.SortOrder, so index 0 maps to the
            // enum's first member, index 1 to its second, and so on.
            Chart.AutoSeriesSortOrder = (FastReport.SortOrder)chartTypeCombo.SelectedIndex;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAlignXValuesChanged(object a, EventArgs b)
        {
            Chart.AlignXValues = alignXValuesCheck.Checked;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void LoadChartFromStream(Stream stream)
        {
            // Deserializes into a temporary chart, copies it into the native chart and then
            // disposes the temporary one. The native chart object keeps its identity, so
            // references held elsewhere stay valid.
            using (FastReport.DataVisualization.Charting.Chart chart1 = new FastReport.DataVisualization.Charting.Chart())
            {
                // Content is set to All before loading, matching OnSaveChartClick, so a chart
                // saved here loads back with every setting it had.
                chart1.Serializer.Content = FastReport.DataVisualization.Charting.SerializationContents.All;
                chart1.Serializer.Load(stream);
                ChartPropertyPanelBuilder.CopyChart(GetNativeChart(), chart1);
            }
            // LoadChart refreshes every control from the newly copied chart before OnChanged
            // reports the change.
            LoadChart();
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnTemplateSelected(object a, EventArgs b)
        {
            // Index 0 is excluded from template loading, so selecting the first entry leaves the
            // chart unchanged.
            if (isUpdating || stripLinesListBox.SelectedIndex == 0) return;
            string name = (string)stripLinesListBox.SelectedItem;
            // The resource name is built from a fixed prefix, the selected template name and a
            // fixed suffix. The stream is disposed after LoadChartFromStream has read it.
            using (Stream stream = ResourceLoader.GetStream(Localization4.StringTable.GetString(56536) + name + Localization4.StringTable.GetString(56556)))
            {
                LoadChartFromStream(stream);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DrawTemplateItem(object a, DrawItemEventArgs b)
        {
            // Owner-draw handler: the list holds raw template names, and each one is turned into a
            // localized caption only when drawn.
            b.DrawBackground();
            string s = stripLinesListBox.Items[b.Index].ToString();
            // The caption is looked up with Res.Get under a fixed key prefix plus the item's own
            // text.
            s = Res.Get(Localization4.StringTable.GetString(56568) + s);
            // TextRenderer draws at the item's top-left corner using the colors and font that
            // DrawItemEventArgs supplies for the selected or unselected state.
            TextRenderer.DrawText(b.Graphics, s, b.Font, b.Bounds.Location, b.ForeColor);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnOpenChartClick(object a, EventArgs b)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // Uses the same filter string as the save dialog, so both dialogs offer the same
                // file types.
                dlg.Filter = Res.Get(Localization4.StringTable.GetString(56688));
                // Cancelling the dialog leaves the chart untouched. Only OK opens the file,
                // read-only.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    using (FileStream stream = new FileStream(dlg.FileName, FileMode.Open, FileAccess.Read))
                    {
                        LoadChartFromStream(stream);
                    }
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSaveChartClick(object a, EventArgs b)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = Res.Get(Localization4.StringTable.GetString(56688));
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Content must be All before Save, or only part of the chart settings would be
                    // written. This matches what LoadChartFromStream expects to read.
                    GetNativeChart().Serializer.Content = FastReport.DataVisualization.Charting.SerializationContents.All;
                    // Saving calls no OnChanged, because the chart itself does not change.
                    GetNativeChart().Serializer.Save(dlg.FileName);
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnBackColorChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetNativeChart().BackColor = backColorBox.Color;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnBackSecondaryColorChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetNativeChart().BackSecondaryColor = backSecondaryColorBox.Color;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnBackGradientChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // SelectedIndex is cast to GradientStyle, so the combo entries must follow that enum's
            // order.
            GetNativeChart().BackGradientStyle = (FastReport.DataVisualization.Charting.GradientStyle)backGradientCombo.SelectedIndex;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnBackHatchChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // The index from axisLabelStyleCombo is what sets the native chart's BackHatchStyle
            // here.
            GetNativeChart().BackHatchStyle = (FastReport.DataVisualization.Charting.ChartHatchStyle)axisLabelStyleCombo.SelectedIndex;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnBorderSkinChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // BorderSkinStyle is chosen by position in borderSkinCombo.
            GetNativeChart().BorderSkin.SkinStyle = (BorderSkinStyle)borderSkinCombo.SelectedIndex;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnBorderlineColorChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // The native chart's BorderlineColor is taken from axisColorCombo.
            GetNativeChart().BorderlineColor = axisColorCombo.Color;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnBorderlineDashChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetNativeChart().BorderlineDashStyle = (FastReport.DataVisualization.Charting.ChartDashStyle)borderlineDashCombo.SelectedIndex;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnBorderlineWidthChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // NumericUpDown.Value is a decimal. The cast to int drops any fractional part, so 2.7
            // becomes 2.
            GetNativeChart().BorderlineWidth = (int)axisWidthUpDown.Value;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnPaletteChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // The palette is chosen by the position of axisCombo2's entry within
            // ChartColorPalette.
            GetNativeChart().Palette = (FastReport.DataVisualization.Charting.ChartColorPalette)axisCombo2.SelectedIndex;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnResetAreaStyle(object a, EventArgs b)
        {
            if (isUpdating) return;
            // Re-reads the selected area's current properties into the area controls. Nothing on
            // the chart changes, which is why OnChanged is not called.
            LoadChartArea();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAreaBackColorChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // All area handlers write to whichever area GetSelectedChartArea returns, so changing
            // the selection redirects later edits.
            GetSelectedChartArea().BackColor = areaBackColorBox.Color;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAreaBackSecondaryColorChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetSelectedChartArea().BackSecondaryColor = areaBackSecondaryColorBox.Color;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAreaBackGradientChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetSelectedChartArea().BackGradientStyle = (FastReport.DataVisualization.Charting.GradientStyle)areaBackGradientCombo.SelectedIndex;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAreaBackHatchChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetSelectedChartArea().BackHatchStyle = (FastReport.DataVisualization.Charting.ChartHatchStyle)areaHatchCombo.SelectedIndex;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAreaBorderColorChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetSelectedChartArea().BorderColor = areaBorderColorBox.Color;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAreaBorderDashChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetSelectedChartArea().BorderDashStyle = (FastReport.DataVisualization.Charting.ChartDashStyle)areaBorderDashCombo.SelectedIndex;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAreaBorderWidthChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetSelectedChartArea().BorderWidth = (int)areaBorderWidthUpDown.Value;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAreaShadowColorChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetSelectedChartArea().ShadowColor = areaShadowColorBox.Color;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAreaShadowOffsetChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // A decimal up-down value is truncated to int for ShadowOffset.
            GetSelectedChartArea().ShadowOffset = (int)areaShadowOffsetUpDown.Value;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnEnable3DChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // Only Enable3D is switched here. The other Area3DStyle values are kept as they are
            // while 3D is off.
            GetSelectedChartArea().Area3DStyle.Enable3D = area3DEnableCheck.Checked;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnInclinationChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // isUpdating is raised before the paired control is set. Setting that control raises
            // its own change event, and the guard above makes that nested call return. For
            // example, dragging inclinationTrack to 30 sets areaInclinationUpDown to 30, and the
            // nested call stops at the guard.
            isUpdating = true;
            // The sender decides the direction of the sync: the track bar copies into the up-down,
            // and the up-down copies into the track bar.
            if (a == inclinationTrack)
            {
                areaInclinationUpDown.Value = inclinationTrack.Value;
            }
            else
            {
                inclinationTrack.Value = (int)areaInclinationUpDown.Value;
            }
            // The chart is always set from the track bar, which now holds the same value as the
            // up-down in both branches.
            GetSelectedChartArea().Area3DStyle.Inclination = inclinationTrack.Value;
            // The flag is cleared before OnChanged, so handlers that run from OnChanged are not
            // suppressed.
            isUpdating = false;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnRotationChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // Same paired-control sync as inclination, but with legendHeightTrackBar and
            // areaRotationUpDown. The guard stops the second control's event from recursing.
            isUpdating = true;
            if (a == legendHeightTrackBar)
            {
                areaRotationUpDown.Value = legendHeightTrackBar.Value;
            }
            else
            {
                legendHeightTrackBar.Value = (int)areaRotationUpDown.Value;
            }
            // Rotation is always read from legendHeightTrackBar after the sync, so both controls
            // and the area end on one value.
            GetSelectedChartArea().Area3DStyle.Rotation = legendHeightTrackBar.Value;
            isUpdating = false;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnPerspectiveChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // Same paired-control sync again, here between legendWidthTrackBar and
            // areaPerspectiveUpDown.
            isUpdating = true;
            if (a == legendWidthTrackBar)
            {
                areaPerspectiveUpDown.Value = legendWidthTrackBar.Value;
            }
            else
            {
                legendWidthTrackBar.Value = (int)areaPerspectiveUpDown.Value;
            }
            // Perspective is taken from legendWidthTrackBar once both controls agree.
            GetSelectedChartArea().Area3DStyle.Perspective = legendWidthTrackBar.Value;
            isUpdating = false;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnWallWidthChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetSelectedChartArea().Area3DStyle.WallWidth = (int)areaWallWidthUpDown.Value;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnPointDepthChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetSelectedChartArea().Area3DStyle.PointDepth = (int)areaPointDepthUpDown.Value;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnLightStyleChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // LightStyle is chosen by the position of legendPositionCombo's entry within the
            // LightStyle enum.
            GetSelectedChartArea().Area3DStyle.LightStyle = (FastReport.DataVisualization.Charting.LightStyle)legendPositionCombo.SelectedIndex;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnIsClusteredChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            GetSelectedChartArea().Area3DStyle.IsClustered = areaClusteredCheck.Checked;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAxisSelectionChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // Reloads the axis controls for the newly chosen axis. Edits after this go to that
            // axis through the Axis property.
            LoadAxis();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnCopyAxisXStyle(object a, EventArgs b)
        {
            // Calls CopyAxis with the current Axis and the selected area's AxisX. Afterwards the
            // controls are reloaded so they show the resulting axis properties.
            ChartPropertyPanelBuilder.CopyAxis(Axis, GetSelectedChartArea().AxisX);
            LoadAxis();
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnCopyAxisStyle(object a, EventArgs b)
        {
            // axisCombo index 2 selects AxisX, and any other index selects AxisY, as the second
            // axis given to CopyAxis.
            Axis axis = axisCombo.SelectedIndex == 2 ? GetSelectedChartArea().AxisX : GetSelectedChartArea().AxisY;
            ChartPropertyPanelBuilder.CopyAxis(Axis, axis);
            LoadAxis();
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAxisEnabledChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // A checked box maps to AxisEnabled.Auto rather than True, so the chart itself decides
            // whether to show the axis. An unchecked box forces False.
            Axis.Enabled = axisEnabledCheck.Checked ? AxisEnabled.Auto : AxisEnabled.False;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnMarginVisibleChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            Axis.IsMarginVisible = axisMarginCheck.Checked;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnLogarithmicChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            Axis.IsLogarithmic = axisLogarithmicCheck.Checked;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnReversedChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            Axis.IsReversed = axisReversedCheck.Checked;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnIntervalChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // The decimal from the up-down is converted to double for Axis.Interval.
            Axis.Interval = (double)axisIntervalUpDown.Value;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnIntervalTypeChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // DateTimeIntervalType is taken by index, so the combo's order must follow the enum.
            Axis.IntervalType = (FastReport.DataVisualization.Charting.DateTimeIntervalType)axisIntervalTypeCombo.SelectedIndex;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnInterlacedChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            Axis.IsInterlaced = axisInterlacedCheck.Checked;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAxisLineColorChanged2(object a, EventArgs b)
        {
            if (isUpdating) return;
            Axis.LineColor = axisLineColorBox.Color;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAxisLineDashChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // ChartDashStyle is taken by the index of axisLineDashCombo.
            Axis.LineDashStyle = (ChartDashStyle)axisLineDashCombo.SelectedIndex;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAxisLineWidthChanged2(object a, EventArgs b)
        {
            if (isUpdating) return;
            Axis.LineWidth = (int)axisLineWidthUpDown.Value;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnInterlacedColorChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // InterlacedColor is read from customLabelTextColorCombo.
            Axis.InterlacedColor = customLabelTextColorCombo.Color;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnLabelEnabledChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            Axis.LabelStyle.Enabled = axisLabelEnabledCheck.Checked;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnLabelFormatChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            Axis.LabelStyle.Format = axisLabelFormatBox.Text;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnLabelFontClick(object a, EventArgs b)
        {
            using (FontDialog dlg = new FontDialog())
            {
                // The dialog opens on the current label font. Only OK writes the new font back,
                // along with its text form in axisLabelFontBox. Cancel changes nothing and calls
                // no OnChanged.
                dlg.Font = Axis.LabelStyle.Font;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Axis.LabelStyle.Font = dlg.Font;
                    axisLabelFontBox.Text = Converter.ToString(dlg.Font);
                    OnChanged();
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnLabelForeColorChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            Axis.LabelStyle.ForeColor = axisLabelColorBox.Color;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnLabelAngleChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // Angle comes from a decimal up-down, and the cast to int drops any fraction.
            Axis.LabelStyle.Angle = (int)axisLabelAngleUpDown.Value;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAxisTitleChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            Axis.Title = axisTitleBox.Text;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnTitleFontClick(object a, EventArgs b)
        {
            using (FontDialog dlg = new FontDialog())
            {
                // Works like the label font dialog: it starts from Axis.TitleFont and commits only
                // on OK.
                dlg.Font = Axis.TitleFont;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Axis.TitleFont = dlg.Font;
                    axisTitleFontBox.Text = Converter.ToString(dlg.Font);
                    OnChanged();
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnTitleForeColorChanged2(object a, EventArgs b)
        {
            if (isUpdating) return;
            Axis.TitleForeColor = axisTitleColorBox.Color;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnCustomLabelsChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // Refills the detail controls for the newly selected custom label. The chart itself is
            // not modified.
            LoadCustomLabel();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAddCustomLabel(object a, EventArgs b)
        {
            // A new label is appended both to Axis.CustomLabels and to customLabelList with a
            // placeholder caption. The list and the collection stay aligned by index, which
            // OnRemoveCustomLabel depends on.
            CustomLabel label = new CustomLabel();
            Axis.CustomLabels.Add(label);
            customLabelList.Items.Add(Res.Get(Localization4.StringTable.GetString(52566)));
            // Selecting the last entry makes the new label current in the list.
            customLabelList.SelectedIndex = customLabelList.Items.Count - 1;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnRemoveCustomLabel(object a, EventArgs b)
        {
            // Expects an item to be selected. The same index is removed from the list and from
            // Axis.CustomLabels because the two are aligned.
            int index = customLabelList.SelectedIndex;
            customLabelList.Items.RemoveAt(index);
            Axis.CustomLabels.RemoveAt(index);
            // Keeps a neighbouring item selected. For example, with three labels, removing index 2
            // leaves a count of 2, so the index drops to 1. Removing the only label drops it to
            // -1, and no selection is made.
            if (index >= customLabelList.Items.Count)
                index--;
            if (index >= 0)
                customLabelList.SelectedIndex = index;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnCustomLabelTextChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // Text, positions, row and color are written to the CustomLabel property, which the
            // editor uses as the current label.
            CustomLabel.Text = customLabelTextBox.Text;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnCustomLabelFromChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // FromPosition and ToPosition are doubles taken from decimal up-downs.
            CustomLabel.FromPosition = (double)customLabelFromUpDown.Value;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnCustomLabelToChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            CustomLabel.ToPosition = (double)customLabelToUpDown.Value;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnCustomLabelRowChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            // RowIndex comes from the up-down truncated to int.
            CustomLabel.RowIndex = (int)customLabelRowUpDown.Value;
            OnChanged();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnCustomLabelForeColorChanged(object a, EventArgs b)
        {
            if (isUpdating) return;
            CustomLabel.ForeColor = customLabelForeColorBox.Color;
            OnChanged();
        }
    }
}
