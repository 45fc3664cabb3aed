/*
 * Groups font settings under a title and description, and keeps additional settings in a separate
 * list.
 */
using System.Collections.Generic;

namespace FontSettings
{
    class FontSettingCollection: List<FontSettingsModel.FontSetting>
    {
        public string Title;
        public string Description;
        public List<FontSettingsModel.FontSetting> ExtraSettings;

        public FontSettingCollection()
        {
            ExtraSettings = new List<FontSettingsModel.FontSetting>();
        }
    }
}
