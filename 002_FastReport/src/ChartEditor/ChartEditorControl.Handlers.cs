/*
 * Event handlers for a chart editor control copy each edited widget value onto a chart element and
 * then report the edit. Most handlers follow the same steps: return early while the shared
 * isUpdating flag is set, write one property, then call OnChanged. The element they write to comes
 * from the control's CustomLabel, Grid, Axis, Legend, Title and Chart members, or from
 * GetSelectedTickMark and GetSelectedStripLine, so each edit applies to whatever those return at
 * that moment. The strip line handlers also keep stripLineList and Axis.StripLines in step,
 * position for position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.DataVisualization.Charting;
using FastReport.Utils;

namespace ChartEditor
{
  internal partial class ChartEditorControl : UserControl
  {
    private void OnLabelMarkColorChanged(object sender, EventArgs e)
    {
      // The isUpdating check stops the handler from writing back into the chart while the widgets
      // are being filled from code, which would otherwise cause spurious edits and OnChanged
      // calls.
      if (this.isUpdating)
        return;
      this.CustomLabel.MarkColor = this.customLabelMarkColorBox.Color;
      this.OnChanged();
    }

    private void OnLabelMarkChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // The combo's SelectedIndex is cast straight to the enum, so the combo items must be listed
      // in the enum's declared order for index 0 to map to value 0, and so on.
      this.CustomLabel.LabelMark = (LabelMarkStyle) this.customLabelMarkCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnRefreshClicked(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // Reloads the grid widgets from the current Grid object, discarding nothing in the chart
      // itself; it only refreshes what the editor shows.
      this.LoadGrid();
    }

    private void OnGridEnabledChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // The grid's Enabled flag is taken from enableLogScaleCheckBox, so whatever that checkbox
      // shows becomes the grid's on or off state.
      this.Grid.Enabled = this.enableLogScaleCheckBox.Checked;
      this.OnChanged();
    }

    private void OnGridLineColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Grid.LineColor = this.gridLineColorBox.Color;
      this.OnChanged();
    }

    private void OnGridLineDashStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Grid.LineDashStyle = (ChartDashStyle) this.gridLineDashCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnGridLineWidthChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // Casting the NumericUpDown's decimal Value to int truncates toward zero, so 2.7 becomes a
      // line width of 2.
      this.Grid.LineWidth = (int) this.gridLineWidthUpDown2.Value;
      this.OnChanged();
    }

    private void OnGridResetClicked(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // Reloads the tick mark widgets from the chart element rather than changing any property, so
      // no OnChanged call follows.
      this.LoadTickMarks();
    }

    private void OnAxisGridEnabledChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      ((FastReport.DataVisualization.Charting.Grid) this.GetSelectedTickMark()).Enabled = this.showMinorGridCheckBox.Checked;
      this.OnChanged();
    }

    private void OnAxisTickMarkStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // Unlike the Grid-cast handlers around it, TickMarkStyle and Size are set through the return
      // type of GetSelectedTickMark directly.
      this.GetSelectedTickMark().TickMarkStyle = (TickMarkStyle) this.tickMarkAlignCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnAxisTickSizeChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // The decimal value becomes a float size, so fractional sizes such as 1.5 are kept.
      this.GetSelectedTickMark().Size = (float) this.tickMarkWidthUpDown.Value;
      this.OnChanged();
    }

    private void OnAxisLineColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      ((FastReport.DataVisualization.Charting.Grid) this.GetSelectedTickMark()).LineColor = this.gridBorderColorCombo.Color;
      this.OnChanged();
    }

    private void OnAxisLineDashStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      ((FastReport.DataVisualization.Charting.Grid) this.GetSelectedTickMark()).LineDashStyle = (ChartDashStyle) this.tickGridDashCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnAxisLineWidthChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      ((FastReport.DataVisualization.Charting.Grid) this.GetSelectedTickMark()).LineWidth = (int) this.gridLineWidthUpDown.Value;
      this.OnChanged();
    }

    private void OnStripLineRefreshClicked(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.LoadStripLine();
    }

    private void OnAddStripLineClicked(object sender, EventArgs e)
    {
      // Adding runs even while isUpdating is set, because a button click is a user action rather
      // than a programmatic refresh.
      StripLine stripLine = new StripLine();
      this.Axis.StripLines.Add(stripLine);
      // The list entry is added after the strip line, so the new strip line and its caption both
      // land at the last index and the two collections stay parallel.
      this.stripLineList.Items.Add(Res.Get(Localization4.StringTable.GetString(52690)));
      // Selecting the new last entry lets the list's selection handling show the new strip line
      // for editing.
      this.stripLineList.SelectedIndex = this.stripLineList.Items.Count - 1;
      this.OnChanged();
    }

    private void OnRemoveStripLineClicked(object sender, EventArgs e)
    {
      // The same index is removed from both the list and Axis.StripLines, which relies on the two
      // collections being in the same order.
      int index = this.stripLineList.SelectedIndex;
      this.stripLineList.Items.RemoveAt(index);
      this.Axis.StripLines.RemoveAt(index);
      // If the removed entry was the last one, the selection steps back one. For example, with
      // three entries and index 2 removed, the count becomes 2, so index 2 becomes 1; removing the
      // only entry leaves index -1, and nothing is selected.
      if (index >= this.stripLineList.Items.Count)
        --index;
      if (index >= 0)
        this.stripLineList.SelectedIndex = index;
      this.OnChanged();
    }

    private void OnStripIntervalOffsetChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // Each strip line handler writes to the object returned by GetSelectedStripLine, so the edit
      // follows the current list selection.
      this.GetSelectedStripLine().IntervalOffset = (double) this.customLabelWidthUpDown.Value;
      this.OnChanged();
    }

    private void OnStripWidthChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().StripWidth = (double) this.stripLineWidthUpDown.Value;
      this.OnChanged();
    }

    private void OnStripIntervalChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().Interval = (double) this.stripIntervalUpDown.Value;
      this.OnChanged();
    }

    private void OnStripIntervalOffsetTypeChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // The combo index is shifted by one before the cast, so combo index 0 maps to enum value 1
      // and enum value 0 can never be chosen from this combo; the same shift is used for the width
      // and interval type combos below.
      this.GetSelectedStripLine().IntervalOffsetType = (DateTimeIntervalType) (this.customLabelAngleCombo.SelectedIndex + 1);
      this.OnChanged();
    }

    private void OnStripWidthTypeChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().StripWidthType = (DateTimeIntervalType) (this.customLabelFormatCombo.SelectedIndex + 1);
      this.OnChanged();
    }

    private void OnStripIntervalTypeChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().IntervalType = (DateTimeIntervalType) (this.customLabelAlignCombo.SelectedIndex + 1);
      this.OnChanged();
    }

    private void OnStripBackColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // The strip's back color is read from customLabelBorderColorCombo; the widget names on this
      // page do not match the properties they feed, so the handler wiring, not the name, decides
      // which widget edits what.
      this.GetSelectedStripLine().BackColor = this.customLabelBorderColorCombo.Color;
      this.OnChanged();
    }

    private void OnStripBackSecondaryColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().BackSecondaryColor = this.customLabelBackColorCombo.Color;
      this.OnChanged();
    }

    private void OnStripBackGradientStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().BackGradientStyle = (GradientStyle) this.stripGradientCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnStripBackHatchStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().BackHatchStyle = (ChartHatchStyle) this.stripHatchCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnStripBorderColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().BorderColor = this.customLabelColorCombo.Color;
      this.OnChanged();
    }

    private void OnStripBorderDashStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().BorderDashStyle = (ChartDashStyle) this.stripBorderDashCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnStripBorderWidthChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // Truncation applies as for the other widths: a value of 3.9 becomes a border width of 3.
      this.GetSelectedStripLine().BorderWidth = (int) this.customLabelOffsetUpDown.Value;
      this.OnChanged();
    }

    private void OnStripTextChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().Text = this.customLabelTextBox2.Text;
      this.OnChanged();
    }

    private void OnStripFontClicked(object sender, EventArgs e)
    {
      // The using block disposes the dialog after it closes, whether or not the user accepts it.
      using (FontDialog fontDialog = new FontDialog())
      {
        // The dialog opens with the strip line's current font so the user starts from the existing
        // setting.
        fontDialog.Font = this.GetSelectedStripLine().Font;
        // On Cancel the handler returns before touching the chart or the font box, so no change is
        // recorded.
        if (fontDialog.ShowDialog() != DialogResult.OK)
          return;
        this.GetSelectedStripLine().Font = fontDialog.Font;
        // The font box only displays the font as text through Converter.ToString; the chart
        // already holds the Font object itself.
        this.stripFontBox.Text = Converter.ToString(fontDialog.Font);
        this.OnChanged();
      }
    }

    private void OnStripForeColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().ForeColor = this.customLabelValueColorCombo.Color;
      this.OnChanged();
    }

    private void OnStripTextAlignmentChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // StringAlignment is the System.Drawing enum, so combo indexes 0, 1 and 2 map to Near,
      // Center and Far.
      this.GetSelectedStripLine().TextAlignment = (StringAlignment) this.customLabelFormatStyleCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnStripTextLineAlignmentChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().TextLineAlignment = (StringAlignment) this.customLabelValueCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnStripTextOrientationChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.GetSelectedStripLine().TextOrientation = (TextOrientation) this.customLabelFormatFieldCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnLegendEnabledChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Legend.Enabled = this.legendEnabledCheck.Checked;
      this.OnChanged();
    }

    private void OnLegendStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // The legend style comes from customLabelListCombo by direct index cast, so that combo's
      // item order must follow LegendStyle's order.
      this.Legend.LegendStyle = (LegendStyle) this.customLabelListCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnLegendDockingButtonClicked(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // Each docking button carries a number in its Tag that encodes both position parts; Tag must
      // parse as an integer or int.Parse throws.
      int dockPosition = int.Parse((sender as Button).Tag.ToString());
      // Integer division picks the Docking value and the remainder picks the alignment. For
      // example, Tag "5" gives Docking value 1 and remainder 2, which is StringAlignment.Far.
      this.Legend.Docking = (Docking) (dockPosition / 3);
      this.Legend.Alignment = (StringAlignment) (dockPosition % 3);
      // The docking buttons are refreshed after the change so their displayed state matches the
      // new Docking and Alignment.
      this.UpdateLegendButtons();
      this.OnChanged();
    }

    private void OnLegendDockedInsideChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Legend.IsDockedInsideChartArea = this.legendDockedInsideCheck.Checked;
      // When docked inside, the legend is tied to the chart area named by the string table entry;
      // when not, the area name is cleared to an empty string.
      this.Legend.DockedToChartArea = this.Legend.IsDockedInsideChartArea ? Localization4.StringTable.GetString(52336) : "";
      this.OnChanged();
    }

    private void OnLegendBackColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Legend.BackColor = this.legendBackColorBox.Color;
      this.OnChanged();
    }

    private void OnLegendBackSecondaryColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Legend.BackSecondaryColor = this.legendBackSecondaryColorBox.Color;
      this.OnChanged();
    }

    private void OnLegendBackGradientStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Legend.BackGradientStyle = (GradientStyle) this.legendAlignCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnLegendBackHatchStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Legend.BackHatchStyle = (ChartHatchStyle) this.legendHatchCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnLegendBorderColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Legend.BorderColor = this.legendBorderColorBox.Color;
      this.OnChanged();
    }

    private void OnLegendBorderDashStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Legend.BorderDashStyle = (ChartDashStyle) this.legendBorderDashCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnLegendBorderWidthChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Legend.BorderWidth = (int) this.legendBorderWidthUpDown.Value;
      this.OnChanged();
    }

    private void OnLegendShadowColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Legend.ShadowColor = this.legendBackColorCombo.Color;
      this.OnChanged();
    }

    private void OnLegendShadowOffsetChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // The shadow offset comes from legendMarginUpDown and is truncated to an int like the other
      // widths.
      this.Legend.ShadowOffset = (int) this.legendMarginUpDown.Value;
      this.OnChanged();
    }

    private void OnLegendFontClicked(object sender, EventArgs e)
    {
      using (FontDialog fontDialog = new FontDialog())
      {
        // As with the strip line font, the dialog starts from the legend's current font and Cancel
        // leaves everything unchanged.
        fontDialog.Font = this.Legend.Font;
        if (fontDialog.ShowDialog() != DialogResult.OK)
          return;
        this.Legend.Font = fontDialog.Font;
        // The legend font box shows the chosen font as text through Converter.ToString.
        this.legendFontBox.Text = Converter.ToString(fontDialog.Font);
        this.OnChanged();
      }
    }

    private void OnLegendForeColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Legend.ForeColor = this.legendForeColorBox.Color;
      this.OnChanged();
    }

    private void OnTitleVisibleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // Title visibility is driven by showBorderCheckBox, one more case where the widget's name
      // differs from the property it sets.
      this.Title.Visible = this.showBorderCheckBox.Checked;
      this.OnChanged();
    }

    private void OnTitleTextChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // Each keystroke in seriesNameTextBox sets the title text and calls OnChanged, since this
      // handler fires on every text change.
      this.Title.Text = this.seriesNameTextBox.Text;
      this.OnChanged();
    }

    private void OnTitleTextOrientationChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Title.TextOrientation = (TextOrientation) this.seriesStyleCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnTitleTextStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Title.TextStyle = (TextStyle) this.seriesCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnTitleDockingButtonClicked(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      int dockPosition = int.Parse((sender as Button).Tag.ToString());
      // The title uses the same Tag encoding as the legend buttons for Docking, but its alignment
      // is a ContentAlignment chosen by the remainder.
      this.Title.Docking = (Docking) (dockPosition / 3);
      // The remainder is always 0, 1 or 2 for a non-negative Tag, so one of the three cases always
      // applies; only top-row ContentAlignment values are produced here.
      switch (dockPosition % 3)
      {
        case 0:
          // Remainder 0 maps to the left edge; for example, Tag "3" gives Docking value 1 with
          // TopLeft.
          this.Title.Alignment = ContentAlignment.TopLeft;
          break;
        case 1:
          this.Title.Alignment = ContentAlignment.TopCenter;
          break;
        case 2:
          this.Title.Alignment = ContentAlignment.TopRight;
          break;
      }
      // Refreshes the title docking buttons so they reflect the newly chosen position before the
      // change is reported.
      this.UpdateTitleButtons();
      this.OnChanged();
    }

    private void OnTitleDockedInsideChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Title.IsDockedInsideChartArea = this.titleDockedInsideCheck.Checked;
      // Uses the same string table entry as the legend, so both elements dock to the same chart
      // area name when docked inside.
      this.Title.DockedToChartArea = this.Title.IsDockedInsideChartArea ? Localization4.StringTable.GetString(52336) : "";
      this.OnChanged();
    }

    private void OnTitleBackColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Title.BackColor = this.titleBackColorBox.Color;
      this.OnChanged();
    }

    private void OnTitleBackSecondaryColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Title.BackSecondaryColor = this.titleBackSecondaryColorBox.Color;
      this.OnChanged();
    }

    private void OnTitleBackGradientStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Title.BackGradientStyle = (GradientStyle) this.titleBackGradientCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnTitleBackHatchStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // The hatch style comes from titleAlignCombo by direct index cast, so that combo must list
      // hatch styles in ChartHatchStyle order.
      this.Title.BackHatchStyle = (ChartHatchStyle) this.titleAlignCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnTitleBorderColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Title.BorderColor = this.titleBorderColorBox.Color;
      this.OnChanged();
    }

    private void OnTitleBorderDashStyleChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Title.BorderDashStyle = (ChartDashStyle) this.titleBorderDashCombo.SelectedIndex;
      this.OnChanged();
    }

    private void OnTitleBorderWidthChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Title.BorderWidth = (int) this.titleBorderWidthUpDown.Value;
      this.OnChanged();
    }

    private void OnTitleShadowColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Title.ShadowColor = this.titleBackColorCombo.Color;
      this.OnChanged();
    }

    private void OnTitleShadowOffsetChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      // The title shadow offset is truncated from the decimal value, so 4.5 becomes 4.
      this.Title.ShadowOffset = (int) this.titleOffsetUpDown.Value;
      this.OnChanged();
    }

    private void OnTitleFontClicked(object sender, EventArgs e)
    {
      using (FontDialog fontDialog = new FontDialog())
      {
        // The dialog is seeded with the title's current font; only an OK result changes the chart.
        fontDialog.Font = this.Title.Font;
        if (fontDialog.ShowDialog() != DialogResult.OK)
          return;
        this.Title.Font = fontDialog.Font;
        // The chosen font's text is shown on titleCaptionButton rather than on a text box.
        this.titleCaptionButton.Text = Converter.ToString(fontDialog.Font);
        this.OnChanged();
      }
    }

    private void OnTitleForeColorChanged(object sender, EventArgs e)
    {
      if (this.isUpdating)
        return;
      this.Title.ForeColor = this.titleCaptionColorCombo.Color;
      this.OnChanged();
    }

    private void OnAutoSeriesForceChanged(object sender, EventArgs e)
    {
      // This handler has no isUpdating guard, so setting the checkbox from code also writes
      // AutoSeriesForce and raises OnChanged.
      this.Chart.AutoSeriesForce = this.autoSeriesForceCheck.Checked;
      this.OnChanged();
    }

    protected override void Dispose(bool disposing)
    {
      // Disposes the designer's component container only on an explicit Dispose call, not from a
      // finalizer, and then lets the base class release the control's own handle.
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }
  }
}
