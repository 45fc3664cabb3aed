/*
 * Builds a designer options page with a general tab and a plugins tab. Init loads its controls
 * from the configuration tree, and Done writes them back only when the dialog closes with OK. The
 * constructor stores the designer, builds the controls and then localizes them, so the combo boxes
 * already have items when Init selects indexes in them. Several handlers only set RestartRequired
 * and leave the stored change to Done. The right-to-left choice goes to and from the Designer
 * item's CompleteArabianWindow property as "A", "B" or "C".
 */
using System;
using System.Windows.Forms;
using FastReport.Design;
using FastReport.Forms;
using FastReport.Utils;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using FastReport.DevComponents.DotNetBar;
using FastReport.Design.Toolbars;
using FastReport.DevComponents.DotNetBar.Rendering;
using Reporting.Controls.ListItems;
using FontSettingsDialogs;
using Reporting.Controls;

namespace DesignerOptions
{
  class InterfaceOptionsPage : DesignerOptionsPage
  {
    #region Private Fields
    private TabPage pagePlugins;

    private HoverToolTipListBox listBox1;
    private Button btnUp;
    private Button btnDown;
    private Button btnDelete;
    private Button btnAdd;
    private Label label1;
    private ComboBox cbLanguage;
    private Label label8;
    private ComboBox cbRtl;
    private Label label9;
    private CheckBox cbModification;
    private CheckBox cbShowWelcome;
    private CheckBox cbHotkeys;
    private ComboBox cbIcon;
    private Button btnExport;
    private Label label2;
    private Button btnAddPackage;
    private Button btnRemovePackage;
    private Button button1;
    /// <summary>
    /// Designer whose UI style, main form bars, ribbon tabs and autosave timer this page reads and
    /// changes. It is set once by the constructor.
    /// </summary>
    private Designer designer;
    /// <summary>
    /// Autosave interval in minutes. Its minimum is 1, and Done multiplies it by 60000 to get the
    /// timer's milliseconds.
    /// </summary>
    private NumericUpDown numTimerInterval;
    private CheckBox cbAutosaveEnabled;
    private System.ComponentModel.IContainer components;
    #endregion

    #region Private Methods
    /// <summary>
    /// Sets captions from several resource sections and fills the combo items. cbLanguage receives
    /// the UI style names, so its item index matches the UIStyle value cast in Init and Done. cbRtl
    /// gets three items and is preset to index 0, which InitRTLMode may later replace.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Localize()
    {
      FastReport.Utils.MyRes res = new FastReport.Utils.MyRes("Designer,ToolWindow,Options");
      this.Text = res.Get("");
      this.GeneralTab.Text = res.Get("");

      this.label8.Text = res.Get("WindowStyle");
      this.cbLanguage.Items.AddRange(UIStyleUtils.UIStyleNames);
      this.label9.Text = res.Get("Icons");
      this.cbIcon.Items.Add(res.Get("Icons_IcoText"));
      this.cbIcon.Items.Add(res.Get("Icons_Svg"));
      this.cbModification.Text = res.Get("UseRibbon");
      this.cbShowWelcome.Text = res.Get("ShowWelcome");
      this.cbHotkeys.Text = res.Get("DisableHotkeys");
      this.btnRemovePackage.Text = res.Get("");

      res = new FastReport.Utils.MyRes("Designer,Options,Code");
      this.label2.Text = res.Get("");
      this.cbRtl.Items.Add(res.Get("A"));
      this.cbRtl.Items.Add(res.Get("B"));
      this.cbRtl.Items.Add(res.Get("C"));
      this.cbRtl.SelectedIndex = 0;

      res = new MyRes("Designer,Options,Autosave");
      cbAutosaveEnabled.Text = res.Get("AutosaveEnabled");

      res = new FastReport.Utils.MyRes("Designer,Plugins");
      this.pagePlugins.Text = res.Get("");
      this.label1.Text = res.Get("Plugins");
      this.btnAdd.Text = res.Get("Add");
      this.btnDelete.Text = res.Get("Remove");
      this.btnAddPackage.Text = res.Get("Details");
      this.btnExport.Text = res.Get("ReExport");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void UpdateDpiDependencies()
    {
      base.UpdateDpiDependencies();

      // Sets dpi-dependent images for buttons
      btnUp.Image = UIUtils.GetImage(this, 208);
      btnDown.Image = UIUtils.GetImage(this, 209);
    }
        

    /// <summary>
    /// Builds the multi-line detail text for a plugin: file name, localized description, company,
    /// version, creation time and size lines, and the full path last. A null or nonexistent path
    /// yields an empty string, so such entries are still listed, just without details.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private string GetFileVersion(string name)
    {
      if (name == null || !File.Exists(name))
        return "";

      FileInfo fi = new FileInfo(name);
      FileVersionInfo vi = FileVersionInfo.GetVersionInfo(name);
      return fi.Name + "\r\n" + FastReport.Utils.Res.Get("Designer,ToolWindow,Options,PluginDescription") + ": " + vi.FileDescription + "\r\n" +
        FastReport.Utils.Res.Get("Designer,ToolWindow,Options,PluginCompany") + ": " + vi.CompanyName + "\r\n" +
        FastReport.Utils.Res.Get("Designer,ToolWindow,Options,PluginVersion") + ": " + vi.FileVersion + "\r\n" +
        FastReport.Utils.Res.Get("Designer,ToolWindow,Options,PluginDate") + ": " + fi.CreationTime.ToString() + "\r\n" +
        FastReport.Utils.Res.Get("Designer,ToolWindow,Options,PluginSize") + ": " + FileSize.ConvertToString(fi.Length) + "\r\n" +
        FastReport.Utils.Res.Get("Designer,ToolWindow,Options,PluginPath") + "\r\n" + name;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddPlugin(string name)
    {
      // Each entry pairs the path with its detail text. Done later saves each item's ToString text
      // as the plugin Path.
      listBox1.Items.Add(new ListEntry(name, GetFileVersion(name)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void AddClick(object sender, System.EventArgs e)
    {
      using (OpenFileDialog dlg = new OpenFileDialog())
      {
        dlg.Filter = FastReport.Utils.Res.Get("Designer,ToolWindow,Options,PluginFilter");
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          AddPlugin(dlg.FileName);
          // The new plugin is only listed here; the config is rewritten in Done, and the page
          // flags that a restart is needed.
          RestartRequired = true;
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void RemoveClick(object sender, System.EventArgs e)
    {
      listBox1.Items.Remove(listBox1.SelectedItem);
      // The delete button is enabled only while an item is selected; see ListSelectedIndexChanged.
      RestartRequired = true;
    }

            
    [MethodImpl(MethodImplOptions.NoInlining)]
    void UpClick(object sender, System.EventArgs e)
    {
      // Moves the selected entry one place up by removing and reinserting it, then reselects it
      // because removal drops the selection. Index 0 (top) and -1 (no selection) fail the check
      // and do nothing. Example: the item at index 2 is removed and inserted at 1.
      int index = listBox1.SelectedIndex;
      if (index > 0)
      {
        object o = listBox1.SelectedItem;
        listBox1.Items.Remove(o);
        listBox1.Items.Insert(index - 1, o);
        listBox1.SelectedItem = o;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void DownClick(object sender, System.EventArgs e)
    {
      int index = listBox1.SelectedIndex;
      // Mirror of UpClick. The last index fails the bound check; for example, with 4 items, index
      // 3 is not below 3, so nothing moves.
      if (index < listBox1.Items.Count - 1)
      {
        object o = listBox1.SelectedItem;
        listBox1.Items.Remove(o);
        listBox1.Items.Insert(index + 1, o);
        listBox1.SelectedItem = o;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ListSelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Enables delete, up and down together whenever anything is selected. Init calls this once
      // after filling the list, because adding items raises no selection change.
      bool selected = listBox1.SelectedItems.Count != 0;
      btnDelete.Enabled = selected;
      btnUp.Enabled = selected;
      btnDown.Enabled = selected;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ListDrawItem(object sender, DrawItemEventArgs e)
    {
      // The index check skips the -1 index the list box passes when it has no items. Each row gets
      // the same image and the item's ToString text.
      e.DrawBackground();
      if (e.Index >= 0)
      {
        UIUtils.DrawImageAndText(this, e, UIUtils.GetImage(this, 89), listBox1.Items[e.Index].ToString());
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void btnAddPackage_Click(object sender, EventArgs e)
    {
      // Only when the settings form closes with OK, the ribbon tabs are rebuilt first and then
      // swapped into the main form, in that order.
      using (FontSettingsForm f = new FontSettingsForm())
      {
        if (f.ShowDialog() == DialogResult.OK)
        {
          designer.Editor.CreateRibbonTabs();
          designer.MainForm.ReplaceRibbonsTab();
        }
      }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    void exportSettings_Click(object sender, EventArgs e)
    {
      using (FastReport.Forms.ExportsOptionsEditorForm form = new ExportsOptionsEditorForm())
      {
        // The dialog result is ignored; the form is only shown modally and disposed.
        form.ShowDialog();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Handles selection changes of both cbRtl and cbIcon. It only flags a restart, and the
      // chosen values are saved in Done.
      RestartRequired = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbModification_CheckedChanged(object sender, EventArgs e)
    {
      // Wired to btnRemovePackage's Click. Besides flagging a restart, it sets Config.ShowRibbon
      // to true at once, without waiting for Done.
      RestartRequired = true;
      Config.ShowRibbon = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ApplyCompleteArabianWindow()
    {
      // Maps the cbRtl index to Config.RightToLeft. Index 0 follows the current culture's text
      // direction, 1 forces left-to-right, and 2 forces right-to-left. Any other index, such as -1
      // with no selection, falls back to left-to-right.
      switch (cbRtl.SelectedIndex)
      {
        case 0:
          Config.RightToLeft = CultureInfo.CurrentCulture.TextInfo.IsRightToLeft;
          break;
        case 1:
          Config.RightToLeft = false;
          break;
        case 2:
          Config.RightToLeft = true;
          break;
        default:
          Config.RightToLeft = false;
          break;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitRTLMode()
    {
        // An empty or missing value leaves cbRtl at the index 0 preset by Localize and does not
        // touch Config.RightToLeft. An unrecognized letter selects index 1.
        var complArabWinSetting = Config.Root.FindItem("Designer").GetProp("CompleteArabianWindow");
        if (!String.IsNullOrEmpty(complArabWinSetting))
        {
            switch (complArabWinSetting)
            {
                case "A":
                    cbRtl.SelectedIndex = 0;
                    break;
                case "B":
                    cbRtl.SelectedIndex = 1;
                    break;
                case "C":
                    cbRtl.SelectedIndex = 2;
                    break;
                default:
                    cbRtl.SelectedIndex = 1;
                    break;
            }
            // Applies the loaded choice right away, so RightToLeft is already set before the
            // dialog's result is known.
            this.ApplyCompleteArabianWindow();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ChangeRTLModeSetting()
    {
      // Writes the inverse of InitRTLMode's mapping: index 0, 1 and 2 become "A", "B" and "C", and
      // any other index is stored as "B". It then applies the choice so the saved letter and
      // Config.RightToLeft agree.
      var designerConfig = Config.Root.FindItem("Designer");

      switch (cbRtl.SelectedIndex)
      {
        case 0:
            designerConfig.SetProp("CompleteArabianWindow", "A");
            break;
        case 1:
            designerConfig.SetProp("CompleteArabianWindow", "B");
            break;
        case 2:
            designerConfig.SetProp("CompleteArabianWindow", "C");
            break;
        default:
            designerConfig.SetProp("CompleteArabianWindow", "B");
            break;
      }
      this.ApplyCompleteArabianWindow();
    }

    /// <inheritdoc />
    public override void Init()
    {
      // Casts the UI style to an index, which relies on cbLanguage items being in UIStyle order as
      // added by Localize.
      cbLanguage.SelectedIndex = (int)designer.UIStyle;
      cbIcon.SelectedIndex = Config.IconPack;
      cbModification.Checked = Config.UseRibbon;
      cbShowWelcome.Checked = Config.WelcomeShowOnStartup;
      cbShowWelcome.Visible = Config.WelcomeEnabled;
      cbHotkeys.Checked = Config.DisableHotkeys;

      XmlItem xi = Config.Root.FindItem("Designer").FindItem("AutoSave");
      int interval = 0;
      // A missing or non-numeric Interval falls back to 5 minutes.
      if (!int.TryParse(xi.GetProp("Interval"), out interval))
        interval = 5;

      numTimerInterval.Value = interval;
      // Any value other than the exact string "False", including an empty one, counts as enabled.
      cbAutosaveEnabled.Checked = xi.GetProp("Enabled") != "False";
      // In the preview page designer, the autosave controls are shown but disabled.
      cbAutosaveEnabled.Enabled = !designer.IsPreviewPageDesigner;
      numTimerInterval.Enabled = !designer.IsPreviewPageDesigner;

      XmlItem plugins = Config.Root.FindItem("Plugins");
      for (int i = 0; i < plugins.Count; i++)
      {
        // Plugins are listed in config order, which is the same order Done writes back.
        AddPlugin(plugins[i].GetProp("Path"));
      }
      ListSelectedIndexChanged(this, EventArgs.Empty);

      // Runs last, after every other control has been set.
      this.InitRTLMode();
    }

    /// <inheritdoc />
    public override void Done(DialogResult result)
    {
      // Only OK applies anything here; for any other result, only the RightToLeft value
      // InitRTLMode already set remains in effect.
      if (result == DialogResult.OK)
      {
        #region Switch UI Style if ribbon was swithced on/off        
        // Compares the checkbox with the still-unchanged Config.UseRibbon, so this must run before
        // UseRibbon is overwritten below. Turning the ribbon on hides every DesignerToolbarBase
        // bar, turning it off shows them again, and no change leaves the bars alone.
        if (cbModification.Checked && !Config.UseRibbon)
        {
          foreach (FastReport.DevComponents.DotNetBar.Bar b in designer.MainForm.Bars)
          {
            if (b is FastReport.Design.Toolbars.DesignerToolbarBase)
            {
              b.Hide();
            }
          }
        }
        else if (!cbModification.Checked && Config.UseRibbon)
        {
          foreach (FastReport.DevComponents.DotNetBar.Bar b in designer.MainForm.Bars)
          {
            if (b is FastReport.Design.Toolbars.DesignerToolbarBase)
            {
              b.Show();
            }
          }
        }
        #endregion

        #region General settings
        Config.WelcomeShowOnStartup = cbShowWelcome.Checked;
        Config.UseRibbon = cbModification.Checked;
        Config.DisableHotkeys = cbHotkeys.Checked;

        // update window theme
        Config.UIStyle = (UIStyle)cbLanguage.SelectedIndex;
        designer.UIStyle = (UIStyle)cbLanguage.SelectedIndex;
        Config.IconPack = cbIcon.SelectedIndex;

        // save autosave settings
        designer.AutoSaveTimer.Enabled = cbAutosaveEnabled.Checked;
        // Minutes to milliseconds; for example, 5 becomes 300000.
        designer.AutoSaveTimer.Interval = (int)numTimerInterval.Value * 60000;

        XmlItem xi = Config.Root.FindItem("Designer").FindItem("AutoSave");
        xi.SetProp("Enabled", cbAutosaveEnabled.Checked ? "True" : "False");
        // Stored as minutes, matching what Init parses.
        xi.SetProp("Interval", numTimerInterval.Value.ToString());

        XmlItem plugins = Config.Root.FindItem("Plugins");
        // The Plugins item is cleared and rebuilt from the list, so removals and reordering made
        // on the page carry over exactly.
        plugins.Clear();
        foreach (object obj in listBox1.Items)
        {
          XmlItem plugin = plugins.Add();
          plugin.Name = "Plugin";
          plugin.SetProp("Path", obj.ToString());
        }

        #endregion

        this.ChangeRTLModeSetting();
      }
    }
    #endregion

    #region Public Methods
    [MethodImpl(MethodImplOptions.NoInlining)]
    public InterfaceOptionsPage(Designer designer)
    {
      // Stored before anything else, because Init and Done dereference it.
      this.designer = designer;
      InitializeComponent();
      // Must follow InitializeComponent, because Localize writes to the controls created there.
      Localize();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }
    #endregion        

    /// <summary>
    /// Creates the controls and adds the plugins tab to the base page's OptionsTabs. It sets child
    /// indexes so the general tab sits at index 0 with the plugins tab after it, then lays out both
    /// tabs and wires the event handlers. Layout stays suspended until the end.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      this.pagePlugins = new TabPage();
      this.listBox1 = new HoverToolTipListBox();
      this.btnDown = new Button();
      this.btnUp = new Button();
      this.btnDelete = new Button();
      this.btnAdd = new Button();
      this.label1 = new Label();
      this.label8 = new Label();
      this.cbLanguage = new ComboBox();
      this.cbModification = new CheckBox();
      this.cbShowWelcome = new CheckBox();
      this.label2 = new Label();
      this.cbRtl = new ComboBox();
      this.cbHotkeys = new CheckBox();
      this.button1 = new Button();
      this.btnAddPackage = new Button();
      this.btnExport = new Button();
      this.label9 = new Label();
      this.cbIcon = new ComboBox();
      this.btnRemovePackage = new Button();
      this.numTimerInterval = new NumericUpDown();
      this.cbAutosaveEnabled = new CheckBox();
      this.OptionsTabs.SuspendLayout();
      this.GeneralTab.SuspendLayout();
      this.pagePlugins.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.numTimerInterval).BeginInit();
      this.SuspendLayout();
      this.OptionsTabs.Controls.Add(this.pagePlugins);
      this.OptionsTabs.Controls.SetChildIndex(this.pagePlugins, 0);
      this.OptionsTabs.Controls.SetChildIndex(this.GeneralTab, 0);
      this.GeneralTab.Controls.Add(this.numTimerInterval);
      this.GeneralTab.Controls.Add(this.cbAutosaveEnabled);
      this.GeneralTab.Controls.Add(this.btnRemovePackage);
      this.GeneralTab.Controls.Add(this.btnExport);
      this.GeneralTab.Controls.Add(this.btnAddPackage);
      this.GeneralTab.Controls.Add(this.cbHotkeys);
      this.GeneralTab.Controls.Add(this.cbRtl);
      this.GeneralTab.Controls.Add(this.label2);
      this.GeneralTab.Controls.Add(this.cbShowWelcome);
      this.GeneralTab.Controls.Add(this.cbModification);
      this.GeneralTab.Controls.Add(this.cbIcon);
      this.GeneralTab.Controls.Add(this.cbLanguage);
      this.GeneralTab.Controls.Add(this.label9);
      this.GeneralTab.Controls.Add(this.label8);
      this.GeneralTab.Text = "tab2";
      this.pagePlugins.Controls.Add(this.listBox1);
      this.pagePlugins.Controls.Add(this.btnDown);
      this.pagePlugins.Controls.Add(this.btnUp);
      this.pagePlugins.Controls.Add(this.btnDelete);
      this.pagePlugins.Controls.Add(this.btnAdd);
      this.pagePlugins.Controls.Add(this.label1);
      this.pagePlugins.Location = new System.Drawing.Point(4, 22);
      this.pagePlugins.Name = "pagePlugins";
      this.pagePlugins.Padding = new System.Windows.Forms.Padding(3);
      this.pagePlugins.Size = new System.Drawing.Size(368, 250);
      this.pagePlugins.TabIndex = 1;
      this.pagePlugins.Text = "tab1";
      this.pagePlugins.UseVisualStyleBackColor = true;
      this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.listBox1.FormattingEnabled = true;
      this.listBox1.IntegralHeight = false;
      this.listBox1.ItemHeight = 19;
      this.listBox1.Location = new System.Drawing.Point(16, 36);
      this.listBox1.Name = "listBox1";
      this.listBox1.Size = new System.Drawing.Size(252, 197);
      this.listBox1.TabIndex = 14;
      this.listBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ListDrawItem);
      this.listBox1.SelectedIndexChanged += new EventHandler(this.ListSelectedIndexChanged);
      this.btnDown.Location = new System.Drawing.Point(280, 210);
      this.btnDown.Name = "btnDown";
      this.btnDown.Size = new System.Drawing.Size(24, 23);
      this.btnDown.TabIndex = 12;
      this.btnDown.UseVisualStyleBackColor = true;
      this.btnDown.Click += new EventHandler(this.DownClick);
      this.btnUp.Location = new System.Drawing.Point(280, 182);
      this.btnUp.Name = "btnUp";
      this.btnUp.Size = new System.Drawing.Size(24, 23);
      this.btnUp.TabIndex = 11;
      this.btnUp.UseVisualStyleBackColor = true;
      this.btnUp.Click += new EventHandler(this.UpClick);
      this.btnDelete.Location = new System.Drawing.Point(280, 64);
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size(75, 23);
      this.btnDelete.TabIndex = 10;
      this.btnDelete.Text = "button3";
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new EventHandler(this.RemoveClick);
      this.btnAdd.Location = new System.Drawing.Point(280, 36);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size(75, 23);
      this.btnAdd.TabIndex = 9;
      this.btnAdd.Text = "button2";
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Click += new EventHandler(this.AddClick);
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(16, 16);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(175, 13);
      this.label1.TabIndex = 8;
      this.label1.Text = "label3";
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(16, 20);
      this.label8.Name = "label9";
      this.label8.Size = new System.Drawing.Size(105, 13);
      this.label8.TabIndex = 0;
      this.label8.Text = "label3";
      this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbLanguage.FormattingEnabled = true;
      this.cbLanguage.Location = new System.Drawing.Point(192, 16);
      this.cbLanguage.Name = "cbIcon";
      this.cbLanguage.Size = new System.Drawing.Size(160, 21);
      this.cbLanguage.TabIndex = 1;
      this.cbModification.AutoSize = true;
      this.cbModification.Location = new System.Drawing.Point(19, 107);
      this.cbModification.Name = "cbModification";
      this.cbModification.Size = new System.Drawing.Size(126, 17);
      this.cbModification.TabIndex = 2;
      this.cbModification.Text = "checkBox2";
      this.cbModification.UseVisualStyleBackColor = true;
      this.cbShowWelcome.AutoSize = true;
      this.cbShowWelcome.Location = new System.Drawing.Point(19, 130);
      this.cbShowWelcome.Name = "cbShowWelcome";
      this.cbShowWelcome.Size = new System.Drawing.Size(188, 17);
      this.cbShowWelcome.TabIndex = 3;
      this.cbShowWelcome.Text = "checkBox4";
      this.cbShowWelcome.UseVisualStyleBackColor = true;
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(16, 73);
      this.label2.Name = "label8";
      this.label2.Size = new System.Drawing.Size(141, 13);
      this.label2.TabIndex = 4;
      this.label2.Text = "label4";
      this.cbRtl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbRtl.FormattingEnabled = true;
      this.cbRtl.Location = new System.Drawing.Point(192, 70);
      this.cbRtl.Name = "cbLanguage";
      this.cbRtl.Size = new System.Drawing.Size(160, 21);
      this.cbRtl.TabIndex = 5;
      this.cbRtl.SelectedIndexChanged += new EventHandler(this.cbLanguage_SelectedIndexChanged);
      this.cbHotkeys.AutoSize = true;
      this.cbHotkeys.Location = new System.Drawing.Point(19, 153);
      this.cbHotkeys.Name = "cbHotkeys";
      this.cbHotkeys.Size = new System.Drawing.Size(101, 17);
      this.cbHotkeys.TabIndex = 6;
      this.cbHotkeys.Text = "checkBox1";
      this.cbHotkeys.UseVisualStyleBackColor = true;
      this.button1.Location = new System.Drawing.Point(0, 0);
      this.button1.Name = "btnUp";
      this.button1.Size = new System.Drawing.Size(75, 23);
      this.button1.TabIndex = 0;
      this.btnAddPackage.Location = new System.Drawing.Point(19, 211);
      this.btnAddPackage.Name = "btnAddPackage";
      this.btnAddPackage.Size = new System.Drawing.Size(85, 23);
      this.btnAddPackage.TabIndex = 7;
      this.btnAddPackage.Text = "button1";
      this.btnAddPackage.UseVisualStyleBackColor = true;
      this.btnAddPackage.Click += new EventHandler(this.btnAddPackage_Click);
      this.btnExport.Location = new System.Drawing.Point(111, 211);
      this.btnExport.Name = "btnExport";
      this.btnExport.Size = new System.Drawing.Size(112, 23);
      this.btnExport.TabIndex = 8;
      this.btnExport.Text = "button2";
      this.btnExport.UseVisualStyleBackColor = true;
      this.btnExport.Click += new EventHandler(this.exportSettings_Click);
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(16, 46);
      this.label9.Name = "label11";
      this.label9.Size = new System.Drawing.Size(37, 13);
      this.label9.TabIndex = 0;
      this.label9.Text = "label2";
      this.cbIcon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbIcon.FormattingEnabled = true;
      this.cbIcon.Location = new System.Drawing.Point(192, 43);
      this.cbIcon.Name = "cbIcon";
      this.cbIcon.Size = new System.Drawing.Size(160, 21);
      this.cbIcon.TabIndex = 1;
      this.cbIcon.SelectedIndexChanged += new EventHandler(this.cbLanguage_SelectedIndexChanged);
      this.btnRemovePackage.Location = new System.Drawing.Point(229, 211);
      this.btnRemovePackage.Name = "btnRemovePackage";
      this.btnRemovePackage.Size = new System.Drawing.Size(123, 23);
      this.btnRemovePackage.TabIndex = 10;
      this.btnRemovePackage.Text = "button1";
      this.btnRemovePackage.UseVisualStyleBackColor = true;
      this.btnRemovePackage.Click += new EventHandler(this.cbModification_CheckedChanged);
      this.numTimerInterval.Location = new System.Drawing.Point(309, 175);
      this.numTimerInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.numTimerInterval.Name = "numTimerInterval";
      this.numTimerInterval.Size = new System.Drawing.Size(43, 21);
      this.numTimerInterval.TabIndex = 12;
      this.numTimerInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.cbAutosaveEnabled.AutoSize = true;
      this.cbAutosaveEnabled.Location = new System.Drawing.Point(19, 176);
      this.cbAutosaveEnabled.Name = "cbAutosaveEnabled";
      this.cbAutosaveEnabled.Size = new System.Drawing.Size(188, 17);
      this.cbAutosaveEnabled.TabIndex = 11;
      this.cbAutosaveEnabled.Text = "checkBox1";
      this.cbAutosaveEnabled.UseVisualStyleBackColor = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(398, 323);
      this.Name = "OtherOptionsPage";
      this.OptionsTabs.ResumeLayout(false);
      this.GeneralTab.ResumeLayout(false);
      this.GeneralTab.PerformLayout();
      this.pagePlugins.ResumeLayout(false);
      this.pagePlugins.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)this.numTimerInterval).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
