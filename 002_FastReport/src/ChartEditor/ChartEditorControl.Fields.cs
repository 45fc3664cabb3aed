/*
 * Holds the state of a chart editor panel: the chart object being edited, a list of change
 * handlers, and every designer control on its pages. The pages cover the general, series, axes,
 * grid, legend and title settings. Assigning Chart stores the object and then calls LoadChart. The
 * private accessors below turn the current picks in the combo boxes and list boxes into live chart
 * elements. They chain from the selected chart area to its axis, and from that axis to its grid,
 * tick mark, strip line or custom label, so the chart must be set and the area and axis combos
 * filled before any of them is read. The handler methods update the shared delegate field with a
 * compare-and-swap retry loop, not a lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using FastReport.Utils;
using System.Threading;
using FastReport.Format;
using FastReport.Design.PageDesigners;
using FastReport.Design;
using System.Windows.Forms;
using FastReport.Controls;
using FastReport.MSChart;
using FastReport.DataVisualization.Charting;

namespace ChartEditor
{
  internal partial class ChartEditorControl : UserControl
  {
    /// <summary>
    /// Multicast delegate built up only through AddPageChangedHandler and RemovePageChangedHandler.
    /// It is null while no handler is attached, and it is replaced as a whole on each change rather
    /// than modified in place.
    /// </summary>
    private EventHandler changedHandler;
    /// <summary>
    /// The report object being edited, set through Chart. GetNativeChart, Report and every accessor
    /// built on them dereference this field, so they throw until a chart has been assigned.
    /// </summary>
    private FastReport.MSChart.MSChartObject chartObject;
    private bool isUpdating;
    private IContainer components;
    /// <summary>
    /// Page container for the editor tabs. Its ActivePageIndex is exposed unchanged through
    /// GetActivePageIndex and SetActivePageIndex.
    /// </summary>
    private PageControl pageControl;
    private PageControlPage generalPage;
    private System.Windows.Forms.ComboBox chartTypeCombo;
    private System.Windows.Forms.Label seriesTypeLabel;
    private DataColumnComboBox xColumnCombo;
    private System.Windows.Forms.Label xDataLabel;
    private DataColumnComboBox seriesColumnCombo;
    private System.Windows.Forms.Label seriesColumnLabel;
    private TextBoxButton dataSourceTextButton;
    private System.Windows.Forms.Label dataSourceLabel;
    private System.Windows.Forms.Label valueFieldLabel;
    private System.Windows.Forms.ComboBox dataSourceCombo;
    private PageControlPage seriesPage;
    private PageControlPage axesPage2;
    private PageControlPage gridPage;
    private PageControlPage axesPage;
    private PageControlPage legendPage;
    private PageControlPage titlePage;
    private LabelLine seriesSeparatorLine;
    private LabelLine axisSeparatorLine;
    private System.Windows.Forms.ComboBox axisCombo2;
    private System.Windows.Forms.Label axisLabel;
    private System.Windows.Forms.Label axisTitleLabel;
    private LabelLine axisTitleSeparatorLine;
    private System.Windows.Forms.ComboBox axisLabelStyleCombo;
    private LabelLine labelStyleSeparatorLine;
    private System.Windows.Forms.NumericUpDown axisWidthUpDown;
    private ColorComboBox axisColorCombo;
    private ColorComboBox backColorBox;
    private ColorComboBox backSecondaryColorBox;
    private System.Windows.Forms.ComboBox backHatchCombo;
    private System.Windows.Forms.Label gridStyleLabel;
    private System.Windows.Forms.ComboBox backGradientCombo;
    private System.Windows.Forms.Label tickMarkStyleLabel;
    private System.Windows.Forms.Label gridLabel;
    private System.Windows.Forms.Label tickLabel;
    private System.Windows.Forms.Label intervalLabel;
    private System.Windows.Forms.Label offsetLabel;
    private System.Windows.Forms.Label markLabel;
    private System.Windows.Forms.ComboBox borderSkinCombo;
    private System.Windows.Forms.Label stripLineLabel;
    private System.Windows.Forms.ListBox stripLinesListBox;
    private System.Windows.Forms.ComboBox areaHatchCombo;
    private LabelLine stripLineSeparatorLine;
    private LabelLine stripLinesSeparatorLine;
    private System.Windows.Forms.NumericUpDown areaShadowOffsetUpDown;
    private System.Windows.Forms.NumericUpDown areaBorderWidthUpDown;
    private ColorComboBox areaShadowColorBox;
    private ColorComboBox areaBorderColorBox;
    private ColorComboBox areaBackColorBox;
    private ColorComboBox areaBackSecondaryColorBox;
    private System.Windows.Forms.ComboBox areaBorderDashCombo;
    private System.Windows.Forms.Label areaBorderLabel;
    private System.Windows.Forms.ComboBox areaBackGradientCombo;
    private System.Windows.Forms.Label customLabelFontLabel;
    private System.Windows.Forms.Label customLabelPositionLabel;
    private System.Windows.Forms.Label customLabelFromLabel;
    private System.Windows.Forms.Label customLabelToLabel;
    private System.Windows.Forms.Label customLabelColorLabel;
    private System.Windows.Forms.Label customLabelAngleLabel;
    private System.Windows.Forms.Label customLabelStyleLabel;
    private System.Windows.Forms.Label customLabelMarkLabel;
    /// <summary>
    /// The text of the selected item is used as a chart area name by GetSelectedChartArea, so its
    /// items must match the names in ChartAreas.
    /// </summary>
    private System.Windows.Forms.ComboBox chartAreaCombo;
    private System.Windows.Forms.Label chartAreaLabel;
    private LabelLine chartAreaSeparatorLine;
    private System.Windows.Forms.TrackBar inclinationTrack;
    private LabelLine transparencySeparatorLine;
    private System.Windows.Forms.Label transparencyLabel;
    private System.Windows.Forms.ComboBox legendPositionCombo;
    private System.Windows.Forms.Label legendPositionLabel;
    private System.Windows.Forms.TrackBar legendWidthTrackBar;
    private System.Windows.Forms.TrackBar legendHeightTrackBar;
    private System.Windows.Forms.Label legendSizeLabel;
    private System.Windows.Forms.Label legendTextLabel2;
    private LabelLine legendSeparatorLine;
    /// <summary>
    /// SelectedIndex is used directly as an index into the selected area's Axes collection, so the
    /// items must be listed in the same order as that collection.
    /// </summary>
    private System.Windows.Forms.ComboBox axisCombo;
    private System.Windows.Forms.Label axisIndexLabel;
    private LabelLine axisIndexSeparatorLine;
    private System.Windows.Forms.TabControl axisTabControl;
    private System.Windows.Forms.TabPage axisGeneralTabPage;
    private System.Windows.Forms.TabPage axisLabelsTabPage;
    private System.Windows.Forms.TabPage axisGridTabPage;
    private System.Windows.Forms.TabPage axisTickTabPage;
    private LabelLine gridSeparatorLine;
    private LabelLine tickSeparatorLine;
    private System.Windows.Forms.NumericUpDown axisLineWidthUpDown;
    private ColorComboBox axisLineColorBox;
    private System.Windows.Forms.ComboBox axisLineDashCombo;
    private System.Windows.Forms.Label gridLineStyleLabel;
    private System.Windows.Forms.Label gridIntervalLabel;
    private System.Windows.Forms.Label gridColorLabel;
    private System.Windows.Forms.TabPage gridDetailsTabPage;
    private System.Windows.Forms.NumericUpDown gridLineWidthUpDown2;
    private ColorComboBox gridLineColorBox;
    private System.Windows.Forms.ComboBox gridLineDashCombo;
    private System.Windows.Forms.Label tickLengthLabel;
    private System.Windows.Forms.Label tickSizeLabel;
    private System.Windows.Forms.Label tickIntervalLabel;
    private LabelLine tickIntervalSeparatorLine;
    /// <summary>
    /// Read by Grid, where index 0 selects the major grid and any other index selects the minor
    /// grid.
    /// </summary>
    private System.Windows.Forms.ComboBox gridTypeCombo;
    private System.Windows.Forms.Label gridTypeLabel;
    private System.Windows.Forms.NumericUpDown gridLineWidthUpDown;
    private ColorComboBox gridBorderColorCombo;
    private System.Windows.Forms.ComboBox tickGridDashCombo;
    private System.Windows.Forms.Label tickLabelStyleLabel;
    private System.Windows.Forms.Label tickMarkTypeLabel;
    private System.Windows.Forms.Label tickMarkSizeLabel;
    private LabelLine tickMarkSeparatorLine;
    /// <summary>
    /// Read by GetSelectedTickMark, where index 0 selects the major tick mark and any other index
    /// selects the minor one.
    /// </summary>
    private System.Windows.Forms.ComboBox labelModeCombo;
    private System.Windows.Forms.Label tickMarkWidthLabel;
    private System.Windows.Forms.NumericUpDown tickMarkWidthUpDown;
    private System.Windows.Forms.ComboBox tickMarkAlignCombo;
    private System.Windows.Forms.Label tickMarkAlignLabel;
    private System.Windows.Forms.Label axisMarkLabel;
    private LabelLine axisMarkSeparatorLine;
    private System.Windows.Forms.Button stripLineAddButton;
    private System.Windows.Forms.Button stripLineRemoveButton;
    /// <summary>
    /// Rows are mapped by position onto Axis.StripLines in GetSelectedStripLine, so the list has to
    /// be refilled whenever that collection changes.
    /// </summary>
    private System.Windows.Forms.ListBox stripLineList;
    private System.Windows.Forms.ComboBox stripHatchCombo;
    private System.Windows.Forms.NumericUpDown stripLineWidthUpDown;
    private System.Windows.Forms.NumericUpDown customLabelWidthUpDown;
    private ColorComboBox customLabelBorderColorCombo;
    private ColorComboBox customLabelBackColorCombo;
    private System.Windows.Forms.Label customLabelBorderLabel;
    private System.Windows.Forms.Label customLabelBackLabel;
    private System.Windows.Forms.ComboBox customLabelBorderStyleCombo;
    private System.Windows.Forms.Label customLabelBorderStyleLabel;
    private System.Windows.Forms.Label customLabelWidthLabel;
    private System.Windows.Forms.Label customLabelIntervalLabel;
    private System.Windows.Forms.Label customLabelTextColorLabel;
    private ColorComboBox customLabelTextColorCombo;
    private System.Windows.Forms.Label customLabelFontSizeLabel;
    private System.Windows.Forms.NumericUpDown customLabelFontSizeUpDown;
    private System.Windows.Forms.Label customLabelAlignLabel;
    private System.Windows.Forms.ComboBox customLabelAlignCombo;
    private System.Windows.Forms.ComboBox customLabelFormatCombo;
    private System.Windows.Forms.ComboBox customLabelAngleCombo;
    private System.Windows.Forms.Panel previewPanel;
    private System.Windows.Forms.TabControl customLabelTabControl;
    private System.Windows.Forms.TabPage customLabelGeneralTabPage;
    private System.Windows.Forms.TabPage customLabelFontTabPage;
    private System.Windows.Forms.TabPage customLabelFormatTabPage;
    private LabelLine customLabelSeparatorLine;
    private ColorComboBox customLabelColorCombo;
    private System.Windows.Forms.ComboBox customLabelAnchorCombo;
    private System.Windows.Forms.Label customLabelAnchorLabel;
    private System.Windows.Forms.NumericUpDown customLabelOffsetUpDown;
    private System.Windows.Forms.Label customLabelOffsetLabel;
    private System.Windows.Forms.Label customLabelFontNameLabel;
    private TextBoxButton customLabelFontBox;
    private System.Windows.Forms.TextBox customLabelTextBox2;
    private System.Windows.Forms.Label customLabelTextBoxLabel;
    private System.Windows.Forms.Label customLabelValueLabel;
    private ColorComboBox customLabelValueColorCombo;
    private System.Windows.Forms.ComboBox customLabelValueCombo;
    private System.Windows.Forms.Label customLabelValueFormatLabel;
    private System.Windows.Forms.Label customLabelFormatLabel;
    private System.Windows.Forms.ComboBox customLabelFormatStyleCombo;
    private System.Windows.Forms.Label customLabelFormatStyleLabel;
    private System.Windows.Forms.ComboBox customLabelFormatFieldCombo;
    private System.Windows.Forms.Label customLabelFormatFieldLabel;
    private System.Windows.Forms.Button customLabelAddButton;
    private System.Windows.Forms.Button customLabelRemoveButton;
    private LabelLine customLabelFormatSeparatorLine;
    private System.Windows.Forms.Button customLabelMoveUpButton;
    private System.Windows.Forms.Button customLabelMoveDownButton;
    private LabelLine customLabelButtonSeparatorLine;
    private System.Windows.Forms.Label customLabelListLabel;
    private LabelLine customLabelListSeparatorLine;
    private System.Windows.Forms.ComboBox customLabelListCombo;
    private System.Windows.Forms.TabControl legendTabControl;
    private System.Windows.Forms.TabPage legendGeneralTabPage;
    private System.Windows.Forms.TabPage legendItemsTabPage;
    private System.Windows.Forms.Button legendAddButton;
    private System.Windows.Forms.Button legendPositionButton6;
    private System.Windows.Forms.Button legendMoveUpButton;
    private System.Windows.Forms.Button legendMoveDownButton;
    private System.Windows.Forms.Button legendPositionButton10;
    private System.Windows.Forms.Button legendClearButton;
    private System.Windows.Forms.Button legendEditButton;
    private System.Windows.Forms.Button legendFontButton;
    private System.Windows.Forms.Button legendColorButton;
    private System.Windows.Forms.Button legendBorderButton;
    private System.Windows.Forms.Button legendPositionButton2;
    private System.Windows.Forms.Button legendPositionButton4;
    private System.Windows.Forms.Label legendNameLabel;
    private LabelLine legendNameSeparatorLine;
    private System.Windows.Forms.ComboBox legendNameCombo;
    private LabelLine legendPositionSeparatorLine;
    private LabelLine legendSizeSeparatorLine;
    private System.Windows.Forms.NumericUpDown legendMarginUpDown;
    private System.Windows.Forms.NumericUpDown legendBorderWidthUpDown;
    private ColorComboBox legendBackColorCombo;
    private ColorComboBox legendBorderColorBox;
    private ColorComboBox legendBackColorBox;
    private ColorComboBox legendBackSecondaryColorBox;
    private System.Windows.Forms.ComboBox legendBorderDashCombo;
    private System.Windows.Forms.Label legendDockLabel;
    private System.Windows.Forms.ComboBox legendAlignCombo;
    private System.Windows.Forms.Label legendAlignLabel;
    private System.Windows.Forms.Label legendMarginLabel;
    private System.Windows.Forms.Label legendSpacingLabel;
    private System.Windows.Forms.Label legendBorderLabel;
    private System.Windows.Forms.Label legendShadowLabel;
    private System.Windows.Forms.Label legendTextLabel;
    private System.Windows.Forms.Label legendFontLabel;
    private System.Windows.Forms.Label legendColorLabel;
    private TextBoxButton legendFontBox;
    private ColorComboBox legendForeColorBox;
    private System.Windows.Forms.Label titleLabel;
    private System.Windows.Forms.Label titleTextLabel;
    private LabelLine titleSeparatorLine;
    private System.Windows.Forms.TabControl titleTabControl;
    private System.Windows.Forms.TabPage titleGeneralTabPage;
    private System.Windows.Forms.Label titleFontNameLabel;
    private LabelLine titleFontSeparatorLine;
    private System.Windows.Forms.Button titleFontButton;
    private System.Windows.Forms.Button titleColorButton;
    private System.Windows.Forms.Button titleBorderButton;
    private System.Windows.Forms.Button titlePositionButton5;
    private System.Windows.Forms.Button titleMarkerButton;
    private System.Windows.Forms.Button titleAddButton;
    private System.Windows.Forms.Button titlePositionButton9;
    private System.Windows.Forms.Button titleMoveUpButton;
    private System.Windows.Forms.Button titleMoveDownButton;
    private System.Windows.Forms.Button titlePositionButton7;
    private System.Windows.Forms.Button titleClearButton;
    private System.Windows.Forms.Button titleEditButton;
    private System.Windows.Forms.Label titleFontLabel;
    private System.Windows.Forms.TabPage titleDetailsTabPage;
    private TextBoxButton titleCaptionButton;
    private ColorComboBox titleCaptionColorCombo;
    private System.Windows.Forms.Label titleCaptionLabel;
    private System.Windows.Forms.Label titleAlignLabel;
    private System.Windows.Forms.ComboBox titleAlignCombo;
    private LabelLine titleAlignSeparatorLine;
    private LabelLine titleDockSeparatorLine;
    private LabelLine titleOffsetSeparatorLine;
    private System.Windows.Forms.NumericUpDown titleOffsetUpDown;
    private System.Windows.Forms.NumericUpDown titleBorderWidthUpDown;
    private ColorComboBox titleBackColorCombo;
    private ColorComboBox titleBorderColorBox;
    private ColorComboBox titleBackColorBox;
    private ColorComboBox titleBackSecondaryColorBox;
    private System.Windows.Forms.ComboBox titleBorderDashCombo;
    private System.Windows.Forms.Label titleDockLabel;
    private System.Windows.Forms.ComboBox titleBackGradientCombo;
    private System.Windows.Forms.Label titleDockSideLabel;
    private System.Windows.Forms.Label titleFontSizeLabel;
    private System.Windows.Forms.Label titleFontStyleLabel;
    private System.Windows.Forms.Label titleBorderLabel;
    private System.Windows.Forms.Label titleOffsetLabel;
    private System.Windows.Forms.Label titleBackGradientLabel;
    private System.Windows.Forms.Label titleShadowLabel;
    private System.Windows.Forms.Label titleBackLabel;
    private LabelLine seriesPointSeparatorLine;
    private System.Windows.Forms.ComboBox seriesCombo;
    private System.Windows.Forms.Label seriesLabel;
    private System.Windows.Forms.ComboBox seriesStyleCombo;
    private System.Windows.Forms.Label seriesStyleLabel;
    private System.Windows.Forms.TextBox seriesNameTextBox;
    private System.Windows.Forms.NumericUpDown axisIntervalUpDown;
    private System.Windows.Forms.ComboBox axisIntervalTypeCombo;
    private System.Windows.Forms.Label seriesBorderLabel;
    private System.Windows.Forms.Label seriesSizeLabel;
    private LabelLine area3DSeparatorLine;
    private System.Windows.Forms.NumericUpDown areaDepthUpDown;
    private System.Windows.Forms.NumericUpDown areaPerspectiveUpDown;
    private System.Windows.Forms.NumericUpDown areaRotationUpDown;
    private System.Windows.Forms.NumericUpDown areaInclinationUpDown;
    private System.Windows.Forms.NumericUpDown areaWallWidthUpDown;
    private System.Windows.Forms.TabPage seriesGeneralTabPage;
    private System.Windows.Forms.TabPage seriesPointsTabPage;
    private System.Windows.Forms.NumericUpDown axisLabelAngleUpDown;
    private System.Windows.Forms.TextBox axisLabelFormatBox;
    private System.Windows.Forms.Label seriesLabelFormatLabel;
    private TextBoxButton axisLabelFontBox;
    private System.Windows.Forms.Label seriesLabelFontLabel;
    private System.Windows.Forms.Label seriesLabelColorLabel;
    private System.Windows.Forms.Label seriesLabelPositionLabel;
    private LabelLine seriesLabelSeparatorLine;
    private ColorComboBox axisLabelColorBox;
    private TextBoxButton axisTitleFontBox;
    private System.Windows.Forms.TextBox axisTitleBox;
    private System.Windows.Forms.Label seriesTooltipLabel;
    private ColorComboBox axisTitleColorBox;
    private System.Windows.Forms.Label seriesTooltipFormatLabel;
    private System.Windows.Forms.Label seriesTooltipPositionLabel;
    private System.Windows.Forms.Button seriesAddButton;
    private System.Windows.Forms.Button seriesRemoveButton;
    /// <summary>
    /// Rows are mapped by position onto Axis.CustomLabels by the CustomLabel property, so this list
    /// must follow the same order as that collection.
    /// </summary>
    private System.Windows.Forms.ListBox customLabelList;
    private System.Windows.Forms.Panel seriesPreviewPanel;
    private ColorComboBox customLabelForeColorBox;
    private ColorComboBox customLabelMarkColorBox;
    private System.Windows.Forms.ComboBox customLabelMarkCombo;
    private System.Windows.Forms.Label seriesMarkerLabel;
    private System.Windows.Forms.Label seriesLineLabel;
    private System.Windows.Forms.Label seriesFillLabel;
    private System.Windows.Forms.TextBox customLabelTextBox;
    private System.Windows.Forms.Label seriesValueLabel;
    private System.Windows.Forms.NumericUpDown seriesValueUpDown;
    private System.Windows.Forms.Label seriesValueFormatLabel;
    private System.Windows.Forms.Label seriesXFormatLabel;
    private System.Windows.Forms.Label seriesXValueLabel;
    private System.Windows.Forms.NumericUpDown customLabelRowUpDown;
    private System.Windows.Forms.NumericUpDown customLabelToUpDown;
    private LabelLine seriesXSeparatorLine;
    private System.Windows.Forms.CheckBox alignXValuesCheck;
    private System.Windows.Forms.CheckBox area3DEnableCheck;
    private System.Windows.Forms.CheckBox areaClusteredCheck;
    private System.Windows.Forms.CheckBox axisReversedCheck;
    private System.Windows.Forms.CheckBox axisLogarithmicCheck;
    private System.Windows.Forms.CheckBox axisMarginCheck;
    private System.Windows.Forms.CheckBox axisEnabledCheck;
    private System.Windows.Forms.CheckBox enableLogScaleCheckBox;
    private System.Windows.Forms.CheckBox showMinorGridCheckBox;
    private System.Windows.Forms.CheckBox axisInterlacedCheck;
    private System.Windows.Forms.CheckBox legendEnabledCheck;
    private System.Windows.Forms.CheckBox legendDockedInsideCheck;
    private System.Windows.Forms.CheckBox legendShadowCheck;
    private System.Windows.Forms.CheckBox showBorderCheckBox;
    private System.Windows.Forms.CheckBox axisLabelEnabledCheck;
    private System.Windows.Forms.CheckBox autoSeriesForceCheck;

    /// <summary>
    /// Adds a handler to changedHandler without a lock. Each pass snapshots the field, combines the
    /// new handler into that snapshot, and uses CompareExchange to write the result only if the
    /// field still holds the snapshot.
    /// </summary>
    public void AddPageChangedHandler(EventHandler value)
    {
      // Holds the snapshot that this pass combines with. The loop ends only when CompareExchange
      // reports that the field still held this exact snapshot.
      EventHandler handler;
      EventHandler current = this.changedHandler;
      do
      {
        // Example: threads adding A and B both read null. A's exchange succeeds and stores A. B's
        // exchange then returns A instead of null, so B loops again and stores the combination of
        // A and B, and neither handler is lost.
        handler = current;
        // Delegate.Combine returns the other argument when one side is null, so the first add
        // stores value itself. Adding the same handler twice puts it in the invocation list twice.
        EventHandler value2 = (EventHandler) System.Delegate.Combine((System.Delegate) handler, (System.Delegate) value);
        // CompareExchange returns whatever the field held before the call. That value equals
        // handler only if no other thread replaced the field in the meantime.
        current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.changedHandler, value2, handler);
      }
      while (current != handler);
    }

    /// <summary>
    /// Mirror of AddPageChangedHandler. It uses the same snapshot, rebuild and compare-exchange
    /// retry loop, but removes value from the list instead of adding it.
    /// </summary>
    public void RemovePageChangedHandler(EventHandler value)
    {
      EventHandler handler;
      EventHandler current = this.changedHandler;
      do
      {
        handler = current;
        // Delegate.Remove takes out the last occurrence of value and returns the list unchanged if
        // value is absent. Removing the only remaining handler yields null, which puts the field
        // back in its empty state.
        EventHandler value2 = (EventHandler) System.Delegate.Remove((System.Delegate) handler, (System.Delegate) value);
        current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.changedHandler, value2, handler);
      }
      while (current != handler);
    }

    /// <summary>
    /// Exposes the edited chart object. Reading it has no side effects, while writing it always
    /// reloads the editor.
    /// </summary>
    public MSChartObject Chart
    {
      get => this.chartObject;
      // The field is assigned before LoadChart runs, so any read of chartObject during loading
      // sees the new object. Assigning the same object again still triggers a full reload.
      set
      {
        this.chartObject = value;
        this.LoadChart();
      }
    }

    /// <summary>
    /// Passes the page index straight through to pageControl. Range checks are left to PageControl.
    /// </summary>
    public int GetActivePageIndex() => this.pageControl.ActivePageIndex;

    public void SetActivePageIndex(int value) => this.pageControl.ActivePageIndex = value;

    /// <summary>
    /// Returns the charting library's Chart held by the report object. Every selection accessor
    /// starts here, so all of them depend on chartObject being set.
    /// </summary>
    private FastReport.DataVisualization.Charting.Chart GetNativeChart() => this.chartObject.Chart;

    /// <summary>
    /// Report that owns the edited chart object, read through chartObject.
    /// </summary>
    private FastReport.Report Report => this.chartObject.Report;

    /// <summary>
    /// Looks up the chart area by the display text of the selected item in chartAreaCombo. With no
    /// item selected, SelectedItem is null and the ToString call throws, so the combo must have a
    /// selection before Axis and the accessors after it are used.
    /// </summary>
    private ChartArea GetSelectedChartArea() => this.GetNativeChart().ChartAreas.FindByName(this.chartAreaCombo.SelectedItem.ToString());

    /// <summary>
    /// Returns null only when axisCombo has no items at all. Otherwise it indexes the selected
    /// area's Axes with the combo's SelectedIndex. For example, a SelectedIndex of 1 returns
    /// Axes[1] of the area named in chartAreaCombo.
    /// </summary>
    private Axis Axis => this.axisCombo.Items.Count == 0 ? (Axis) null : this.GetSelectedChartArea().Axes[this.axisCombo.SelectedIndex];

    /// <summary>
    /// Picks the major or minor grid of the current axis from gridTypeCombo. For example,
    /// SelectedIndex 0 gives Axis.MajorGrid and SelectedIndex 1 gives Axis.MinorGrid. Axis is
    /// dereferenced without a null check, so axisCombo must have items.
    /// </summary>
    private Grid Grid => this.gridTypeCombo.SelectedIndex == 0 ? this.Axis.MajorGrid : this.Axis.MinorGrid;

    /// <summary>
    /// The comparison is written the other way round from Grid, but the mapping is the same: index
    /// 0 gives MajorTickMark and any other index gives MinorTickMark. It likewise needs Axis to be
    /// non-null.
    /// </summary>
    private TickMark GetSelectedTickMark() => this.labelModeCombo.SelectedIndex != 0 ? this.Axis.MinorTickMark : this.Axis.MajorTickMark;

    /// <summary>
    /// Returns null when no row of stripLineList is selected (SelectedIndex -1). Otherwise the row
    /// number indexes Axis.StripLines directly, so selecting the third row returns StripLines[2] of
    /// the current axis.
    /// </summary>
    private StripLine GetSelectedStripLine() => this.stripLineList.SelectedIndex == -1 ? (StripLine) null : this.Axis.StripLines[this.stripLineList.SelectedIndex];

    /// <summary>
    /// Follows the same pattern as GetSelectedStripLine, using customLabelList and
    /// Axis.CustomLabels. SelectedIndex -1 yields null, and row n yields CustomLabels[n].
    /// </summary>
    private CustomLabel CustomLabel => this.customLabelList.SelectedIndex == -1 ? (CustomLabel) null : this.Axis.CustomLabels[this.customLabelList.SelectedIndex];

    /// <summary>
    /// Only the first legend is reachable through this accessor. It returns null when the chart has
    /// no legends, so callers must handle a missing legend.
    /// </summary>
    private Legend Legend => this.GetNativeChart().Legends.Count <= 0 ? (Legend) null : this.GetNativeChart().Legends[0];

    /// <summary>
    /// Only the first title is reachable through this accessor. It returns null when the Titles
    /// collection is empty, and any further titles are never returned here.
    /// </summary>
    private Title Title => this.GetNativeChart().Titles.Count <= 0 ? (Title) null : this.GetNativeChart().Titles[0];
  }
}
