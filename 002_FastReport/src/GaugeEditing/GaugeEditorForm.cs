/*
 * Edits a gauge object's settings in a dialog with general, scale (ticks and text), pointer and
 * label pages. Each constructor builds the controls, then Init copies the gauge's values into
 * them, then Localize sets the captions. Tick widths and colors, the pointer border color and the
 * label color and text go back to the gauge only in the FormClosing handler, and only when the
 * dialog result is OK. Fill, border, font and expression edits are made through nested dialogs and
 * written to the gauge as soon as that nested dialog returns OK, so cancelling this form does not
 * undo them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FastReport.Controls;
using FastReport.Gauge;
namespace GaugeEditing{
/// <summary>
/// The gauge is held by reference, so every write in the handlers below changes the caller's object
/// directly rather than a copy kept by the form.
/// </summary>
internal class GaugeEditorForm:FastReport.Forms.BaseDialogForm{
// Fields
private FastReport.Gauge.GaugeObject gauge;
/// <summary>
/// Read only by Init, which removes the label page from the page control when this is true.
/// </summary>
private bool hideLabelPage;
private System.ComponentModel.IContainer components;
private FastReport.Controls.ColorComboBox colorBox;
private System.Windows.Forms.TextBox textBox;
private System.Windows.Forms.Label colorLabel;
private System.Windows.Forms.Label textLabel;
private FastReport.Controls.ColorComboBox minorTicksColorBox;
private System.Windows.Forms.Label minorTicksColorLabel;
private System.Windows.Forms.Label minorTicksWidthLabel;
private FastReport.Controls.ColorComboBox majorTicksColorBox;
private System.Windows.Forms.Label majorTicksColorLabel;
private System.Windows.Forms.Label majorTicksWidthLabel;
private System.Windows.Forms.TabPage textTab;
private System.Windows.Forms.Label scaleFontLabel;
private FastReport.Controls.TextBoxButton scaleFontBox;
private System.Windows.Forms.NumericUpDown minorTicksWidthUpDown;
private System.Windows.Forms.NumericUpDown majorTicksWidthUpDown;
private System.Windows.Forms.Button textFillButton;
internal FastReport.Controls.PageControlPage generalPage;
internal System.Windows.Forms.TabControl scaleTabControl;
internal FastReport.Controls.PageControl settingsPageControl;
internal FastReport.Controls.PageControlPage scalePage;
internal System.Windows.Forms.TabPage ticksTab;
internal System.Windows.Forms.TextBox labelTextBox;
internal System.Windows.Forms.Label labelTextLabel;
internal System.Windows.Forms.Label labelFontLabel;
internal FastReport.Controls.TextBoxButton labelFontBox;
internal System.Windows.Forms.Label labelColorLabel;
internal FastReport.Controls.ColorComboBox labelColorBox;
internal FastReport.Controls.PageControlPage labelPage;
internal System.Windows.Forms.Label pointerColorLabel;
internal System.Windows.Forms.Button pointerFillButton;
internal FastReport.Controls.PageControlPage pointerPage;
internal FastReport.Controls.ColorComboBox pointerBorderColorBox;
internal System.Windows.Forms.Button fillButton;
private System.Windows.Forms.Button expressionButton;
internal System.Windows.Forms.Button borderButton;
internal System.Windows.Forms.GroupBox minorTicksGroup;
internal System.Windows.Forms.GroupBox majorTicksGroup;
// Properties
internal FastReport.Gauge.GaugeObject Gauge
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    get
    {
        return gauge;
    }
}
// Methods
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal void SetLabelPageHidden(bool value)
{
// Init runs again, so every control is reloaded from the gauge and any unsaved edits in the
// controls are lost. Passing false after true does not add the page back, because Init only ever
// removes it.
hideLabelPage = value;
Init();}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public GaugeEditorForm()
{
// InitializeComponent has to run before Init, because Init writes into controls that
// InitializeComponent creates. Localize comes last and overwrites the designer captions.
hideLabelPage=false;
// InitializeComponent
InitializeComponent();
// Init
Init();
// Localize
Localize();}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public GaugeEditorForm(FastReport.Gauge.GaugeObject gauge)
{
hideLabelPage=false;
this.gauge=gauge;
// InitializeComponent
InitializeComponent();
// Init
Init();
// Localize
Localize();}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected virtual void Init()
{
// The labelPage field keeps its reference after the removal, so the labelPage null checks below
// and in the FormClosing handler still take their branch.
if (hideLabelPage)
{
settingsPageControl.Controls.Remove((System.Windows.Forms.Control)labelPage);
}
if (gauge != null)
{
// NumericUpDown throws ArgumentOutOfRangeException for values outside Minimum..Maximum.
// InitializeComponent leaves these at their defaults of 0..100, so tick widths must fall in that
// range.
majorTicksWidthUpDown.Value=(decimal)gauge.Scale.MajorTicks.Width;
majorTicksColorBox.Color=gauge.Scale.MajorTicks.Color;
minorTicksWidthUpDown.Value=(decimal)gauge.Scale.MinorTicks.Width;
minorTicksColorBox.Color=gauge.Scale.MinorTicks.Color;
// The box text is built from the family name, the size in points and two separators from the
// string table. The style is appended only when it is not Regular (0), for example "Bold" or
// "Bold, Italic".
scaleFontBox.Text=gauge.Scale.Font.FontFamily.Name+Localization4.StringTable.J1xn0ktl0sW(2976)+gauge.Scale.Font.SizeInPoints.ToString()+Localization4.StringTable.J1xn0ktl0sW(6684);
if (((int)gauge.Scale.Font.Style) != 0)
{
scaleFontBox.Text+=Localization4.StringTable.J1xn0ktl0sW(89008)+gauge.Scale.Font.Style.ToString();
}
pointerBorderColorBox.Color=gauge.Pointer.BorderColor;
if (labelPage != null)
{
labelFontBox.Text=gauge.Label.Font.FontFamily.Name+Localization4.StringTable.J1xn0ktl0sW(2976)+gauge.Label.Font.SizeInPoints.ToString()+Localization4.StringTable.J1xn0ktl0sW(6684);
if (((int)gauge.Label.Font.Style) != 0)
{
labelFontBox.Text+=Localization4.StringTable.J1xn0ktl0sW(89008)+gauge.Label.Font.Style.ToString();
}
labelColorBox.Color=gauge.Label.Color;
labelTextBox.Text=gauge.Label.Text;
}}}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void UpdateDpiDependencies()
{
// UpdateDpiDependencies
base.UpdateDpiDependencies();
// Both font boxes get the same image after the base class has updated its own DPI-dependent state.
scaleFontBox.Image=GetImage(59);
labelFontBox.Image=GetImage(59);}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Localize()
{
// Localize
base.Localize();
// res is reassigned before each page's block, so every Get after a reassignment goes through the
// new instance.
FastReport.Utils.MyRes res = new FastReport.Utils.MyRes(Localization4.StringTable.J1xn0ktl0sW(89028));
generalPage.Text=res.Get("");
expressionButton.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(21426));
borderButton.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(27150));
fillButton.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(27070));
res = new FastReport.Utils.MyRes(Localization4.StringTable.J1xn0ktl0sW(89104));
scalePage.Text=res.Get("");
res = new FastReport.Utils.MyRes(Localization4.StringTable.J1xn0ktl0sW(89176));
// TabPages[0] and TabPages[1] are the ticks and text tabs, in the order InitializeComponent adds
// them to scaleTabControl.
scaleTabControl.TabPages[0].Text=res.Get("");
majorTicksGroup.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(89266));
majorTicksWidthLabel.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(89290));
majorTicksColorLabel.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(89326));
minorTicksGroup.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(89362));
minorTicksWidthLabel.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(89386));
minorTicksColorLabel.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(89422));
res = new FastReport.Utils.MyRes(Localization4.StringTable.J1xn0ktl0sW(89458));
scaleTabControl.TabPages[1].Text=res.Get("");
scaleFontLabel.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(29138));
textFillButton.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(29118));
res = new FastReport.Utils.MyRes(Localization4.StringTable.J1xn0ktl0sW(89546));
pointerPage.Text=res.Get("");
pointerColorLabel.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(53790));
pointerFillButton.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(89622));
res = new FastReport.Utils.MyRes(Localization4.StringTable.J1xn0ktl0sW(89648));
// This runs even after the label page has been removed, because the field still references the
// detached page.
labelPage.Text=res.Get("");
labelColorLabel.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(89720));
labelFontLabel.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(29138));
labelTextLabel.Text=res.Get(Localization4.StringTable.J1xn0ktl0sW(30592));}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected virtual void GaugeEditorForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
{
// On Cancel or any other result, nothing in the controls is copied back.
if (DialogResult == System.Windows.Forms.DialogResult.OK)
{
try
{
// The decimal-to-int cast truncates, so a value of 2.7 becomes 2. With the default of 0 decimal
// places, the control already holds whole numbers.
gauge.Scale.MajorTicks.Width=(int)majorTicksWidthUpDown.Value;
gauge.Scale.MajorTicks.Color=majorTicksColorBox.Color;
gauge.Scale.MinorTicks.Width=(int)minorTicksWidthUpDown.Value;
gauge.Scale.MinorTicks.Color=minorTicksColorBox.Color;
gauge.Pointer.BorderColor=pointerBorderColorBox.Color;
if (labelPage != null)
{
gauge.Label.Color=labelColorBox.Color;
gauge.Label.Text=labelTextBox.Text;
}}
catch (System.Exception ex)
{
// Assignments made before the failing one stay on the gauge. The form still closes because
// e.Cancel is never set, and in web mode the error is not shown at all.
if (!FastReport.Utils.Config.WebMode)
{
FastReport.Utils.FRMessageBox.Error(ex.Message);
}}}}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private void TextFillButton_Click(object sender, System.EventArgs e)
{
using (FillDialogs.FillDialog dialog = new FillDialogs.FillDialog())
{
// The current fill is passed in as the starting value. The gauge is changed only when the fill
// dialog returns OK.
dialog.Fill=gauge.Scale.TextFill;
if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
{
gauge.Scale.TextFill=dialog.Fill;
}}}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private void ScaleFontBox_ButtonClick(object sender, System.EventArgs e)
{
using (System.Windows.Forms.FontDialog dialog = new System.Windows.Forms.FontDialog())
{
dialog.Font=gauge.Scale.Font;
if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
{
// The size is rounded to a whole number with Math.Round's default banker's rounding: 9.75 becomes
// 10, 10.5 becomes 10 and 11.5 becomes 12. The family and style are kept.
dialog.Font=new System.Drawing.Font(dialog.Font.FontFamily, (float)System.Math.Round((double)dialog.Font.Size), dialog.Font.Style);
scaleFontBox.Text=FastReport.Utils.Converter.ToString((object)dialog.Font);
// The font is applied to the gauge at once, independent of how this form later closes.
gauge.Scale.Font=dialog.Font;
}}}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private void PointerFillButton_Click(object sender, System.EventArgs e)
{
using (FillDialogs.FillDialog dialog = new FillDialogs.FillDialog())
{
// Same pattern as the scale text fill, but targeting the pointer's fill.
dialog.Fill=gauge.Pointer.Fill;
if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
{
gauge.Pointer.Fill=dialog.Fill;
}}}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private void BorderButton_Click(object sender, System.EventArgs e)
{
using (BorderDialogs.BorderDialog dialog = new BorderDialogs.BorderDialog())
{
// The chosen border replaces the gauge's border as soon as the border dialog returns OK.
dialog.Border=gauge.Border;
if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
{
gauge.Border=dialog.Border;
}}}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private void FillButton_Click(object sender, System.EventArgs e)
{
using (FillDialogs.FillDialog dialog = new FillDialogs.FillDialog())
{
dialog.Fill=gauge.Fill;
if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
{
gauge.Fill=dialog.Fill;
}}}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private void LabelFontBox_ButtonClick(object sender, System.EventArgs e)
{
using (System.Windows.Forms.FontDialog dialog = new System.Windows.Forms.FontDialog())
{
dialog.Font=gauge.Label.Font;
if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
{
// Same rounding as the scale font: a size of 8.25 becomes 8 before the font is shown and assigned.
dialog.Font=new System.Drawing.Font(dialog.Font.FontFamily, (float)System.Math.Round((double)dialog.Font.Size), dialog.Font.Style);
labelFontBox.Text=FastReport.Utils.Converter.ToString((object)dialog.Font);
gauge.Label.Font=dialog.Font;
}}}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private void ExpressionButton_Click(object sender, System.EventArgs e)
{
// Gauge.Report supplies the report context to the expression editor. Gauge returns the same gauge
// field the other handlers use.
using (ExpressionEditors.ExpressionEditorDialog dialog = new ExpressionEditors.ExpressionEditorDialog(Gauge.Report))
{
// The current expression seeds the editor. It is replaced only on OK.
dialog.ExpressionText=gauge.Expression;
if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
{
gauge.Expression=dialog.ExpressionText;
}}}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override void Dispose(bool disposing)
{
// Managed components are released only on an explicit Dispose, not during finalization. The base
// class disposes its own resources afterwards in either case.
if (disposing)
{
if (components != null)
{
components.Dispose();}
}
base.Dispose(disposing);}
/// <summary>
/// Builds the control tree under suspended layout and adds all four pages to settingsPageControl.
/// It wraps both NumericUpDown setups in BeginInit/EndInit and hooks the click handlers,
/// ButtonClick handlers and FormClosing. SetChildIndex puts the OK and Cancel buttons in front of
/// the page control in the z-order.
/// </summary>
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private void InitializeComponent()
{
colorBox=new FastReport.Controls.ColorComboBox();
textBox=new System.Windows.Forms.TextBox();
colorLabel=new System.Windows.Forms.Label();
textLabel=new System.Windows.Forms.Label();
pointerPage=new FastReport.Controls.PageControlPage();
pointerFillButton=new System.Windows.Forms.Button();
pointerColorLabel=new System.Windows.Forms.Label();
pointerBorderColorBox=new FastReport.Controls.ColorComboBox();
scalePage=new FastReport.Controls.PageControlPage();
scaleTabControl=new System.Windows.Forms.TabControl();
ticksTab=new System.Windows.Forms.TabPage();
minorTicksGroup=new System.Windows.Forms.GroupBox();
minorTicksWidthUpDown=new System.Windows.Forms.NumericUpDown();
minorTicksColorBox=new FastReport.Controls.ColorComboBox();
minorTicksColorLabel=new System.Windows.Forms.Label();
minorTicksWidthLabel=new System.Windows.Forms.Label();
majorTicksGroup=new System.Windows.Forms.GroupBox();
majorTicksColorBox=new FastReport.Controls.ColorComboBox();
majorTicksWidthUpDown=new System.Windows.Forms.NumericUpDown();
majorTicksColorLabel=new System.Windows.Forms.Label();
majorTicksWidthLabel=new System.Windows.Forms.Label();
textTab=new System.Windows.Forms.TabPage();
textFillButton=new System.Windows.Forms.Button();
scaleFontLabel=new System.Windows.Forms.Label();
scaleFontBox=new FastReport.Controls.TextBoxButton();
settingsPageControl=new FastReport.Controls.PageControl();
generalPage=new FastReport.Controls.PageControlPage();
expressionButton=new System.Windows.Forms.Button();
fillButton=new System.Windows.Forms.Button();
borderButton=new System.Windows.Forms.Button();
labelPage=new FastReport.Controls.PageControlPage();
labelTextBox=new System.Windows.Forms.TextBox();
labelTextLabel=new System.Windows.Forms.Label();
labelFontLabel=new System.Windows.Forms.Label();
labelFontBox=new FastReport.Controls.TextBoxButton();
labelColorLabel=new System.Windows.Forms.Label();
labelColorBox=new FastReport.Controls.ColorComboBox();
pointerPage.SuspendLayout();
scalePage.SuspendLayout();
scaleTabControl.SuspendLayout();
ticksTab.SuspendLayout();
minorTicksGroup.SuspendLayout();
((System.ComponentModel.ISupportInitialize)minorTicksWidthUpDown).BeginInit();
majorTicksGroup.SuspendLayout();
((System.ComponentModel.ISupportInitialize)majorTicksWidthUpDown).BeginInit();
textTab.SuspendLayout();
settingsPageControl.SuspendLayout();
generalPage.SuspendLayout();
labelPage.SuspendLayout();
this.SuspendLayout();
// btnOk
this.btnOk.Location=new System.Drawing.Point(276, 402);
this.btnOk.Margin=new System.Windows.Forms.Padding(4);
// btnCancel
this.btnCancel.Location=new System.Drawing.Point(359, 402);
this.btnCancel.Margin=new System.Windows.Forms.Padding(4);
// colorBox
this.colorBox.Color=System.Drawing.Color.Transparent;
this.colorBox.Location=new System.Drawing.Point(190, 68);
this.colorBox.Margin=new System.Windows.Forms.Padding(4);
this.colorBox.Name=Localization4.StringTable.J1xn0ktl0sW(89744);
this.colorBox.ShowColorName=true;
this.colorBox.Size=new System.Drawing.Size(196, 21);
this.colorBox.TabIndex=30;
// textBox
this.textBox.Location=new System.Drawing.Point(190, 30);
this.textBox.Margin=new System.Windows.Forms.Padding(4);
this.textBox.Name=Localization4.StringTable.J1xn0ktl0sW(89776);
this.textBox.Size=new System.Drawing.Size(196, 20);
this.textBox.TabIndex=16;
// colorLabel
this.colorLabel.AutoSize=true;
this.colorLabel.Location=new System.Drawing.Point(16, 72);
this.colorLabel.Margin=new System.Windows.Forms.Padding(4, 0, 4, 0);
this.colorLabel.Name=Localization4.StringTable.J1xn0ktl0sW(89796);
this.colorLabel.Size=new System.Drawing.Size(0, 20);
this.colorLabel.TabIndex=31;
// textLabel
this.textLabel.AutoSize=true;
this.textLabel.Location=new System.Drawing.Point(16, 33);
this.textLabel.Margin=new System.Windows.Forms.Padding(4, 0, 4, 0);
this.textLabel.Name=Localization4.StringTable.J1xn0ktl0sW(89812);
this.textLabel.Size=new System.Drawing.Size(56, 19);
this.textLabel.TabIndex=15;
// pointerPage
this.pointerPage.BackColor=System.Drawing.SystemColors.Window;
this.pointerPage.Controls.Add((System.Windows.Forms.Control)(this.pointerFillButton));
this.pointerPage.Controls.Add((System.Windows.Forms.Control)(this.pointerColorLabel));
this.pointerPage.Controls.Add((System.Windows.Forms.Control)(this.pointerBorderColorBox));
this.pointerPage.Dock=System.Windows.Forms.DockStyle.Fill;
this.pointerPage.Location=new System.Drawing.Point(120, 1);
this.pointerPage.Name=Localization4.StringTable.J1xn0ktl0sW(89830);
this.pointerPage.Size=new System.Drawing.Size(302, 381);
this.pointerPage.TabIndex=1;
this.pointerPage.Text=Localization4.StringTable.J1xn0ktl0sW(89852);
// pointerFillButton
this.pointerFillButton.Location=new System.Drawing.Point(151, 46);
this.pointerFillButton.Name=Localization4.StringTable.J1xn0ktl0sW(89870);
this.pointerFillButton.Size=new System.Drawing.Size(132, 23);
this.pointerFillButton.TabIndex=1;
this.pointerFillButton.Text=Localization4.StringTable.J1xn0ktl0sW(88296);
this.pointerFillButton.TextImageRelation=System.Windows.Forms.TextImageRelation.ImageBeforeText;
this.pointerFillButton.UseVisualStyleBackColor=true;
this.pointerFillButton.Click+=new System.EventHandler(PointerFillButton_Click);
// pointerColorLabel
this.pointerColorLabel.AutoSize=true;
this.pointerColorLabel.Location=new System.Drawing.Point(35, 20);
this.pointerColorLabel.Name=Localization4.StringTable.J1xn0ktl0sW(89902);
this.pointerColorLabel.Size=new System.Drawing.Size(69, 13);
this.pointerColorLabel.TabIndex=16;
this.pointerColorLabel.Text=Localization4.StringTable.J1xn0ktl0sW(58118);
// pointerBorderColorBox
this.pointerBorderColorBox.Color=System.Drawing.Color.Transparent;
this.pointerBorderColorBox.Location=new System.Drawing.Point(151, 16);
this.pointerBorderColorBox.Name=Localization4.StringTable.J1xn0ktl0sW(89940);
this.pointerBorderColorBox.ShowColorName=true;
this.pointerBorderColorBox.Size=new System.Drawing.Size(132, 21);
this.pointerBorderColorBox.TabIndex=17;
// scalePage
this.scalePage.BackColor=System.Drawing.SystemColors.Window;
this.scalePage.Controls.Add((System.Windows.Forms.Control)(this.scaleTabControl));
this.scalePage.Dock=System.Windows.Forms.DockStyle.Fill;
this.scalePage.Location=new System.Drawing.Point(120, 1);
this.scalePage.Name=Localization4.StringTable.J1xn0ktl0sW(89986);
this.scalePage.Size=new System.Drawing.Size(302, 381);
this.scalePage.TabIndex=0;
this.scalePage.Text=Localization4.StringTable.J1xn0ktl0sW(90004);
// scaleTabControl
this.scaleTabControl.Controls.Add((System.Windows.Forms.Control)(this.ticksTab));
this.scaleTabControl.Controls.Add((System.Windows.Forms.Control)(this.textTab));
this.scaleTabControl.Location=new System.Drawing.Point(5, 8);
this.scaleTabControl.Name=Localization4.StringTable.J1xn0ktl0sW(67896);
this.scaleTabControl.SelectedIndex=1;
this.scaleTabControl.Size=new System.Drawing.Size(284, 371);
this.scaleTabControl.TabIndex=15;
// ticksTab
this.ticksTab.Controls.Add((System.Windows.Forms.Control)(this.minorTicksGroup));
this.ticksTab.Controls.Add((System.Windows.Forms.Control)(this.majorTicksGroup));
this.ticksTab.Location=new System.Drawing.Point(4, 22);
this.ticksTab.Name=Localization4.StringTable.J1xn0ktl0sW(90018);
this.ticksTab.Padding=new System.Windows.Forms.Padding(3);
this.ticksTab.Size=new System.Drawing.Size(276, 345);
this.ticksTab.TabIndex=0;
this.ticksTab.Text=Localization4.StringTable.J1xn0ktl0sW(55330);
this.ticksTab.UseVisualStyleBackColor=true;
// minorTicksGroup
this.minorTicksGroup.Controls.Add((System.Windows.Forms.Control)(this.minorTicksWidthUpDown));
this.minorTicksGroup.Controls.Add((System.Windows.Forms.Control)(this.minorTicksColorBox));
this.minorTicksGroup.Controls.Add((System.Windows.Forms.Control)(this.minorTicksColorLabel));
this.minorTicksGroup.Controls.Add((System.Windows.Forms.Control)(this.minorTicksWidthLabel));
this.minorTicksGroup.Location=new System.Drawing.Point(5, 102);
this.minorTicksGroup.Margin=new System.Windows.Forms.Padding(2);
this.minorTicksGroup.Name=Localization4.StringTable.J1xn0ktl0sW(90038);
this.minorTicksGroup.Padding=new System.Windows.Forms.Padding(2);
this.minorTicksGroup.Size=new System.Drawing.Size(263, 89);
this.minorTicksGroup.TabIndex=33;
this.minorTicksGroup.TabStop=false;
this.minorTicksGroup.Text=Localization4.StringTable.J1xn0ktl0sW(90058);
// minorTicksWidthUpDown
this.minorTicksWidthUpDown.Location=new System.Drawing.Point(127, 21);
this.minorTicksWidthUpDown.Margin=new System.Windows.Forms.Padding(2);
this.minorTicksWidthUpDown.Name=Localization4.StringTable.J1xn0ktl0sW(90084);
this.minorTicksWidthUpDown.Size=new System.Drawing.Size(131, 20);
this.minorTicksWidthUpDown.TabIndex=35;
// minorTicksColorBox
this.minorTicksColorBox.Color=System.Drawing.Color.Transparent;
this.minorTicksColorBox.Location=new System.Drawing.Point(127, 45);
this.minorTicksColorBox.Name=Localization4.StringTable.J1xn0ktl0sW(90132);
this.minorTicksColorBox.ShowColorName=true;
this.minorTicksColorBox.Size=new System.Drawing.Size(131, 21);
this.minorTicksColorBox.TabIndex=30;
// minorTicksColorLabel
this.minorTicksColorLabel.AutoSize=true;
this.minorTicksColorLabel.Location=new System.Drawing.Point(11, 48);
this.minorTicksColorLabel.Name=Localization4.StringTable.J1xn0ktl0sW(90172);
this.minorTicksColorLabel.Size=new System.Drawing.Size(36, 13);
this.minorTicksColorLabel.TabIndex=31;
this.minorTicksColorLabel.Text=Localization4.StringTable.J1xn0ktl0sW(76726);
// minorTicksWidthLabel
this.minorTicksWidthLabel.AutoSize=true;
this.minorTicksWidthLabel.Location=new System.Drawing.Point(11, 22);
this.minorTicksWidthLabel.Name=Localization4.StringTable.J1xn0ktl0sW(90198);
this.minorTicksWidthLabel.Size=new System.Drawing.Size(39, 13);
this.minorTicksWidthLabel.TabIndex=15;
this.minorTicksWidthLabel.Text=Localization4.StringTable.J1xn0ktl0sW(64688);
// majorTicksGroup
this.majorTicksGroup.Controls.Add((System.Windows.Forms.Control)(this.majorTicksColorBox));
this.majorTicksGroup.Controls.Add((System.Windows.Forms.Control)(this.majorTicksWidthUpDown));
this.majorTicksGroup.Controls.Add((System.Windows.Forms.Control)(this.majorTicksColorLabel));
this.majorTicksGroup.Controls.Add((System.Windows.Forms.Control)(this.majorTicksWidthLabel));
this.majorTicksGroup.Location=new System.Drawing.Point(5, 9);
this.majorTicksGroup.Margin=new System.Windows.Forms.Padding(2);
this.majorTicksGroup.Name=Localization4.StringTable.J1xn0ktl0sW(90224);
this.majorTicksGroup.Padding=new System.Windows.Forms.Padding(2);
this.majorTicksGroup.Size=new System.Drawing.Size(263, 89);
this.majorTicksGroup.TabIndex=32;
this.majorTicksGroup.TabStop=false;
this.majorTicksGroup.Text=Localization4.StringTable.J1xn0ktl0sW(90244);
// majorTicksColorBox
this.majorTicksColorBox.Color=System.Drawing.Color.Transparent;
this.majorTicksColorBox.Location=new System.Drawing.Point(127, 45);
this.majorTicksColorBox.Name=Localization4.StringTable.J1xn0ktl0sW(90270);
this.majorTicksColorBox.ShowColorName=true;
this.majorTicksColorBox.Size=new System.Drawing.Size(131, 21);
this.majorTicksColorBox.TabIndex=30;
// majorTicksWidthUpDown
this.majorTicksWidthUpDown.Location=new System.Drawing.Point(127, 21);
this.majorTicksWidthUpDown.Margin=new System.Windows.Forms.Padding(2);
this.majorTicksWidthUpDown.Name=Localization4.StringTable.J1xn0ktl0sW(90310);
this.majorTicksWidthUpDown.Size=new System.Drawing.Size(131, 20);
this.majorTicksWidthUpDown.TabIndex=34;
// majorTicksColorLabel
this.majorTicksColorLabel.AutoSize=true;
this.majorTicksColorLabel.Location=new System.Drawing.Point(11, 48);
this.majorTicksColorLabel.Name=Localization4.StringTable.J1xn0ktl0sW(90358);
this.majorTicksColorLabel.Size=new System.Drawing.Size(36, 13);
this.majorTicksColorLabel.TabIndex=31;
this.majorTicksColorLabel.Text=Localization4.StringTable.J1xn0ktl0sW(76726);
// majorTicksWidthLabel
this.majorTicksWidthLabel.AutoSize=true;
this.majorTicksWidthLabel.Location=new System.Drawing.Point(11, 22);
this.majorTicksWidthLabel.Name=Localization4.StringTable.J1xn0ktl0sW(90384);
this.majorTicksWidthLabel.Size=new System.Drawing.Size(39, 13);
this.majorTicksWidthLabel.TabIndex=15;
this.majorTicksWidthLabel.Text=Localization4.StringTable.J1xn0ktl0sW(64688);
// textTab
this.textTab.Controls.Add((System.Windows.Forms.Control)(this.textFillButton));
this.textTab.Controls.Add((System.Windows.Forms.Control)(this.scaleFontLabel));
this.textTab.Controls.Add((System.Windows.Forms.Control)(this.scaleFontBox));
this.textTab.Location=new System.Drawing.Point(4, 22);
this.textTab.Name=Localization4.StringTable.J1xn0ktl0sW(90410);
this.textTab.Padding=new System.Windows.Forms.Padding(3);
this.textTab.Size=new System.Drawing.Size(276, 345);
this.textTab.TabIndex=3;
this.textTab.Text=Localization4.StringTable.J1xn0ktl0sW(30592);
this.textTab.UseVisualStyleBackColor=true;
// textFillButton
this.textFillButton.Location=new System.Drawing.Point(61, 43);
this.textFillButton.Name=Localization4.StringTable.J1xn0ktl0sW(90430);
this.textFillButton.Size=new System.Drawing.Size(199, 23);
this.textFillButton.TabIndex=15;
this.textFillButton.Text=Localization4.StringTable.J1xn0ktl0sW(90454);
this.textFillButton.TextImageRelation=System.Windows.Forms.TextImageRelation.ImageBeforeText;
this.textFillButton.UseVisualStyleBackColor=true;
this.textFillButton.Click+=new System.EventHandler(TextFillButton_Click);
// scaleFontLabel
this.scaleFontLabel.AutoSize=true;
this.scaleFontLabel.Location=new System.Drawing.Point(12, 20);
this.scaleFontLabel.Name=Localization4.StringTable.J1xn0ktl0sW(90482);
this.scaleFontLabel.Size=new System.Drawing.Size(33, 13);
this.scaleFontLabel.TabIndex=13;
this.scaleFontLabel.Text=Localization4.StringTable.J1xn0ktl0sW(61804);
// scaleFontBox
this.scaleFontBox.Image=null;
this.scaleFontBox.Location=new System.Drawing.Point(61, 16);
this.scaleFontBox.Name=Localization4.StringTable.J1xn0ktl0sW(90510);
this.scaleFontBox.Size=new System.Drawing.Size(199, 21);
this.scaleFontBox.TabIndex=14;
this.scaleFontBox.ButtonClick+=new System.EventHandler(ScaleFontBox_ButtonClick);
// settingsPageControl
this.settingsPageControl.Controls.Add((System.Windows.Forms.Control)(this.generalPage));
this.settingsPageControl.Controls.Add((System.Windows.Forms.Control)(this.scalePage));
this.settingsPageControl.Controls.Add((System.Windows.Forms.Control)(this.pointerPage));
this.settingsPageControl.Controls.Add((System.Windows.Forms.Control)(this.labelPage));
this.settingsPageControl.HighlightPageIndex=-1;
this.settingsPageControl.Location=new System.Drawing.Point(12, 12);
this.settingsPageControl.Name=Localization4.StringTable.J1xn0ktl0sW(47276);
this.settingsPageControl.SelectorWidth=120;
this.settingsPageControl.Size=new System.Drawing.Size(423, 383);
this.settingsPageControl.TabIndex=1;
this.settingsPageControl.Text=Localization4.StringTable.J1xn0ktl0sW(47276);
// generalPage
this.generalPage.BackColor=System.Drawing.SystemColors.Window;
this.generalPage.Controls.Add((System.Windows.Forms.Control)(this.expressionButton));
this.generalPage.Controls.Add((System.Windows.Forms.Control)(this.fillButton));
this.generalPage.Controls.Add((System.Windows.Forms.Control)(this.borderButton));
this.generalPage.Dock=System.Windows.Forms.DockStyle.Fill;
this.generalPage.Location=new System.Drawing.Point(120, 1);
this.generalPage.Name=Localization4.StringTable.J1xn0ktl0sW(88112);
this.generalPage.Size=new System.Drawing.Size(302, 381);
this.generalPage.TabIndex=1;
this.generalPage.Text=Localization4.StringTable.J1xn0ktl0sW(46864);
// expressionButton
this.expressionButton.Location=new System.Drawing.Point(21, 8);
this.expressionButton.Name=Localization4.StringTable.J1xn0ktl0sW(90558);
this.expressionButton.Size=new System.Drawing.Size(262, 23);
this.expressionButton.TabIndex=4;
this.expressionButton.Text=Localization4.StringTable.J1xn0ktl0sW(90588);
this.expressionButton.TextImageRelation=System.Windows.Forms.TextImageRelation.ImageBeforeText;
this.expressionButton.UseVisualStyleBackColor=true;
this.expressionButton.Click+=new System.EventHandler(ExpressionButton_Click);
// fillButton
this.fillButton.Location=new System.Drawing.Point(163, 41);
this.fillButton.Name=Localization4.StringTable.J1xn0ktl0sW(90618);
this.fillButton.Size=new System.Drawing.Size(120, 23);
this.fillButton.TabIndex=2;
this.fillButton.Text=Localization4.StringTable.J1xn0ktl0sW(88296);
this.fillButton.TextImageRelation=System.Windows.Forms.TextImageRelation.ImageBeforeText;
this.fillButton.UseVisualStyleBackColor=true;
this.fillButton.Click+=new System.EventHandler(FillButton_Click);
// borderButton
this.borderButton.Location=new System.Drawing.Point(21, 41);
this.borderButton.Name=Localization4.StringTable.J1xn0ktl0sW(90650);
this.borderButton.Size=new System.Drawing.Size(120, 23);
this.borderButton.TabIndex=3;
this.borderButton.Text=Localization4.StringTable.J1xn0ktl0sW(88336);
this.borderButton.TextImageRelation=System.Windows.Forms.TextImageRelation.ImageBeforeText;
this.borderButton.UseVisualStyleBackColor=true;
this.borderButton.Click+=new System.EventHandler(BorderButton_Click);
// labelPage
this.labelPage.BackColor=System.Drawing.SystemColors.Window;
this.labelPage.Controls.Add((System.Windows.Forms.Control)(this.labelTextBox));
this.labelPage.Controls.Add((System.Windows.Forms.Control)(this.labelTextLabel));
this.labelPage.Controls.Add((System.Windows.Forms.Control)(this.labelFontLabel));
this.labelPage.Controls.Add((System.Windows.Forms.Control)(this.labelFontBox));
this.labelPage.Controls.Add((System.Windows.Forms.Control)(this.labelColorLabel));
this.labelPage.Controls.Add((System.Windows.Forms.Control)(this.labelColorBox));
this.labelPage.Dock=System.Windows.Forms.DockStyle.Fill;
this.labelPage.Location=new System.Drawing.Point(120, 1);
this.labelPage.Name=Localization4.StringTable.J1xn0ktl0sW(90686);
this.labelPage.Size=new System.Drawing.Size(302, 381);
this.labelPage.TabIndex=2;
this.labelPage.Text=Localization4.StringTable.J1xn0ktl0sW(74470);
// labelTextBox
this.labelTextBox.Location=new System.Drawing.Point(123, 75);
this.labelTextBox.Margin=new System.Windows.Forms.Padding(2);
this.labelTextBox.Name=Localization4.StringTable.J1xn0ktl0sW(90704);
this.labelTextBox.Size=new System.Drawing.Size(161, 20);
this.labelTextBox.TabIndex=21;
// labelTextLabel
this.labelTextLabel.AutoSize=true;
this.labelTextLabel.Location=new System.Drawing.Point(35, 80);
this.labelTextLabel.Name=Localization4.StringTable.J1xn0ktl0sW(90730);
this.labelTextLabel.Size=new System.Drawing.Size(33, 13);
this.labelTextLabel.TabIndex=20;
this.labelTextLabel.Text=Localization4.StringTable.J1xn0ktl0sW(61754);
// labelFontLabel
this.labelFontLabel.AutoSize=true;
this.labelFontLabel.Location=new System.Drawing.Point(35, 51);
this.labelFontLabel.Name=Localization4.StringTable.J1xn0ktl0sW(79454);
this.labelFontLabel.Size=new System.Drawing.Size(33, 13);
this.labelFontLabel.TabIndex=18;
this.labelFontLabel.Text=Localization4.StringTable.J1xn0ktl0sW(61804);
// labelFontBox
this.labelFontBox.Image=null;
this.labelFontBox.Location=new System.Drawing.Point(123, 47);
this.labelFontBox.Name=Localization4.StringTable.J1xn0ktl0sW(90758);
this.labelFontBox.Size=new System.Drawing.Size(159, 21);
this.labelFontBox.TabIndex=19;
this.labelFontBox.ButtonClick+=new System.EventHandler(LabelFontBox_ButtonClick);
// labelColorLabel
this.labelColorLabel.AutoSize=true;
this.labelColorLabel.Location=new System.Drawing.Point(35, 20);
this.labelColorLabel.Name=Localization4.StringTable.J1xn0ktl0sW(90806);
this.labelColorLabel.Size=new System.Drawing.Size(62, 13);
this.labelColorLabel.TabIndex=16;
this.labelColorLabel.Text=Localization4.StringTable.J1xn0ktl0sW(90832);
// labelColorBox
this.labelColorBox.Color=System.Drawing.Color.Transparent;
this.labelColorBox.Location=new System.Drawing.Point(123, 16);
this.labelColorBox.Name=Localization4.StringTable.J1xn0ktl0sW(90860);
this.labelColorBox.ShowColorName=true;
this.labelColorBox.Size=new System.Drawing.Size(159, 21);
this.labelColorBox.TabIndex=17;
// GaugeEditorForm
this.AutoScaleDimensions=new System.Drawing.SizeF(96f, 96f);
this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Dpi;
this.ClientSize=new System.Drawing.Size(447, 435);
this.Controls.Add((System.Windows.Forms.Control)(this.settingsPageControl));
this.Margin=new System.Windows.Forms.Padding(4);
this.Name=Localization4.StringTable.J1xn0ktl0sW(90888);
this.Text=Localization4.StringTable.J1xn0ktl0sW(90922);
this.FormClosing+=new System.Windows.Forms.FormClosingEventHandler(GaugeEditorForm_FormClosing);
this.Controls.SetChildIndex((System.Windows.Forms.Control)(this.settingsPageControl), 0);
this.Controls.SetChildIndex((System.Windows.Forms.Control)(this.btnOk), 0);
this.Controls.SetChildIndex((System.Windows.Forms.Control)(this.btnCancel), 0);
pointerPage.ResumeLayout(false);
pointerPage.PerformLayout();
scalePage.ResumeLayout(false);
scaleTabControl.ResumeLayout(false);
ticksTab.ResumeLayout(false);
minorTicksGroup.ResumeLayout(false);
minorTicksGroup.PerformLayout();
((System.ComponentModel.ISupportInitialize)minorTicksWidthUpDown).EndInit();
majorTicksGroup.ResumeLayout(false);
majorTicksGroup.PerformLayout();
((System.ComponentModel.ISupportInitialize)majorTicksWidthUpDown).EndInit();
textTab.ResumeLayout(false);
textTab.PerformLayout();
settingsPageControl.ResumeLayout(false);
generalPage.ResumeLayout(false);
labelPage.ResumeLayout(false);
labelPage.PerformLayout();
this.ResumeLayout(false);}}}
