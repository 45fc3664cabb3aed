/*
 * Fills the chart editor's list controls with their choices and sets the captions of its pages,
 * labels, check boxes and buttons. It does this in one straight pass with no branches. Some lists
 * get resource lookups, a few get StringTable strings directly, and most get the member names of
 * charting or drawing enums. For captions, objMyRes is rebound to a new MyRes section before each
 * group, while objMyRes2 stays fixed for the whole method and supplies captions shared by many
 * groups. Every control field must already be created before this runs, since any null one throws
 * NullReferenceException at its first access.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using FastReport.DataVisualization.Charting;
using FastReport.Utils;
using Localization4;

namespace ChartEditor
{
    internal partial class ChartEditorControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Initializes resources for controls.
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void PopulateOptionLists()
        {
			// One variable is reused for every section. Each later new MyRes(...) rebinds it, so a
			// Get call resolves against whichever section was assigned most recently above it. The
			// null here is replaced before its first use.
			MyRes objMyRes = null;
			// Built once and never reassigned, so every objMyRes2.Get below reads the same section
			// whatever objMyRes currently points to. Several groups call it with the same run of
			// keys in the same order, so their labels receive matching texts.
			MyRes objMyRes2 = new MyRes(StringTable.J1xn0ktl0sW(52802));

			// This section supplies only the three chart type entries below. The next rebinding
			// comes before the grid type list.
			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(52854));

			// Clearing first means a second call replaces the items instead of appending
			// duplicates. Clearing also drops any current selection, so selected values have to be
			// applied after this method runs.
			this.chartTypeCombo.Items.Clear();
			// The order of the three entries fixes what each SelectedIndex means: 0, 1 and 2 map
			// to these lookups in this order.
			this.chartTypeCombo.Items.AddRange(new string[] 
			{
				objMyRes.Get(StringTable.J1xn0ktl0sW(52900)),
				objMyRes.Get(StringTable.J1xn0ktl0sW(52916)),
				objMyRes.Get(StringTable.J1xn0ktl0sW(36162))});

			// Fill the ComboBox with names of GradientStyle enum values
			this.backGradientCombo.Items.Clear();
			// Enum.GetNames returns the names ordered by their underlying values, and the combo
			// stores them as plain strings. Turning a selection back into the enum therefore takes
			// Enum.Parse on the text, or indexing Enum.GetValues, which uses the same order.
			this.backGradientCombo.Items.AddRange(Enum.GetNames(typeof(GradientStyle)));

			// Fill the ComboBox with names of ChartHatchStyle enum values
			this.axisLabelStyleCombo.Items.Clear();
			// The same enum fills several combos here and in later groups. Each combo gets its own
			// AddRange call, so changing one list's items leaves the others as they are.
			this.axisLabelStyleCombo.Items.AddRange(Enum.GetNames(typeof(ChartHatchStyle)));

			// Fill the ComboBox with names of BorderSkinStyle enum values
			this.borderSkinCombo.Items.Clear();
			// Same pattern as above, with BorderSkinStyle names.
			this.borderSkinCombo.Items.AddRange(Enum.GetNames(typeof(BorderSkinStyle)));

			// Fill the ComboBox with names of ChartDashStyle enum values
			this.borderlineDashCombo.Items.Clear();
			// ChartDashStyle names fill many dash combos in this method. Each one is cleared and
			// filled separately.
			this.borderlineDashCombo.Items.AddRange(Enum.GetNames(typeof(ChartDashStyle)));

			// Fill the ComboBox with names of ChartColorPalette enum values
			this.axisCombo2.Items.Clear();
			this.axisCombo2.Items.AddRange(Enum.GetNames(typeof(ChartColorPalette)));

			// These entries are not passed through a MyRes section, so the list shows the
			// StringTable values themselves, unlike the chart type and grid type lists that go
			// through objMyRes.Get.
			this.stripLinesListBox.Items.Clear();
			this.stripLinesListBox.Items.AddRange(new string[] 
			{
				StringTable.J1xn0ktl0sW(46836),
				StringTable.J1xn0ktl0sW(52938),
				StringTable.J1xn0ktl0sW(52950),
				StringTable.J1xn0ktl0sW(52962),
				StringTable.J1xn0ktl0sW(52976),
				StringTable.J1xn0ktl0sW(52988),
				StringTable.J1xn0ktl0sW(53000),
				StringTable.J1xn0ktl0sW(53014)});

			// Fill the ComboBox with names of GradientStyle enum values
			this.areaBackGradientCombo.Items.Clear();
			this.areaBackGradientCombo.Items.AddRange(Enum.GetNames(typeof(GradientStyle)));

			// Fill the ComboBox with names of ChartHatchStyle enum values
			this.areaHatchCombo.Items.Clear();
			this.areaHatchCombo.Items.AddRange(Enum.GetNames(typeof(ChartHatchStyle)));

			// Fill the ComboBox with names of ChartDashStyle enum values
			this.areaBorderDashCombo.Items.Clear();
			this.areaBorderDashCombo.Items.AddRange(Enum.GetNames(typeof(ChartDashStyle)));

			// Fill the list with light styles
			this.legendPositionCombo.Items.Clear();
			this.legendPositionCombo.Items.AddRange(Enum.GetNames(typeof(LightStyle)));

			// Fill the list with date time interval names
			this.axisIntervalTypeCombo.Items.Clear();
			this.axisIntervalTypeCombo.Items.AddRange(Enum.GetNames(typeof(DateTimeIntervalType)));

			// Fill the list with axis dash style names
			this.axisLineDashCombo.Items.Clear();
			this.axisLineDashCombo.Items.AddRange(Enum.GetNames(typeof(ChartDashStyle)));

			// Fill the list with label mark styles
			this.customLabelMarkCombo.Items.Clear();
			this.customLabelMarkCombo.Items.AddRange(Enum.GetNames(typeof(LabelMarkStyle)));

			// The same constructor argument is used again before the axes page caption further
			// down, so these two list entries and those captions come from one section.
			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(53028));

			this.gridTypeCombo.Items.Clear();
			// Two entries; index 0 and 1 correspond to the two keys in this order.
			this.gridTypeCombo.Items.AddRange(new string[] 
			{
				objMyRes.Get(StringTable.J1xn0ktl0sW(53114)),
				objMyRes.Get(StringTable.J1xn0ktl0sW(53128))
			});

			this.labelModeCombo.Items.Clear();
			// The same two keys as the list above, so both combos offer identical choices at
			// identical indexes.
			this.labelModeCombo.Items.AddRange(new string[] 
			{
				objMyRes.Get(StringTable.J1xn0ktl0sW(53114)),
				objMyRes.Get(StringTable.J1xn0ktl0sW(53128))
			});

			this.gridLineDashCombo.Items.Clear();
			// From here the dash, tick mark and interval type lists all follow the
			// clear-then-AddRange pattern with enum names.
			this.gridLineDashCombo.Items.AddRange(Enum.GetNames(typeof(ChartDashStyle)));

			// Fill the list with tick mark styles
			this.tickMarkAlignCombo.Items.Clear();
			this.tickMarkAlignCombo.Items.AddRange(Enum.GetNames(typeof(TickMarkStyle)));

			this.tickGridDashCombo.Items.Clear();
			this.tickGridDashCombo.Items.AddRange(Enum.GetNames(typeof(ChartDashStyle)));

			// Fill the lists with interval types
			this.customLabelAngleCombo.Items.Clear();
			// IntervalType names fill three combos in a row, each with its own copy of the names.
			this.customLabelAngleCombo.Items.AddRange(Enum.GetNames(typeof(IntervalType)));

			this.customLabelFormatCombo.Items.Clear();
			this.customLabelFormatCombo.Items.AddRange(Enum.GetNames(typeof(IntervalType)));

			this.customLabelAlignCombo.Items.Clear();
			this.customLabelAlignCombo.Items.AddRange(Enum.GetNames(typeof(IntervalType)));

			// Fill the list with gradient styles
			this.stripGradientCombo.Items.Clear();
			this.stripGradientCombo.Items.AddRange(Enum.GetNames(typeof(GradientStyle)));

			this.stripHatchCombo.Items.Clear();
			this.stripHatchCombo.Items.AddRange(Enum.GetNames(typeof(ChartHatchStyle)));

			this.stripBorderDashCombo.Items.Clear();
			this.stripBorderDashCombo.Items.AddRange(Enum.GetNames(typeof(ChartDashStyle)));

			this.customLabelFormatFieldCombo.Items.Clear();
			// TextOrientation names come from the charting namespace; StringAlignment below comes
			// from System.Drawing.
			this.customLabelFormatFieldCombo.Items.AddRange(Enum.GetNames(typeof(TextOrientation)));

			this.customLabelFormatStyleCombo.Items.Clear();
			this.customLabelFormatStyleCombo.Items.AddRange(Enum.GetNames(typeof(StringAlignment)));

			this.customLabelValueCombo.Items.Clear();
			this.customLabelValueCombo.Items.AddRange(Enum.GetNames(typeof(StringAlignment)));

			// The same constructor argument is used again before the legend page caption near the
			// end.
			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(53142));

			this.customLabelListCombo.Items.Clear();
			// Three entries from this section, in this order, define indexes 0 to 2 of the list.
			this.customLabelListCombo.Items.AddRange(new string[] 
			{
				objMyRes.Get(StringTable.J1xn0ktl0sW(53232)),
				objMyRes.Get(StringTable.J1xn0ktl0sW(53258)),
				objMyRes.Get(StringTable.J1xn0ktl0sW(53278))
			});

			// Fill the list with gradient styles
			this.legendAlignCombo.Items.Clear();
			// The legend and title groups below reuse the gradient, hatch and dash enums already
			// used for the chart and area lists.
			this.legendAlignCombo.Items.AddRange(Enum.GetNames(typeof(GradientStyle)));

			this.legendHatchCombo.Items.Clear();
			this.legendHatchCombo.Items.AddRange(Enum.GetNames(typeof(ChartHatchStyle)));

			this.legendBorderDashCombo.Items.Clear();
			this.legendBorderDashCombo.Items.AddRange(Enum.GetNames(typeof(ChartDashStyle)));

			this.seriesStyleCombo.Items.Clear();
			this.seriesStyleCombo.Items.AddRange(Enum.GetNames(typeof(TextOrientation)));

			this.seriesCombo.Items.Clear();
			this.seriesCombo.Items.AddRange(Enum.GetNames(typeof(TextStyle)));

			// Fill the list with gradient styles
			this.titleBackGradientCombo.Items.Clear();
			this.titleBackGradientCombo.Items.AddRange(Enum.GetNames(typeof(GradientStyle)));

			this.titleAlignCombo.Items.Clear();
			this.titleAlignCombo.Items.AddRange(Enum.GetNames(typeof(ChartHatchStyle)));

			// Fill the list with title border styles
			this.titleBorderDashCombo.Items.Clear();
			this.titleBorderDashCombo.Items.AddRange(Enum.GetNames(typeof(ChartDashStyle)));

			// Captions start here. Each block rebinds objMyRes, sets a tab page's Text from a Get
			// call on that section, then sets the controls that follow.
			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(53302));
			this.generalPage.Text = objMyRes.Get("");
			this.valueFieldLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(22550));
			this.dataSourceLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(22632));
			this.seriesSeparatorLine.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(53388));
			this.seriesFieldLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(21402));
			this.xDataLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(53412));
			this.seriesTypeLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(53438));
			this.alignXValuesCheck.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(52370));
			// This is the last caption read from this section before the next rebinding.
			this.autoSeriesForceCheck.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(53462));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(53496));
			this.seriesPage.Text = objMyRes.Get("");
			this.axisTitleLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(53594));
			this.customLabelAddButton.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(53614));
			this.customLabelRemoveButton.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(53626));
			this.axisLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(53638));
			// From here captions mix sources line by line. Some use objMyRes and some use
			// objMyRes2, so which section answers depends on the variable named on each line, not
			// on the block it sits in.
			this.tickLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53668));
			this.offsetLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53690));
			this.markLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53722));
			this.intervalLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53742));
			this.stripLineLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(53766));
			this.gridLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53790));
			this.gridStyleLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53816));
			this.tickMarkStyleLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53842));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(53868));
			this.axesPage2.Text = objMyRes.Get("");
			this.chartAreaLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(53964));
			// This group repeats the objMyRes2 key run from the previous block and then adds two
			// more keys. The labels in matching positions therefore read the same texts.
			this.customLabelColorLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53668));
			this.customLabelStyleLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53690));
			this.customLabelMarkLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53722));
			this.customLabelAngleLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53742));
			this.customLabelToLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53790));
			this.chartAreaDockLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53816));
			this.customLabelFromLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53842));
			this.customLabelPositionLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53976));
			this.customLabelFontLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54002));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(54030));
			this.gridPage.Text = objMyRes.Get("");
			// Every caption in this block reads from the current objMyRes section, with no
			// objMyRes2 lookups.
			this.area3DEnableCheck.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54120));
			this.transparencyLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54136));
			this.legendTextLabel2.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54158));
			this.legendSizeLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54180));
			this.seriesSizeLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54206));
			this.seriesBorderLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54228));
			this.legendPositionLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54250));
			this.area3DStyleLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54274));

			// Same section argument as the grid type list above, so these captions share that
			// section.
			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(53028));
			this.axesPage.Text = objMyRes.Get("");
			this.axisIndexLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54308));
			this.customLabelMoveDownButton.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54320));
			this.customLabelMoveUpButton.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54342));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(54376));
			this.axisGeneralTabPage.Text = objMyRes.Get("");
			this.axisEnabledCheck.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54478));
			this.axisMarginCheck.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54496));
			this.axisLogarithmicCheck.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54526));
			this.axisReversedCheck.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54552));
			this.tickSeparatorLine.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54572));
			// A three-key objMyRes2 run appears again in the grid and tick blocks below, giving
			// those labels the same three texts in order.
			this.gridColorLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54592));
			this.gridLineStyleLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54614));
			this.gridIntervalLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54636));
			this.axisInterlacedCheck.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54658));
			this.customLabelFontSizeLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54682));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(54716));
			this.axisLabelsTabPage.Text = objMyRes.Get("");
			// This key also appears under other sections above and below. Because the section
			// differs each time, the same key can resolve to different text.
			this.axisLabelEnabledCheck.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54478));
			// These lookups go through objMyRes2 even though this block rebound objMyRes just
			// above.
			this.seriesLabelFontLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(30898));
			this.seriesLabelPositionLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(29138));
			this.seriesLabelFormatLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54816));
			this.seriesLabelColorLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(24332));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(54838));
			this.seriesGeneralTabPage.Text = objMyRes.Get("");
			this.seriesTitleFontLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(30592));
			this.seriesTooltipPositionLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(29138));
			// The previous block reused this key at its own position two; here it sits at position
			// three.
			this.seriesTooltipLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54816));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(54936));
			this.seriesPointsTabPage.Text = objMyRes.Get("");
			this.seriesValueLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(30592));
			// These captions use the section rebound on the line above, while the surrounding
			// label captions keep reading objMyRes2.
			this.seriesXValueLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55048));
			this.seriesYValueLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55062));
			this.seriesValueFormatLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(50368));
			this.seriesLineLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54816));
			this.seriesFillLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55072));
			this.seriesMarkerLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55094));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(55116));
			this.axisGridTabPage.Text = objMyRes.Get("");
			this.gridTypeLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55212));
			this.enableLogScaleCheckBox.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54478));
			// This is the repeated three-key objMyRes2 run from the general axis block.
			this.tickIntervalLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54592));
			this.tickLengthLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54614));
			this.tickSizeLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54636));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(55232));
			this.axisTickTabPage.Text = objMyRes.Get("");
			this.tickMarkWidthLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55330));
			this.showMinorGridCheckBox.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54478));
			this.tickMarkAlignLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55344));
			this.axisMarkLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55366));
			this.tickMarkSizeLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54592));
			this.tickLabelStyleLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54614));
			this.tickMarkTypeLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54636));
			// This caption comes from Res.Get directly, bypassing both MyRes objects. It does not
			// depend on which section objMyRes holds.
			this.gridDetailsTabPage.Text = Res.Get(StringTable.J1xn0ktl0sW(55386));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(55486));
			this.stripLinesTabPage.Text = objMyRes.Get("");
			// This key was also read under the points section above; here it resolves against the
			// strip lines section.
			this.customLabelBackLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55048));
			this.customLabelBorderLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(21818));
			this.customLabelAlignLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54572));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(55604));
			this.customLabelGeneralTabPage.Text = objMyRes.Get("");
			// The seven-key objMyRes2 run from the axis and chart area blocks repeats here for
			// this page's labels.
			this.customLabelBorderStyleLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53668));
			this.customLabelIntervalLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53690));
			this.customLabelTextColorLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53722));
			this.customLabelWidthLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53742));
			this.customLabelLineLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53790));
			this.customLabelAnchorLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53816));
			this.customLabelSpacingLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53842));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(55726));
			this.customLabelFontTabPage.Text = objMyRes.Get("");
			// These are the same three objMyRes2 keys used by the title font and tooltip labels,
			// applied in the same order.
			this.customLabelValueLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(30592));
			this.customLabelTextBoxLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(29138));
			this.customLabelTextLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54816));
			// These three captions come from the current section rather than the shared one.
			this.customLabelFormatStyleLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55836));
			this.customLabelFormatLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55870));
			this.customLabelFormatFieldLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55900));

			// Rebinding to the section first used for the three-entry list above means the legend
			// page caption and that list read one section.
			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(53142));
			this.legendPage.Text = objMyRes.Get("");
			this.legendEnabledCheck.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(54478));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(55934));
			this.legendGeneralTabPage.Text = objMyRes.Get("");
			this.legendTitleLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(56040));
			// This key and the one on the next line recur in the title block, so the matching
			// label and check box there get the same texts.
			this.legendNameLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(21848));
			this.legendDockedInsideCheck.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(56066));
			// This is a direct Res.Get, like the grid details page, so it ignores the legend
			// section just bound.
			this.legendItemsTabPage.Text = Res.Get(StringTable.J1xn0ktl0sW(56100));
			this.legendShadowLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53668));
			this.legendFontLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53690));
			this.legendColorLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53722));
			this.legendTextLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53742));
			this.legendBorderLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53790));
			this.legendDockLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53816));
			this.legendSpacingLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53842));
			this.legendMarginLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53976));
			this.legendAlignLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54002));
			// These title captions sit in the legend block but read objMyRes2, so the legend
			// section bound above has no effect on them.
			this.titleLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(29138));
			this.titleTextLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54816));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(56212));
			this.titlePage.Text = objMyRes.Get("");
			// This is the only caption read from this section before it is replaced.
			this.showBorderCheckBox.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(21876));

			objMyRes = new MyRes(StringTable.J1xn0ktl0sW(56300));
			this.titleGeneralTabPage.Text = objMyRes.Get("");
			this.titleFontLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(30592));
			// These two captions use the title general section. The neighbouring font and dock
			// captions come from objMyRes2.
			this.seriesStyleLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(55900));
			this.seriesLabel.Text = objMyRes.Get(StringTable.J1xn0ktl0sW(56404));
			this.titleFontNameLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(21848));
			this.titleDockedInsideCheck.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(56066));
			// This is another direct Res.Get, independent of both MyRes objects.
			this.titleDetailsTabPage.Text = Res.Get(StringTable.J1xn0ktl0sW(56426));
			// The shared seven-key run extends to nine keys here, matching the legend block's
			// order position for position.
			this.titleOffsetLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53668));
			this.titleShadowLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53690));
			this.titleBackLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53722));
			this.titleBorderWidthLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53742));
			this.titleBorderLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53790));
			this.titleDockLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53816));
			this.titleFontStyleLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53842));
			this.titleFontSizeLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(53976));
			this.titleDockSideLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54002));
			// This is the last assignment. After it, every list has items and every caption
			// touched here has text, so the method leaves no partial state unless a lookup or a
			// null control throws before this point.
			this.titleCaptionLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(29138));
			this.titleAlignLabel.Text = objMyRes2.Get(StringTable.J1xn0ktl0sW(54816));
		}
	}
}
