/*
 * Holds one font choice, which ApplyPreset fills from PresetKey.
 */
namespace FontSettingsModel
{
  class FontSetting
  {
    public string PresetKey;

    public string Label;

    public string FontName;

    public int FontSize;

    public bool Bold;

    public bool Italic;

    public FontSetting()
    {
      // PresetKey is still null here, so a switch on null falls to default and gives Courier New
      // at size 8.
      ApplyPreset();
    }

    /// <summary>
    /// Overwrites every font field, so call it after setting PresetKey. An unknown key acts like
    /// "Editor".
    /// </summary>
    public void ApplyPreset()
    {
      switch (PresetKey)
      {
        case "Editor":
          FontName = "Courier New";
          FontSize = 8;
          Bold = false;
          Italic = false;
          break;
        case "Code":
          FontName = System.Drawing.FontFamily.GenericMonospace.Name;
          FontSize = 10;
          Bold = false;
          Italic = false;
          break;
        case "ReportText":
          FontName = FastReport.Utils.DrawUtils.DefaultReportFont.Name;
          // Casting to int truncates a fractional point size, so 9.75 becomes 9.
          FontSize = (int)FastReport.Utils.DrawUtils.DefaultReportFont.Size;
          Bold = false;
          Italic = false;
          break;
        case "FixedText":
          FontName = FastReport.Utils.DrawUtils.FixedFont.Name;
          FontSize = (int)FastReport.Utils.DrawUtils.FixedFont.Size;
          Bold = false;
          Italic = false;
          break;
        default:
          FontName = "Courier New";
          FontSize = 8;
          Bold = false;
          Italic = false;
          break;
      }
    }

  }
}
