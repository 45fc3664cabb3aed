/*
 * Supplies the word tables, scale words, currency entries and joining strings that a
 * NumberConverterBase subclass needs to spell numbers out in one language. The static constructor
 * fills every table once, before the type is first used. After that, each override is a plain
 * lookup or a constant, and no per-instance state is involved. The base class combines these
 * pieces into the full spelled-out number.
 */
using System;
using System.Collections.Generic;
using NumberConversion;
using Localization4;

namespace NumberSpelling.Primary
{
	internal class NumberWordsPrimary : NumberConverterBase
	{
		/// <summary>
		/// Keyed by currency name and filled with exactly three entries in the static constructor;
		/// nothing else adds to it.
		/// </summary>
		private static Dictionary<string, CultureEntry> currencies;
		/// <summary>
		/// Holds 20 entries, for indices 0 through 19. Index 0 is an empty string, so a zero digit
		/// adds no word.
		/// </summary>
		private static string[] units;
		/// <summary>
		/// Indexed by the tens digit (0–9). Index 1 uses the same StringTable.J1xn0ktl0sW key as
		/// units[10], so tens[1] and units[10] give the same word.
		/// </summary>
		private static string[] tens;
		private static string[] hundreds;
		private static DeclensionForms primaryForm;
		private static DeclensionForms secondaryForm;
		private static DeclensionForms tertiaryForm;
		private static DeclensionForms quaternaryForm;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string UnitWord(bool male, long number)
		{
			// The male flag is ignored, so both forms get the same word. Any number outside 0–19
			// throws IndexOutOfRangeException.
			return units[number];
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string TensWord(bool male, long number)
		{
			// The number must be the tens digit, not the full value. For 40, pass 4; passing 40
			// would be out of range for this 10-entry array.
			return tens[number];
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string HundredsWord(bool male, long number)
		{
			// Takes the hundreds digit from the full value. For example, 345 / 100 = 3 selects
			// hundreds[3]. Values of 1000 or more give index 10 or higher and throw.
			return hundreds[number / 100];
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override DeclensionForms GetThousandUnit()
		{
			// Each scale getter returns a shared static instance that was built once in the static
			// constructor.
			return primaryForm;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override DeclensionForms GetMillionUnit()
		{
			return secondaryForm;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override DeclensionForms GetBillionUnit()
		{
			return tertiaryForm;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override DeclensionForms GetTrillionUnit()
		{
			return quaternaryForm;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override CultureEntry GetCurrency(string currencyName)
		{
			// The Dictionary indexer throws KeyNotFoundException for a name that is not one of the
			// three registered keys, and ArgumentNullException for a null name.
			return currencies[currencyName];
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetZeroWord()
		{
			return "صفر";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetMinusWord()
		{
			return "منفی";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetTensSeparator()
		{
			// The tens, hundreds and decimal separators all return this same joining string, so
			// every part of a number is linked the same way.
			return " و ";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetHundredsSeparator()
		{
			return " و ";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetDecimalSeparator()
		{
			return " و ";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static NumberWordsPrimary()
		{
			// The static constructor runs once per AppDomain. If any step here throws, for example
			// a duplicate currency key in Add, the type becomes unusable with
			// TypeInitializationException.
			units = new string[]
			{
				"",
				StringTable.J1xn0ktl0sW(221808), StringTable.J1xn0ktl0sW(221816), StringTable.J1xn0ktl0sW(221824),
				StringTable.J1xn0ktl0sW(221832), StringTable.J1xn0ktl0sW(221844), StringTable.J1xn0ktl0sW(221854),
				StringTable.J1xn0ktl0sW(221862), StringTable.J1xn0ktl0sW(221872), StringTable.J1xn0ktl0sW(221882),
				StringTable.J1xn0ktl0sW(221890), StringTable.J1xn0ktl0sW(221898), StringTable.J1xn0ktl0sW(221912),
				StringTable.J1xn0ktl0sW(221928), StringTable.J1xn0ktl0sW(221942), StringTable.J1xn0ktl0sW(221958),
				StringTable.J1xn0ktl0sW(221974), StringTable.J1xn0ktl0sW(221990), StringTable.J1xn0ktl0sW(222002),
				StringTable.J1xn0ktl0sW(222014)
			};

			tens = new string[]
			{
				"",
				StringTable.J1xn0ktl0sW(221890), StringTable.J1xn0ktl0sW(222028), StringTable.J1xn0ktl0sW(222040),
				StringTable.J1xn0ktl0sW(222048), StringTable.J1xn0ktl0sW(222058), StringTable.J1xn0ktl0sW(222072),
				StringTable.J1xn0ktl0sW(222082), StringTable.J1xn0ktl0sW(222096), StringTable.J1xn0ktl0sW(222110)
			};

			hundreds = new string[]
			{
				"",
				StringTable.J1xn0ktl0sW(222120), StringTable.J1xn0ktl0sW(222128), StringTable.J1xn0ktl0sW(222142),
				StringTable.J1xn0ktl0sW(222154), StringTable.J1xn0ktl0sW(222170), StringTable.J1xn0ktl0sW(222184),
				StringTable.J1xn0ktl0sW(222196), StringTable.J1xn0ktl0sW(222210), StringTable.J1xn0ktl0sW(222224)
			};

			primaryForm = new DeclensionForms(StringTable.J1xn0ktl0sW(222236));
			secondaryForm = new DeclensionForms(StringTable.J1xn0ktl0sW(222248));
			tertiaryForm = new DeclensionForms(StringTable.J1xn0ktl0sW(222264));
			quaternaryForm = new DeclensionForms(StringTable.J1xn0ktl0sW(222282));

			// The initial capacity of 3 matches the three Add calls below. Each value pairs two
			// DeclensionForms, one for each currency unit.
			currencies = new Dictionary<string, CultureEntry>(3);
			currencies.Add(StringTable.J1xn0ktl0sW(153564), new CultureEntry(
				new DeclensionForms(StringTable.J1xn0ktl0sW(222300)),
				new DeclensionForms(StringTable.J1xn0ktl0sW(222312))));
			currencies.Add(StringTable.J1xn0ktl0sW(219198), new CultureEntry(
				new DeclensionForms(StringTable.J1xn0ktl0sW(222332)),
				new DeclensionForms(StringTable.J1xn0ktl0sW(222344))));
			currencies.Add(StringTable.J1xn0ktl0sW(222354), new CultureEntry(
				new DeclensionForms(StringTable.J1xn0ktl0sW(222364)),
				new DeclensionForms(StringTable.J1xn0ktl0sW(222378))));
		}
	}
}
