/*
 * Lets the user edit groups of font presets stored in the FastReport configuration, and writes
 * them back when the dialog closes with OK. The constructor fills the font-name and size lists,
 * then LoadSettings reads each configuration child into a FontSettingCollection, rebuilding four
 * defaults when the count is off. Picking a collection in richFont lists its settings' labels in
 * fontBox, and picking a label copies that setting into the editing controls. ChangeFont copies
 * the controls back into the current setting before every switch and on OK; until then, edits only
 * redraw the preview label.
 */
namespace FontSettingsDialogs
{
    using FastReport.Utils;
    using FastReport.Forms;
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using FontSettingCollection = FontSettings.FontSettingCollection;
    using FontSetting = FontSettingsModel.FontSetting;
    using StringTable = Localization4.StringTable;

    internal class FontSettingsForm : BaseDialogForm
    {
        /// <summary>
        /// Kept in step with richFont's items by AddCollection, so a richFont index is also an
        /// index into this list.
        /// </summary>
        private List<FontSettingCollection> collections;

        private FontSettingCollection currentCollection;

        /// <summary>
        /// Stays null until the first setting is selected, which is how ChangeFont knows there is
        /// nothing to copy back yet.
        /// </summary>
        private FontSetting currentSetting;

        private IContainer components;

        private Button button1;

        private ComboBox richFont;

        private Label label3;

        private ComboBox richSize;

        private Label label1;

        private Label featuresBox;

        private Button button2;

        private ListBox fontBox;

        private Label label4;

        private ComboBox scriptFont;

        private Label label2;

        private Label msgLabel;

        private CheckBox italicBox;

        private CheckBox boldBox;

        /// <summary>
        /// Runs after InitializeComponent in the constructor, so these resource texts replace the
        /// captions set by the designer code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes(StringTable.GetString(105910));
            Text = res.Get(StringTable.GetString(105958));
            label1.Text = res.Get(StringTable.GetString(105978));
            label2.Text = res.Get(StringTable.GetString(29138));
            featuresBox.Text = res.Get(StringTable.GetString(106004));
            button2.Text = res.Get(StringTable.GetString(106030));
            label3.Text = res.Get(StringTable.GetString(50994));
            boldBox.Text = res.Get(StringTable.GetString(106076));
            italicBox.Text = res.Get(StringTable.GetString(106060));
            label4.Text = res.Get(StringTable.GetString(106088));
        }

        /// <summary>
        /// Fills scriptFont with every installed family name; because scriptFont is a DropDownList,
        /// only names found here can be shown as a selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillFontNames()
        {
            foreach (FontFamily font in FontFamily.Families)
            {
                scriptFont.Items.Add(font.Name);
            }
        }

        /// <summary>
        /// Adds the sizes "6" through "20", 15 entries, since the loop stops before 21.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillFontSizes()
        {
            for (int i = 6; i < 21; i++)
            {
                richSize.Items.Add(i.ToString());
            }
        }

        /// <summary>
        /// Turns the configuration node into FontSettingCollection objects, one per child item,
        /// each holding one FontSetting per grandchild.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadSettings()
        {
            XmlItem reportConfig = Config.Root.FindItem(StringTable.GetString(96130)).FindItem(StringTable.GetString(106104));


            if (reportConfig.Count != 4)     // Expected 4 elements. If the number does not match, 
                                             // we restore the settings to default.
            {
                // The node is emptied before the defaults are added, so the loop below sees
                // exactly the four rebuilt collections.
                reportConfig.Clear();
                RestoreDefaults();
            }

            foreach (XmlItem collectionItem in reportConfig.Items)
            {
                currentCollection = new FontSettingCollection();
                currentCollection.Title = collectionItem.Name;
                currentCollection.Description = collectionItem.GetProp(StringTable.GetString(2154));
                AddCollection(currentCollection);

                foreach (XmlItem settingItem in collectionItem.Items)
                {
                    FontSetting setting = new FontSetting();
                    setting.PresetKey = settingItem.Name;
                    setting.Label = settingItem.GetProp(StringTable.GetString(106118));
                    setting.FontName = settingItem.GetProp(StringTable.GetString(106146));
                    // int.Parse throws if the stored size is not a whole number.
                    setting.FontSize = int.Parse(settingItem.GetProp(StringTable.GetString(12698)));
                    // Any stored value other than this table string reads as false; SaveSettings
                    // writes this same string for true.
                    setting.Italic = settingItem.GetProp(StringTable.GetString(106168)) == StringTable.GetString(14650);
                    setting.Bold = settingItem.GetProp(StringTable.GetString(106190)) == StringTable.GetString(14650);
                    currentCollection.ExtraSettings.Add(setting);
                }
            }
            // Selecting the first collection raises fonttype_SelectedIndexChanged, which fills
            // fontBox and the editing controls; this needs at least one collection.
            richFont.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the collection at the given richFont index: lists its setting labels in fontBox
        /// and loads setting 0 into the controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void controlSelectedApp(int index)
        {
            currentCollection = collections[index];
            fontBox.Items.Clear();

            foreach (FontSetting setting in currentCollection.ExtraSettings)
            {
                fontBox.Items.Add(setting.Label);
            }
            SelectSetting(0);
            // Setting the index also raises fontBox_SelectedIndexChanged, which calls ChangeFont
            // and then SelectSetting(0) again on the same setting.
            fontBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies one setting of the current collection into the editing controls, then redraws the
        /// preview from those controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectSetting(int index)
        {
            currentSetting = currentCollection.ExtraSettings[index];
            richFont.Text = currentCollection.Description;
            scriptFont.Text = currentSetting.FontName;
            richSize.Text = currentSetting.FontSize.ToString();
            boldBox.Checked = currentSetting.Bold;
            italicBox.Checked = currentSetting.Italic;
            UpdatePreview();
        }

        /// <summary>
        /// Builds the preview font from the controls rather than from currentSetting, so unsaved
        /// edits are visible. For example, size "12" with only boldBox checked gives a 12-point
        /// Bold font; with both boxes checked the styles are combined as Bold | Italic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePreview()
        {
            // When richSize's text equals this table string, size 8 is used instead of parsing it.
            msgLabel.Font = UIUtils.LogicalToDevice(this, new Font(scriptFont.Text, richSize.Text != StringTable.GetString(768) ? int.Parse(richSize.Text) : 8, (boldBox.Checked ? FontStyle.Bold : FontStyle.Regular) | (italicBox.Checked ? FontStyle.Italic : FontStyle.Regular)), true);
        }

        /// <summary>
        /// Adds to both lists together, keeping the shared index that controlSelectedApp depends
        /// on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddCollection(FontSettingCollection collection)
        {
            collections.Add(collection);
            richFont.Items.Add(collection.Description);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fonttype_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The edits must be saved into the old setting first, because controlSelectedApp
            // replaces currentCollection and currentSetting.
            ChangeFont();
            controlSelectedApp(richFont.SelectedIndex);
        }

        /// <summary>
        /// Applies the preset to the current setting, then reloads the collection. That reload
        /// reselects setting 0, so the editing controls show the first setting rather than the one
        /// just reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button2_Click(object sender, EventArgs e)
        {
            currentSetting.ApplyPreset();
            controlSelectedApp(richFont.SelectedIndex);
            UpdatePreview();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fontBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeFont();
            SelectSetting(fontBox.SelectedIndex);
        }

        /// <summary>
        /// Copies the editing controls into currentSetting; it does nothing while no setting has
        /// been selected yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeFont()
        {
            if (currentSetting != null)
            {
                currentSetting.Bold = boldBox.Checked;
                currentSetting.Italic = italicBox.Checked;
                currentSetting.FontName = scriptFont.Text;
                // The same fallback to 8 as in UpdatePreview, so what is stored matches what was
                // previewed.
                currentSetting.FontSize = richSize.Text != StringTable.GetString(768) ? int.Parse(richSize.Text) : 8;
            }
        }

        /// <summary>
        /// Only OK writes anything. On Cancel, edits already copied into the in-memory collections
        /// are never written to the configuration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FontSettingsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Copies in the edits made to the setting still on screen, which no switch has
                // saved yet.
                ChangeFont();
                SaveSettings();
            }
        }

        /// <summary>
        /// Writes each collection and setting back under the item whose name matches its Title or
        /// PresetKey. Each item's properties are replaced as a whole array, so any property not
        /// listed here is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveSettings()
        {
            var reportConfig = Config.Root.FindItem(StringTable.GetString(96130)).FindItem(StringTable.GetString(106104));

            foreach (var collection in collections)
            {
                var collectionItem = reportConfig.FindItem(collection.Title);
                collectionItem.Properties = new List<XmlProperty> { XmlProperty.Create(StringTable.GetString(2154), collection.Description) }.ToArray();

                foreach (var setting in collection.ExtraSettings)
                {
                    var settingItem = collectionItem.FindItem(setting.PresetKey);
                    settingItem.Properties = new List<XmlProperty>
                {
                    XmlProperty.Create(StringTable.GetString(106118), setting.Label),
                    XmlProperty.Create(StringTable.GetString(12698), setting.FontSize.ToString()),
                    XmlProperty.Create(StringTable.GetString(106146), setting.FontName),
                    XmlProperty.Create(StringTable.GetString(106190), setting.Bold ? StringTable.GetString(14650) : StringTable.GetString(13046)),
                    XmlProperty.Create(StringTable.GetString(106168), setting.Italic ? StringTable.GetString(14650) : StringTable.GetString(13046))
                }.ToArray();
                }
            }
        }

        /// <summary>
        /// Adds four collection items, each with one setting, under the same property names that
        /// LoadSettings reads. Four is the count that LoadSettings checks for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreDefaults()
        {
            var reportConfig = Config.Root.FindItem(StringTable.GetString(96130)).FindItem(StringTable.GetString(106104));
            var firstCollectionItem    = new XmlItem { Name = StringTable.GetString(106216) };
            firstCollectionItem.Properties = new List<XmlProperty>
            {
                XmlProperty.Create(StringTable.GetString(2154), StringTable.GetString(106252))
            }.ToArray();
            var firstSettingItem = new XmlItem { Name = StringTable.GetString(106292) };
            firstSettingItem.Properties = new List<XmlProperty>
            {
                XmlProperty.Create(StringTable.GetString(106118), StringTable.GetString(106312)),
                XmlProperty.Create(StringTable.GetString(12698), StringTable.GetString(66426)),
                XmlProperty.Create(StringTable.GetString(106146), FontFamily.GenericMonospace.Name),
                XmlProperty.Create(StringTable.GetString(106190), StringTable.GetString(13046)),
                XmlProperty.Create(StringTable.GetString(106168), StringTable.GetString(13046))
            }.ToArray();
            firstCollectionItem.AddItem(firstSettingItem);
            reportConfig.AddItem(firstCollectionItem);

            var secondCollectionItem = new XmlItem { Name = StringTable.GetString(106334) };
            secondCollectionItem.Properties = new List<XmlProperty>
            {
                XmlProperty.Create(StringTable.GetString(2154), StringTable.GetString(106368))
            }.ToArray();
            var secondSettingItem = new XmlItem { Name = StringTable.GetString(106406) };
            secondSettingItem.Properties = new List<XmlProperty>
            {
                XmlProperty.Create(StringTable.GetString(106118), StringTable.GetString(106432)),
                XmlProperty.Create(StringTable.GetString(12698), StringTable.GetString(66504)),
                XmlProperty.Create(StringTable.GetString(106146), StringTable.GetString(52354)),
                XmlProperty.Create(StringTable.GetString(106190), StringTable.GetString(13046)),
                XmlProperty.Create(StringTable.GetString(106168), StringTable.GetString(13046))
            }.ToArray();
            secondCollectionItem.AddItem(secondSettingItem);
            reportConfig.AddItem(secondCollectionItem);

            var thirdCollectionItem = new XmlItem { Name = StringTable.GetString(106460) };
            thirdCollectionItem.Properties = new List<XmlProperty>
            {
                XmlProperty.Create(StringTable.GetString(2154), StringTable.GetString(106492))
            }.ToArray();
            var thirdSettingItem = new XmlItem { Name = StringTable.GetString(106528) };
            thirdSettingItem.Properties = new List<XmlProperty>
            {
                XmlProperty.Create(StringTable.GetString(106118), StringTable.GetString(106562)),
                XmlProperty.Create(StringTable.GetString(12698), DrawUtils.DefaultReportFont.Size.ToString()),
                XmlProperty.Create(StringTable.GetString(106146), DrawUtils.DefaultReportFont.Name),
                XmlProperty.Create(StringTable.GetString(106190), StringTable.GetString(13046)),
                XmlProperty.Create(StringTable.GetString(106168), StringTable.GetString(13046))
            }.ToArray();
            thirdCollectionItem.AddItem(thirdSettingItem);
            reportConfig.AddItem(thirdCollectionItem);

            var fourthCollectionItem = new XmlItem { Name = StringTable.GetString(106600) };
            fourthCollectionItem.Properties = new List<XmlProperty>
            {
                XmlProperty.Create(StringTable.GetString(2154), StringTable.GetString(106644))
            }.ToArray();
            var fourthSettingItem = new XmlItem { Name = StringTable.GetString(106692) };
            fourthSettingItem.Properties = new List<XmlProperty>
            {
                XmlProperty.Create(StringTable.GetString(106118), StringTable.GetString(106722)),
                XmlProperty.Create(StringTable.GetString(12698), DrawUtils.FixedFont.Size.ToString()),
                XmlProperty.Create(StringTable.GetString(106146), DrawUtils.FixedFont.Name),
                XmlProperty.Create(StringTable.GetString(106190), StringTable.GetString(13046)),
                XmlProperty.Create(StringTable.GetString(106168), StringTable.GetString(13046))
            }.ToArray();
            fourthCollectionItem.AddItem(fourthSettingItem);
            reportConfig.AddItem(fourthCollectionItem);
        }

        /// <summary>
        /// Shared by scriptFont, richSize and both style boxes; it only refreshes the preview and
        /// does not change currentSetting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void scriptFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        /// <summary>
        /// Rebuilds the preview font after a DPI change, because UpdatePreview passes the font
        /// through UIUtils.LogicalToDevice for this form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            UpdatePreview();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FontSettingsForm() : base()
        {
            // The list must exist before LoadSettings, whose AddCollection calls append to it.
            collections = new List<FontSettingCollection>();
            InitializeComponent();
            // The name and size lists are filled before LoadSettings, so the first selection it
            // triggers has items to match.
            FillFontNames();
            FillFontSizes();
            LoadSettings();

            Localize();

            UIUtils.CheckRTL(this);
            UpdateDpiDependencies();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each SetChildIndex call moves a control to index 0, so the order ends reversed, with
        /// btnCancel first in the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            button1 = new Button();
            richFont = new ComboBox();
            label1 = new Label();
            button2 = new Button();
            fontBox = new ListBox();
            featuresBox = new Label();
            boldBox = new CheckBox();
            italicBox = new CheckBox();
            richSize = new ComboBox();
            label3 = new Label();
            scriptFont = new ComboBox();
            label2 = new Label();
            msgLabel = new Label();
            label4 = new Label();
            SuspendLayout();
            // 
            // btnOk
            // 
            btnOk.Location = new Point(373, 285);
            // 
            // btnCancel
            // 
            btnCancel.Location = new Point(453, 285);
            // 
            // button1
            // 
            button1.AccessibleRole = AccessibleRole.PushButton;
            button1.Location = new Point(0, 0);
            button1.Name = StringTable.GetString(106754);
            button1.Size = new Size(75, 23);
            button1.TabIndex = 0;
            // 
            // richFont
            // 
            richFont.DropDownStyle = ComboBoxStyle.DropDownList;
            richFont.FormattingEnabled = true;
            richFont.Location = new Point(12, 29);
            richFont.Name = StringTable.GetString(106774);
            richFont.Size = new Size(339, 21);
            richFont.TabIndex = 2;
            richFont.SelectedIndexChanged += new EventHandler(fonttype_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(9, 13);
            label1.Name = StringTable.GetString(106810);
            label1.Size = new Size(91, 13);
            label1.TabIndex = 3;
            label1.Text = StringTable.GetString(106846);
            // 
            // button2
            // 
            button2.Location = new Point(378, 27);
            button2.Name = StringTable.GetString(106884);
            button2.Size = new Size(150, 23);
            button2.TabIndex = 4;
            button2.Text = StringTable.GetString(106916);
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);
            // 
            // fontBox
            // 
            fontBox.FormattingEnabled = true;
            fontBox.Location = new Point(12, 126);
            fontBox.Name = StringTable.GetString(106944);
            fontBox.Size = new Size(289, 147);
            fontBox.TabIndex = 5;
            fontBox.SelectedIndexChanged += new EventHandler(fontBox_SelectedIndexChanged);
            // 
            // featuresBox
            // 
            featuresBox.AutoSize = true;
            featuresBox.Location = new Point(9, 110);
            featuresBox.Name = StringTable.GetString(106978);
            featuresBox.Size = new Size(69, 13);
            featuresBox.TabIndex = 6;
            featuresBox.Text = StringTable.GetString(107014);
            // 
            // boldBox
            // 
            boldBox.AutoSize = true;
            boldBox.Location = new Point(329, 130);
            boldBox.Name = StringTable.GetString(107044);
            boldBox.Size = new Size(49, 17);
            boldBox.TabIndex = 8;
            boldBox.Text = StringTable.GetString(106060);
            boldBox.UseVisualStyleBackColor = true;
            boldBox.CheckedChanged += new EventHandler(scriptFont_SelectedIndexChanged);
            // 
            // italicBox
            // 
            italicBox.AutoSize = true;
            italicBox.Location = new Point(329, 153);
            italicBox.Name = StringTable.GetString(107076);
            italicBox.Size = new Size(46, 17);
            italicBox.TabIndex = 9;
            italicBox.Text = StringTable.GetString(106076);
            italicBox.UseVisualStyleBackColor = true;
            italicBox.CheckedChanged += new EventHandler(scriptFont_SelectedIndexChanged);
            // 
            // richSize
            // 
            richSize.DropDownStyle = ComboBoxStyle.DropDownList;
            richSize.FormattingEnabled = true;
            richSize.Location = new Point(378, 75);
            richSize.Name = StringTable.GetString(107104);
            richSize.Size = new Size(150, 21);
            richSize.TabIndex = 10;
            richSize.SelectedIndexChanged += new EventHandler(scriptFont_SelectedIndexChanged);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(375, 59);
            label3.Name = StringTable.GetString(107132);
            label3.Size = new Size(26, 13);
            label3.TabIndex = 11;
            label3.Text = StringTable.GetString(50994);
            // 
            // scriptFont
            // 
            scriptFont.DropDownStyle = ComboBoxStyle.DropDownList;
            scriptFont.FormattingEnabled = true;
            scriptFont.Location = new Point(12, 75);
            scriptFont.Name = StringTable.GetString(107154);
            scriptFont.Size = new Size(339, 21);
            scriptFont.TabIndex = 12;
            scriptFont.SelectedIndexChanged += new EventHandler(scriptFont_SelectedIndexChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(9, 59);
            label2.Name = StringTable.GetString(107182);
            label2.Size = new Size(29, 13);
            label2.TabIndex = 13;
            label2.Text = StringTable.GetString(29138);
            // 
            // msgLabel
            // 
            msgLabel.BorderStyle = BorderStyle.FixedSingle;
            msgLabel.Location = new Point(329, 201);
            msgLabel.Name = StringTable.GetString(107204);
            msgLabel.Size = new Size(199, 72);
            msgLabel.TabIndex = 14;
            msgLabel.Text = StringTable.GetString(107228);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(326, 183);
            label4.Name = StringTable.GetString(107254);
            label4.Size = new Size(41, 13);
            label4.TabIndex = 15;
            label4.Text = StringTable.GetString(106088);
            // 
            // FontSettingsForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(539, 320);
            FormClosed += new FormClosedEventHandler(FontSettingsForm_FormClosed);
            Controls.Add(label4);
            Controls.Add(msgLabel);
            Controls.Add(label2);
            Controls.Add(scriptFont);
            Controls.Add(label3);
            Controls.Add(richSize);
            Controls.Add(italicBox);
            Controls.Add(boldBox);
            Controls.Add(featuresBox);
            Controls.Add(fontBox);
            Controls.Add(button2);
            Controls.Add(label1);
            Controls.Add(richFont);
            Name = StringTable.GetString(107280);
            Text = StringTable.GetString(107304);
            Controls.SetChildIndex(richFont, 0);
            Controls.SetChildIndex(label1, 0);
            Controls.SetChildIndex(button2, 0);
            Controls.SetChildIndex(fontBox, 0);
            Controls.SetChildIndex(featuresBox, 0);
            Controls.SetChildIndex(boldBox, 0);
            Controls.SetChildIndex(italicBox, 0);
            Controls.SetChildIndex(richSize, 0);
            Controls.SetChildIndex(label3, 0);
            Controls.SetChildIndex(scriptFont, 0);
            Controls.SetChildIndex(label2, 0);
            Controls.SetChildIndex(msgLabel, 0);
            Controls.SetChildIndex(label4, 0);
            Controls.SetChildIndex(btnOk, 0);
            Controls.SetChildIndex(btnCancel, 0);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
