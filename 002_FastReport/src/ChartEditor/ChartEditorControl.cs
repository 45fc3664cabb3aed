using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using FastReport.Controls;
using FastReport.DataVisualization.Charting;
using FastReport.Utils;

namespace ChartEditor
{
    internal partial class ChartEditorControl : UserControl
    {
        private System.Windows.Forms.Label area3DStyleLabel;
        private System.Windows.Forms.NumericUpDown areaPointDepthUpDown;
        private DataColumnComboBox autoSeriesColorCombo;
        private System.Windows.Forms.ComboBox borderlineDashCombo;
        private System.Windows.Forms.Label chartAreaDockLabel;
        private TextBoxButton chartTitleFontBox;
        private System.Windows.Forms.NumericUpDown customLabelFromUpDown;
        private System.Windows.Forms.Label customLabelLineLabel;
        private System.Windows.Forms.Panel customLabelPanel;
        private System.Windows.Forms.Label customLabelSpacingLabel;
        private System.Windows.Forms.Label customLabelTextLabel;
        private System.Windows.Forms.ComboBox legendHatchCombo;
        private System.Windows.Forms.Button legendPositionButton1;
        private System.Windows.Forms.Label legendTitleLabel;
        private System.Windows.Forms.Label seriesFieldLabel;
        private System.Windows.Forms.Label seriesTitleFontLabel;
        private System.Windows.Forms.Label seriesYValueLabel;
        private System.Windows.Forms.ComboBox stripBorderDashCombo;
        private TextBoxButton stripFontBox;
        private System.Windows.Forms.ComboBox stripGradientCombo;
        private System.Windows.Forms.NumericUpDown stripIntervalUpDown;
        private System.Windows.Forms.TabControl stripLineTabs;
        private System.Windows.Forms.TabPage stripLinesTabPage;
        private System.Windows.Forms.Label titleBorderWidthLabel;
        private System.Windows.Forms.CheckBox titleDockedInsideCheck;
        private System.Windows.Forms.Label seriesItemLabel;
        private System.Windows.Forms.ComboBox seriesItemCombo;
        private System.Windows.Forms.Label seriesChartTypeLabel;
        private System.Windows.Forms.ComboBox seriesChartTypeCombo;
        private System.Windows.Forms.Label seriesItemColorLabel;
        private ColorComboBox seriesItemColorBox;
        private System.Windows.Forms.Button seriesNewButton;

        // control, event, handler: the pieces' handlers joined to the controls they read
        private static readonly string[] eventTable = new string[]
        {
            "customLabelMarkColorBox", "ColorSelected", "OnLabelMarkColorChanged",
            "customLabelMarkCombo", "SelectedIndexChanged", "OnLabelMarkChanged",
            "gridTypeCombo", "SelectedIndexChanged", "OnRefreshClicked",
            "enableLogScaleCheckBox", "CheckedChanged", "OnGridEnabledChanged",
            "gridLineColorBox", "ColorSelected", "OnGridLineColorChanged",
            "gridLineDashCombo", "SelectedIndexChanged", "OnGridLineDashStyleChanged",
            "gridLineWidthUpDown2", "ValueChanged", "OnGridLineWidthChanged",
            "labelModeCombo", "SelectedIndexChanged", "OnGridResetClicked",
            "showMinorGridCheckBox", "CheckedChanged", "OnAxisGridEnabledChanged",
            "tickMarkAlignCombo", "SelectedIndexChanged", "OnAxisTickMarkStyleChanged",
            "tickMarkWidthUpDown", "ValueChanged", "OnAxisTickSizeChanged",
            "gridBorderColorCombo", "ColorSelected", "OnAxisLineColorChanged",
            "tickGridDashCombo", "SelectedIndexChanged", "OnAxisLineDashStyleChanged",
            "gridLineWidthUpDown", "ValueChanged", "OnAxisLineWidthChanged",
            "stripLineList", "SelectedIndexChanged", "OnStripLineRefreshClicked",
            "stripLineAddButton", "Click", "OnAddStripLineClicked",
            "stripLineRemoveButton", "Click", "OnRemoveStripLineClicked",
            "customLabelWidthUpDown", "ValueChanged", "OnStripIntervalOffsetChanged",
            "stripLineWidthUpDown", "ValueChanged", "OnStripWidthChanged",
            "stripIntervalUpDown", "ValueChanged", "OnStripIntervalChanged",
            "customLabelAngleCombo", "SelectedIndexChanged", "OnStripIntervalOffsetTypeChanged",
            "customLabelFormatCombo", "SelectedIndexChanged", "OnStripWidthTypeChanged",
            "customLabelAlignCombo", "SelectedIndexChanged", "OnStripIntervalTypeChanged",
            "customLabelBorderColorCombo", "ColorSelected", "OnStripBackColorChanged",
            "customLabelBackColorCombo", "ColorSelected", "OnStripBackSecondaryColorChanged",
            "stripGradientCombo", "SelectedIndexChanged", "OnStripBackGradientStyleChanged",
            "stripHatchCombo", "SelectedIndexChanged", "OnStripBackHatchStyleChanged",
            "customLabelColorCombo", "ColorSelected", "OnStripBorderColorChanged",
            "stripBorderDashCombo", "SelectedIndexChanged", "OnStripBorderDashStyleChanged",
            "customLabelOffsetUpDown", "ValueChanged", "OnStripBorderWidthChanged",
            "customLabelTextBox2", "TextChanged", "OnStripTextChanged",
            "stripFontBox", "ButtonClick", "OnStripFontClicked",
            "customLabelValueColorCombo", "ColorSelected", "OnStripForeColorChanged",
            "customLabelFormatStyleCombo", "SelectedIndexChanged", "OnStripTextAlignmentChanged",
            "customLabelValueCombo", "SelectedIndexChanged", "OnStripTextLineAlignmentChanged",
            "customLabelFormatFieldCombo", "SelectedIndexChanged", "OnStripTextOrientationChanged",
            "legendEnabledCheck", "CheckedChanged", "OnLegendEnabledChanged",
            "customLabelListCombo", "SelectedIndexChanged", "OnLegendStyleChanged",
            "legendDockedInsideCheck", "CheckedChanged", "OnLegendDockedInsideChanged",
            "legendBackColorBox", "ColorSelected", "OnLegendBackColorChanged",
            "legendBackSecondaryColorBox", "ColorSelected", "OnLegendBackSecondaryColorChanged",
            "legendAlignCombo", "SelectedIndexChanged", "OnLegendBackGradientStyleChanged",
            "legendHatchCombo", "SelectedIndexChanged", "OnLegendBackHatchStyleChanged",
            "legendBorderColorBox", "ColorSelected", "OnLegendBorderColorChanged",
            "legendBorderDashCombo", "SelectedIndexChanged", "OnLegendBorderDashStyleChanged",
            "legendBorderWidthUpDown", "ValueChanged", "OnLegendBorderWidthChanged",
            "legendBackColorCombo", "ColorSelected", "OnLegendShadowColorChanged",
            "legendMarginUpDown", "ValueChanged", "OnLegendShadowOffsetChanged",
            "legendFontBox", "ButtonClick", "OnLegendFontClicked",
            "legendForeColorBox", "ColorSelected", "OnLegendForeColorChanged",
            "showBorderCheckBox", "CheckedChanged", "OnTitleVisibleChanged",
            "seriesNameTextBox", "TextChanged", "OnTitleTextChanged",
            "seriesStyleCombo", "SelectedIndexChanged", "OnTitleTextOrientationChanged",
            "seriesCombo", "SelectedIndexChanged", "OnTitleTextStyleChanged",
            "titleDockedInsideCheck", "CheckedChanged", "OnTitleDockedInsideChanged",
            "titleBackColorBox", "ColorSelected", "OnTitleBackColorChanged",
            "titleBackSecondaryColorBox", "ColorSelected", "OnTitleBackSecondaryColorChanged",
            "titleBackGradientCombo", "SelectedIndexChanged", "OnTitleBackGradientStyleChanged",
            "titleAlignCombo", "SelectedIndexChanged", "OnTitleBackHatchStyleChanged",
            "titleBorderColorBox", "ColorSelected", "OnTitleBorderColorChanged",
            "titleBorderDashCombo", "SelectedIndexChanged", "OnTitleBorderDashStyleChanged",
            "titleBorderWidthUpDown", "ValueChanged", "OnTitleBorderWidthChanged",
            "titleBackColorCombo", "ColorSelected", "OnTitleShadowColorChanged",
            "titleOffsetUpDown", "ValueChanged", "OnTitleShadowOffsetChanged",
            "titleCaptionButton", "ButtonClick", "OnTitleFontClicked",
            "titleCaptionColorCombo", "ColorSelected", "OnTitleForeColorChanged",
            "autoSeriesForceCheck", "CheckedChanged", "OnAutoSeriesForceChanged",
            "dataSourceCombo", "SelectedIndexChanged", "OnDataSourceChanged",
            "dataSourceTextButton", "ButtonClick", "OnEditExpressionClick",
            "dataSourceTextButton", "TextChanged", "OnFilterChanged",
            "seriesColumnCombo", "TextChanged", "OnSeriesColumnChanged",
            "autoSeriesColorCombo", "TextChanged", "OnSeriesColorChanged",
            "chartTypeCombo", "SelectedIndexChanged", "OnSeriesSortOrderChanged",
            "alignXValuesCheck", "CheckedChanged", "OnAlignXValuesChanged",
            "stripLinesListBox", "SelectedIndexChanged", "OnTemplateSelected",
            "customLabelAddButton", "Click", "OnOpenChartClick",
            "customLabelRemoveButton", "Click", "OnSaveChartClick",
            "backColorBox", "ColorSelected", "OnBackColorChanged",
            "backSecondaryColorBox", "ColorSelected", "OnBackSecondaryColorChanged",
            "backGradientCombo", "SelectedIndexChanged", "OnBackGradientChanged",
            "axisLabelStyleCombo", "SelectedIndexChanged", "OnBackHatchChanged",
            "borderSkinCombo", "SelectedIndexChanged", "OnBorderSkinChanged",
            "axisColorCombo", "ColorSelected", "OnBorderlineColorChanged",
            "borderlineDashCombo", "SelectedIndexChanged", "OnBorderlineDashChanged",
            "axisWidthUpDown", "ValueChanged", "OnBorderlineWidthChanged",
            "axisCombo2", "SelectedIndexChanged", "OnPaletteChanged",
            "chartAreaCombo", "SelectedIndexChanged", "OnResetAreaStyle",
            "areaBackColorBox", "ColorSelected", "OnAreaBackColorChanged",
            "areaBackSecondaryColorBox", "ColorSelected", "OnAreaBackSecondaryColorChanged",
            "areaBackGradientCombo", "SelectedIndexChanged", "OnAreaBackGradientChanged",
            "areaHatchCombo", "SelectedIndexChanged", "OnAreaBackHatchChanged",
            "areaBorderColorBox", "ColorSelected", "OnAreaBorderColorChanged",
            "areaBorderDashCombo", "SelectedIndexChanged", "OnAreaBorderDashChanged",
            "areaBorderWidthUpDown", "ValueChanged", "OnAreaBorderWidthChanged",
            "areaShadowColorBox", "ColorSelected", "OnAreaShadowColorChanged",
            "areaShadowOffsetUpDown", "ValueChanged", "OnAreaShadowOffsetChanged",
            "area3DEnableCheck", "CheckedChanged", "OnEnable3DChanged",
            "areaInclinationUpDown", "ValueChanged", "OnInclinationChanged",
            "areaRotationUpDown", "ValueChanged", "OnRotationChanged",
            "areaPerspectiveUpDown", "ValueChanged", "OnPerspectiveChanged",
            "areaWallWidthUpDown", "ValueChanged", "OnWallWidthChanged",
            "areaPointDepthUpDown", "ValueChanged", "OnPointDepthChanged",
            "legendPositionCombo", "SelectedIndexChanged", "OnLightStyleChanged",
            "areaClusteredCheck", "CheckedChanged", "OnIsClusteredChanged",
            "axisCombo", "SelectedIndexChanged", "OnAxisSelectionChanged",
            "customLabelMoveDownButton", "Click", "OnCopyAxisXStyle",
            "customLabelMoveUpButton", "Click", "OnCopyAxisStyle",
            "axisEnabledCheck", "CheckedChanged", "OnAxisEnabledChanged",
            "axisMarginCheck", "CheckedChanged", "OnMarginVisibleChanged",
            "axisLogarithmicCheck", "CheckedChanged", "OnLogarithmicChanged",
            "axisReversedCheck", "CheckedChanged", "OnReversedChanged",
            "axisIntervalUpDown", "ValueChanged", "OnIntervalChanged",
            "axisIntervalTypeCombo", "SelectedIndexChanged", "OnIntervalTypeChanged",
            "axisInterlacedCheck", "CheckedChanged", "OnInterlacedChanged",
            "axisLineColorBox", "ColorSelected", "OnAxisLineColorChanged2",
            "axisLineDashCombo", "SelectedIndexChanged", "OnAxisLineDashChanged",
            "axisLineWidthUpDown", "ValueChanged", "OnAxisLineWidthChanged2",
            "customLabelTextColorCombo", "ColorSelected", "OnInterlacedColorChanged",
            "axisLabelEnabledCheck", "CheckedChanged", "OnLabelEnabledChanged",
            "axisLabelFormatBox", "TextChanged", "OnLabelFormatChanged",
            "axisLabelFontBox", "ButtonClick", "OnLabelFontClick",
            "axisLabelColorBox", "ColorSelected", "OnLabelForeColorChanged",
            "axisLabelAngleUpDown", "ValueChanged", "OnLabelAngleChanged",
            "axisTitleBox", "TextChanged", "OnAxisTitleChanged",
            "axisTitleFontBox", "ButtonClick", "OnTitleFontClick",
            "axisTitleColorBox", "ColorSelected", "OnTitleForeColorChanged2",
            "customLabelList", "SelectedIndexChanged", "OnCustomLabelsChanged",
            "seriesAddButton", "Click", "OnAddCustomLabel",
            "seriesRemoveButton", "Click", "OnRemoveCustomLabel",
            "customLabelTextBox", "TextChanged", "OnCustomLabelTextChanged",
            "customLabelFromUpDown", "ValueChanged", "OnCustomLabelFromChanged",
            "customLabelToUpDown", "ValueChanged", "OnCustomLabelToChanged",
            "customLabelRowUpDown", "ValueChanged", "OnCustomLabelRowChanged",
            "customLabelForeColorBox", "ColorSelected", "OnCustomLabelForeColorChanged",
            "inclinationTrack", "ValueChanged", "OnInclinationChanged",
            "legendHeightTrackBar", "ValueChanged", "OnRotationChanged",
            "legendWidthTrackBar", "ValueChanged", "OnPerspectiveChanged",
            "stripLinesListBox", "DrawItem", "DrawTemplateItem",
            "seriesItemCombo", "SelectedIndexChanged", "OnSeriesItemChanged",
            "seriesChartTypeCombo", "SelectedIndexChanged", "OnSeriesChartTypeChanged",
            "seriesItemColorBox", "ColorSelected", "OnSeriesItemColorChanged",
            "seriesNewButton", "Click", "OnNewSeriesClicked",
        };

        // each container's controls top to bottom, "label+control" side by side in a row; tab controls list their pages
        private static readonly string[] layout = new string[]
        {
            "generalPage", "valueFieldLabel+dataSourceCombo dataSourceLabel+dataSourceTextButton seriesSeparatorLine " +
                "seriesFieldLabel+seriesColumnCombo xDataLabel+autoSeriesColorCombo seriesTypeLabel+chartTypeCombo alignXValuesCheck autoSeriesForceCheck",
            "seriesPage", "stripLineLabel stripLinesListBox customLabelAddButton+customLabelRemoveButton tickLabel+backColorBox " +
                "offsetLabel+backSecondaryColorBox markLabel+backGradientCombo intervalLabel+axisLabelStyleCombo gridLabel+axisColorCombo " +
                "gridStyleLabel+borderlineDashCombo tickMarkStyleLabel+axisWidthUpDown axisLabel+borderSkinCombo axisTitleLabel+axisCombo2 " +
                "seriesItemLabel+seriesItemCombo seriesChartTypeLabel+seriesChartTypeCombo seriesItemColorLabel+seriesItemColorBox seriesNewButton",
            "axesPage", "axisIndexLabel+axisCombo customLabelMoveDownButton customLabelMoveUpButton axisTabControl",
            "axisTabControl", "axisGeneralTabPage axisLabelsTabPage seriesGeneralTabPage seriesPointsTabPage axisGridTabPage axisTickTabPage stripLinesTabPage",
            "axisGeneralTabPage", "axisEnabledCheck axisMarginCheck axisLogarithmicCheck axisReversedCheck " +
                "seriesXFormatLabel+axisIntervalUpDown+axisIntervalTypeCombo tickSeparatorLine gridColorLabel+axisLineColorBox " +
                "gridLineStyleLabel+axisLineDashCombo gridIntervalLabel+axisLineWidthUpDown axisInterlacedCheck customLabelFontSizeLabel+customLabelTextColorCombo",
            "axisLabelsTabPage", "axisLabelEnabledCheck customLabelValueFormatLabel+axisLabelFormatBox seriesLabelPositionLabel+axisLabelFontBox " +
                "seriesLabelFormatLabel+axisLabelColorBox seriesLabelColorLabel+axisLabelAngleUpDown",
            "seriesGeneralTabPage", "seriesTitleFontLabel+axisTitleBox seriesTooltipPositionLabel+axisTitleFontBox seriesTooltipLabel+axisTitleColorBox",
            "seriesPointsTabPage", "customLabelList seriesAddButton+seriesRemoveButton customLabelPanel",
            "customLabelPanel", "seriesValueLabel+customLabelTextBox seriesXValueLabel+customLabelFromUpDown seriesYValueLabel+customLabelToUpDown " +
                "seriesValueFormatLabel+customLabelRowUpDown seriesLineLabel+customLabelForeColorBox seriesFillLabel+customLabelMarkColorBox " +
                "seriesMarkerLabel+customLabelMarkCombo",
            "axisGridTabPage", "gridTypeLabel+gridTypeCombo enableLogScaleCheckBox tickIntervalLabel+gridLineColorBox tickLengthLabel+gridLineDashCombo " +
                "tickSizeLabel+gridLineWidthUpDown2",
            "axisTickTabPage", "tickMarkWidthLabel+labelModeCombo showMinorGridCheckBox tickMarkAlignLabel+tickMarkAlignCombo axisMarkLabel+tickMarkWidthUpDown " +
                "tickMarkSizeLabel+gridBorderColorCombo tickLabelStyleLabel+tickGridDashCombo tickMarkTypeLabel+gridLineWidthUpDown",
            "stripLinesTabPage", "stripLineList stripLineAddButton+stripLineRemoveButton stripLineTabs",
            "stripLineTabs", "customLabelGeneralTabPage customLabelFontTabPage",
            "customLabelGeneralTabPage", "seriesTooltipFormatLabel+stripIntervalUpDown+customLabelAlignCombo " +
                "customLabelBackLabel+customLabelWidthUpDown+customLabelAngleCombo customLabelBorderLabel+stripLineWidthUpDown+customLabelFormatCombo " +
                "customLabelBorderStyleLabel+customLabelBorderColorCombo customLabelIntervalLabel+customLabelBackColorCombo customLabelTextColorLabel+stripGradientCombo " +
                "customLabelWidthLabel+stripHatchCombo customLabelLineLabel+customLabelColorCombo customLabelAnchorLabel+stripBorderDashCombo " +
                "customLabelSpacingLabel+customLabelOffsetUpDown",
            "customLabelFontTabPage", "customLabelValueLabel+customLabelTextBox2 customLabelTextBoxLabel+stripFontBox customLabelTextLabel+customLabelValueColorCombo " +
                "customLabelFormatStyleLabel+customLabelFormatStyleCombo customLabelFormatLabel+customLabelValueCombo customLabelFormatFieldLabel+customLabelFormatFieldCombo",
            "axesPage2", "chartAreaLabel+chartAreaCombo customLabelColorLabel+areaBackColorBox customLabelStyleLabel+areaBackSecondaryColorBox " +
                "customLabelMarkLabel+areaBackGradientCombo customLabelAngleLabel+areaHatchCombo customLabelToLabel+areaBorderColorBox " +
                "chartAreaDockLabel+areaBorderDashCombo customLabelFromLabel+areaBorderWidthUpDown customLabelPositionLabel+areaShadowColorBox " +
                "customLabelFontLabel+areaShadowOffsetUpDown",
            "gridPage", "area3DEnableCheck transparencyLabel+areaInclinationUpDown+inclinationTrack legendTextLabel2+areaRotationUpDown+legendHeightTrackBar " +
                "legendSizeLabel+areaPerspectiveUpDown+legendWidthTrackBar seriesSizeLabel+areaWallWidthUpDown seriesBorderLabel+areaPointDepthUpDown " +
                "legendPositionLabel+legendPositionCombo area3DStyleLabel+areaClusteredCheck",
            "legendPage", "legendEnabledCheck legendTabControl",
            "legendTabControl", "legendGeneralTabPage legendItemsTabPage",
            "legendGeneralTabPage", "legendTitleLabel+customLabelListCombo legendNameLabel+legendDockPanel legendDockedInsideCheck",
            "legendItemsTabPage", "legendShadowLabel+legendBackColorBox legendFontLabel+legendBackSecondaryColorBox legendColorLabel+legendAlignCombo " +
                "legendTextLabel+legendHatchCombo legendBorderLabel+legendBorderColorBox legendDockLabel+legendBorderDashCombo " +
                "legendSpacingLabel+legendBorderWidthUpDown legendMarginLabel+legendBackColorCombo legendAlignLabel+legendMarginUpDown " +
                "titleLabel+legendFontBox titleTextLabel+legendForeColorBox",
            "titlePage", "showBorderCheckBox titleTabControl",
            "titleTabControl", "titleGeneralTabPage titleDetailsTabPage",
            "titleGeneralTabPage", "titleFontLabel+seriesNameTextBox seriesStyleLabel+seriesStyleCombo seriesLabel+seriesCombo " +
                "titleFontNameLabel+titleDockPanel titleDockedInsideCheck",
            "titleDetailsTabPage", "titleOffsetLabel+titleBackColorBox titleShadowLabel+titleBackSecondaryColorBox titleBackLabel+titleBackGradientCombo " +
                "titleBorderWidthLabel+titleAlignCombo titleBorderLabel+titleBorderColorBox titleDockLabel+titleBorderDashCombo " +
                "titleFontStyleLabel+titleBorderWidthUpDown titleFontSizeLabel+titleBackColorCombo titleDockSideLabel+titleOffsetUpDown " +
                "titleCaptionLabel+titleCaptionButton titleAlignLabel+titleCaptionColorCombo",
        };

        private FieldInfo[] GetControlFields()
        {
            return Array.FindAll(typeof(ChartEditorControl).GetFields(BindingFlags.NonPublic | BindingFlags.Instance),
                f => typeof(Control).IsAssignableFrom(f.FieldType));
        }

        // the docking buttons around a box, each at its position (tag: docking * 3 + alignment; docking Top, Right, Bottom, Left)
        private static Panel CreateDockPanel(Button[] buttons, EventHandler click)
        {
            Panel panel = new Panel();
            panel.Size = new System.Drawing.Size(110, 110);
            Panel box = new Panel();
            box.BorderStyle = BorderStyle.FixedSingle;
            box.SetBounds(24, 24, 62, 62);
            panel.Controls.Add(box);
            for (int i = 0; i < 12; i++)
            {
                int side = i / 3, pos = 1 + i % 3;
                int x = side == 0 || side == 2 ? pos : side == 1 ? 4 : 0;
                int y = side == 1 || side == 3 ? pos : side == 0 ? 0 : 4;
                buttons[i].SetBounds(x * 22, y * 22, 20, 20);
                buttons[i].Tag = i;
                buttons[i].Click += click;
                panel.Controls.Add(buttons[i]);
            }
            return panel;
        }

        /// <summary>
        /// Creates the editor's controls: the pages, each listing its controls top to bottom, and the handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            FieldInfo[] fields = GetControlFields();
            foreach (FieldInfo f in fields)
            {
                Control c = (Control)Activator.CreateInstance(f.FieldType);
                c.Name = f.Name;
                f.SetValue(this, c);
            }
            pageControl.Dock = DockStyle.Fill;
            pageControl.SelectorWidth = 120;
            Controls.Add(pageControl);
            foreach (PageControlPage page in new PageControlPage[] { generalPage, seriesPage, axesPage, axesPage2, gridPage, legendPage, titlePage })
            {
                page.Dock = DockStyle.Fill;
                pageControl.Controls.Add(page);
            }
            System.Collections.Generic.Dictionary<string, Control> controls = new System.Collections.Generic.Dictionary<string, Control>();
            foreach (FieldInfo f in fields)
                controls[f.Name] = (Control)f.GetValue(this);
            controls["legendDockPanel"] = CreateDockPanel(new Button[] { legendPositionButton1, legendPositionButton2, legendColorButton,
                legendClearButton, legendMoveDownButton, legendPositionButton6, legendBorderButton, legendFontButton, legendEditButton,
                legendPositionButton10, legendMoveUpButton, legendAddButton }, OnLegendDockingButtonClicked);
            controls["titleDockPanel"] = CreateDockPanel(new Button[] { titleEditButton, titleClearButton, titleMoveDownButton, titleAddButton,
                titlePositionButton5, titleColorButton, titlePositionButton7, titleMoveUpButton, titlePositionButton9,
                titleMarkerButton, titleBorderButton, titleFontButton }, OnTitleDockingButtonClicked);
            for (int i = 0; i < layout.Length; i += 2)
            {
                Control container = controls[layout[i]];
                if (container is TabControl)
                {
                    foreach (string name in layout[i + 1].Split(' '))
                        container.Controls.Add(controls[name]);
                    container.Size = container == stripLineTabs ? new System.Drawing.Size(440, 235) : new System.Drawing.Size(470, 360);
                    continue;
                }
                FlowLayoutPanel panel = new FlowLayoutPanel();
                panel.FlowDirection = FlowDirection.TopDown;
                panel.WrapContents = false;
                panel.AutoScroll = true;
                panel.Dock = DockStyle.Fill;
                container.Controls.Add(panel);
                foreach (string item in layout[i + 1].Split(' '))
                {
                    string[] names = item.Split('+');
                    Control row = names.Length > 1 ? new FlowLayoutPanel() { AutoSize = true, Margin = Padding.Empty } : (Control)panel;
                    foreach (string name in names)
                    {
                        Control c = controls[name];
                        if (c is Label && names.Length > 1)
                        {
                            c.Size = new System.Drawing.Size(120, 23);
                            ((Label)c).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                        }
                        else if (c is Label || c is Button || c is CheckBox)
                            c.AutoSize = true;
                        else if (!(c is Panel || c is TabControl))
                            c.Size = new System.Drawing.Size(names.Length > 2 ? 108 : 220, c is TextBoxButton ? 21 : c.Height);
                        row.Controls.Add(c);
                    }
                    if (row != panel)
                        panel.Controls.Add(row);
                }
            }
            foreach (Control c in controls.Values)
            {
                if (c is ComboBox && !(c is DataColumnComboBox))
                    ((ComboBox)c).DropDownStyle = ComboBoxStyle.DropDownList;
                if (c is NumericUpDown)
                {
                    ((NumericUpDown)c).Minimum = -100000;
                    ((NumericUpDown)c).Maximum = 100000;
                }
                if (c is TrackBar)
                {
                    ((TrackBar)c).Minimum = -180;
                    ((TrackBar)c).Maximum = 180;
                }
            }
            customLabelPanel.Size = new System.Drawing.Size(440, 210);
            customLabelList.Height = stripLineList.Height = 60;
            stripLinesListBox.DrawMode = DrawMode.OwnerDrawFixed;
            stripLinesListBox.Size = new System.Drawing.Size(220, 120);
            seriesXFormatLabel.Text = Res.Get("Chart,AxisGeneral,Interval");
            customLabelValueFormatLabel.Text = Res.Get("Chart,AxisLabels,Format");
            seriesTooltipFormatLabel.Text = Res.Get("Chart,StripLines,Interval");
            seriesAddButton.Text = stripLineAddButton.Text = Res.Get("Buttons,Add");
            seriesRemoveButton.Text = stripLineRemoveButton.Text = Res.Get("Buttons,Delete");
            for (int i = 0; i < eventTable.Length; i += 3)
            {
                object control = GetType().GetField(eventTable[i], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
                EventInfo e = control.GetType().GetEvent(eventTable[i + 1]);
                Type[] args = Array.ConvertAll(e.EventHandlerType.GetMethod("Invoke").GetParameters(), p => p.ParameterType);
                MethodInfo handler = GetType().GetMethod(eventTable[i + 2], BindingFlags.NonPublic | BindingFlags.Instance, null, args, null);
                e.AddEventHandler(control, Delegate.CreateDelegate(e.EventHandlerType, this, handler));
            }
            seriesItemLabel.Text = Res.Get("Chart,Series,Series");
            seriesChartTypeLabel.Text = Res.Get("Chart,Series,ChartType");
            seriesChartTypeCombo.Items.AddRange(Enum.GetNames(typeof(SeriesChartType)));
            seriesItemColorLabel.Text = Res.Get("Chart,Series,Color");
            seriesNewButton.Text = Res.Get("Chart,Series,Add");
            Size = new System.Drawing.Size(620, 500);
        }

        private Series SelectedSeries
        {
            get { return seriesItemCombo.SelectedIndex < 0 ? null : GetNativeChart().Series[seriesItemCombo.SelectedIndex]; }
        }

        /// <summary>
        /// Lists the chart's series and selects the first.
        /// </summary>
        public void LoadSeriesList()
        {
            seriesItemCombo.Items.Clear();
            foreach (Series series in GetNativeChart().Series)
                seriesItemCombo.Items.Add(series.Name);
            if (seriesItemCombo.Items.Count > 0)
                seriesItemCombo.SelectedIndex = 0;
        }

        private void OnSeriesItemChanged(object sender, EventArgs e)
        {
            isUpdating = true;
            seriesChartTypeCombo.SelectedIndex = (int)SelectedSeries.ChartType;
            seriesItemColorBox.Color = SelectedSeries.Color;
            isUpdating = false;
        }

        private void OnSeriesChartTypeChanged(object sender, EventArgs e)
        {
            if (isUpdating || SelectedSeries == null)
                return;
            SelectedSeries.ChartType = (SeriesChartType)seriesChartTypeCombo.SelectedIndex;
            OnChanged();
        }

        private void OnSeriesItemColorChanged(object sender, EventArgs e)
        {
            if (isUpdating || SelectedSeries == null)
                return;
            SelectedSeries.Color = seriesItemColorBox.Color;
            OnChanged();
        }

        private void OnNewSeriesClicked(object sender, EventArgs e)
        {
            Chart.AddSeries(SeriesChartType.Column);
            LoadSeriesList();
            seriesItemCombo.SelectedIndex = seriesItemCombo.Items.Count - 1;
            OnChanged();
        }
    }
}
