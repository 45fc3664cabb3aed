/*
 * Spells a long value as words by overriding the hooks of NumberConverterBase, using word tables
 * and scale forms built once in the static constructor. AppendNumberWords splits the value into a
 * three-digit lowest group and two-digit higher groups, and calls ConvertGroup for each group from
 * the lowest upward. Each result is inserted at the front of the builder, so the words read
 * highest group first. ConvertGroup spells one group from the tables and sets the instance field
 * plural, then calls SelectForm, which reads that field to choose the One or Many form.
 * GetCurrency returns a CultureEntry by key from a three-entry dictionary.
 */
namespace NumberSpelling
{
    using NumberConversion;
    using Localization4;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Text;

    internal class NumberWordsConverter : NumberConverterBase
    {
        /// <summary>
        /// Per-instance state: ConvertGroup sets it and SelectForm reads it within the same
        /// ConvertGroup call, so SelectForm's result depends on that order.
        /// </summary>
        private bool plural;
        private static string[] tensWords;
        private static DeclensionForms millionForm;
        private static string[] unitWords;
        /// <summary>
        /// Each entry pairs two DeclensionForms under a key filled in by the static constructor.
        /// </summary>
        private static Dictionary<string, CultureEntry> entries;
        private static DeclensionForms thousandForm;
        private static DeclensionForms scaleForm;
        private static string[] hundredWords;
        private static DeclensionForms billionForm;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override CultureEntry GetCurrency(string key)
        {
            // Null makes ToUpper throw, and a key outside the three added in the static
            // constructor makes the indexer throw KeyNotFoundException.
            key = key.ToUpper();
            return entries[key];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string UnitWord(bool masculine, long value)
        {
            // The masculine flag is ignored here and in the other word lookups. Values 0–19 are
            // valid; any other value throws IndexOutOfRangeException.
            return unitWords[(int) value];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string HundredsWord(bool masculine, long value)
        {
            // Only the hundreds digit is used, so value must be 0–999; for example 567 gives index
            // 5.
            return hundredWords[(int) (value / 100L)];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override DeclensionForms GetBillionUnit()
        {
            return billionForm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override DeclensionForms GetMillionUnit()
        {
            return millionForm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetMinusWord()
        {
            return StringTable.J1xn0ktl0sW(218368);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string TensWord(bool masculine, long value)
        {
            // value is a single tens digit from 0 to 9.
            return tensWords[(int) value];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override DeclensionForms GetThousandUnit()
        {
            return thousandForm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override DeclensionForms GetTrillionUnit()
        {
            return scaleForm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetZeroWord()
        {
            return StringTable.J1xn0ktl0sW(218382);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetHundredsSeparator()
        {
            return StringTable.J1xn0ktl0sW(218394);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetTensSeparator()
        {
            return StringTable.J1xn0ktl0sW(35020);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void AppendNumberWords(long value, DeclensionForms forms, StringBuilder result)
        {
            // Zero is spelled as the zero word followed by the Many form, with piece 5690 before
            // and after the form.
            if (value == 0L)
            {
                result.Append(this.GetZeroWord() + StringTable.J1xn0ktl0sW(5690) + forms.Many + StringTable.J1xn0ktl0sW(5690));
            }
            else
            {
                // When the lowest three digits are all zero, no number words are written for them,
                // but the unit form is still written.
                if ((value % 1000L) != 0L)
                {
                    result.Append(this.ConvertGroup(value, forms, 1));
                }
                else
                {
                    result.Append(StringTable.J1xn0ktl0sW(5690) + forms.Many + StringTable.J1xn0ktl0sW(5690));
                }
                // Worked example for 1234567: group 1 spells 567. Dividing by 1000 leaves 1234,
                // and group 2 spells 1234 % 100 = 34. Dividing by 100 leaves 12 for group 3.
                // Groups 4–7 then see 0 and return "".
                value /= 1000L;
                // Insert(0, …) places each higher group ahead of everything already in result.
                result.Insert(0, this.ConvertGroup(value, this.GetThousandUnit(), 2));
                value /= 100L;
                result.Insert(0, this.ConvertGroup(value, this.GetMillionUnit(), 3));
                value /= 100L;
                result.Insert(0, this.ConvertGroup(value, this.GetBillionUnit(), 4));
                value /= 100L;
                // Groups 5–7 build their forms here from a single string rather than taking them
                // from a static field.
                result.Insert(0, this.ConvertGroup(value, new DeclensionForms(StringTable.J1xn0ktl0sW(45550)), 5));
                value /= 100L;
                result.Insert(0, this.ConvertGroup(value, new DeclensionForms(StringTable.J1xn0ktl0sW(218406)), 6));
                value /= 100L;
                result.Insert(0, this.ConvertGroup(value, new DeclensionForms(StringTable.J1xn0ktl0sW(218422)), 7));
                // Every occurrence of piece 19132 in the finished text is replaced with piece
                // 5690.
                result.Replace(StringTable.J1xn0ktl0sW(19132), StringTable.J1xn0ktl0sW(5690));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static NumberWordsConverter()
        {
            // Index 0 is "" so that a zero digit adds no word; ConvertGroup skips empty words.
            unitWords = new string[] { "", StringTable.J1xn0ktl0sW(218432), StringTable.J1xn0ktl0sW(218442), StringTable.J1xn0ktl0sW(218452), StringTable.J1xn0ktl0sW(218466), StringTable.J1xn0ktl0sW(218478), StringTable.J1xn0ktl0sW(218490), StringTable.J1xn0ktl0sW(218500), StringTable.J1xn0ktl0sW(218514), StringTable.J1xn0ktl0sW(218528), StringTable.J1xn0ktl0sW(218540), StringTable.J1xn0ktl0sW(218550), StringTable.J1xn0ktl0sW(218566), StringTable.J1xn0ktl0sW(218582), StringTable.J1xn0ktl0sW(218602), StringTable.J1xn0ktl0sW(218622), StringTable.J1xn0ktl0sW(218640), StringTable.J1xn0ktl0sW(218658), StringTable.J1xn0ktl0sW(218680), StringTable.J1xn0ktl0sW(218700) };
            // Index 1 reuses the same table entry as unitWords[10].
            tensWords = new string[] { "", StringTable.J1xn0ktl0sW(218540), StringTable.J1xn0ktl0sW(218720), StringTable.J1xn0ktl0sW(218736), StringTable.J1xn0ktl0sW(218752), StringTable.J1xn0ktl0sW(218766), StringTable.J1xn0ktl0sW(218780), StringTable.J1xn0ktl0sW(218794), StringTable.J1xn0ktl0sW(218812), StringTable.J1xn0ktl0sW(218828) };
            hundredWords = new string[] { "", StringTable.J1xn0ktl0sW(218844), StringTable.J1xn0ktl0sW(218870), StringTable.J1xn0ktl0sW(218896), StringTable.J1xn0ktl0sW(218926), StringTable.J1xn0ktl0sW(218954), StringTable.J1xn0ktl0sW(218982), StringTable.J1xn0ktl0sW(219008), StringTable.J1xn0ktl0sW(219038), StringTable.J1xn0ktl0sW(219068) };
            thousandForm = new DeclensionForms(StringTable.J1xn0ktl0sW(219096), StringTable.J1xn0ktl0sW(219116));
            millionForm = new DeclensionForms(StringTable.J1xn0ktl0sW(219130), StringTable.J1xn0ktl0sW(219148));
            // billionForm shares its second form with thousandForm.
            billionForm = new DeclensionForms(StringTable.J1xn0ktl0sW(219160), StringTable.J1xn0ktl0sW(219116));
            scaleForm = new DeclensionForms(StringTable.J1xn0ktl0sW(219178));
            entries = new Dictionary<string, CultureEntry>();
            entries.Add(StringTable.J1xn0ktl0sW(219198), new CultureEntry(new DeclensionForms(StringTable.J1xn0ktl0sW(219208), StringTable.J1xn0ktl0sW(219224)), new DeclensionForms(StringTable.J1xn0ktl0sW(219242), StringTable.J1xn0ktl0sW(219254))));
            entries.Add(StringTable.J1xn0ktl0sW(153564), new CultureEntry(new DeclensionForms(StringTable.J1xn0ktl0sW(219268), StringTable.J1xn0ktl0sW(219280)), new DeclensionForms(StringTable.J1xn0ktl0sW(219242), StringTable.J1xn0ktl0sW(219254))));
            entries.Add(StringTable.J1xn0ktl0sW(219294), new CultureEntry(new DeclensionForms(StringTable.J1xn0ktl0sW(219304), StringTable.J1xn0ktl0sW(219318)), new DeclensionForms(StringTable.J1xn0ktl0sW(219334))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string SelectForm(long value, DeclensionForms forms)
        {
            // The choice rests on the plural flag alone; value is not consulted.
            if (this.plural)
            {
                return forms.Many;
            }
            return forms.One;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string ConvertGroup(long value, DeclensionForms forms, int groupIndex)
        {
            long groupValue;
            // Groups 3 and 4 always take the Many form. Group 1 may switch to Many further down;
            // groups 2 and 5–7 keep the One form.
            if ((groupIndex == 3) || (groupIndex == 4))
            {
                this.plural = true;
            }
            else
            {
                this.plural = false;
            }
            if (groupIndex == 1)
            {
                // Only the lowest group holds three digits; every higher group holds two, matching
                // the divisions in AppendNumberWords.
                groupValue = value % 1000L;
            }
            else
            {
                groupValue = value % 100L;
            }
            // An empty group returns "" with no unit form, so that scale is left out entirely.
            if (groupValue == 0L)
            {
                return "";
            }
            StringBuilder builder = new StringBuilder();
            // For groups 2 and up, groupValue is below 100, so this always yields "".
            string hundreds = this.HundredsWord(forms.Male, groupValue);
            if (hundreds != "")
            {
                builder.Append(hundreds);
            }
            string separator = this.GetHundredsSeparator();
            // The separator is dropped only when the whole remaining value is under 1000 and there
            // is no hundreds word. For higher groups, value is the shifted remainder (for example
            // 1234 at group 2), so the separator is kept, and any leading spaces are removed by
            // the final TrimStart.
            if ((value < 1000L) && (hundreds == ""))
            {
                separator = "";
            }
            groupValue %= 100L;
            // Values below the base class's teens limit are looked up whole in unitWords, which
            // has 20 entries (0–19). Otherwise the value is split into tens and ones digits; for
            // example 67 gives tensWords[6] and unitWords[7].
            if (groupValue < this.GetTeensLimit())
            {
                string units = this.UnitWord(forms.Male, groupValue);
                if (units != "")
                {
                    builder.Append(separator + units);
                }
            }
            else
            {
                string tens = this.TensWord(forms.Male, groupValue / 10L);
                string ones = this.UnitWord(forms.Male, groupValue % 10L);
                if ((tens != "") && (ones != ""))
                {
                    // The tens separator is used only when both words are present, so 60 gives
                    // just the tens word.
                    builder.Append(separator + tens + this.GetTensSeparator() + ones);
                }
                else if (tens != "")
                {
                    builder.Append(separator + tens);
                }
                else if (ones != "")
                {
                    builder.Append(separator + ones);
                }
            }
            builder.Append(StringTable.J1xn0ktl0sW(5690));
            // In group 1, a value ending in 01 keeps the One form, so 21 and 101 take One, while
            // 11 and 5 take Many.
            if ((groupIndex == 1) && ((value % 100L) != 1L))
            {
                this.plural = true;
            }
            // The unit form is appended even when all digit words were empty, although groupValue
            // was already known to be nonzero.
            builder.Append(this.SelectForm(value, forms));
            if (builder.Length != 0)
            {
                builder.Append(StringTable.J1xn0ktl0sW(5690));
            }
            // Only leading spaces are removed; trailing text is left for the Replace in
            // AppendNumberWords.
            return builder.ToString().TrimStart(new char[] { ' ' });
        }
    }
}
