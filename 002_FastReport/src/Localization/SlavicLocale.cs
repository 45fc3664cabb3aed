/*
 * Supplies the locale-specific words and declension rules that the NumberConverterBase overrides
 * ask for when spelling out a number or an amount. The static constructor fills static tables
 * once, and every instance shares them: unit, tens and hundreds words, four scale-word form sets
 * and a currency dictionary. The word methods index those tables directly, so callers must pass
 * values within their ranges. SelectForm picks the One, Few or Many form from the last digits.
 */
using System;
using System.Collections.Generic;
using FastReport;
using NumberConversion;
using Localization4;

namespace Localization
{
  class SlavicLocale : NumberConverterBase
	{
		/// <summary>
		/// Keyed by the strings GetCurrency looks up after uppercasing and alias mapping.
		/// </summary>
		private static Dictionary<string, CultureEntry> entries;
		/// <summary>
		/// Indexed by values 0 to 19, while shortLabels and groupLabels hold 10 entries each.
		/// </summary>
		private static string[] labels;
		private static string[] shortLabels;
		private static string[] groupLabels;
		private static DeclensionForms cardinalForms;
		private static DeclensionForms ordinalForms;
		private static DeclensionForms abbreviatedForms;
		private static DeclensionForms fullForms;

		protected override string UnitWord(bool male, long value)
		{
			
			// Read before the gender check, so a value outside 0..19 throws
			// IndexOutOfRangeException even where a feminine word would have been returned.
			string label = labels[value];
			
			// Only 1 and 2 have separate feminine words, and every other value returns the shared
			// label.
			if (!male)
			{
				if (value == 1L)
				{
					return StringTable.J1xn0ktl0sW(220488);
				}
				if (value == 2L)
				{
					return StringTable.J1xn0ktl0sW(220500);
				}
			}
			return label;
		}

		protected override string TensWord(bool male, long value)
		{
			// Indexes by value directly, so only 0..9 is valid, and entry 1 is the same string as
			// labels[10].
			return shortLabels[value];
		}

		protected override string HundredsWord(bool male, long value)
		{
			
			// Integer division maps 100..999 to 1..9, so 300 and 350 both give index 3 and the
			// remainder is left to the caller.
			return groupLabels[value / 100L];
		}

		/// <summary>
		/// The four scale getters return the form sets built in the static constructor, one set for
		/// each scale.
		/// </summary>
		protected override DeclensionForms GetThousandUnit()
		{
			return cardinalForms;
		}

		protected override DeclensionForms GetMillionUnit()
		{
			return ordinalForms;
		}

		protected override DeclensionForms GetBillionUnit()
		{
			return abbreviatedForms;
		}

		protected override DeclensionForms GetTrillionUnit()
		{
			return fullForms;
		}

		protected override CultureEntry GetCurrency(string key)
		{
			
			// A null key throws here, and a key that is still unknown after the alias mapping
			// makes the indexer throw KeyNotFoundException.
			key = key.ToUpper();
			
			// Maps one alias onto the first dictionary key, so both spellings resolve to the same
			// entry.
			if (key == StringTable.J1xn0ktl0sW(219374))
			{
				key = StringTable.J1xn0ktl0sW(219384);
			}

			return entries[key];
		}
		protected override string GetZeroWord()
		{
			return StringTable.J1xn0ktl0sW(220510);
		}

		protected override string GetMinusWord()
		{
			return StringTable.J1xn0ktl0sW(220522);
		}

		protected override string SelectForm(long value, DeclensionForms forms)
		{
			// Only the last two digits matter, so 1234 becomes 34.
			value %= 100L;
			// Above the teens limit only the last digit counts, so 34 becomes 4 and returns Few. A
			// value at or below the limit stays whole, so 12 returns Many when the limit is at
			// least 12.
			if (value > GetTeensLimit())
			{
				value %= 10L;
			}

			if (value == 1L)
			{
				return forms.One;
			}
			
			if (value == 2L || value == 3L || value == 4L)
			{
				return forms.Few;
			}

			return forms.Many;
		}
		public SlavicLocale() : base()
		{
		}

		/// <summary>
		/// Runs once before the class is first used. A duplicate key in Add throws
		/// ArgumentException, and that exception stops the type from initializing.
		/// </summary>
		static SlavicLocale()
		{
				
		labels = new string[] { "", StringTable.J1xn0ktl0sW(220536), StringTable.J1xn0ktl0sW(220548), StringTable.J1xn0ktl0sW(220558), StringTable.J1xn0ktl0sW(220568), StringTable.J1xn0ktl0sW(220584), StringTable.J1xn0ktl0sW(220598), StringTable.J1xn0ktl0sW(220612), StringTable.J1xn0ktl0sW(220622), StringTable.J1xn0ktl0sW(220636), StringTable.J1xn0ktl0sW(220654), StringTable.J1xn0ktl0sW(220670), StringTable.J1xn0ktl0sW(220694), StringTable.J1xn0ktl0sW(220718), StringTable.J1xn0ktl0sW(220742), StringTable.J1xn0ktl0sW(220770), StringTable.J1xn0ktl0sW(220796), StringTable.J1xn0ktl0sW(220822), StringTable.J1xn0ktl0sW(220846), StringTable.J1xn0ktl0sW(220874) };
			
			shortLabels = new string[] { "", StringTable.J1xn0ktl0sW(220654), StringTable.J1xn0ktl0sW(220904), StringTable.J1xn0ktl0sW(220924), StringTable.J1xn0ktl0sW(220944), StringTable.J1xn0ktl0sW(220958), StringTable.J1xn0ktl0sW(220980), StringTable.J1xn0ktl0sW(221002), StringTable.J1xn0ktl0sW(221022), StringTable.J1xn0ktl0sW(221046) };
			groupLabels = new string[] { "", StringTable.J1xn0ktl0sW(221070), StringTable.J1xn0ktl0sW(221080), StringTable.J1xn0ktl0sW(221096), StringTable.J1xn0ktl0sW(221112), StringTable.J1xn0ktl0sW(221134), StringTable.J1xn0ktl0sW(221152), StringTable.J1xn0ktl0sW(221170), StringTable.J1xn0ktl0sW(221186), StringTable.J1xn0ktl0sW(221206) };
			// The One form of the thousand set is an inline literal, and this is the only scale
			// set built with false as its first argument.
			cardinalForms = new DeclensionForms( false, "тисяча", StringTable.J1xn0ktl0sW(221242), StringTable.J1xn0ktl0sW(221228) );
			ordinalForms = new DeclensionForms( true, StringTable.J1xn0ktl0sW(221258), StringTable.J1xn0ktl0sW(221276), StringTable.J1xn0ktl0sW(221296) );
			abbreviatedForms = new DeclensionForms( true, StringTable.J1xn0ktl0sW(221318), StringTable.J1xn0ktl0sW(221336), StringTable.J1xn0ktl0sW(221356) );
			fullForms = new DeclensionForms( true, StringTable.J1xn0ktl0sW(221378), StringTable.J1xn0ktl0sW(221398), StringTable.J1xn0ktl0sW(221420) );
			// Capacity 4 matches the four entries added below. Each entry pairs two form sets, and
			// the first two entries use the same strings for their second set.
			entries = new System.Collections.Generic.Dictionary<string, CultureEntry>( 4 );
			entries.Add( StringTable.J1xn0ktl0sW(219384), new CultureEntry( new DeclensionForms( true, StringTable.J1xn0ktl0sW(221444), StringTable.J1xn0ktl0sW(221458), StringTable.J1xn0ktl0sW(221472) ), new DeclensionForms( false, StringTable.J1xn0ktl0sW(221488), StringTable.J1xn0ktl0sW(221506), StringTable.J1xn0ktl0sW(221524) ) ) );
			entries.Add( StringTable.J1xn0ktl0sW(221542), new CultureEntry( new DeclensionForms( false, StringTable.J1xn0ktl0sW(221552), StringTable.J1xn0ktl0sW(221568), StringTable.J1xn0ktl0sW(221584) ), new DeclensionForms( false, StringTable.J1xn0ktl0sW(221488), StringTable.J1xn0ktl0sW(221506), StringTable.J1xn0ktl0sW(221524) ) ) );
			entries.Add( StringTable.J1xn0ktl0sW(153564), new CultureEntry( new DeclensionForms( true, StringTable.J1xn0ktl0sW(221602), StringTable.J1xn0ktl0sW(221602), StringTable.J1xn0ktl0sW(221602) ), new DeclensionForms( true, StringTable.J1xn0ktl0sW(221614), StringTable.J1xn0ktl0sW(221634), StringTable.J1xn0ktl0sW(221656) ) ) );
			entries.Add( StringTable.J1xn0ktl0sW(219198), new CultureEntry( new DeclensionForms( true, StringTable.J1xn0ktl0sW(221678), StringTable.J1xn0ktl0sW(221692), StringTable.J1xn0ktl0sW(221708) ), new DeclensionForms( true, StringTable.J1xn0ktl0sW(221726), StringTable.J1xn0ktl0sW(221738), StringTable.J1xn0ktl0sW(221752) ) ) );
		}




	}
}
