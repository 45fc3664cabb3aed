#pragma warning disable 1591
using FastReport.Utils;

namespace FastReport.Export.Odf
{
  /// <summary>
  /// Allows you to export report to the .odt file that is compatible with the Opendocument format.
  /// </summary>
  public class ODTExport : ODFExport
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ODTExport"/> class.
    /// </summary>
    public ODTExport()
      : base()
    {
      // Assigned after base() has run, so this writer type overrides any default the base
      // constructor sets.
      ExportType = OpenOfficeFormat.Writer;
    }

    protected override string GetFileFilter()
    {
      // When IsXOTD is set, the filter uses the ODF-named resource entry instead of the ODT one.
      return (IsXOTD ? Res.Get("ImportExport,Export,Odf,ODFWriter") : Res.Get("ImportExport,Export,Odf,ODTWriter")); 
    }
  }
}
