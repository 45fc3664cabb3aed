/*
 * Reuses every CatalogBase word table but replaces the billion and trillion labels with its own
 * static copies, which are set once in its static constructor.
 */
using CatalogCore;
using Localization4;
using NumberConversion;

namespace ExtendedCatalog
{
  internal class RegionalCatalog : CatalogBase
  {
    protected override DeclensionForms GetBillionUnit()
    {
      return extraLabel;
    }

    protected override DeclensionForms GetTrillionUnit()
    {
      return lastLabel;
    }


    static RegionalCatalog()
    {
      extraLabel = new DeclensionForms(StringTable.GetString(224756));
      // Same string as the base class's billion label.
      lastLabel = new DeclensionForms(StringTable.GetString(219160));
    }

    private static DeclensionForms extraLabel;

    private static DeclensionForms lastLabel;

  }
}
