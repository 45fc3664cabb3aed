/*
 * Spells numbers in Czech. It supplies the word tables and the per-group formatting that the
 * NumberConverterBase overrides expose. The tables, scale unit forms and currency entries are held
 * in static fields. The static constructor fills them once, and every override only reads them.
 * ConvertGroup spells the lowest three digits of the value it gets, joining the words from
 * HundredsWord, TensWord and UnitWord, then adds the unit form that SelectForm picks. GetCurrency
 * returns the unit and cent forms for a currency code.
 */
using System.Collections.Generic;

namespace NumberToWords
{
  internal class NumberToWordsConverter : NumberConversion.NumberConverterBase
  {
    /// <summary>
    /// Keyed by upper-case currency code; GetCurrency upper-cases its argument before the lookup,
    /// so only upper-case keys can ever be found.
    /// </summary>
    private static Dictionary<string, NumberConversion.CultureEntry> currencies;
    /// <summary>
    /// Indexed 0 to 19 by UnitWord; entry 0 is empty, so a zero units value adds no word.
    /// </summary>
    private static string[] ones;
    /// <summary>
    /// Indexed by the tens digit 0 to 9; entry 0 is empty.
    /// </summary>
    private static string[] tens;
    /// <summary>
    /// Indexed by the hundreds digit 0 to 9; entry 0 is empty, so groups below 100 get no hundreds
    /// word.
    /// </summary>
    private static string[] hundreds;
    /// <summary>
    /// Scale unit forms shared by all instances and assigned only in the static constructor.
    /// </summary>
    private static NumberConversion.DeclensionForms thousandUnit;
    private static NumberConversion.DeclensionForms millionUnit;
    private static NumberConversion.DeclensionForms billionUnit;
    private static NumberConversion.DeclensionForms negativeUnit;

    /// <summary>
    /// Converts number to a string.
    /// </summary>
    /// <param name="value">A number to convert.</param>
    /// <param name="forms">A unit word forms.</param>
    /// <param name="caseFlags">A case flags.</param>
    /// <returns>A result string.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override string ConvertGroup(long value, NumberConversion.DeclensionForms forms, int caseFlags)
    {
      // Only the lowest three digits are spelled, so 1234 gives 234; a zero group returns an empty
      // string, so neither words nor a unit form are added for it.
      long groupValue = value % 1000L;
      if (groupValue == 0L)
        return "";
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
      string hundredsText = HundredsWord(forms.Male, groupValue);
      if (hundredsText != "")
        stringBuilder.Append(hundredsText);
      string separator = GetHundredsSeparator();
      // The hundreds separator is dropped only when the whole value is below 1000 and has no
      // hundreds word; 21 therefore starts directly with "dvacet", while 121 keeps the separator
      // between "sto" and "dvacet".
      if (value < 1000L && hundredsText == "")
          separator = "";
      long lastTwoDigits = groupValue % 100L;
      // Below the teens limit the two digits index ones directly, and ones has 20 entries, so the
      // limit must not exceed 20 or the index goes out of range.
      if (lastTwoDigits < GetTeensLimit())
      {
        // With caseFlags 3 a final 1 is written as "jeden" instead of the table's "jedna".
        string unitsText = caseFlags == 3 && lastTwoDigits == 1 ? @"jeden" : UnitWord(forms.Male, lastTwoDigits);
        if (unitsText != "")
          stringBuilder.Append(separator + unitsText);
      }
      else
      {
        string tensText = TensWord(forms.Male, lastTwoDigits / 10L);
        // Worked example: 21 with caseFlags 3 gives tens[2] "dvacet" and "jeden", joined by
        // GetTensSeparator; with any other flags the units word is "jedna".
        string unitsText = caseFlags == 3 && lastTwoDigits % 10L == 1L ? @"jeden" : UnitWord(forms.Male, lastTwoDigits % 10L);
        // When tens or units is empty, it is left out together with the tens separator.
        if (tensText != "" && unitsText != "")
          stringBuilder.Append(separator + tensText + GetTensSeparator() + unitsText);
        else if (tensText != "")
          stringBuilder.Append(separator + tensText);
        else if (unitsText != "")
          stringBuilder.Append(separator + unitsText);
      }
      // caseFlags 2 leaves out the space before the unit form.
      if (caseFlags != 2)
        stringBuilder.Append(@" ");
      // SelectForm gets the whole value, not only the group, when it picks the unit form.
      stringBuilder.Append(SelectForm(value, forms));
      if (stringBuilder.Length != 0)
        stringBuilder.Append(@" ");
      // The trailing space keeps this group apart from text appended after it, and TrimStart
      // removes leading spaces so the result never starts with one.
      return stringBuilder.ToString().TrimStart(' ');
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override string UnitWord(bool male, long number)
    {
      // The gender flag is ignored; number indexes ones directly and must be 0 to 19.
      return NumberToWordsConverter.ones[(int) number];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override string TensWord(bool male, long number)
    {
      // number is the tens digit and must be 0 to 9; the gender flag is ignored.
      return NumberToWordsConverter.tens[(int) number];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override string HundredsWord(bool male, long number)
    {
      // Takes the whole group value and divides it by 100, so 345 selects hundreds[3]; the value
      // must be below 1000.
      return NumberToWordsConverter.hundreds[(int) (number / 100L)];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override NumberConversion.DeclensionForms GetThousandUnit()
    {
      return NumberToWordsConverter.thousandUnit;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override NumberConversion.DeclensionForms GetMillionUnit()
    {
      return NumberToWordsConverter.millionUnit;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override NumberConversion.DeclensionForms GetBillionUnit()
    {
      return NumberToWordsConverter.billionUnit;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override NumberConversion.DeclensionForms GetTrillionUnit()
    {
      // Returns the form stored in negativeUnit for this scale.
      return NumberToWordsConverter.negativeUnit;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override NumberConversion.CultureEntry GetCurrency(string currencyName)
    {
      // Upper-casing makes the lookup case-insensitive, and RUB is mapped to the RUR entry; an
      // unknown code makes the dictionary indexer throw KeyNotFoundException.
      currencyName = currencyName.ToUpper();
      if (currencyName == @"RUB")
        currencyName = "RUR";
      return NumberToWordsConverter.currencies[currencyName];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override string GetHundredsSeparator()
    {
      // The separator text is read from the shared string table, as are the decimal separator and
      // the minus word.
      return Localization4.StringTable.J1xn0ktl0sW(226478);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override string GetDecimalSeparator()
    {
      return Localization4.StringTable.J1xn0ktl0sW(226488);
    }

    protected override string GetZeroWord()
    {
      // Returned as a literal, while the separators and minus word come from the string table.
      return @"nula";
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override string GetMinusWord()
    {
      return Localization4.StringTable.J1xn0ktl0sW(226498);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static NumberToWordsConverter()
    {
      // The runtime runs this once before the type is first used, so the overrides can index these
      // tables without null checks.
      NumberToWordsConverter.ones = new string[20]
      {
        "",
        @"jedna",
        "dv\u011b",
        "t\u0159i",
        "\u010dty\u0159i",
        "p\u011bt",
        "\u0161est",
        @"sedum",
        @"osum",
        "dev\u011bt",
        @"deset",
        "jeden\u00e1ct",
        "dvan\u00e1ct",
        "t\u0159in\u00e1ct",
        "\u010dtyrn\u00e1ct",
        "patn\u00e1ct",
        "\u0161estn\u00e1ct",
        "sedmn\u00e1ct",
        "osmn\u00e1ct",
        "devaten\u00e1ct"
      };
      NumberToWordsConverter.tens = new string[10]
      {
        "",
        @"deset",
        @"dvacet",
        "t\u0159icet",
        "\u010dty\u0159icet",
        "pades\u00e1t",
        "\u0161edes\u00e1t",
        "sedmdes\u00e1t",
        "osmdes\u00e1t",
        "devades\u00e1t"
      };
      NumberToWordsConverter.hundreds = new string[10]
      {
        "",
        @"sto",
        @"dvesta",
        "t\u0159ista",
        Localization4.StringTable.J1xn0ktl0sW(226974),
        Localization4.StringTable.J1xn0ktl0sW(227000),
        Localization4.StringTable.J1xn0ktl0sW(227026),
        Localization4.StringTable.J1xn0ktl0sW(227050),
        Localization4.StringTable.J1xn0ktl0sW(227078),
        Localization4.StringTable.J1xn0ktl0sW(227104)
      };
      NumberToWordsConverter.thousandUnit = new NumberConversion.DeclensionForms(Localization4.StringTable.J1xn0ktl0sW(227132));
      // Only the million unit is given two forms; the other scale units are built from a single
      // form.
      NumberToWordsConverter.millionUnit = new NumberConversion.DeclensionForms(@"milion", Localization4.StringTable.J1xn0ktl0sW(227150));
      NumberToWordsConverter.billionUnit = new NumberConversion.DeclensionForms(Localization4.StringTable.J1xn0ktl0sW(227168));
      NumberToWordsConverter.negativeUnit = new NumberConversion.DeclensionForms(Localization4.StringTable.J1xn0ktl0sW(219178));
      NumberToWordsConverter.currencies = new Dictionary<string, NumberConversion.CultureEntry>();
      // Each entry pairs the forms of the main unit with those of the fractional unit; RUR and CZK
      // pass the same string for both forms, and EUR uses "euro" twice.
      NumberToWordsConverter.currencies.Add(@"RUR", new NumberConversion.CultureEntry(new NumberConversion.DeclensionForms(Localization4.StringTable.J1xn0ktl0sW(219208), Localization4.StringTable.J1xn0ktl0sW(219208)), new NumberConversion.DeclensionForms(@"centy", @"centy")));
      NumberToWordsConverter.currencies.Add(@"EUR", new NumberConversion.CultureEntry(new NumberConversion.DeclensionForms(@"euro", @"euro"), new NumberConversion.DeclensionForms(@"centy", @"centy")));
      NumberToWordsConverter.currencies.Add(@"CZK", new NumberConversion.CultureEntry(new NumberConversion.DeclensionForms(Localization4.StringTable.J1xn0ktl0sW(224698), Localization4.StringTable.J1xn0ktl0sW(224698)), new NumberConversion.DeclensionForms(Localization4.StringTable.J1xn0ktl0sW(224728), Localization4.StringTable.J1xn0ktl0sW(224728))));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumberToWordsConverter"/> class.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public NumberToWordsConverter()
    {
    }
  }
}
