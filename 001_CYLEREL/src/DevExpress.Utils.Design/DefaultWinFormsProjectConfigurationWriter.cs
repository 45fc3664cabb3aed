/*
 * Stores a WinFormsProjectSettings object in the project's DevExpress configuration document and
 * has the configuration owner save it. An empty document is first replaced by the owner's default
 * configuration and then fetched again. If it is still empty, writing stops with
 * ProjectConfigurationException. Each setting goes under its own property name. Boolean and scale
 * values equal to their defaults are written as empty strings, which the reader maps back to those
 * defaults.
 */
using DevExpress.Utils.Design.Extensions;

namespace DevExpress.Utils.Design {
    internal sealed class DefaultWinFormsProjectConfigurationWriter : WinFormsProjectConfigurationBase, IVsWinFormsProjectConfigurationWriter {
        public DefaultWinFormsProjectConfigurationWriter(IWinFormsConfigurationOwner configurationOwner)
            : base(configurationOwner) {
        }

        void IVsWinFormsProjectConfigurationWriter.ApplySettings(WinFormsProjectSettings settings) {
            IDevExpressAppConfigDocument document = Owner.RequestDocument();
            if(document.IsEmpty) {
                Owner.BuildDefaultConfiguration();
            }

            // The document is fetched again after a possible rebuild, rather than writing into the
            // instance obtained before BuildDefaultConfiguration ran.
            document = Owner.RequestDocument();

            if(document.IsEmpty)
                throw new ProjectConfigurationException();

            // All nine properties are written on every call, whether or not they changed, and the
            // document is then saved once.
            WriteSkin(document, settings.Skin);
            WritePalette(document, settings.Palette);
            WriteUseTouchUI(document, settings.UseTouchUI);
            // This takes UseTouchUI as well as the factor, because the factor is stored only when
            // touch UI is not at its default.
            WriteTouchScaleFactor(document, settings.UseTouchUI, settings.TouchScaleFactor);
            WriteUseDirectX(document, settings.UseDirectX);
            WriteRegisterUserSkins(document, settings.RegisterUserSkins);
            WriteFontBehavior(document, settings.FontBehavior);
            WriteFont(document, settings.Font);
            WriteDpiAwarenessMode(document, settings.DpiAwarenessMode);
            Owner.SaveConfiguration(document);
        }

        private void WriteSkin(IDevExpressAppConfigDocument document, SkinItem skinItem) {
            // The skin is stored as the string returned by GetParams, and ReadSkin later parses it
            // back through the skin-name regex.
            document.WritePropertyValue(AppConfigSettings.DefaultAppSkinSettingName, skinItem.GetParams());
        }
        private void WritePalette(IDevExpressAppConfigDocument document, PaletteItem palette) {
            document.WritePropertyValue(AppConfigSettings.DefaultPaletteSettingName, palette.GetParams());
        }
        private void WriteUseDirectX(IDevExpressAppConfigDocument document, bool value) {
            // An empty string for the default leaves the property blank, and ReadUseDirectX maps a
            // blank back to DefaultWinFormsProjectSettings.UseDirectX.
            string valueToWrite = DefaultWinFormsProjectSettings.IsDefaultUseDirectX(value) ? string.Empty : value.ConvertToString();
            document.WritePropertyValue(AppConfigSettings.UseDirectXSettingName, valueToWrite);
        }
        private void WriteUseTouchUI(IDevExpressAppConfigDocument document, bool value) {
            string valueToWrite = DefaultWinFormsProjectSettings.IsDefaultUseTouchUI(value) ? string.Empty : value.ConvertToString();
            document.WritePropertyValue(AppConfigSettings.UseTouchUISettingName, valueToWrite);
        }

        private void WriteTouchScaleFactor(IDevExpressAppConfigDocument document, bool useTouchUI, float touchScaleFactor) {
            // The value is empty when either setting is at its default. For example, with
            // UseTouchUI at its default, a factor of 2 is still written as empty, so reading it
            // back gives the default factor.
            var valueToWrite = DefaultWinFormsProjectSettings.IsDefaultUseTouchUI(useTouchUI) || DefaultWinFormsProjectSettings.IsDefaultTouchScaleFactor(touchScaleFactor) ? string.Empty : touchScaleFactor.ConvertToString();
            document.WritePropertyValue(AppConfigSettings.TouchScaleFactorSettingName, valueToWrite);
        }

        private void WriteRegisterUserSkins(IDevExpressAppConfigDocument document, bool value) {
            string valueToWrite = DefaultWinFormsProjectSettings.IsDefaultRegisterUserSkins(value) ? string.Empty : value.ConvertToString();
            document.WritePropertyValue(AppConfigSettings.RegisterUserSkinsSettingName, valueToWrite);
        }
        private void WriteFontBehavior(IDevExpressAppConfigDocument document, FontBehaviorType value) {
            document.WritePropertyValue(AppConfigSettings.FontBehaviorSettingName, value.GetParams());
        }
        private void WriteFont(IDevExpressAppConfigDocument document, ApplicationFont font) {
            document.WritePropertyValue(AppConfigSettings.ApplicationFontSettingName, font.GetParams());
        }
        private void WriteDpiAwarenessMode(IDevExpressAppConfigDocument document, DpiAwarenessMode value) {
            document.WritePropertyValue(AppConfigSettings.DPIAwarenessModeSettingName, value.GetParams());
        }
    }
}
