/*
 * Turns the DevExpress entries of an application configuration document into a
 * WinFormsProjectSettings object, one setting at a time. The shared base class only stores the
 * configuration owner, which supplies the document. Each Read method fetches one property string
 * and returns null, or the matching default, when the string is missing or unusable, and
 * ReadSettings fills each gap from DefaultWinFormsProjectSettings. A document with no content
 * skips the per-setting reads and yields the complete default settings.
 */
using DevExpress.Skins;
using DevExpress.Utils.Design.Extensions;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;

namespace DevExpress.Utils.Design {
    internal abstract class WinFormsProjectConfigurationBase {
        private readonly IWinFormsConfigurationOwner owner;

        public WinFormsProjectConfigurationBase(IWinFormsConfigurationOwner owner) {
            this.owner = owner;
        }

        protected IWinFormsConfigurationOwner Owner {
            get { return owner; }
        }
    }

    internal sealed class DefaultWinFormsProjectConfigurationReader : WinFormsProjectConfigurationBase, IVsWinFormsProjectConfigurationReader {
        /// <summary>
        /// The parsers are static, so one instance of each is shared by every reader.
        /// </summary>
        private static readonly SkinNameRegex SkinNameRegex = new SkinNameRegex();
        private static readonly ApplicationFontRegex FontRegex = new ApplicationFontRegex();

        public DefaultWinFormsProjectConfigurationReader(IWinFormsConfigurationOwner configurationOwner)
            : base(configurationOwner) {
        }
        WinFormsProjectSettings IVsWinFormsProjectConfigurationReader.ReadSettings() {
            IDevExpressAppConfigDocument document = Owner.RequestDocument();

            if(document.IsEmpty)
                return WinFormsProjectSettings.CreateDefaultSettings();

            WinFormsProjectSettings settings = new WinFormsProjectSettings();
            // The skin, palette, font, font-behavior and DPI readers return null for a miss, and
            // the ?? supplies the default. The boolean and scale readers apply their defaults
            // themselves.
            settings.Skin = ReadSkin(document) ?? DefaultWinFormsProjectSettings.Skin;
            settings.Palette = ReadPalette(document) ?? DefaultWinFormsProjectSettings.Palette;
            settings.UseDirectX = ReadUseDirectX(document);
            settings.UseTouchUI = ReadUseTouchUI(document);
            settings.TouchScaleFactor = ReadTouchScaleFactor(document);
            settings.RegisterUserSkins = ReadRegisterUserSkins(document);
            settings.Font = ReadFont(document) ?? DefaultWinFormsProjectSettings.AppFont;
            // This must come after the font line. When no behavior is stored, the default is
            // derived from settings.Font, which by then holds either the parsed font or the
            // default font.
            settings.FontBehavior = ReadFontBehavior(document) ?? DefaultWinFormsProjectSettings.GetDefaultBehavior(settings.Font);
            settings.DpiAwarenessMode = ReadDpiAwarenessMode(document) ?? DefaultWinFormsProjectSettings.DpiAwarenessMode;
            return settings;
        }

        private SkinItem ReadSkin(IDevExpressAppConfigDocument document) {
            string value = document.ReadPropertyValue(AppConfigSettings.DefaultAppSkinSettingName);
            if(string.IsNullOrEmpty(value))
                return null;
            // The stored text goes through the skin-name regex first. An empty or null name from
            // it falls back to the default skin.
            string skinName = SkinNameRegex.ParseSkin(value);
            if(string.IsNullOrEmpty(skinName))
                return null;
            // A name that SkinManager.Default does not know yields null here, so a stored skin
            // that is not registered is replaced by the default skin.
            SkinContainer container = SkinManager.Default.Skins[skinName];
            if(container == null)
                return null;
            return new SkinItem(container);
        }
        private PaletteItem ReadPalette(IDevExpressAppConfigDocument document) {
            string value = document.ReadPropertyValue(AppConfigSettings.DefaultPaletteSettingName);
            if(string.IsNullOrEmpty(value))
                return null;
            // Any non-empty palette string is accepted as is, with no lookup.
            return new PaletteItem(value);
        }
        private bool ReadUseDirectX(IDevExpressAppConfigDocument document) {
            string value = document.ReadPropertyValue(AppConfigSettings.UseDirectXSettingName);
            if(string.IsNullOrEmpty(value))
                return DefaultWinFormsProjectSettings.UseDirectX;
            return value.ToBoolean();
        }
        private bool ReadRegisterUserSkins(IDevExpressAppConfigDocument document) {
            string value = document.ReadPropertyValue(AppConfigSettings.RegisterUserSkinsSettingName);
            if(string.IsNullOrEmpty(value))
                return DefaultWinFormsProjectSettings.RegisterUserSkins;
            return value.ToBoolean();
        }
        private bool ReadUseTouchUI(IDevExpressAppConfigDocument document) {
            string value = document.ReadPropertyValue(AppConfigSettings.UseTouchUISettingName);
            if(string.IsNullOrEmpty(value))
                return DefaultWinFormsProjectSettings.UseTouchUI;
            return value.ToBoolean();
        }
        private float ReadTouchScaleFactor(IDevExpressAppConfigDocument document) {
            string value = document.ReadPropertyValue(AppConfigSettings.TouchScaleFactorSettingName);
            if(string.IsNullOrEmpty(value))
                return DefaultWinFormsProjectSettings.TouchScaleFactor;

            return value.ToSingle(1);
        }
        private FontBehaviorType ReadFontBehavior(IDevExpressAppConfigDocument document) {
            string value = document.ReadPropertyValue(AppConfigSettings.FontBehaviorSettingName);
            if(string.IsNullOrEmpty(value))
                return null;

            // The enum conversion is wrapped in GetValueSafe with null as its second argument. A
            // null result lets ReadSettings substitute the behavior derived from the font.
            return value.GetValueSafe(x => new FontBehaviorType(x.ToEnum<WindowsFormsFontBehavior>()), null);
        }
        private ApplicationFont ReadFont(IDevExpressAppConfigDocument document) {
            string value = document.ReadPropertyValue(AppConfigSettings.ApplicationFontSettingName);
            if(string.IsNullOrEmpty(value))
                return null;
            ApplicationFont font = FontRegex.ParseFont(value);
            // A string the regex matches is still rejected when IsFontValid returns false, so an
            // unusable font falls back to the default application font.
            if(font == null || !font.IsFontValid())
                return null;
            return font;
        }
        private DpiAwarenessMode ReadDpiAwarenessMode(IDevExpressAppConfigDocument document) {
            string value = document.ReadPropertyValue(AppConfigSettings.DPIAwarenessModeSettingName);
            if(string.IsNullOrEmpty(value))
                return null;

            // This follows the same pattern as the font-behavior reader, mapping the text onto
            // DpiAwarenessKind. A null result becomes the default DPI awareness mode.
            return value.GetValueSafe(x => new DpiAwarenessMode(x.ToEnum<Utils.DPI.DpiAwarenessKind>()), null);
        }
    }
}
