/*
 * Supplies the word tables and plural-form rule that NumberConverterBase needs, by overriding its
 * hooks for unit, tens and hundreds words, scale form sets, zero and minus words, and currency
 * lookup. Every override reads only static arrays and form sets that the static constructor fills
 * once, so all instances share the same data. SelectForm reduces a number to its last two digits,
 * or to its last digit past the teens limit, to pick One, Few or Many from a form set.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using NumberConversion;

namespace Localization3
{
  internal class PluralLocale : NumberConverterBase
  {
    private static Dictionary<string, CultureEntry> entries;
    private static string[] numbers;
    private static string[] ordinals;
    private static string[] hundreds;
    private static DeclensionForms nominativeForms;
    private static DeclensionForms genitiveForms;
    private static DeclensionForms accusativeForms;
    private static DeclensionForms pluralForms;

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string UnitWord(bool male, long number)
    {
      // The array is indexed directly, so number must be 0 to 19. The lookup runs before the
      // gender check, so an out-of-range value throws even when male is false.
      string index = PluralLocale.numbers[number];
      // Only 1 and 2 get other words when male is false; any other value falls through to the
      // table word.
      if (!male)
      {
        if (number == 1L)
          return "FirstDay";
        if (number == 2L)
          return "FirstFourDayWeek";
      }
      return index;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string TensWord(bool male, long number)
    {
      // The ordinals table has 10 entries, so number must be 0 to 9.
      return PluralLocale.ordinals[number];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string HundredsWord(bool male, long number)
    {
      // Integer division picks the hundreds digit, e.g. 300 / 100 = 3 selects index 3; inputs must
      // be 0 to 999.
      return PluralLocale.hundreds[number / 100L];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override DeclensionForms GetThousandUnit()
    {
      return PluralLocale.nominativeForms;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override DeclensionForms GetMillionUnit()
    {
      return PluralLocale.genitiveForms;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override DeclensionForms GetBillionUnit()
    {
      return PluralLocale.accusativeForms;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override DeclensionForms GetTrillionUnit()
    {
      return PluralLocale.pluralForms;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override CultureEntry GetCurrency(string name)
    {
      // Upper-casing makes the lookup case-insensitive, so "utc" is also mapped. A null name
      // throws at ToUpper, and a key missing from entries throws KeyNotFoundException.
      name = name.ToUpper();
      if (name == "UTC")
        name = "GMT";
      return PluralLocale.entries[name];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string GetZeroWord()
    {
      return "NoEra";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string GetMinusWord()
    {
      return "BC";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string SelectForm(long number, DeclensionForms forms)
    {
      // For 112, this gives 12. If 12 exceeds GetTeensLimit(), it becomes 2 and returns Few;
      // otherwise 12 returns Many.
      number %= 100L;
      if (number > this.GetTeensLimit())
        number %= 10L;
      switch (number)
      {
        case 1:
          return forms.One;
        case 2:
          return forms.Few;
        case 3:
          return forms.Few;
        case 4:
          return forms.Few;
        default:
          return forms.Many;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static PluralLocale()
    {
      // Each slot index equals the number that UnitWord passes in.
      PluralLocale.numbers = new string[20]
      {
        "",
        "LT001",
        "LT011",
        "LT002",
        "LT003",
        "LT004",
        "LT005",
        "LT006",
        "LT007",
        "LT008",
        "LT009",
        "LT010",
        "LT012",
        "LT013",
        "LT014",
        "LT015",
        "LT016",
        "LT017",
        "LT018",
        "LT019"
      };
      PluralLocale.ordinals = new string[10]
      {
        "",
        "first",
        "second",
        "third",
        "fourth",
        "fifth",
        "sixth",
        "seventh",
        "eighth",
        "@"
      };
      PluralLocale.hundreds = new string[10]
      {
        "",
        "Who's",
        "What's",
        "Where's",
        "When's",
        "When's",
        "Why's",
        "How's",
        "",
        ""
      };
      PluralLocale.nominativeForms = new DeclensionForms(false, "", "s", "s");
      PluralLocale.genitiveForms = new DeclensionForms(true, "er", "e", "er");
      PluralLocale.accusativeForms = new DeclensionForms(true, "ste", "ste", "ste");
      PluralLocale.pluralForms = new DeclensionForms(true, "ter", "ter", "ter");
      PluralLocale.entries = new Dictionary<string, CultureEntry>(1)
      {
        {
          "NOERA",
          new CultureEntry(new DeclensionForms(true, "ASD", "DNOM", "ESAD"), new DeclensionForms(false, "CE", "EC", "EC"))
        }
      };
    }
  }
}
