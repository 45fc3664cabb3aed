using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Design.Extensions;
using DevExpress.Utils.DPI;
using DevExpress.XtraEditors;

namespace DevExpress.Utils.Design {
	[System.ComponentModel.ToolboxItem(false)]
	public class WinFormsSettingsView : WinSettingsViewBase {
		readonly IWinFormsConfigurationOwner owner;
		readonly WinSettingsViewSkinPopupGalleryEdit skinEdit = new WinSettingsViewSkinPopupGalleryEdit();
		readonly WinSettingsViewPalettePopupGalleryEdit paletteEdit = new WinSettingsViewPalettePopupGalleryEdit();
		readonly WinSettingsViewCheckEdit registerUserSkinsEdit = new WinSettingsViewCheckEdit { Text = "Register user skins" };
		readonly WinSettingsViewFontEdit fontEdit = new WinSettingsViewFontEdit();
		readonly WinSettingsViewTextEdit fontSizeEdit = new WinSettingsViewTextEdit();
		readonly WinSettingsViewFontBehaviorEditBase[] fontBehaviorEdits = {
			new WinSettingsViewDefaultFontBehaviorEdit { Text = "Default" },
			new WinSettingsViewSegoeUIFontBehaviorEdit { Text = "Segoe UI" },
			new WinSettingsViewTahomaFontBehaviorEdit { Text = "Tahoma" },
			new WinSettingsViewWindowsDefaultFontBehaviorEdit { Text = "Windows font" },
			new WinSettingsViewMessageBoxFontBehaviorEdit { Text = "Message box font" },
			new WinSettingsViewCustomFontBehaviorEdit { Text = "Custom font" }
		};
		readonly WinSettingsViewLookUpEdit dpiAwarenessEdit = new WinSettingsViewLookUpEdit();
		readonly WinSettingsViewCheckEdit useDirectXEdit = new WinSettingsViewCheckEdit { Text = "Use DirectX" };
		readonly WinSettingsViewCheckEdit useTouchUIEdit = new WinSettingsViewCheckEdit { Text = "Touch UI" };
		readonly WinSettingsViewTextEdit touchScaleFactorEdit = new WinSettingsViewTextEdit();
		readonly WinSettingsViewButton saveButton = new WinSettingsViewButton { Text = "Save" };
		WinFormsProjectSettings settings;
		BaseEdit changingEdit;
		public WinFormsSettingsView(IServiceProvider host)
			: base(host) {
			owner = new WinFormsConfigurationOwner(Path.GetDirectoryName(DTEUtils.GetProject(host, true).FullName));
			InitializeLayout();
			skinEdit.Initialize();
			dpiAwarenessEdit.DataSource = new DpiAwarenessMode[] { DefaultWinFormsProjectSettings.DpiAwarenessMode }
				.Concat(Enum.GetValues(typeof(DpiAwarenessKind)).Cast<DpiAwarenessKind>().Select(x => new DpiAwarenessMode(x))).ToList();
			paletteEdit.Properties.QueryDisplayText += (s, e) => {
				if(DefaultWinFormsProjectSettings.IsDefaultPalette((string)e.EditValue))
					e.DisplayText = DefaultWinFormsProjectSettings.Palette.ToString();
			};
			skinEdit.EditValueChanged += (s, e) => Change(skinEdit, () => {
				string name = (string)skinEdit.EditValue;
				settings.Skin = DefaultWinFormsProjectSettings.IsDefaultSkin(name) ? DefaultWinFormsProjectSettings.Skin : new SkinItem(name);
				settings.Palette = DefaultWinFormsProjectSettings.Palette;
			});
			paletteEdit.EditValueChanged += (s, e) => Change(paletteEdit, () => {
				string name = (string)paletteEdit.EditValue;
				settings.Palette = DefaultWinFormsProjectSettings.IsDefaultPalette(name) ? DefaultWinFormsProjectSettings.Palette : new PaletteItem(name);
			});
			registerUserSkinsEdit.CheckedChanged += (s, e) => Change(registerUserSkinsEdit, () => settings.RegisterUserSkins = registerUserSkinsEdit.Checked);
			fontEdit.SelectedItemChanged += (s, e) => Change(fontEdit, ApplyFont);
			fontSizeEdit.EditValueChanged += (s, e) => Change(fontSizeEdit, ApplyFont);
			foreach(var edit in fontBehaviorEdits) {
				var behaviorEdit = edit;
				behaviorEdit.CheckedChanged += (s, e) => {
					if(behaviorEdit.Checked)
						Change(behaviorEdit, () => ApplyFontBehavior(behaviorEdit.Tag));
				};
			}
			dpiAwarenessEdit.EditValueChanged += (s, e) => Change(dpiAwarenessEdit, () => settings.DpiAwarenessMode = (DpiAwarenessMode)dpiAwarenessEdit.EditValue);
			useDirectXEdit.CheckedChanged += (s, e) => Change(useDirectXEdit, () => settings.UseDirectX = useDirectXEdit.Checked);
			useTouchUIEdit.CheckedChanged += (s, e) => Change(useTouchUIEdit, () => settings.UseTouchUI = useTouchUIEdit.Checked);
			touchScaleFactorEdit.EditValueChanged += (s, e) => Change(touchScaleFactorEdit, () => {
				float value = ((string)touchScaleFactorEdit.EditValue).ToSingle(0);
				if(value > 0)
					settings.TouchScaleFactor = value;
			});
			saveButton.Click += (s, e) => SaveSettings();
			LoadSettings();
		}
		void InitializeLayout() {
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(8) };
			table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			var behaviors = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };
			foreach(var edit in fontBehaviorEdits) {
				edit.Width = 200;
				behaviors.Controls.Add(edit);
			}
			AddRow(table, "Skin", skinEdit);
			AddRow(table, "Palette", paletteEdit);
			AddRow(table, string.Empty, registerUserSkinsEdit);
			AddRow(table, "Font", fontEdit);
			AddRow(table, "Font size", fontSizeEdit);
			AddRow(table, "Font behavior", behaviors);
			AddRow(table, "DPI awareness", dpiAwarenessEdit);
			AddRow(table, string.Empty, useDirectXEdit);
			AddRow(table, string.Empty, useTouchUIEdit);
			AddRow(table, "Touch scale factor", touchScaleFactorEdit);
			AddRow(table, string.Empty, saveButton);
			saveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			Controls.Add(table);
		}
		static void AddRow(TableLayoutPanel table, string caption, Control editor) {
			table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left, Font = new WinSettingsViewLabelAppearanceObject().Font });
			if(editor.Anchor == (AnchorStyles.Top | AnchorStyles.Left) && !(editor is FlowLayoutPanel))
				editor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			table.Controls.Add(editor);
		}
		void LoadSettings() {
			IVsWinFormsProjectConfigurationReader reader = new DefaultWinFormsProjectConfigurationReader(owner);
			settings = reader.ReadSettings();
			UpdateEditors();
		}
		public void SaveSettings() {
			IVsWinFormsProjectConfigurationWriter writer = new DefaultWinFormsProjectConfigurationWriter(owner);
			writer.ApplySettings(settings);
		}
		void Change(BaseEdit edit, Action apply) {
			if(changingEdit != null)
				return;
			apply();
			changingEdit = edit;
			try {
				UpdateEditors();
			} finally {
				changingEdit = null;
			}
		}
		void ApplyFont() {
			float size = Convert.ToString(fontSizeEdit.EditValue).ToSingle(0);
			string family = fontEdit.EditValue as string;
			if(size <= 0 || string.IsNullOrEmpty(family))
				return;
			var font = new ApplicationFont(family, size);
			settings.Font = DefaultWinFormsProjectSettings.IsDefaultFont(font) ? DefaultWinFormsProjectSettings.AppFont : font;
			settings.FontBehavior = DefaultWinFormsProjectSettings.GetDefaultBehavior(settings.Font);
		}
		void ApplyFontBehavior(FontBehaviorType behavior) {
			settings.FontBehavior = behavior;
			if(!DefaultWinFormsProjectSettings.IsCustomFontBehavior(behavior))
				settings.Font = DefaultWinFormsProjectSettings.AppFont;
		}
		void UpdateEditors() {
			var edit = changingEdit;
			changingEdit = changingEdit ?? skinEdit;
			try {
				SetValue(edit, skinEdit, settings.Skin.Name);
				paletteEdit.Initialize(settings.Skin);
				paletteEdit.Enabled = settings.Skin.ContainsPalettes();
				SetValue(edit, paletteEdit, settings.Palette is DefaultPaletteItem ? DevExpress.Skins.Skin.DefaultSkinPaletteName : settings.Palette.Name);
				SetValue(edit, registerUserSkinsEdit, settings.RegisterUserSkins);
				fontEdit.DisplayText = settings.Font is DefaultApplicationFont ? settings.Font.ToString() : string.Empty;
				SetValue(edit, fontEdit, settings.Font.Family);
				SetValue(edit, fontSizeEdit, settings.Font.Size.ConvertToString());
				fontEdit.Enabled = fontSizeEdit.Enabled = DefaultWinFormsProjectSettings.IsCustomFontBehavior(settings.FontBehavior);
				foreach(var behaviorEdit in fontBehaviorEdits)
					SetValue(edit, behaviorEdit, behaviorEdit.Tag.Equals(settings.FontBehavior));
				SetValue(edit, dpiAwarenessEdit, ((IEnumerable<DpiAwarenessMode>)dpiAwarenessEdit.DataSource).FirstOrDefault(x => x.Equals(settings.DpiAwarenessMode)));
				SetValue(edit, useDirectXEdit, settings.UseDirectX);
				SetValue(edit, useTouchUIEdit, settings.UseTouchUI);
				SetValue(edit, touchScaleFactorEdit, settings.TouchScaleFactor.ConvertToString());
				touchScaleFactorEdit.Enabled = settings.UseTouchUI;
			} finally {
				changingEdit = edit;
			}
		}
		static void SetValue(BaseEdit source, BaseEdit edit, object value) {
			if(edit != source)
				edit.EditValue = value;
		}
	}
}
