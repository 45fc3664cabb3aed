/*
 * Builds a property panel for one chart series and copies visual styling between charting objects.
 * BuildProperties stores the target panel, series and change callback in static fields, clears the
 * panel, then calls the Add* helpers in display order. Each helper places one control at the
 * running vertical offset, loads its start value from the series custom property named by the
 * control's Tag, and hooks an event handler. The handlers write the edited value back to the
 * series under that same key and then raise the stored callback. The Copy* methods are a separate
 * chain (chart, then areas, axes, grids and tick marks, plus the first legend) that moves
 * appearance settings only.
 */
using System;
using System.Windows.Forms;
using FastReport.Utils;
using FastReport.DataVisualization.Charting;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.CompilerServices;
using FastReport.Forms;
using FastReport.Controls;
using FastReport.TypeEditors;

namespace ChartPropertyEditor
{
  /// <summary>
  /// All state lives in static fields, so the class serves one panel at a time. The handlers read
  /// currentSeries and changedHandler when an event fires, so they act on whatever the most recent
  /// BuildProperties call set.
  /// </summary>
  internal static class ChartPropertyPanelBuilder
  {
    /// <summary>
    /// Container that receives every control the Add* helpers create. It is set at the start of
    /// BuildProperties.
    /// </summary>
    private static Control parentControl;
    /// <summary>
    /// Series whose string custom properties seed the controls and receive the values written by
    /// the change handlers.
    /// </summary>
    private static Series currentSeries;
    /// <summary>
    /// Callback raised after each write-back. It may be null, and every handler checks for that
    /// before calling it.
    /// </summary>
    private static EventHandler changedHandler;
    /// <summary>
    /// Running y coordinate of the next row, in unscaled pixels. BuildProperties resets it to 16,
    /// and each input helper advances it by 28. AddLabel does not advance it, so a label and the
    /// input added after it share a row.
    /// </summary>
    private static int top;
    /// <summary>
    /// Ratio of the screen's horizontal DPI to 96. It is set once in the static constructor and
    /// used to scale the finished panel.
    /// </summary>
    private static float dpiScale;

    /// <summary>
    /// Copies only the line color, dash style and width. Whether the grid is enabled and its
    /// interval stay as they were on the target.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void CopyGrid(Grid target, Grid source)
    {
      target.LineColor = source.LineColor;
      target.LineDashStyle = source.LineDashStyle;
      target.LineWidth = source.LineWidth;
    }

    /// <summary>
    /// Copies the tick mark's line appearance together with its size and style.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void CopyTickMark(TickMark target, TickMark source)
    {
      target.LineColor = source.LineColor;
      target.LineDashStyle = source.LineDashStyle;
      target.LineWidth = source.LineWidth;
      target.Size = source.Size;
      target.TickMarkStyle = source.TickMarkStyle;
    }

    /// <summary>
    /// Copies the axis line appearance, the label font and color, both grids and both tick marks.
    /// Axis ranges, titles and intervals on the target are left as they are.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CopyAxis(Axis target, Axis source)
    {
      target.LineColor = source.LineColor;
      target.LineDashStyle = source.LineDashStyle;
      target.LineWidth = source.LineWidth;
      // Clone gives the target axis its own Font instance, so the two axes do not share one Font
      // object.
      target.LabelStyle.Font = (source.LabelStyle.Font.Clone() as System.Drawing.Font);
      target.LabelStyle.ForeColor = source.LabelStyle.ForeColor;
      ChartPropertyPanelBuilder.CopyGrid(target.MajorGrid, source.MajorGrid);
      ChartPropertyPanelBuilder.CopyGrid(target.MinorGrid, source.MinorGrid);
      ChartPropertyPanelBuilder.CopyTickMark(target.MajorTickMark, source.MajorTickMark);
      ChartPropertyPanelBuilder.CopyTickMark(target.MinorTickMark, source.MinorTickMark);
    }

    /// <summary>
    /// Copies the styling of all four axes, then the area's background, border and shadow settings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CopyChartArea(ChartArea target, ChartArea source)
    {
      ChartPropertyPanelBuilder.CopyAxis(target.AxisX, source.AxisX);
      ChartPropertyPanelBuilder.CopyAxis(target.AxisX2, source.AxisX2);
      ChartPropertyPanelBuilder.CopyAxis(target.AxisY, source.AxisY);
      ChartPropertyPanelBuilder.CopyAxis(target.AxisY2, source.AxisY2);
      target.BackColor = source.BackColor;
      target.BackSecondaryColor = source.BackSecondaryColor;
      target.BackGradientStyle = source.BackGradientStyle;
      target.BackHatchStyle = source.BackHatchStyle;
      target.BorderColor = source.BorderColor;
      target.BorderDashStyle = source.BorderDashStyle;
      target.BorderWidth = source.BorderWidth;
      target.ShadowColor = source.ShadowColor;
      target.ShadowOffset = source.ShadowOffset;
    }

    /// <summary>
    /// Copies background and border appearance only. Docking and item settings of the target legend
    /// stay unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void CopyLegend(Legend target, Legend source)
    {
      target.BackColor = source.BackColor;
      target.BackSecondaryColor = source.BackSecondaryColor;
      target.BackGradientStyle = source.BackGradientStyle;
      target.BackHatchStyle = source.BackHatchStyle;
      target.BorderColor = source.BorderColor;
      target.BorderDashStyle = source.BorderDashStyle;
      target.BorderWidth = source.BorderWidth;
    }

    /// <summary>
    /// Applies the source chart's background, border skin, border line and palette to the target.
    /// It then styles the chart areas by position and copies the first legend.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CopyChart(Chart target, Chart source)
    {
      target.BackColor = source.BackColor;
      target.BackSecondaryColor = source.BackSecondaryColor;
      target.BackGradientStyle = source.BackGradientStyle;
      target.BackHatchStyle = source.BackHatchStyle;
      target.BorderSkin.SkinStyle = source.BorderSkin.SkinStyle;
      target.BorderlineColor = source.BorderlineColor;
      target.BorderlineDashStyle = source.BorderlineDashStyle;
      target.BorderlineWidth = source.BorderlineWidth;
      target.Palette = source.Palette;
      // Each target area takes the source area at the same index. When the source has fewer areas,
      // the extra target areas reuse source area 0. For example, a source with 1 area and a target
      // with 3 gives all three target areas the styling of area 0. With no source areas the loop
      // is skipped.
      if (source.ChartAreas.Count > 0)
      {
        ChartArea firstArea = source.ChartAreas[0];
        for (int i = 0; i < target.ChartAreas.Count; ++i)
        {
          ChartArea sourceArea = firstArea;
          if (i < source.ChartAreas.Count)
            sourceArea = source.ChartAreas[i];
          ChartPropertyPanelBuilder.CopyChartArea(target.ChartAreas[i], sourceArea);
        }
      }
      // Only the first legend of each chart is copied, and only when both charts have at least one
      // legend.
      if (source.Legends.Count <= 0 || target.Legends.Count <= 0)
        return;
      ChartPropertyPanelBuilder.CopyLegend(target.Legends[0], source.Legends[0]);
    }

    /// <summary>
    /// Returns localized names read from the SeriesTypes resource section, choosing the list by
    /// chart type. Stock and Candlestick give four names. The range types, Bubble and
    /// PointAndFigure give two each. Any other type gives one.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string[] GetSeriesTypeNames(SeriesChartType chartType)
    {
      MyRes myRes = new MyRes("ChartDesigner,Charting,SeriesTypes");
      switch (chartType)
      {
        case SeriesChartType.Stock:
        case SeriesChartType.Candlestick:
          return new string[4]
          {
            myRes.Get("Area"),
            myRes.Get("Spline"),
            myRes.Get("SplineArea"),
            myRes.Get("StackedArea")
          };
        case SeriesChartType.Range:
        case SeriesChartType.SplineRange:
        case SeriesChartType.RangeBar:
        case SeriesChartType.RangeColumn:
          return new string[2]
          {
            myRes.Get("Point"),
            myRes.Get("Bubble")
          };
        case SeriesChartType.Bubble:
          return new string[2]
          {
            myRes.Get("Line"),
            myRes.Get("Bar")
          };
        case SeriesChartType.PointAndFigure:
          return new string[2]
          {
            myRes.Get("PointAndFigure"),
            myRes.Get("Kagi")
          };
        default:
          return new string[1]{ myRes.Get("Line") };
      }
    }

    /// <summary>
    /// Adds a caption at x 16, four pixels below the row top so it lines up with the input beside
    /// it. Because it leaves top unchanged, the next input lands on the same row.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddLabel(string text)
    {
      new Label()
      {
        Parent = ChartPropertyPanelBuilder.parentControl,
        Text = text,
        Location = new Point(16, ChartPropertyPanelBuilder.top + 4),
        AutoSize = true
      };
    }

    /// <summary>
    /// Adds a combo box whose items come from the semicolon-separated list, with the localized Auto
    /// entry inserted at index 0. For example, "Left;Right" yields the items Auto, Left, Right.
    /// dropDownList chooses between a fixed list and an editable text field.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddComboBox(string propertyName, bool dropDownList, string items)
    {
      ComboBox comboBox = new ComboBox();
      comboBox.Parent = ChartPropertyPanelBuilder.parentControl;
      comboBox.Location = new Point(128, ChartPropertyPanelBuilder.top);
      comboBox.Size = new Size(172, 20);
      comboBox.Items.AddRange(items.Split(';'));
      comboBox.Items.Insert(0, Res.Get("ChartDesigner,Charting,SeriesTypes,Auto"));
      comboBox.DropDownStyle = dropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
      comboBox.Tag = propertyName;
      // The series indexer supplies the stored custom property string for this key.
      string str = ChartPropertyPanelBuilder.currentSeries[propertyName];
      // An empty or missing value selects Auto at index 0. In list mode, a stored value that is
      // not among the items makes IndexOf return -1, which leaves nothing selected. In editable
      // mode, the stored text is shown as it is, even if it is not an item.
      if (string.IsNullOrEmpty(str))
        comboBox.SelectedIndex = 0;
      else if (dropDownList)
        comboBox.SelectedIndex = comboBox.Items.IndexOf(str);
      else
        comboBox.Text = str;
      // The handler is attached only after the start value is set. This way, loading the series
      // value neither writes it back nor fires the change callback.
      if (dropDownList)
        comboBox.SelectedIndexChanged += new EventHandler(ChartPropertyPanelBuilder.ComboBox_Changed);
      else
        comboBox.TextChanged += new EventHandler(ChartPropertyPanelBuilder.ComboBox_Changed);
      // Moves to the next row: the 20-pixel-high control plus 8 pixels of spacing.
      ChartPropertyPanelBuilder.top += 28;
    }

    /// <summary>
    /// Places the check box in the label column, so it fills a whole row without a separate
    /// caption.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddCheckBox(string propertyName, string text)
    {
      CheckBox checkBox = new CheckBox()
      {
        Parent = ChartPropertyPanelBuilder.parentControl,
        Location = new Point(16, ChartPropertyPanelBuilder.top),
        Tag = propertyName,
        Text = text,
        AutoSize = true
      };
      string value = ChartPropertyPanelBuilder.currentSeries[propertyName];
      // The comparison ignores case, so "True" or "TRUE" checks the box. Null, empty or any other
      // text leaves it unchecked.
      checkBox.Checked = string.Compare(value, "true", true) == 0;
      checkBox.CheckedChanged += new EventHandler(ChartPropertyPanelBuilder.CheckBox_CheckedChanged);
      ChartPropertyPanelBuilder.top += 28;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddNumericUpDown(string propertyName, int min, int max)
    {
      NumericUpDown numericUpDown = new NumericUpDown()
      {
        Parent = ChartPropertyPanelBuilder.parentControl,
        Location = new Point(128, ChartPropertyPanelBuilder.top),
        Size = new Size(60, 20),
        Tag = propertyName,
        Minimum = min,
        Maximum = max
      };
      // Stored text is parsed as an integer and clamped into range, and an empty value uses min.
      // For example, with a range of 0 to 99, "150" shows 99 and "-5" shows 0.
      string s = ChartPropertyPanelBuilder.currentSeries[propertyName];
      numericUpDown.Value = string.IsNullOrEmpty(s) ? min : Math.Max(Math.Min(int.Parse(s), max), min);
      numericUpDown.ValueChanged += new EventHandler(ChartPropertyPanelBuilder.NumericUpDown_ValueChanged);
      ChartPropertyPanelBuilder.top += 28;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddColorComboBox(string propertyName)
    {
      ColorComboBox colorComboBox = new ColorComboBox();
      colorComboBox.Parent = ChartPropertyPanelBuilder.parentControl;
      colorComboBox.Location = new Point(128, ChartPropertyPanelBuilder.top);
      colorComboBox.Size = new Size(172, 20);
      colorComboBox.Tag = propertyName;
      colorComboBox.ShowColorName = true;
      // With no stored value, the picker keeps its own default color.
      string value = ChartPropertyPanelBuilder.currentSeries[propertyName];
      if (!string.IsNullOrEmpty(value))
        colorComboBox.Color = (Color) Converter.FromString(typeof (Color), value);
      colorComboBox.ColorSelected += new EventHandler(ChartPropertyPanelBuilder.ColorComboBox_ColorSelected);
      ChartPropertyPanelBuilder.top += 28;
    }

    /// <summary>
    /// Writes the edited combo value back to the series. Choosing Auto removes the custom property
    /// so the series falls back to its default, and any other choice stores the item's text.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ComboBox_Changed(object sender, EventArgs e)
    {
      ComboBox comboBox = sender as ComboBox;
      string key = comboBox.Tag.ToString();
      if (comboBox.DropDownStyle == ComboBoxStyle.DropDownList)
      {
        if (comboBox.SelectedIndex == 0)
          ChartPropertyPanelBuilder.currentSeries.DeleteCustomProperty(key);
        else
          ChartPropertyPanelBuilder.currentSeries[key] = comboBox.SelectedItem.ToString();
      }
      else if (comboBox.Text == comboBox.Items[0].ToString())
        ChartPropertyPanelBuilder.currentSeries.DeleteCustomProperty(key);
      else
        ChartPropertyPanelBuilder.currentSeries[key] = comboBox.Text;
      // The callback runs after the series is updated, so it sees the new value.
      if (ChartPropertyPanelBuilder.changedHandler == null)
        return;
      ChartPropertyPanelBuilder.changedHandler(sender, e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void CheckBox_CheckedChanged(object sender, EventArgs e)
    {
      CheckBox checkBox = sender as CheckBox;
      string key = checkBox.Tag.ToString();
      // Always stores an explicit "true" or "false". Unchecking never removes the property.
      ChartPropertyPanelBuilder.currentSeries[key] = checkBox.Checked ? "true" : "false";
      if (ChartPropertyPanelBuilder.changedHandler == null)
        return;
      ChartPropertyPanelBuilder.changedHandler(sender, e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void NumericUpDown_ValueChanged(object sender, EventArgs e)
    {
      NumericUpDown numericUpDown = sender as NumericUpDown;
      string key = numericUpDown.Tag.ToString();
      // Stores the value as text, for example 25 becomes "25". AddNumericUpDown parses it back on
      // the next build.
      ChartPropertyPanelBuilder.currentSeries[key] = numericUpDown.Value.ToString();
      if (ChartPropertyPanelBuilder.changedHandler == null)
        return;
      ChartPropertyPanelBuilder.changedHandler(sender, e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ColorComboBox_ColorSelected(object sender, EventArgs e)
    {
      ColorComboBox colorComboBox = sender as ColorComboBox;
      string key = colorComboBox.Tag.ToString();
      // Transparent acts as "no color" and removes the property. Any other color is stored as the
      // converter's invariant-culture string of its ARGB value.
      if (colorComboBox.Color == Color.Transparent)
        ChartPropertyPanelBuilder.currentSeries.DeleteCustomProperty(key);
      else
        ChartPropertyPanelBuilder.currentSeries[key] = new ColorConverter().ConvertToString(null, CultureInfo.InvariantCulture, colorComboBox.Color.ToArgb());
      if (ChartPropertyPanelBuilder.changedHandler == null)
        return;
      ChartPropertyPanelBuilder.changedHandler(sender, e);
    }

    /// <summary>
    /// Rebuilds the panel for the series' chart type. It must run before any handler fires, because
    /// it sets the static fields those handlers use.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void BuildProperties(Control parent, Series series, EventHandler changed)
    {
      ChartPropertyPanelBuilder.parentControl = parent;
      ChartPropertyPanelBuilder.currentSeries = series;
      ChartPropertyPanelBuilder.changedHandler = changed;
      ChartPropertyPanelBuilder.top = 16;
      // Disposing a child removes it from parent.Controls. Taking index 0 until the count reaches
      // zero therefore clears every earlier control along with its event hooks.
      while (parent.Controls.Count > 0)
        parent.Controls[0].Dispose();
      MyRes myRes = new MyRes("ChartDesigner,Charting,SeriesProperties");
      // Each case adds label and input pairs in display order. The property keys and item lists
      // decide which custom properties the panel can write.
      switch (series.ChartType)
      {
        case SeriesChartType.Bar:
        case SeriesChartType.StackedBar:
        case SeriesChartType.StackedBar100:
        case SeriesChartType.Column:
        case SeriesChartType.StackedColumn:
        case SeriesChartType.StackedColumn100:
        case SeriesChartType.RangeBar:
        case SeriesChartType.RangeColumn:
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("LineStyle"));
          ChartPropertyPanelBuilder.AddComboBox("LineStyle", true, "Solid;Dot;Dash;DashDot;DashDotDot");
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("MarkerStyle"));
          ChartPropertyPanelBuilder.AddComboBox("MarkerStyle", false, "None;Circle;Cross;Diamond;Square;Star10;Star4;Star5;Star6;Star7;Star8;Triangle;Wedge;Pentagon");
          // Only the horizontal bar types add the DrawSide row. RangeColumn instead adds the
          // ShowOpenClose check box.
          if (series.ChartType == SeriesChartType.Bar || series.ChartType == SeriesChartType.StackedBar || series.ChartType == SeriesChartType.StackedBar100 || series.ChartType == SeriesChartType.RangeBar)
          {
            ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,DrawSide"));
            ChartPropertyPanelBuilder.AddComboBox("DrawSide", true, "Left;Right");
          }
          if (series.ChartType == SeriesChartType.RangeColumn)
            ChartPropertyPanelBuilder.AddCheckBox("ShowOpenClose", myRes.Get("ShowOpenClose"));
          break;
        case SeriesChartType.Area:
        case SeriesChartType.StackedArea:
        case SeriesChartType.StackedArea100:
          ChartPropertyPanelBuilder.AddCheckBox("ShowOpenClose", myRes.Get("ShowOpenClose"));
          break;
        case SeriesChartType.Pie:
        case SeriesChartType.Doughnut:
          // Doughnut gets an extra threshold row, placed first and limited to 0 through 99.
          if (series.ChartType == SeriesChartType.Doughnut)
          {
            ChartPropertyPanelBuilder.AddLabel(myRes.Get("CollectedThreshold"));
            ChartPropertyPanelBuilder.AddNumericUpDown("CollectedThreshold", 0, 99);
          }
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,DrawSide"));
          ChartPropertyPanelBuilder.AddComboBox("LineStyle", true, "Solid;Dot;Dash;DashDot;DashDotDot");
          ChartPropertyPanelBuilder.AddLabel(Res.Get("ChartDesigner,Charting,SeriesProperties,Line,Color"));
          ChartPropertyPanelBuilder.AddColorComboBox("Color");
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("LineStyle"));
          ChartPropertyPanelBuilder.AddComboBox("MarkerStyle", true, "None;Circle;Cross;Diamond;Square;Star10;Star4;Star5;Star6;Star7;Star8;Triangle;Wedge;Pentagon");
          break;
        case SeriesChartType.Radar:
        case SeriesChartType.Polar:
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("LineStyle"));
          // Polar and Radar share this layout, but the first combo edits a different key for each.
          // For Polar, the first and last rows both edit PieLabelStyle, so both write the same
          // custom property.
          if (series.ChartType == SeriesChartType.Polar)
            ChartPropertyPanelBuilder.AddComboBox("PieLabelStyle", true, "Inside;Outside;Disabled");
          else
            ChartPropertyPanelBuilder.AddComboBox("PieDrawingStyle", true, "Concave;Default;SoftEdge;Flat");
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("PieLineColor"));
          ChartPropertyPanelBuilder.AddColorComboBox("PieLineColor");
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,DrawSide"));
          ChartPropertyPanelBuilder.AddComboBox("PieLabelStyle", true, "Inside;Outside;Disabled");
          break;
        case SeriesChartType.Stock:
        case SeriesChartType.Candlestick:
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,Main"));
          ChartPropertyPanelBuilder.AddComboBox("LineStyle", true, "Solid;Dot;Dash;DashDot;DashDotDot");
          break;
        case SeriesChartType.Renko:
        case SeriesChartType.ThreeLineBreak:
        case SeriesChartType.Kagi:
        case SeriesChartType.PointAndFigure:
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("PriceUpColor"));
          ChartPropertyPanelBuilder.AddColorComboBox("PriceUpColor");
          // All four types get PriceUpColor first, then extra color rows. Kagi adds NewLinesColor,
          // Renko adds PriceDownColor, PointAndFigure adds both, and ThreeLineBreak adds Color.
          if (series.ChartType == SeriesChartType.Kagi || series.ChartType == SeriesChartType.PointAndFigure)
          {
            ChartPropertyPanelBuilder.AddLabel(myRes.Get("NewLinesColor"));
            ChartPropertyPanelBuilder.AddColorComboBox("NewLinesColor");
          }
          if (series.ChartType == SeriesChartType.Renko || series.ChartType == SeriesChartType.PointAndFigure)
          {
            ChartPropertyPanelBuilder.AddLabel(myRes.Get("PriceDownColor"));
            ChartPropertyPanelBuilder.AddColorComboBox("PriceDownColor");
          }
          if (series.ChartType == SeriesChartType.ThreeLineBreak)
          {
            ChartPropertyPanelBuilder.AddLabel(myRes.Get("Color"));
            ChartPropertyPanelBuilder.AddColorComboBox("Color");
          }
          break;
        // Funnel builds seven rows. Its numeric rows clamp stored values into their given ranges,
        // and BubbleBorderWidth accepts negative values down to -10.
        case SeriesChartType.Funnel:
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,DrawSide"));
          ChartPropertyPanelBuilder.AddComboBox("BubbleScaleMax", true, "10.0;15.0;20.0;25.0;30.0;50.0");
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,Color"));
          ChartPropertyPanelBuilder.AddComboBox("LineStyle", true, "Solid;Dot;Dash;DashDot;DashDotDot");
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,MinSize"));
          ChartPropertyPanelBuilder.AddNumericUpDown("BubbleScaleMin", 0, 1000);
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,MaxSize"));
          ChartPropertyPanelBuilder.AddNumericUpDown("BubbleMaxSize", 0, 1000);
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,BubbleLabels"));
          ChartPropertyPanelBuilder.AddComboBox("BubbleLabelStyle", true, "None;Unchanged;Left;Center;Right");
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,BoxPlotMarks"));
          ChartPropertyPanelBuilder.AddComboBox("BoxPlotShowAverage", true, "true;false");
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,BubbleRadiusField"));
          ChartPropertyPanelBuilder.AddNumericUpDown("BubbleBorderWidth", -10, 10);
          break;
        // Pyramid mirrors the Funnel layout but writes the box-plot keys for most rows.
        case SeriesChartType.Pyramid:
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("BoxPlotSeries"));
          ChartPropertyPanelBuilder.AddComboBox("BoxPlotSeries", true, "None;Box;Bar;Auto");
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,DrawSide"));
          ChartPropertyPanelBuilder.AddComboBox("BubbleScaleMax", true, "10.0;15.0;20.0;25.0;30.0;50.0");
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,Color"));
          ChartPropertyPanelBuilder.AddComboBox("LineStyle", true, "Solid;Dot;Dash;DashDot;DashDotDot");
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,MinSize"));
          ChartPropertyPanelBuilder.AddNumericUpDown("BoxPlotWidthPercent", 0, 1000);
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,MaxSize"));
          ChartPropertyPanelBuilder.AddNumericUpDown("BoxPlotPointWidth", 0, 1000);
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,BoxPlotMarks"));
          ChartPropertyPanelBuilder.AddComboBox("BoxPlotShowMedian", true, "true;false");
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line,BubbleRadiusField"));
          ChartPropertyPanelBuilder.AddNumericUpDown("BoxPlotPercentile", -10, 10);
          break;
        case SeriesChartType.Spline:
        case SeriesChartType.SplineArea:
        case SeriesChartType.SplineRange:
          // The DrawSideBySide combo is editable, so any typed text is stored as it is unless it
          // matches the Auto caption.
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("DrawSideBySide"));
          ChartPropertyPanelBuilder.AddComboBox("DrawSideBySide", false, "false;true");
          if (series.ChartType == SeriesChartType.SplineArea)
            ChartPropertyPanelBuilder.AddCheckBox("ShowOpenClose", myRes.Get("ShowOpenClose"));
          break;
        // Any chart type not listed above gets only a caption and no editable control.
        default:
          ChartPropertyPanelBuilder.AddLabel(myRes.Get("Line"));
          break;
      }
      // Controls are placed in 96-DPI pixel coordinates, and scaling at the end enlarges the panel
      // and every child together. For example, at 144 DPI every location and size is multiplied by
      // 1.5.
      parent.Scale(new SizeF(ChartPropertyPanelBuilder.dpiScale, ChartPropertyPanelBuilder.dpiScale));
    }

    /// <summary>
    /// Reads the horizontal DPI once from the Graphics of a 1×1 bitmap, and the using blocks
    /// dispose of both objects right after. For example, 96 DPI gives a scale of 1.0 and 120 DPI
    /// gives 1.25.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static ChartPropertyPanelBuilder()
    {
      using (Bitmap bitmap = new Bitmap(1, 1))
      {
        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
          ChartPropertyPanelBuilder.dpiScale = graphics.DpiX / 96f;
      }
    }
  }
}
