/*
 * Writes a non-negative int as Roman numeral symbols by splitting it into thousands, hundreds,
 * tens and units digits and appending the symbol string for each non-zero digit. The range is
 * capped by maxValue, and zero gives an empty string.
 */
using NumberConversion;
using Localization4;
using System;
using System.Linq;
using System.Text;

namespace RomanNumerals
{
  static class NumberSpeller
  {
    public static string ToWords(int a)
	  {
      // Only the upper bound is checked. A negative value passes, no digit is ever above zero, and
      // the result is empty.
      if (a > maxValue)
      {
        throw new ArgumentOutOfRangeException(StringTable.J1xn0ktl0sW(64));
      }
      StringBuilder builder = new StringBuilder(15);
      // Column i of digitSymbols is the digit position: 0 is thousands and 3 is units. Row n - 1
      // holds the symbol for digit n. For 1994, the digits 1, 9, 9 and 4 read [0,0], [8,1], [8,2]
      // and [3,3].
      for (int i = 0; i < 4; i++)
      {
        int pow = (int)Math.Pow(10, 3 - i);
        int n = a / pow;
        a -= n * pow;
        if (n > 0)
        {
          builder.Append(digitSymbols[n - 1, i]);
        }
      }

      return builder.ToString();
	  }

    #region Private Static Fields

    /// <summary>
    /// Thousands rows beyond 3 are null; maxValue keeps the thousands digit at 3 or less, so they
    /// are never read.
    /// </summary>
    static string[,] digitSymbols = new string[,] {
      { StringTable.J1xn0ktl0sW(19120), StringTable.J1xn0ktl0sW(19108), StringTable.J1xn0ktl0sW(75814), StringTable.J1xn0ktl0sW(228598) },
      { StringTable.J1xn0ktl0sW(228604), StringTable.J1xn0ktl0sW(228612), StringTable.J1xn0ktl0sW(228620), StringTable.J1xn0ktl0sW(228628) },
      { StringTable.J1xn0ktl0sW(228636), StringTable.J1xn0ktl0sW(228646), StringTable.J1xn0ktl0sW(228656), StringTable.J1xn0ktl0sW(228666) },
      { null, StringTable.J1xn0ktl0sW(228676), StringTable.J1xn0ktl0sW(228684), StringTable.J1xn0ktl0sW(228692) },
      { null, StringTable.J1xn0ktl0sW(74520), StringTable.J1xn0ktl0sW(19114), StringTable.J1xn0ktl0sW(228700) },
      { null, StringTable.J1xn0ktl0sW(228706), StringTable.J1xn0ktl0sW(228714), StringTable.J1xn0ktl0sW(228722) },
      { null, StringTable.J1xn0ktl0sW(228730), StringTable.J1xn0ktl0sW(228740), StringTable.J1xn0ktl0sW(228750) },
      { null, StringTable.J1xn0ktl0sW(228760), StringTable.J1xn0ktl0sW(228772), StringTable.J1xn0ktl0sW(228784) },
      { null, StringTable.J1xn0ktl0sW(228796), StringTable.J1xn0ktl0sW(228804), StringTable.J1xn0ktl0sW(228812) },
    };

    static int maxValue = 3998;

    #endregion Private Static Fields
  }
}
