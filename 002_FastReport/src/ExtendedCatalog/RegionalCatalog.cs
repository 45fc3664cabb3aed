using CatalogCore;
using Localization4;

namespace ExtendedCatalog
{
  internal class RegionalCatalog : CatalogBase
  {
    protected override DeclensionForms GetExtraLabel()
    {
      return extraLabel;
    }

    protected override DeclensionForms GetLastLabel()
    {
      return lastLabel;
    }


    static RegionalCatalog()
    {
      extraLabel = new DeclensionForms(StringTable.GetString(224756));
      lastLabel = new DeclensionForms(StringTable.GetString(219160));
    }

    private static DeclensionForms extraLabel;

    private static DeclensionForms lastLabel;

  }
}
