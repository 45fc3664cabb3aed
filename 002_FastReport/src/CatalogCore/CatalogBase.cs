/*
 * Supplies the language-specific pieces that the inherited NumberConverterBase logic asks for
 * through overrides: word tables indexed by digit value, four scale labels, separator and sign
 * words, and currency entries looked up by code. A static constructor fills every table once from
 * StringTable, so all instances share the same data.
 */
using System;
using System.Collections.Generic;
using NumberConversion;
using Localization4;

namespace CatalogCore
{
  internal class CatalogBase : NumberConverterBase
  {
    /// <summary>
    /// Currency entries keyed by uppercase code. The static constructor adds three keys, and
    /// GetCurrency may rewrite one alias key before reading it.
    /// </summary>
    private static Dictionary<string, CultureEntry> pairs;

    /// <summary>
    /// The flag argument is ignored. The index selects from a 20-entry table, so 0 gives the empty
    /// string, 1 to 19 give words, and 20 or more throws IndexOutOfRangeException.
    /// </summary>
    protected override string UnitWord(bool flag, long index)
    {
      return primaryWords[index];
    }

    /// <summary>
    /// The index is used directly, so the caller must pass the tens digit (0 to 9), not the full
    /// value. 0 yields the empty string.
    /// </summary>
    protected override string TensWord(bool flag, long index)
    {
      return secondaryWords[index];
    }
    /// <summary>
    /// Divides by 100 so a raw three-digit value can be passed: 350 gives groupedWords[3], and
    /// values below 100 give the empty entry at index 0.
    /// </summary>
    protected override string HundredsWord(bool flag, long index)
    {
      return groupedWords[index / 100];
    }

    protected override DeclensionForms GetThousandUnit()
    {
      return defaultLabel;
    }

    protected override DeclensionForms GetMillionUnit()
    {
      return altLabel;
    }

    protected override DeclensionForms GetBillionUnit()
    {
      return extraLabel;
    }

    protected override DeclensionForms GetTrillionUnit()
    {
      return lastLabel;
    }
    
    protected override CultureEntry GetCurrency(
    string key)
    {
      // Uppercasing under the current culture makes the lookup case-insensitive. A null key throws
      // here, before the dictionary is reached.
      key = key.ToUpper();
      // One alternate code is folded onto the key of the first dictionary entry, so both codes
      // return the same CultureEntry.
      if (key == StringTable.GetString(223770))
      {
        key = StringTable.GetString(219198);
      }
      // A code that is not one of the three added keys throws KeyNotFoundException rather than
      // returning a default.
      return pairs[key];
    }

    protected override string GetZeroWord()
    {
      return StringTable.GetString(218382);
    }

    protected override string GetMinusWord()
    {
      return StringTable.GetString(218368);
    }

    protected override string GetHundredsSeparator()
    {
      return StringTable.GetString(218394);
    }

    protected override string GetTensSeparator()
    {
      return StringTable.GetString(35020);
    }

    protected override string GetDecimalSeparator()
    {
      return StringTable.GetString(224684);
    }


    /// <summary>
    /// Runs once before the class is first used, so the overrides can index these tables without
    /// null checks.
    /// </summary>
    static CatalogBase()
    {
      primaryWords = new String[] {"", StringTable.GetString(218432), StringTable.GetString(218442),
        StringTable.GetString(218452), StringTable.GetString(218466), StringTable.GetString(218478),
        StringTable.GetString(218490), StringTable.GetString(218500), StringTable.GetString(218514),
        StringTable.GetString(218528), StringTable.GetString(218540), StringTable.GetString(218550),
        StringTable.GetString(218566), StringTable.GetString(218582), StringTable.GetString(218602),
        StringTable.GetString(218622), StringTable.GetString(218640), StringTable.GetString(218658),
        StringTable.GetString(218680), StringTable.GetString(218700)};
      // Index 1 reuses the string from primaryWords index 10.
      secondaryWords = new String[] {"", StringTable.GetString(218540), StringTable.GetString(218720),
        StringTable.GetString(218736), StringTable.GetString(218752), StringTable.GetString(218766),
        StringTable.GetString(218780), StringTable.GetString(218794), StringTable.GetString(218812),
        StringTable.GetString(218828)};
      groupedWords = new String[] {"", StringTable.GetString(218844), StringTable.GetString(218870),
        StringTable.GetString(218896), StringTable.GetString(218926), StringTable.GetString(218954),
        StringTable.GetString(218982), StringTable.GetString(219008), StringTable.GetString(219038),
        StringTable.GetString(219068)};
      defaultLabel = new DeclensionForms(StringTable.GetString(219096));

      altLabel = new DeclensionForms(StringTable.GetString(219130));

      extraLabel = new DeclensionForms(StringTable.GetString(219160));

      lastLabel = new DeclensionForms(StringTable.GetString(219178));

      pairs = new Dictionary<string, CultureEntry>();
      pairs.Add(StringTable.GetString(219198), new CultureEntry(
        new DeclensionForms(StringTable.GetString(219208), StringTable.GetString(219224)),
        new DeclensionForms(StringTable.GetString(219242), StringTable.GetString(219254))));
      // Shares its second DeclensionForms strings with the first entry. Only the first pair
      // differs.
      pairs.Add(StringTable.GetString(153564), new CultureEntry(
        new DeclensionForms(StringTable.GetString(219268), StringTable.GetString(219280)),
        new DeclensionForms(StringTable.GetString(219242), StringTable.GetString(219254))));
      pairs.Add(StringTable.GetString(224646), new CultureEntry(
        new DeclensionForms(StringTable.GetString(224698), StringTable.GetString(224712)),
        new DeclensionForms(StringTable.GetString(224728), StringTable.GetString(224742))));
    }
    private static String[] primaryWords;
    private static String[] secondaryWords;
    private static String[] groupedWords;
    private static DeclensionForms defaultLabel;
    private static DeclensionForms altLabel;
    private static DeclensionForms extraLabel;

    private static DeclensionForms lastLabel;
  }
}
