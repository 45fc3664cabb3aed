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
            "seriesAddButton", "Click", "OnOpenChartClick",
            "seriesRemoveButton", "Click", "OnSaveChartClick",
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
            "customLabelAddButton", "Click", "OnAddCustomLabel",
            "customLabelRemoveButton", "Click", "OnRemoveCustomLabel",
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

        // the page a control goes on, by the start of its name; the rest go on the general page
        private static readonly string[] pagePrefixes = new string[]
        {
            "legend", "legendPage", "title", "titlePage", "grid", "gridPage", "tick", "gridPage", "labelMode", "gridPage",
            "showMinor", "gridPage", "enableLog", "gridPage", "axis", "axesPage", "customLabel", "axesPage2", "strip", "axesPage2",
            "series", "seriesPage", "autoSeries", "seriesPage", "xColumn", "seriesPage", "dataSource", "seriesPage",
            "chartType", "seriesPage", "alignX", "seriesPage"
        };

        private FieldInfo[] GetControlFields()
        {
            return Array.FindAll(typeof(ChartEditorControl).GetFields(BindingFlags.NonPublic | BindingFlags.Instance),
                f => typeof(Control).IsAssignableFrom(f.FieldType));
        }

        private PageControlPage GetPage(string name)
        {
            for (int i = 0; i < pagePrefixes.Length; i += 2)
                if (name.StartsWith(pagePrefixes[i]))
                    return (PageControlPage)GetType().GetField(pagePrefixes[i + 1], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
            return generalPage;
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
                FlowLayoutPanel panel = new FlowLayoutPanel();
                panel.Dock = DockStyle.Fill;
                panel.FlowDirection = FlowDirection.TopDown;
                panel.WrapContents = false;
                panel.AutoScroll = true;
                page.Controls.Add(panel);
                pageControl.Controls.Add(page);
            }
            foreach (FieldInfo f in fields)
            {
                Control c = (Control)f.GetValue(this);
                if (c is PageControl || c is PageControlPage || c is TabControl || c is TabPage)
                    continue;
                if (c is Label)
                    c.AutoSize = true;
                else
                    c.Width = 220;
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
                GetPage(f.Name).Controls[0].Controls.Add(c);
            }
            stripLinesListBox.DrawMode = DrawMode.OwnerDrawFixed;
            stripLinesListBox.Height = 120;

            // the docking buttons: their tags are the position (docking * 3 + alignment)
            Button[] legendButtons = new Button[] { legendPositionButton1, legendPositionButton2, legendColorButton, legendClearButton,
                legendMoveDownButton, legendPositionButton6, legendBorderButton, legendFontButton, legendEditButton,
                legendPositionButton10, legendMoveUpButton, legendAddButton };
            Button[] titleButtons = new Button[] { titleEditButton, titleClearButton, titleMoveDownButton, titleAddButton,
                titlePositionButton5, titleColorButton, titlePositionButton7, titleMoveUpButton, titlePositionButton9,
                titleMarkerButton, titleBorderButton, titleFontButton };
            for (int i = 0; i < 12; i++)
            {
                legendButtons[i].Tag = i;
                legendButtons[i].Click += OnLegendDockingButtonClicked;
                titleButtons[i].Tag = i;
                titleButtons[i].Click += OnTitleDockingButtonClicked;
            }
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
            Size = new System.Drawing.Size(560, 420);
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
