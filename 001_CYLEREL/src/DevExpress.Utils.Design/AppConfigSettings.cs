namespace DevExpress.Utils.Design {
	internal static class AppConfigSettings {
		public const string ConfigurationElementName = "configuration";
		public const string ConfigSectionsElementName = "configSections";
		public const string SectionGroupElementName = "sectionGroup";
		public const string SectionElementName = "section";
		public const string ApplicationSettingsGroupName = "applicationSettings";
		public const string ApplicationSettingsGroupType = "System.Configuration.ApplicationSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
		public const string SectionName = "DevExpress.LookAndFeel.Design.AppSettings";
		public const string SectionType = "System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
		public const string SettingElementName = "setting";
		public const string ValueElementName = "value";
		public const string DefaultAppSkinSettingName = "DefaultAppSkin";
		public const string DefaultPaletteSettingName = "DefaultPalette";
		public const string UseTouchUISettingName = "TouchUI";
		public const string TouchScaleFactorSettingName = "TouchScaleFactor";
		public const string UseDirectXSettingName = "DirectX";
		public const string RegisterUserSkinsSettingName = "RegisterUserSkins";
		public const string FontBehaviorSettingName = "FontBehavior";
		public const string ApplicationFontSettingName = "DefaultAppFont";
		public const string DPIAwarenessModeSettingName = "DPIAwarenessMode";
	}
}
