using System;
using System.Text;

namespace NumberConversion
{
    /// <summary>
    /// Spells numbers and amounts in words; each language gives its words and rules through the hooks.
    /// </summary>
    internal abstract class NumberConverterBase
    {
        protected abstract string UnitWord(bool male, long number);

        protected abstract string TensWord(bool male, long number);

        protected abstract string HundredsWord(bool male, long number);

        protected abstract DeclensionForms GetThousandUnit();

        protected abstract DeclensionForms GetMillionUnit();

        protected abstract DeclensionForms GetBillionUnit();

        protected abstract DeclensionForms GetTrillionUnit();

        protected abstract CultureEntry GetCurrency(string currencyName);

        protected abstract string GetZeroWord();

        protected abstract string GetMinusWord();

        /// <summary>Joins the tens and the units word.</summary>
        protected virtual string GetTensSeparator()
        {
            return " ";
        }

        /// <summary>Stands after the hundreds word.</summary>
        protected virtual string GetHundredsSeparator()
        {
            return " ";
        }

        /// <summary>Joins the senior and the junior part of an amount.</summary>
        protected virtual string GetDecimalSeparator()
        {
            return " ";
        }

        /// <summary>Numbers below it have a word of their own.</summary>
        protected virtual int GetTeensLimit()
        {
            return 20;
        }

        /// <summary>The form of the unit word that follows the number.</summary>
        protected virtual string SelectForm(long value, DeclensionForms forms)
        {
            return value == 1 ? forms.One : forms.Many;
        }

        /// <summary>Spells the lowest three digits of the value with their unit word; group 1 is the units group, 2 the thousands, and so on.</summary>
        protected virtual string ConvertGroup(long value, DeclensionForms forms, int group)
        {
            // Callers pass the value already shifted down by whole groups, so only its last three
            // digits belong to this group. A zero group returns nothing, so 2 000 005 spells no
            // thousands part.
            long number = value % 1000;
            if (number == 0)
                return "";
            StringBuilder sb = new StringBuilder();
            string hundreds = HundredsWord(forms.Male, number);
            if (hundreds != "")
                sb.Append(hundreds);
            string separator = GetHundredsSeparator();
            // Only a group that opens the number and has no hundreds word drops the separator. In
            // every other case the tens or units are joined to the hundreds word or to the higher
            // group.
            if (value < 1000 && hundreds == "")
                separator = "";
            number %= 100;
            // Below the limit the unit table supplies the whole word, so that table needs at least
            // GetTeensLimit entries: 0 to 19 by default.
            if (number < GetTeensLimit())
            {
                string units = UnitWord(forms.Male, number);
                if (units != "")
                    sb.Append(separator + units);
            }
            else
            {
                string tens = TensWord(forms.Male, number / 10);
                string units = UnitWord(forms.Male, number % 10);
                if (tens != "" && units != "")
                    sb.Append(separator + tens + GetTensSeparator() + units);
                else if (tens != "")
                    sb.Append(separator + tens);
                else if (units != "")
                    sb.Append(separator + units);
            }
            sb.Append(" ");
            // The form is chosen from the whole value passed in, not from the three digits. By
            // default 1 gives One, while 1001 gives Many.
            sb.Append(SelectForm(value, forms));
            sb.Append(" ");
            // TrimStart drops a leading space left by the separator. This happens for the units
            // group of 5005, which has no hundreds but is not the top group.
            return sb.ToString().TrimStart(' ');
        }

        /// <summary>Spells the whole value with its unit word into an empty result.</summary>
        protected virtual void AppendNumberWords(long value, DeclensionForms forms, StringBuilder result)
        {
            if (value == 0)
            {
                // Zero still carries the unit word in its Many form; Spell trims the trailing
                // space.
                result.Append(GetZeroWord() + " " + forms.Many + " ");
                return;
            }
            // An empty units group still writes the unit word in its Many form, so 3000 ends with
            // that word after the thousands.
            if (value % 1000 != 0)
                result.Append(ConvertGroup(value, forms, 1));
            else
                result.Append(" " + forms.Many + " ");
            // Each division moves the next group into the last three digits. Insert(0) puts it
            // before the lower groups, so the text reads from the highest group down.
            value /= 1000;
            result.Insert(0, ConvertGroup(value, GetThousandUnit(), 2));
            value /= 1000;
            result.Insert(0, ConvertGroup(value, GetMillionUnit(), 3));
            value /= 1000;
            result.Insert(0, ConvertGroup(value, GetBillionUnit(), 4));
            value /= 1000;
            // Only five groups are spelled. ConvertGroup keeps three digits of what is left, so
            // digits from 10^15 up are not spelled.
            result.Insert(0, ConvertGroup(value, GetTrillionUnit(), 5));
            // Empty groups and unit words leave double spaces at the joins; one pass collapses
            // each pair.
            result.Replace("  ", " ");
        }

        private string Spell(long value, DeclensionForms forms)
        {
            StringBuilder result = new StringBuilder();
            AppendNumberWords(value, forms, result);
            // Trim removes the space that each group appends after its unit word.
            return result.ToString().Trim();
        }

        private string Convert(decimal value, DeclensionForms senior, DeclensionForms junior)
        {
            // Rounding first keeps the hundredths in 0 to 99. Decimal Math.Round rounds halves to
            // even, so 12.345 becomes 12.34 and 12.355 becomes 12.36.
            value = Math.Round(value, 2);
            decimal abs = Math.Abs(value);
            // A whole part beyond the long range makes the cast throw OverflowException.
            long whole = (long)Math.Truncate(abs);
            string result = Spell(whole, senior);
            if (junior != null)
                result += GetDecimalSeparator() + Spell((long)((abs - whole) * 100), junior);
            // The sign is tested after rounding, so -0.004 rounds to zero and gets no minus word.
            if (value < 0)
                result = GetMinusWord() + " " + result;
            return result;
        }

        /// <summary>Spells the whole part of a number.</summary>
        public string ConvertNumber(decimal value)
        {
            // Truncating first means 12.99 spells twelve, and Convert's rounding has nothing left
            // to round. The null junior leaves out the hundredths, and -0.5 gives the zero word
            // without the minus word.
            return Convert(Math.Truncate(value), new DeclensionForms(""), null);
        }

        /// <summary>Spells an amount with the names of the currency (its code or an alias) and of its hundredths.</summary>
        public string ConvertCurrency(decimal value, string currencyName)
        {
            CultureEntry currency = GetCurrency(currencyName);
            return Convert(value, currency.Senior, currency.Junior);
        }
    }
}
