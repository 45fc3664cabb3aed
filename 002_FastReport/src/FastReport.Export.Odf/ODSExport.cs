#pragma warning disable 1591
using FastReport.Utils;

namespace FastReport.Export.Odf
{
  /// <summary>
  /// Allows you to export report to the .ods file that is compatible with the Opendocument format.
  /// </summary>
  public class ODSExport : ODFExport
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ODSExport"/> class.
    /// </summary>
    public ODSExport()
      : base()
    {
      // Assigned after base() has run, so this spreadsheet type overrides any default the base
      // constructor sets.
      ExportType = OpenOfficeFormat.Spreadsheet;
    }

    protected override string GetFileFilter()
    {
      // When IsXOTD is set, the filter uses the ODF-named resource entry instead of the ODS one.
      return (IsXOTD ? Res.Get("ImportExport,Export,Odf,ODFSpreadsheet") : Res.Get("ImportExport,Export,Odf,ODSSpreadsheet"));
    }
  }
}
