/*
 * Supplies the word tables and number-form choice that NumberConverterBase draws on when it spells
 * a number, all held in static fields built once from StringTable lookups. The base class asks for
 * the word for a unit, tens or hundreds value, for the group word at each scale, and for a
 * currency's forms. It then calls SelectForm with a count to pick one of the three forms in a
 * DeclensionForms. The zero and minus words come from their own overrides, not from the tables.
 */
using NumberConversion;
using Localization4;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RomanNumerals;

namespace NumberSpelling.Russian
{
  class LanguageResources : NumberConverterBase
  {
	#region Protected Methods

    /// <summary>
    /// Looks up b in fixedWords, which has 20 entries, so b must be 0 to 19 or an
    /// IndexOutOfRangeException is raised, even when a is false. Only when a is false and b is 1 or
    /// 2 is the table word swapped for a separate StringTable word. Every other case returns the
    /// table entry.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string UnitWord(bool a, long b)
	  {
      string result = fixedWords[b];
      if (!a)
      {
        if (b == 1)
        {
          return StringTable.J1xn0ktl0sW(220488);
        }
        else if (b == 2)
        {
          return StringTable.J1xn0ktl0sW(227186);
        }
      }
      return result;
	  }

    /// <summary>
    /// Indexes tens directly, so b is the tens digit (0 to 9), not the value; a is ignored.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string TensWord(bool a, long b)
    {
      return tens[b];
    }

    /// <summary>
    /// Takes the full hundreds value, so 300 gives index 3; b must be below 1000, and a is ignored.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string HundredsWord(bool a, long b)
    {
      return hundreds[b / 100];
    }

    /// <summary>
    /// The four scale getters each return one shared static DeclensionForms, which SelectForm then
    /// resolves against the group count.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override DeclensionForms GetThousandUnit()
	  {
      return secondUnit;
	  }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override DeclensionForms GetMillionUnit()
    {
      return minuteUnit;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override DeclensionForms GetBillionUnit()
    {
      return hourUnit;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override DeclensionForms GetTrillionUnit()
	  {
      return dayUnit;
	  }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override CultureEntry GetCurrency(string a)
    {
      // The key is upper-cased, so the dictionary keys must be upper-case to match. An unknown
      // code throws KeyNotFoundException, and a null code fails at ToUpper.
      a = a.ToUpper();
      return entries[a];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string GetZeroWord()
    {
      return StringTable.J1xn0ktl0sW(227196);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string GetMinusWord()
    {
      return StringTable.J1xn0ktl0sW(227208);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string SelectForm(long a, DeclensionForms b)
    {
      // Only the last two digits decide the form: for 1,122 the count becomes 22.
      a %= 100;
      // Values above the teens limit fall back to their last digit. For example, 22 becomes 2 and
      // gives Few, if 22 is above the limit. A value at or below the limit, such as 11 if the
      // limit allows it, stays whole and reaches Many.
      if (a > GetTeensLimit())
      {
        a = a % 10;
      }
      if (a == 1)
      {
        return b.One;
      }
      else if (a >= 2 && a <= 4)
	  {
        return b.Few;
      }
      return b.Many;
    }
    #endregion Protected Methods
    #region Private Static Fields

    /// <summary>
    /// Maps a currency key to a CultureEntry made of two DeclensionForms. Several keys share
    /// identical forms.
    /// </summary>
    static Dictionary<string, CultureEntry> entries = new Dictionary<string, CultureEntry>() {
      { StringTable.J1xn0ktl0sW(219374), new CultureEntry(
        new DeclensionForms(true, StringTable.J1xn0ktl0sW(221444), StringTable.J1xn0ktl0sW(221458), StringTable.J1xn0ktl0sW(228072)),
        new DeclensionForms(false, StringTable.J1xn0ktl0sW(228088), StringTable.J1xn0ktl0sW(228106), StringTable.J1xn0ktl0sW(228124))) },
      { StringTable.J1xn0ktl0sW(221542), new CultureEntry(
        new DeclensionForms(false, StringTable.J1xn0ktl0sW(228140), StringTable.J1xn0ktl0sW(228156), StringTable.J1xn0ktl0sW(228172)),
        new DeclensionForms(false, StringTable.J1xn0ktl0sW(228088), StringTable.J1xn0ktl0sW(228106), StringTable.J1xn0ktl0sW(228124))) },
      { StringTable.J1xn0ktl0sW(153564), new CultureEntry(
        new DeclensionForms(true, StringTable.J1xn0ktl0sW(228188), StringTable.J1xn0ktl0sW(228188), StringTable.J1xn0ktl0sW(228188)),
        new DeclensionForms(true, StringTable.J1xn0ktl0sW(228200), StringTable.J1xn0ktl0sW(228220), StringTable.J1xn0ktl0sW(228242))) },
      { StringTable.J1xn0ktl0sW(219198), new CultureEntry(
        new DeclensionForms(true, StringTable.J1xn0ktl0sW(228266), StringTable.J1xn0ktl0sW(228282), StringTable.J1xn0ktl0sW(228300)),
        new DeclensionForms(true, StringTable.J1xn0ktl0sW(221726), StringTable.J1xn0ktl0sW(221738), StringTable.J1xn0ktl0sW(228320))) },
      { StringTable.J1xn0ktl0sW(219384), new CultureEntry(
        new DeclensionForms(true, StringTable.J1xn0ktl0sW(221444), StringTable.J1xn0ktl0sW(221458), StringTable.J1xn0ktl0sW(228072)),
        new DeclensionForms(false, StringTable.J1xn0ktl0sW(228088), StringTable.J1xn0ktl0sW(228106), StringTable.J1xn0ktl0sW(228124))) },
      { StringTable.J1xn0ktl0sW(228336), new CultureEntry(
        new DeclensionForms(true, StringTable.J1xn0ktl0sW(221444), StringTable.J1xn0ktl0sW(221458), StringTable.J1xn0ktl0sW(228072)),
        new DeclensionForms(false, StringTable.J1xn0ktl0sW(228088), StringTable.J1xn0ktl0sW(228106), StringTable.J1xn0ktl0sW(228124))) },
      { StringTable.J1xn0ktl0sW(228346), new CultureEntry(
        new DeclensionForms(true, StringTable.J1xn0ktl0sW(228358), StringTable.J1xn0ktl0sW(228396), StringTable.J1xn0ktl0sW(228434)),
        new DeclensionForms(false, StringTable.J1xn0ktl0sW(228474), StringTable.J1xn0ktl0sW(228516), StringTable.J1xn0ktl0sW(228558))) },
    };

    /// <summary>
    /// Index 0 is empty so that a zero unit adds no word; the zero word comes from GetZeroWord
    /// instead. Index 10 reuses the same StringTable entry as tens[1].
    /// </summary>
    static string[] fixedWords = new string[] {
      "", StringTable.J1xn0ktl0sW(220536), StringTable.J1xn0ktl0sW(220548), StringTable.J1xn0ktl0sW(220558),
      StringTable.J1xn0ktl0sW(227222), StringTable.J1xn0ktl0sW(227238), StringTable.J1xn0ktl0sW(227250),
      StringTable.J1xn0ktl0sW(227264), StringTable.J1xn0ktl0sW(227276), StringTable.J1xn0ktl0sW(227292),
      StringTable.J1xn0ktl0sW(220654), StringTable.J1xn0ktl0sW(227308), StringTable.J1xn0ktl0sW(227334),
      StringTable.J1xn0ktl0sW(227358), StringTable.J1xn0ktl0sW(227382), StringTable.J1xn0ktl0sW(227410),
      StringTable.J1xn0ktl0sW(227434), StringTable.J1xn0ktl0sW(227460), StringTable.J1xn0ktl0sW(227484),
      StringTable.J1xn0ktl0sW(227512)
    };
    static string[] tens = new string[] {
      "", StringTable.J1xn0ktl0sW(220654), StringTable.J1xn0ktl0sW(227540), StringTable.J1xn0ktl0sW(227560),
      StringTable.J1xn0ktl0sW(220944), StringTable.J1xn0ktl0sW(227580), StringTable.J1xn0ktl0sW(227602),
      StringTable.J1xn0ktl0sW(227626), StringTable.J1xn0ktl0sW(227648), StringTable.J1xn0ktl0sW(227674)
    };
    /// <summary>
    /// Indexed by b / 100 in HundredsWord; index 0 is empty so that a zero hundreds digit adds
    /// nothing.
    /// </summary>
    static string[] hundreds = new string[] {
      "", StringTable.J1xn0ktl0sW(221070), StringTable.J1xn0ktl0sW(227696), StringTable.J1xn0ktl0sW(221096),
      StringTable.J1xn0ktl0sW(227712), StringTable.J1xn0ktl0sW(227734), StringTable.J1xn0ktl0sW(227752),
      StringTable.J1xn0ktl0sW(227772), StringTable.J1xn0ktl0sW(227790), StringTable.J1xn0ktl0sW(227812)
    };

    /// <summary>
    /// Each unit holds a flag plus three forms, returned as-is by the matching Get...Unit override.
    /// </summary>
    static DeclensionForms secondUnit = new DeclensionForms(false, StringTable.J1xn0ktl0sW(227834), StringTable.J1xn0ktl0sW(227850), StringTable.J1xn0ktl0sW(227866));
    static DeclensionForms minuteUnit = new DeclensionForms(true, StringTable.J1xn0ktl0sW(227880), StringTable.J1xn0ktl0sW(227898), StringTable.J1xn0ktl0sW(227918));
    static DeclensionForms hourUnit = new DeclensionForms(true, StringTable.J1xn0ktl0sW(227940), StringTable.J1xn0ktl0sW(227960), StringTable.J1xn0ktl0sW(227982));
    static DeclensionForms dayUnit = new DeclensionForms(true, StringTable.J1xn0ktl0sW(228006), StringTable.J1xn0ktl0sW(228026), StringTable.J1xn0ktl0sW(228048));

    #endregion Private Static Fields
  }
}
