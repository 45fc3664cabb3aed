using System;
using System.Collections.Generic;
using NumberConversion;
using Localization4;

namespace NumberSpelling.Variants
{
	/// <summary>
	/// Spells numbers with the words returned here: thousand, million, billion and trillion units
	/// come from four static form sets, and 1 can switch to "un" or "veintiún" depending on the
	/// group.
	/// </summary>
	internal class NumberWordsSecondary : NumberConverterBase
	{
		private static Dictionary<string, CultureEntry> currencies;
		private static DeclensionForms primaryForm;
		private static DeclensionForms secondaryForm;
		private static DeclensionForms tertiaryForm;
		private static DeclensionForms quaternaryForm;
		/// <summary>
		/// Set by ConvertGroup before it asks for unit words, and read by UnitWord, so it always
		/// reflects the group currently being converted.
		/// </summary>
		private bool useAlternateOne = false;
		private static string[] hundreds;
		private static string[] tens;
		private static string[] units;
		private static string[] twenties;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override CultureEntry GetCurrency(string currencyName)
		{
			// Names are looked up upper-cased. An unknown name throws KeyNotFoundException, and a
			// null name throws before the lookup.
			currencyName = currencyName.ToUpper();
			return currencies[currencyName];
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string UnitWord(bool male, long number)
		{
			// number indexes units, which has entries for 0 to 19 only. 1 becomes "un" while the
			// alternate form is on.
			if(useAlternateOne && number == 1)
				return "un";

			return units[number];
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string HundredsWord(bool male, long number)
		{
			// number is a group under 1000. Values 101 to 199 give "ciento", while 100 and 200 and
			// above use hundreds[number / 100]: 150 gives "ciento", 100 gives hundreds[1] and 350
			// gives hundreds[3]. Below 100 the result is hundreds[0], the empty string.
			return number > 100 && number < 200 ? "ciento" : hundreds[number / 100];
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override DeclensionForms GetBillionUnit()
		{
			return tertiaryForm;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override DeclensionForms GetMillionUnit()
		{
			return secondaryForm;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetMinusWord()
		{
			return "menos";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string TensWord(bool male, long number)
		{
			// number is the tens digit 0 to 9. Index 0 is empty, so 0 to 9 get no tens word.
			return tens[number];
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override DeclensionForms GetThousandUnit()
		{
			return primaryForm;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override DeclensionForms GetTrillionUnit()
		{
			return quaternaryForm;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetZeroWord()
		{
			return "cero";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string ConvertGroup(long value, DeclensionForms forms, int position)
		{
			// Only the last three digits count: a value of 12345 gives 345. An all-zero group
			// returns nothing, not even its unit name.
			long hundred = value % 1000;
			if(hundred == 0)
				return "";

			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			string hundredString = HundredsWord(forms.Male, hundred);
			if(hundredString != "")
				sb.Append(hundredString);

			string separator = GetHundredsSeparator();
			// A lone group with no hundreds word starts without a leading space, for example 45.
			if (value < 1000 && hundredString == "")
				separator = "";

			hundred %= 100;

			// Above position 1, or when the forms carry a One form, 1 is written in its alternate
			// form. Position 1 with an empty One keeps units[1].
			if(position > 1 || forms.One != "")
				useAlternateOne = true;
			else
				useAlternateOne = false;

			// 21 to 29 come from twenties at index hundred - 21, so 21 maps to 0 and 29 to 8.
			if(hundred > 20 && hundred < 30)
				sb.Append(separator + (useAlternateOne && hundred == 21 ? "veintiún" : twenties[hundred-21]));
			else if(hundred < GetTeensLimit())
			{
				// A group of exactly 1 at position 2 gets no unit word, so it is written as the
				// unit form alone.
				string number = position == 2 && value % 1000 == 1 ? "" : UnitWord(forms.Male, hundred);

				if(number != "")
					sb.Append(separator + number);
			}
			else
			{
				// Tens and unit digits are joined with the tens separator: 47 gives tens[4] + " y
				// " + units[7], and 40 gives tens[4] only because units[0] is empty.
				string decimalPart = TensWord(forms.Male, hundred/10);
				string number = UnitWord(forms.Male, hundred % 10);

				if (decimalPart != "" && number != "")
					sb.Append(separator + decimalPart + GetTensSeparator() + number);
				else if (decimalPart != "")
					sb.Append(separator + decimalPart);
				else if (number != "")
					sb.Append(separator + number);
			}


			// When no number word was written, for example at position 2 with a group of 1, this
			// leaves a leading space that the final TrimStart removes.
			sb.Append(" ");
			sb.Append(SelectForm(value, forms));

			// sb is never empty here because of the appended space, so the result always ends with
			// a space.
			if(sb.Length != 0)
				sb.Append(" ");

			return sb.ToString().TrimStart(new char[]{' '});
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetTensSeparator()
		{
			return " y ";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetHundredsSeparator()
		{
			return " ";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetDecimalSeparator()
		{
			return " con ";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static NumberWordsSecondary()
		{
			primaryForm = new DeclensionForms(StringTable.J1xn0ktl0sW(222444));
			secondaryForm = new DeclensionForms(StringTable.J1xn0ktl0sW(222454), StringTable.J1xn0ktl0sW(222470));
			tertiaryForm = new DeclensionForms(StringTable.J1xn0ktl0sW(222490), StringTable.J1xn0ktl0sW(222510));
			quaternaryForm = new DeclensionForms(StringTable.J1xn0ktl0sW(222532), StringTable.J1xn0ktl0sW(222548));

			hundreds = new string[]
			{
				"",
				StringTable.J1xn0ktl0sW(222570), StringTable.J1xn0ktl0sW(222582), StringTable.J1xn0ktl0sW(222606),
				StringTable.J1xn0ktl0sW(222632), StringTable.J1xn0ktl0sW(222662), StringTable.J1xn0ktl0sW(222686),
				StringTable.J1xn0ktl0sW(222712), StringTable.J1xn0ktl0sW(222738), StringTable.J1xn0ktl0sW(222764)
			};

			tens = new string[]
			{
				"",
				StringTable.J1xn0ktl0sW(222790), StringTable.J1xn0ktl0sW(222802), StringTable.J1xn0ktl0sW(222818),
				StringTable.J1xn0ktl0sW(222836), StringTable.J1xn0ktl0sW(222856), StringTable.J1xn0ktl0sW(222878),
				StringTable.J1xn0ktl0sW(222896), StringTable.J1xn0ktl0sW(222914), StringTable.J1xn0ktl0sW(222932)
			};

			units = new string[]
			{
				"",
				StringTable.J1xn0ktl0sW(222950), StringTable.J1xn0ktl0sW(222960), StringTable.J1xn0ktl0sW(222970),
				StringTable.J1xn0ktl0sW(222982), StringTable.J1xn0ktl0sW(222998), StringTable.J1xn0ktl0sW(223012),
				StringTable.J1xn0ktl0sW(223024), StringTable.J1xn0ktl0sW(223038), StringTable.J1xn0ktl0sW(223050),
				StringTable.J1xn0ktl0sW(222790), StringTable.J1xn0ktl0sW(223064), StringTable.J1xn0ktl0sW(223076),
				StringTable.J1xn0ktl0sW(223088), StringTable.J1xn0ktl0sW(223102), StringTable.J1xn0ktl0sW(223120),
				StringTable.J1xn0ktl0sW(223136), StringTable.J1xn0ktl0sW(223158), StringTable.J1xn0ktl0sW(223182),
				StringTable.J1xn0ktl0sW(223204)
			};

			twenties = new string[]
			{
				StringTable.J1xn0ktl0sW(223228), StringTable.J1xn0ktl0sW(223250), StringTable.J1xn0ktl0sW(223272),
				StringTable.J1xn0ktl0sW(223296), StringTable.J1xn0ktl0sW(223324), StringTable.J1xn0ktl0sW(223350),
				StringTable.J1xn0ktl0sW(223374), StringTable.J1xn0ktl0sW(223400), StringTable.J1xn0ktl0sW(223424)
			};

			// Currency keys must be upper-case to be found, since GetCurrency upper-cases the
			// name. Add throws on a duplicate key.
			currencies = new Dictionary<string, CultureEntry>(2);
			currencies.Add(StringTable.J1xn0ktl0sW(153564), new CultureEntry(
				new DeclensionForms(StringTable.J1xn0ktl0sW(219268), StringTable.J1xn0ktl0sW(219280)),
				new DeclensionForms(StringTable.J1xn0ktl0sW(223450), StringTable.J1xn0ktl0sW(223468))));
			currencies.Add(StringTable.J1xn0ktl0sW(219198), new CultureEntry(
				new DeclensionForms(StringTable.J1xn0ktl0sW(223488), StringTable.J1xn0ktl0sW(223502)),
				new DeclensionForms(StringTable.J1xn0ktl0sW(223450), StringTable.J1xn0ktl0sW(223468))));
		}
	}
}
