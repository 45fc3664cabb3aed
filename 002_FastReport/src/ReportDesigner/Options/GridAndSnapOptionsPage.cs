/*
 * Loads the designer's grid, snap, selection-marker, view and miscellaneous settings into WinForms
 * controls, and writes them back when the options dialog closes. The constructor builds the
 * controls and then replaces their placeholder captions with localized text; Init copies values
 * from DesignerEnvironment.DesignerSettings and FastReport.Utils.Config into the controls, and
 * Done copies them back only when the result is OK. OnUnitsChanged is attached to all four unit
 * radio buttons. It rewrites the snap-size text box with the stored snap size for the chosen unit,
 * and Done later parses that same text into GridOptions.SnapSize. The page holds no settings state
 * of its own; it only reads and writes those shared settings objects.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DesignerHosting;

namespace ReportDesigner.Options
{
  /// <summary>
  /// Options page that adds a Misc tab to the inherited OptionsTabs control and fills the inherited
  /// GeneralTab with unit, grid, marker and view groups.
  /// </summary>
  class GridAndSnapOptionsPage : FastReport.Forms.DesignerOptionsPage
  {
    /// <summary>
    /// Called to show current settings. Runs after the constructor, so every control already exists
    /// and has its localized caption.
    /// </summary>
    public override void Init()
    {
      // Checks the radio button for the stored grid unit. If GetUnits returns a value outside
      // these four cases, no button is set here and the unit buttons keep whatever state they
      // already had.
      switch (DesignerEnvironment.DesignerSettings.GridOptions.GetUnits())
      {
        case FastReport.Utils.PageUnits.Millimeters:
          MillimetersRadioButton.Checked = true;
          break;

        case FastReport.Utils.PageUnits.Centimeters:
          CentimetersRadioButton.Checked = true;
          break;

        case FastReport.Utils.PageUnits.Inches:
          InchesRadioButton.Checked = true;
          break;

        case FastReport.Utils.PageUnits.HundrethsOfInch:
          HundrethsOfInchRadioButton.Checked = true;
          break;
      }

      // Called directly because setting Checked above raises CheckedChanged only when the value
      // actually changes, for example not when the button was already checked. This call makes
      // sure the snap-size box is filled in every case. Passing null is fine because the handler
      // never reads sender or e.
      OnUnitsChanged(null, null);
      ShowGridCheckBox.Checked = DesignerEnvironment.DesignerSettings.ShowGrid;
      SnapToGridCheckBox.Checked = DesignerEnvironment.DesignerSettings.SnapToGrid;
      DottedGridCheckBox.Checked = DesignerEnvironment.DesignerSettings.GridOptions.Dotted;
      // If the stored marker style is neither Rectangle nor Corners, both buttons end up
      // unchecked.
      RectangleRadioButton.Checked = DesignerEnvironment.DesignerSettings.SelectionMarkerStyle == FastReport.MarkerStyle.Rectangle;
      CornersRadioButton.Checked = DesignerEnvironment.DesignerSettings.SelectionMarkerStyle == FastReport.MarkerStyle.Corners;
      // One boolean drives both view buttons, so exactly one of them is checked after these two
      // lines.
      StandardViewRadioButton.Checked = !DesignerEnvironment.DesignerSettings.AlternateView;
      AlternateViewRadioButton.Checked = DesignerEnvironment.DesignerSettings.AlternateView;
      EditAfterInsertCheckBox.Checked = DesignerEnvironment.DesignerSettings.EditAfterInsert;
      PreviewBeforeEditCheckBox.Checked = DesignerEnvironment.DesignerSettings.PreviewBeforeEdit;
      AutoSaveCheckBox.Checked = DesignerEnvironment.DesignerSettings.AutoSave;
      AutoUndoCheckBox.Checked = DesignerEnvironment.DesignerSettings.AutoUndo;
      RestoreOnStartCheckBox.Checked = DesignerEnvironment.DesignerSettings.RestoreOnStart;
      ApplyToListControlsCheckBox.Checked = DesignerEnvironment.DesignerSettings.ApplyToListControls;
      // This option is read from the global Config, not from DesignerSettings, so it is shared
      // beyond the designer settings object.
      ApplyLastFormatCheckBox.Checked = FastReport.Utils.Config.ApplyLastFormat;
    }

    /// <summary>
    /// Commits the page's controls back to the settings. Any result other than OK discards every
    /// edit made on the page.
    /// </summary>
    public override void Done(DialogResult result)
    {
      if (result == DialogResult.OK)
      {
        // The first checked unit button wins. If none is checked, SetUnits is not called and the
        // stored unit stays as it was.
        if (MillimetersRadioButton.Checked)
          DesignerEnvironment.DesignerSettings.GridOptions.SetUnits(FastReport.Utils.PageUnits.Millimeters);
        else if (CentimetersRadioButton.Checked)
          DesignerEnvironment.DesignerSettings.GridOptions.SetUnits(FastReport.Utils.PageUnits.Centimeters);
        else if (InchesRadioButton.Checked)
          DesignerEnvironment.DesignerSettings.GridOptions.SetUnits(FastReport.Utils.PageUnits.Inches);
        else if (HundrethsOfInchRadioButton.Checked)
          DesignerEnvironment.DesignerSettings.GridOptions.SetUnits(FastReport.Utils.PageUnits.HundrethsOfInch);
        // These assignments come after SetUnits, so the SnapSize setter below runs with the newly
        // chosen unit already in place.
        DesignerEnvironment.DesignerSettings.ShowGrid = ShowGridCheckBox.Checked;
        DesignerEnvironment.DesignerSettings.SnapToGrid = SnapToGridCheckBox.Checked;
        DesignerEnvironment.DesignerSettings.GridOptions.Dotted = DottedGridCheckBox.Checked;
        // The text box holds what OnUnitsChanged wrote: a number, a space and a localized unit
        // word, or whatever the user typed over it. The stored snap size is whatever StringToFloat
        // extracts from that text.
        DesignerEnvironment.DesignerSettings.GridOptions.SnapSize = FastReport.Utils.Converter.StringToFloat(SnapSizeTextBox.Text, true);
        // Only the Rectangle button is tested. Any other state, including neither button checked,
        // stores Corners.
        DesignerEnvironment.DesignerSettings.SelectionMarkerStyle = RectangleRadioButton.Checked ? FastReport.MarkerStyle.Rectangle : FastReport.MarkerStyle.Corners;
        // The Standard view button has no setting of its own; choosing it simply stores
        // AlternateView as false.
        DesignerEnvironment.DesignerSettings.AlternateView = AlternateViewRadioButton.Checked;
        DesignerEnvironment.DesignerSettings.EditAfterInsert = EditAfterInsertCheckBox.Checked;
        DesignerEnvironment.DesignerSettings.PreviewBeforeEdit = PreviewBeforeEditCheckBox.Checked;
        DesignerEnvironment.DesignerSettings.AutoSave = AutoSaveCheckBox.Checked;
        DesignerEnvironment.DesignerSettings.AutoUndo = AutoUndoCheckBox.Checked;
        DesignerEnvironment.DesignerSettings.RestoreOnStart = RestoreOnStartCheckBox.Checked;
        DesignerEnvironment.DesignerSettings.ApplyToListControls = ApplyToListControlsCheckBox.Checked;
        // Writes the global Config value that Init read, rather than a DesignerSettings member.
        FastReport.Utils.Config.ApplyLastFormat = ApplyLastFormatCheckBox.Checked;
      }
    }

    /// <summary>
    /// Shows the snap size for the selected unit. It picks both a per-unit stored size and a
    /// resource key, then formats them as one string. For example, with Centimeters checked and
    /// SnapSizeCentimeters equal to 0.25, the text becomes "0.25", a space, and the text Res
    /// returns for "Units2". Because it only reads the current Checked states, running it several
    /// times for one click gives the same final text.
    /// </summary>
    private void OnUnitsChanged(object sender, EventArgs e)
    {
      // These defaults apply only when no unit button is checked. In that case the number shown is
      // 0.
      string unitsKey = "";
      float snapSize = 0;
      if (MillimetersRadioButton.Checked)
      {
        // Each unit has its own resource key, "Units" through "Units4". These are looked up with
        // Res.Get directly, not through the MyRes scope that Localize uses.
        unitsKey = "Units";
        snapSize = DesignerEnvironment.DesignerSettings.GridOptions.SnapSizeMillimeters;
      }
      else if (CentimetersRadioButton.Checked)
      {
        unitsKey = "Units2";
        snapSize = DesignerEnvironment.DesignerSettings.GridOptions.SnapSizeCentimeters;
      }
      else if (InchesRadioButton.Checked)
      {
        unitsKey = "Units3";
        snapSize = DesignerEnvironment.DesignerSettings.GridOptions.SnapSizeInches;
      }
      else if (HundrethsOfInchRadioButton.Checked)
      {
        unitsKey = "Units4";
        snapSize = DesignerEnvironment.DesignerSettings.GridOptions.SnapSizeHundrethsOfInch;
      }
      // float.ToString uses the current culture, so the decimal separator shown here follows the
      // user's locale. Done must read it back under the same locale.
      SnapSizeTextBox.Text = snapSize.ToString() + " " + FastReport.Utils.Res.Get(unitsKey);
    }

    /// <summary>
    /// Replaces the designer placeholder captions set in InitializeOwnComponent with text from the
    /// resource scope named here, using one key per control. It must run after the controls are
    /// created.
    /// </summary>
    private void Localize()
    {
      FastReport.Utils.MyRes res = new FastReport.Utils.MyRes("Designer,Forms,GridSnapOptions");
      Text = res.Get("");
      GeneralTab.Text = res.Get("General");
      MiscTab.Text = res.Get("Misc");
      // This key is looked up through the page's MyRes scope. It is separate from the "Units" key
      // that OnUnitsChanged reads through Res.Get.
      UnitsGroupBox.Text = res.Get("Units");
      MillimetersRadioButton.Text = res.Get("Millimeters");
      CentimetersRadioButton.Text = res.Get("Centimeters");
      InchesRadioButton.Text = res.Get("Inches");
      HundrethsOfInchRadioButton.Text = res.Get("HundrethsOfInch");
      GridGroupBox.Text = res.Get("Grid");
      ShowGridCheckBox.Text = res.Get("ShowGrid");
      SnapToGridCheckBox.Text = res.Get("SnapToGrid");
      DottedGridCheckBox.Text = res.Get("DottedGrid");
      SizeLabel.Text = res.Get("Size");
      MarkerStyleGroupBox.Text = res.Get("MarkerStyle");
      RectangleRadioButton.Text = res.Get("Rectangle");
      CornersRadioButton.Text = res.Get("Corners");
      ViewGroupBox.Text = res.Get("View");
      StandardViewRadioButton.Text = res.Get("StandardView");
      AlternateViewRadioButton.Text = res.Get("AlternateView");
      EditAfterInsertCheckBox.Text = res.Get("EditAfterInsert");
      AutoSaveCheckBox.Text = res.Get("AutoSave");
      PreviewBeforeEditCheckBox.Text = res.Get("PreviewBeforeEdit");
      AutoUndoCheckBox.Text = res.Get("AutoUndo");
      RestoreOnStartCheckBox.Text = res.Get("RestoreOnStart");
      ApplyToListControlsCheckBox.Text = res.Get("ApplyToListControls");
      ApplyLastFormatCheckBox.Text = res.Get("ApplyLastFormat");
    }
    /// <summary>
    /// Builds the controls first and then localizes them. Reversing the two calls would make
    /// Localize set Text on fields that are still null. Settings are not loaded here; that happens
    /// when Init is called.
    /// </summary>
    public GridAndSnapOptionsPage(ActiveReportView view)
    {
      InitializeOwnComponent();
      Localize();
    }
    /// <summary>
    /// Every control field below is created in InitializeOwnComponent. OptionsTabs and GeneralTab
    /// are not declared here; they come from the base page.
    /// </summary>
    private System.Windows.Forms.CheckBox SnapToGridCheckBox;
    private System.Windows.Forms.CheckBox ShowGridCheckBox;
    private System.Windows.Forms.TextBox SnapSizeTextBox;
    private System.Windows.Forms.Label SizeLabel;
    private System.Windows.Forms.RadioButton CornersRadioButton;
    private System.Windows.Forms.RadioButton RectangleRadioButton;
    private System.Windows.Forms.RadioButton HundrethsOfInchRadioButton;
    private System.Windows.Forms.RadioButton InchesRadioButton;
    private System.Windows.Forms.RadioButton CentimetersRadioButton;
    private System.Windows.Forms.RadioButton MillimetersRadioButton;
    private System.Windows.Forms.CheckBox DottedGridCheckBox;
    private System.Windows.Forms.RadioButton AlternateViewRadioButton;
    private System.Windows.Forms.RadioButton StandardViewRadioButton;
    private System.Windows.Forms.CheckBox EditAfterInsertCheckBox;
    private System.Windows.Forms.GroupBox UnitsGroupBox;
    private System.Windows.Forms.GroupBox ViewGroupBox;
    private System.Windows.Forms.GroupBox MarkerStyleGroupBox;
    private System.Windows.Forms.GroupBox GridGroupBox;
    private System.Windows.Forms.TabPage MiscTab;
    private System.Windows.Forms.CheckBox PreviewBeforeEditCheckBox;
    private System.Windows.Forms.CheckBox AutoSaveCheckBox;
    private System.Windows.Forms.CheckBox AutoUndoCheckBox;
    private System.Windows.Forms.CheckBox RestoreOnStartCheckBox;
    private System.Windows.Forms.CheckBox ApplyToListControlsCheckBox;
    private System.Windows.Forms.CheckBox ApplyLastFormatCheckBox;
    /// <summary>
    /// Creates this page's controls, places them in the base page's tab control and group boxes,
    /// and sets layout, tab order and placeholder text. Nothing here reads settings; Init does
    /// that.
    /// </summary>
    private void InitializeOwnComponent()
    {
      DottedGridCheckBox = new System.Windows.Forms.CheckBox();
      SnapSizeTextBox = new System.Windows.Forms.TextBox();
      SnapToGridCheckBox = new System.Windows.Forms.CheckBox();
      ShowGridCheckBox = new System.Windows.Forms.CheckBox();
      SizeLabel = new System.Windows.Forms.Label();
      CornersRadioButton = new System.Windows.Forms.RadioButton();
      RectangleRadioButton = new System.Windows.Forms.RadioButton();
      HundrethsOfInchRadioButton = new System.Windows.Forms.RadioButton();
      InchesRadioButton = new System.Windows.Forms.RadioButton();
      CentimetersRadioButton = new System.Windows.Forms.RadioButton();
      MillimetersRadioButton = new System.Windows.Forms.RadioButton();
      AlternateViewRadioButton = new System.Windows.Forms.RadioButton();
      StandardViewRadioButton = new System.Windows.Forms.RadioButton();
      EditAfterInsertCheckBox = new System.Windows.Forms.CheckBox();
      UnitsGroupBox = new System.Windows.Forms.GroupBox();
      GridGroupBox = new System.Windows.Forms.GroupBox();
      MarkerStyleGroupBox = new System.Windows.Forms.GroupBox();
      ViewGroupBox = new System.Windows.Forms.GroupBox();
      MiscTab = new System.Windows.Forms.TabPage();
      RestoreOnStartCheckBox = new System.Windows.Forms.CheckBox();
      AutoUndoCheckBox = new System.Windows.Forms.CheckBox();
      AutoSaveCheckBox = new System.Windows.Forms.CheckBox();
      PreviewBeforeEditCheckBox = new System.Windows.Forms.CheckBox();
      ApplyToListControlsCheckBox = new System.Windows.Forms.CheckBox();
      ApplyLastFormatCheckBox = new System.Windows.Forms.CheckBox();
      // Layout is suspended on every container before controls are added and moved, and resumed at
      // the end of this method. This avoids a layout pass after each individual change.
      OptionsTabs.SuspendLayout();
      GeneralTab.SuspendLayout();
      UnitsGroupBox.SuspendLayout();
      GridGroupBox.SuspendLayout();
      MarkerStyleGroupBox.SuspendLayout();
      ViewGroupBox.SuspendLayout();
      MiscTab.SuspendLayout();
      this.SuspendLayout();
      // 
      // OptionsTabs
      // 
      this.OptionsTabs.Controls.Add(this.MiscTab);
      this.OptionsTabs.Margin = new System.Windows.Forms.Padding(4);
      this.OptionsTabs.Size = new System.Drawing.Size(376, 280);
      // MiscTab is moved to index 0 and then GeneralTab is moved to index 0, which pushes MiscTab
      // to index 1. As a result, General is the first tab and Misc the second.
      this.OptionsTabs.Controls.SetChildIndex(this.MiscTab, 0);
      this.OptionsTabs.Controls.SetChildIndex(this.GeneralTab, 0);
      GeneralTab.Controls.Add(this.ViewGroupBox);
      GeneralTab.Controls.Add(this.MarkerStyleGroupBox);
      GeneralTab.Controls.Add(this.GridGroupBox);
      GeneralTab.Controls.Add(this.UnitsGroupBox);
      GeneralTab.Controls.Add(this.EditAfterInsertCheckBox);
      GeneralTab.Margin = new System.Windows.Forms.Padding(4);
      GeneralTab.Padding = new System.Windows.Forms.Padding(4);
      GeneralTab.Size = new System.Drawing.Size(368, 254);
      // 
      // DottedGridCheckBox
      // 
      DottedGridCheckBox.AutoSize = true;
      DottedGridCheckBox.Location = new System.Drawing.Point(12, 66);
      DottedGridCheckBox.Name = "DottedGridCheckBox";
      DottedGridCheckBox.Size = new System.Drawing.Size(80, 17);
      DottedGridCheckBox.TabIndex = 8;
      // Placeholder captions such as this one are overwritten by Localize, which the constructor
      // calls right after this method.
      DottedGridCheckBox.Text = "checkBox1";
      DottedGridCheckBox.UseVisualStyleBackColor = true;
      // 
      // SnapSizeTextBox
      // 
      SnapSizeTextBox.Location = new System.Drawing.Point(92, 88);
      SnapSizeTextBox.Name = "SnapSizeTextBox";
      SnapSizeTextBox.Size = new System.Drawing.Size(59, 21);
      SnapSizeTextBox.TabIndex = 7;
      // 
      // SnapToGridCheckBox
      // 
      SnapToGridCheckBox.AutoSize = true;
      SnapToGridCheckBox.Location = new System.Drawing.Point(12, 43);
      SnapToGridCheckBox.Name = "SnapToGridCheckBox";
      SnapToGridCheckBox.Size = new System.Drawing.Size(84, 17);
      SnapToGridCheckBox.TabIndex = 4;
      SnapToGridCheckBox.Text = "checkBox1";
      SnapToGridCheckBox.UseVisualStyleBackColor = true;
      // 
      // ShowGridCheckBox
      // 
      ShowGridCheckBox.AutoSize = true;
      ShowGridCheckBox.Location = new System.Drawing.Point(12, 20);
      ShowGridCheckBox.Name = "ShowGridCheckBox";
      ShowGridCheckBox.Size = new System.Drawing.Size(73, 17);
      ShowGridCheckBox.TabIndex = 3;
      ShowGridCheckBox.Text = "checkBox1";
      ShowGridCheckBox.UseVisualStyleBackColor = true;
      // 
      // SizeLabel
      // 
      SizeLabel.AutoSize = true;
      SizeLabel.Location = new System.Drawing.Point(12, 92);
      SizeLabel.Name = "SizeLabel";
      SizeLabel.Size = new System.Drawing.Size(56, 13);
      SizeLabel.TabIndex = 6;
      SizeLabel.Text = "program";
      // 
      // CornersRadioButton
      // 
      CornersRadioButton.AutoSize = true;
      CornersRadioButton.Location = new System.Drawing.Point(12, 43);
      CornersRadioButton.Name = "CornersRadioButton";
      CornersRadioButton.Size = new System.Drawing.Size(63, 17);
      CornersRadioButton.TabIndex = 1;
      CornersRadioButton.TabStop = true;
      CornersRadioButton.Text = "Angle";
      CornersRadioButton.UseVisualStyleBackColor = true;
      // 
      // RectangleRadioButton
      // 
      RectangleRadioButton.AutoSize = true;
      RectangleRadioButton.Location = new System.Drawing.Point(12, 20);
      RectangleRadioButton.Name = "RectangleRadioButton";
      RectangleRadioButton.Size = new System.Drawing.Size(73, 17);
      RectangleRadioButton.TabIndex = 0;
      RectangleRadioButton.TabStop = true;
      RectangleRadioButton.Text = "Rectangle";
      RectangleRadioButton.UseVisualStyleBackColor = true;
      // 
      // HundrethsOfInchRadioButton
      // 
      HundrethsOfInchRadioButton.AutoSize = true;
      HundrethsOfInchRadioButton.Location = new System.Drawing.Point(12, 89);
      HundrethsOfInchRadioButton.Name = "HundrethsOfInchRadioButton";
      HundrethsOfInchRadioButton.Size = new System.Drawing.Size(110, 17);
      HundrethsOfInchRadioButton.TabIndex = 3;
      HundrethsOfInchRadioButton.TabStop = true;
      HundrethsOfInchRadioButton.Text = "100 Inch";
      HundrethsOfInchRadioButton.UseVisualStyleBackColor = true;
      // All four unit buttons share this handler. Because they sit in one group box, checking one
      // button unchecks the previous one, so the handler can run twice per click; the second run
      // leaves the text matching the newly checked button.
      HundrethsOfInchRadioButton.CheckedChanged += new System.EventHandler(this.OnUnitsChanged);
      // 
      // InchesRadioButton
      // 
      InchesRadioButton.AutoSize = true;
      InchesRadioButton.Location = new System.Drawing.Point(12, 66);
      InchesRadioButton.Name = "InchesRadioButton";
      InchesRadioButton.Size = new System.Drawing.Size(57, 17);
      InchesRadioButton.TabIndex = 2;
      InchesRadioButton.TabStop = true;
      InchesRadioButton.Text = "Inch";
      InchesRadioButton.UseVisualStyleBackColor = true;
      InchesRadioButton.CheckedChanged += new System.EventHandler(this.OnUnitsChanged);
      // 
      // CentimetersRadioButton
      // 
      CentimetersRadioButton.AutoSize = true;
      CentimetersRadioButton.Location = new System.Drawing.Point(12, 43);
      CentimetersRadioButton.Name = "CentimetersRadioButton";
      CentimetersRadioButton.Size = new System.Drawing.Size(83, 17);
      CentimetersRadioButton.TabIndex = 1;
      CentimetersRadioButton.TabStop = true;
      CentimetersRadioButton.Text = "Centimeter";
      CentimetersRadioButton.UseVisualStyleBackColor = true;
      CentimetersRadioButton.CheckedChanged += new System.EventHandler(this.OnUnitsChanged);
      // 
      // MillimetersRadioButton
      // 
      MillimetersRadioButton.AutoSize = true;
      MillimetersRadioButton.Location = new System.Drawing.Point(12, 20);
      MillimetersRadioButton.Name = "MillimetersRadioButton";
      MillimetersRadioButton.Size = new System.Drawing.Size(74, 17);
      MillimetersRadioButton.TabIndex = 0;
      MillimetersRadioButton.TabStop = true;
      MillimetersRadioButton.Text = "Millimeter";
      MillimetersRadioButton.UseVisualStyleBackColor = true;
      MillimetersRadioButton.CheckedChanged += new System.EventHandler(this.OnUnitsChanged);
      // 
      // AlternateViewRadioButton
      // 
      AlternateViewRadioButton.AutoSize = true;
      AlternateViewRadioButton.Location = new System.Drawing.Point(12, 44);
      AlternateViewRadioButton.Name = "AlternateViewRadioButton";
      AlternateViewRadioButton.Size = new System.Drawing.Size(57, 17);
      AlternateViewRadioButton.TabIndex = 0;
      AlternateViewRadioButton.TabStop = true;
      AlternateViewRadioButton.Text = "Drawing";
      AlternateViewRadioButton.UseVisualStyleBackColor = true;
      // 
      // StandardViewRadioButton
      // 
      StandardViewRadioButton.AutoSize = true;
      StandardViewRadioButton.Location = new System.Drawing.Point(12, 20);
      StandardViewRadioButton.Name = "StandardViewRadioButton";
      StandardViewRadioButton.Size = new System.Drawing.Size(70, 17);
      StandardViewRadioButton.TabIndex = 0;
      StandardViewRadioButton.TabStop = true;
      StandardViewRadioButton.Text = "Color";
      StandardViewRadioButton.UseVisualStyleBackColor = true;
      // 
      // EditAfterInsertCheckBox
      // 
      EditAfterInsertCheckBox.AutoSize = true;
      // This check box sits directly on GeneralTab, below the group boxes at y = 220, rather than
      // inside any group.
      EditAfterInsertCheckBox.Location = new System.Drawing.Point(16, 220);
      EditAfterInsertCheckBox.Name = "EditAfterInsertCheckBox";
      EditAfterInsertCheckBox.Size = new System.Drawing.Size(101, 17);
      EditAfterInsertCheckBox.TabIndex = 4;
      EditAfterInsertCheckBox.Text = "checkBoxComboBox1";
      EditAfterInsertCheckBox.UseVisualStyleBackColor = true;
      // 
      // UnitsGroupBox
      // 
      UnitsGroupBox.Controls.Add(this.HundrethsOfInchRadioButton);
      UnitsGroupBox.Controls.Add(this.MillimetersRadioButton);
      UnitsGroupBox.Controls.Add(this.CentimetersRadioButton);
      UnitsGroupBox.Controls.Add(this.InchesRadioButton);
      UnitsGroupBox.Location = new System.Drawing.Point(16, 12);
      UnitsGroupBox.Name = "UnitsGroupBox";
      UnitsGroupBox.Size = new System.Drawing.Size(164, 120);
      UnitsGroupBox.TabIndex = 9;
      UnitsGroupBox.TabStop = false;
      UnitsGroupBox.Text = "groupBox1";
      // 
      // GridGroupBox
      // 
      GridGroupBox.Controls.Add(this.DottedGridCheckBox);
      GridGroupBox.Controls.Add(this.ShowGridCheckBox);
      GridGroupBox.Controls.Add(this.SnapSizeTextBox);
      GridGroupBox.Controls.Add(this.SizeLabel);
      GridGroupBox.Controls.Add(this.SnapToGridCheckBox);
      GridGroupBox.Location = new System.Drawing.Point(188, 12);
      GridGroupBox.Name = "GridGroupBox";
      GridGroupBox.Size = new System.Drawing.Size(164, 120);
      GridGroupBox.TabIndex = 10;
      GridGroupBox.TabStop = false;
      GridGroupBox.Text = "SnapTo";
      // 
      // MarkerStyleGroupBox
      // 
      MarkerStyleGroupBox.Controls.Add(this.CornersRadioButton);
      MarkerStyleGroupBox.Controls.Add(this.RectangleRadioButton);
      MarkerStyleGroupBox.Location = new System.Drawing.Point(16, 136);
      MarkerStyleGroupBox.Name = "MarkerStyleGroupBox";
      MarkerStyleGroupBox.Size = new System.Drawing.Size(164, 72);
      MarkerStyleGroupBox.TabIndex = 11;
      MarkerStyleGroupBox.TabStop = false;
      MarkerStyleGroupBox.Text = "MarkerStyle";
      // 
      // ViewGroupBox
      // 
      ViewGroupBox.Controls.Add(this.AlternateViewRadioButton);
      ViewGroupBox.Controls.Add(this.StandardViewRadioButton);
      ViewGroupBox.Location = new System.Drawing.Point(188, 136);
      ViewGroupBox.Name = "ViewGroupBox";
      ViewGroupBox.Size = new System.Drawing.Size(164, 72);
      ViewGroupBox.TabIndex = 12;
      ViewGroupBox.TabStop = false;
      ViewGroupBox.Text = "Bounds";
      // 
      // MiscTab
      // 
      MiscTab.Controls.Add(this.RestoreOnStartCheckBox);
      MiscTab.Controls.Add(this.AutoUndoCheckBox);
      MiscTab.Controls.Add(this.AutoSaveCheckBox);
      MiscTab.Controls.Add(this.PreviewBeforeEditCheckBox);
      MiscTab.Controls.Add(this.ApplyToListControlsCheckBox);
      MiscTab.Controls.Add(this.ApplyLastFormatCheckBox);
      // This size matches GeneralTab's 368 × 254, so both tabs fill the same area of the 376 × 280
      // tab control.
      MiscTab.Location = new System.Drawing.Point(4, 22);
      MiscTab.Margin = new System.Windows.Forms.Padding(2);
      MiscTab.Name = "MiscTab";
      MiscTab.Padding = new System.Windows.Forms.Padding(2);
      MiscTab.Size = new System.Drawing.Size(368, 254);
      MiscTab.TabIndex = 1;
      MiscTab.Text = "General";
      MiscTab.UseVisualStyleBackColor = true;
      // 
      // RestoreOnStartCheckBox
      // 
      RestoreOnStartCheckBox.AutoSize = true;
      RestoreOnStartCheckBox.Location = new System.Drawing.Point(16, 86);
      RestoreOnStartCheckBox.Name = "RestoreOnStartCheckBox";
      RestoreOnStartCheckBox.Size = new System.Drawing.Size(163, 17);
      RestoreOnStartCheckBox.TabIndex = 8;
      RestoreOnStartCheckBox.Text = "Restore on program start";
      RestoreOnStartCheckBox.UseVisualStyleBackColor = true;
      // 
      // AutoUndoCheckBox
      // 
      AutoUndoCheckBox.AutoSize = true;
      AutoUndoCheckBox.Location = new System.Drawing.Point(16, 63);
      AutoUndoCheckBox.Name = "AutoUndoCheckBox";
      AutoUndoCheckBox.Size = new System.Drawing.Size(130, 17);
      AutoUndoCheckBox.TabIndex = 7;
      AutoUndoCheckBox.Text = "Automatic scene undo";
      AutoUndoCheckBox.UseVisualStyleBackColor = true;
      // 
      // AutoSaveCheckBox
      // 
      AutoSaveCheckBox.AutoSize = true;
      AutoSaveCheckBox.Location = new System.Drawing.Point(16, 17);
      AutoSaveCheckBox.Name = "AutoSaveCheckBox";
      AutoSaveCheckBox.Size = new System.Drawing.Size(202, 17);
      AutoSaveCheckBox.TabIndex = 6;
      AutoSaveCheckBox.Text = "Autosave after creating element";
      AutoSaveCheckBox.UseVisualStyleBackColor = true;
      // 
      // PreviewBeforeEditCheckBox
      // 
      PreviewBeforeEditCheckBox.AutoSize = true;
      PreviewBeforeEditCheckBox.Location = new System.Drawing.Point(16, 40);
      PreviewBeforeEditCheckBox.Name = "PreviewBeforeEditCheckBox";
      PreviewBeforeEditCheckBox.Size = new System.Drawing.Size(208, 17);
      PreviewBeforeEditCheckBox.TabIndex = 5;
      PreviewBeforeEditCheckBox.Text = "Do preview dialog before editing";
      PreviewBeforeEditCheckBox.UseVisualStyleBackColor = true;
      // 
      // ApplyToListControlsCheckBox
      // 
      ApplyToListControlsCheckBox.AutoSize = true;
      ApplyToListControlsCheckBox.Location = new System.Drawing.Point(16, 109);
      ApplyToListControlsCheckBox.Name = "ApplyToListControlsCheckBox";
      ApplyToListControlsCheckBox.Size = new System.Drawing.Size(165, 17);
      ApplyToListControlsCheckBox.TabIndex = 9;
      ApplyToListControlsCheckBox.Text = "Apply for list control current";
      ApplyToListControlsCheckBox.UseVisualStyleBackColor = true;
      // 
      // ApplyLastFormatCheckBox
      // 
      ApplyLastFormatCheckBox.AutoSize = true;
      ApplyLastFormatCheckBox.Location = new System.Drawing.Point(16, 132);
      ApplyLastFormatCheckBox.Name = "ApplyLastFormatCheckBox";
      ApplyLastFormatCheckBox.Size = new System.Drawing.Size(108, 17);
      ApplyLastFormatCheckBox.TabIndex = 13;
      ApplyLastFormatCheckBox.Text = "Apply for report";
      ApplyLastFormatCheckBox.UseVisualStyleBackColor = true;
      // 
      // GridAndSnapOptionsPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(420, 336);
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "GridAndSnapOptionsPage";
      // Each container resumes without an immediate layout and then gets an explicit
      // PerformLayout. The page itself is laid out last, after all its children.
      OptionsTabs.ResumeLayout(false);
      GeneralTab.ResumeLayout(false);
      GeneralTab.PerformLayout();
      UnitsGroupBox.ResumeLayout(false);
      UnitsGroupBox.PerformLayout();
      GridGroupBox.ResumeLayout(false);
      GridGroupBox.PerformLayout();
      MarkerStyleGroupBox.ResumeLayout(false);
      MarkerStyleGroupBox.PerformLayout();
      ViewGroupBox.ResumeLayout(false);
      ViewGroupBox.PerformLayout();
      MiscTab.ResumeLayout(false);
      MiscTab.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
