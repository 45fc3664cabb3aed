/*
 * Spells out whole numbers as words, one three-digit group at a time, by overriding hooks of a
 * base number converter with fixed word tables read from a localized string table. ConvertGroup
 * builds a group from several tables: hundreds, units, tens, and special ones for 71–79 and 91–99.
 * It then appends the scale word that SelectForm picks from the group's DeclensionForms. The
 * tables, the thousand-to-trillion scale forms and the currency dictionary are static and shared
 * by every instance. The static constructor fills the dictionary, and GetCurrency reads it by
 * upper-cased code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace NumberWords {
    class NumeralSpeller : NumberConversion.NumberConverterBase {
        /// <summary>
        /// Keyed by currency code and filled once in the static constructor; GetCurrency reads it
        /// through the indexer, so an unknown code throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<string, NumberConversion.CultureEntry> currencies;
        /// <summary>
        /// Indexed 0–19, with index 0 empty so a zero units digit adds no word; ConvertGroup uses
        /// it for remainders below 20 and for the last digit of other two-digit values.
        /// </summary>
        private static string[] units = new string[20] {
			"",
			Localization4.StringTable.J1xn0ktl0sW(222392),
			Localization4.StringTable.J1xn0ktl0sW(225072),
			Localization4.StringTable.J1xn0ktl0sW(225084),
			Localization4.StringTable.J1xn0ktl0sW(225098),
			Localization4.StringTable.J1xn0ktl0sW(225114),
			Localization4.StringTable.J1xn0ktl0sW(218490),
			Localization4.StringTable.J1xn0ktl0sW(225126),
			Localization4.StringTable.J1xn0ktl0sW(225138),
			Localization4.StringTable.J1xn0ktl0sW(225150),
			Localization4.StringTable.J1xn0ktl0sW(225162),
			Localization4.StringTable.J1xn0ktl0sW(225172),
			Localization4.StringTable.J1xn0ktl0sW(225184),
			Localization4.StringTable.J1xn0ktl0sW(225198),
			Localization4.StringTable.J1xn0ktl0sW(225214),
			Localization4.StringTable.J1xn0ktl0sW(225234),
			Localization4.StringTable.J1xn0ktl0sW(225250),
			Localization4.StringTable.J1xn0ktl0sW(225264),
			Localization4.StringTable.J1xn0ktl0sW(225284),
			Localization4.StringTable.J1xn0ktl0sW(225304)
		};
        /// <summary>
        /// Holds 71–79 only, indexed by digits - 71, so 75 reads index 4; 70 itself goes through
        /// the tens path.
        /// </summary>
        private static string[] seventies = new string[9] {
			Localization4.StringTable.J1xn0ktl0sW(225324),
			Localization4.StringTable.J1xn0ktl0sW(225360),
			Localization4.StringTable.J1xn0ktl0sW(225392),
			Localization4.StringTable.J1xn0ktl0sW(225426),
			Localization4.StringTable.J1xn0ktl0sW(225464),
			Localization4.StringTable.J1xn0ktl0sW(225498),
			Localization4.StringTable.J1xn0ktl0sW(225530),
			Localization4.StringTable.J1xn0ktl0sW(225568),
			Localization4.StringTable.J1xn0ktl0sW(225606)
		};
        /// <summary>
        /// Holds 91–99, indexed by digits - 91, so 93 reads index 2; 90 goes through the tens path.
        /// </summary>
        private static string[] nineties = new string[9] {
			Localization4.StringTable.J1xn0ktl0sW(225644),
			Localization4.StringTable.J1xn0ktl0sW(225682),
			Localization4.StringTable.J1xn0ktl0sW(225722),
			Localization4.StringTable.J1xn0ktl0sW(225764),
			Localization4.StringTable.J1xn0ktl0sW(225810),
			Localization4.StringTable.J1xn0ktl0sW(225852),
			Localization4.StringTable.J1xn0ktl0sW(225892),
			Localization4.StringTable.J1xn0ktl0sW(225938),
			Localization4.StringTable.J1xn0ktl0sW(225984)
		};
        /// <summary>
        /// Indexed by the tens digit, with index 0 empty; index 1 uses the same string key as
        /// units[10].
        /// </summary>
        private static string[] tens = new string[10] {
			"",
			Localization4.StringTable.J1xn0ktl0sW(225162),
			Localization4.StringTable.J1xn0ktl0sW(226030),
			Localization4.StringTable.J1xn0ktl0sW(226044),
			Localization4.StringTable.J1xn0ktl0sW(226060),
			Localization4.StringTable.J1xn0ktl0sW(226080),
			Localization4.StringTable.J1xn0ktl0sW(226102),
			Localization4.StringTable.J1xn0ktl0sW(226122),
			Localization4.StringTable.J1xn0ktl0sW(226150),
			Localization4.StringTable.J1xn0ktl0sW(226178)
		};
        /// <summary>
        /// Indexed by the hundreds digit; index 0 is empty so a group below 100 gets no hundreds
        /// word.
        /// </summary>
        private static string[] hundreds = new string[10] {
			"",
			Localization4.StringTable.J1xn0ktl0sW(219242),
			Localization4.StringTable.J1xn0ktl0sW(226214),
			Localization4.StringTable.J1xn0ktl0sW(226236),
			Localization4.StringTable.J1xn0ktl0sW(226260),
			Localization4.StringTable.J1xn0ktl0sW(226286),
			Localization4.StringTable.J1xn0ktl0sW(226308),
			Localization4.StringTable.J1xn0ktl0sW(226328),
			Localization4.StringTable.J1xn0ktl0sW(226350),
			Localization4.StringTable.J1xn0ktl0sW(226372)
		};
        /// <summary>
        /// Unlike the other scales it passes false as the first argument, and its three forms use
        /// the same string.
        /// </summary>
        private static NumberConversion.DeclensionForms thousand = new NumberConversion.DeclensionForms(false, Localization4.StringTable.J1xn0ktl0sW(226394), Localization4.StringTable.J1xn0ktl0sW(226394), Localization4.StringTable.J1xn0ktl0sW(226394));
        private static NumberConversion.DeclensionForms million = new NumberConversion.DeclensionForms(true, Localization4.StringTable.J1xn0ktl0sW(219130), Localization4.StringTable.J1xn0ktl0sW(226408), Localization4.StringTable.J1xn0ktl0sW(226408));
        private static NumberConversion.DeclensionForms billion = new NumberConversion.DeclensionForms(true, Localization4.StringTable.J1xn0ktl0sW(224756), Localization4.StringTable.J1xn0ktl0sW(226428), Localization4.StringTable.J1xn0ktl0sW(226428));
        private static NumberConversion.DeclensionForms trillion = new NumberConversion.DeclensionForms(true, Localization4.StringTable.J1xn0ktl0sW(219160), Localization4.StringTable.J1xn0ktl0sW(226450), Localization4.StringTable.J1xn0ktl0sW(226450));
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string ConvertGroup(long value, NumberConversion.DeclensionForms forms, int group) {
            // Only the low three digits are spelled here; for value 2075 this gives 75.
            long digits = value % 1000L;
            // An all-zero group yields nothing, not even its scale word, so the thousands of
            // 1000000 drop out.
            if (digits == 0) {
                return "";
            }

            StringBuilder stringBuilder = new StringBuilder();
            string hundredsText = HundredsWord(forms.Male, digits);
            if (hundredsText != "") {
                stringBuilder.Append(hundredsText);
            }

            string separator = GetHundredsSeparator();
            // The separator is dropped only when the value is under 1000 and has no hundreds word;
            // at 1000 or more it is kept and any leading space is trimmed at the end.
            if (value < 1000 && hundredsText == "") {
                separator = "";
            }

            // From here digits holds just the last two digits, 0–99.
            digits %= 100;
            if (digits < 20) {
                // A zero remainder adds no separator, so 300 ends with its hundreds word. The
                // alternate "one" is used only when the forms are not male and the group equals
                // exactly 1.
                stringBuilder.Append((digits == 0 ? "" : separator) + UnitWord(forms.Male || value % 1000 != 1, digits));
            } else if (digits > 70 && digits < 80) {
                stringBuilder.Append(separator + seventies[digits - 71]);
            } else if (digits > 90 && digits < 100) {
                stringBuilder.Append(separator + nineties[digits - 91]);
            } else {
                // What reaches this point is 20–70 and 80–90; for 80 the units digit is 0, so
                // unitsText is empty and only the tens word is added.
                string tensText = TensWord(forms.Male, digits / 10);
                string unitsText = UnitWord(true, digits % 10);
                if (tensText != "" && unitsText != "") {
                    string tensSeparator = Localization4.StringTable.J1xn0ktl0sW(35020);
                    // Values ending in 1 get a different joiner, except 81; since 71 and 91 were
                    // handled above, this covers 21 to 61.
                    if (digits % 10 == 1 && digits / 10 != 8) {
                        tensSeparator = Localization4.StringTable.J1xn0ktl0sW(225014);
                    }

                    stringBuilder.Append(separator + tensText + tensSeparator + unitsText);
                } else if (tensText != "") {
                    stringBuilder.Append(separator + tensText);
                } else if (unitsText != "") {
                    stringBuilder.Append(separator + unitsText);
                }
            }

            // Only when group is 1: extra text follows a remainder of exactly 80 (e.g. 480) and
            // round hundreds above 100 (200–900); 100 itself gets none.
            if (group == 1) {
                if (digits == 80) {
                    stringBuilder.Append(Localization4.StringTable.J1xn0ktl0sW(6670));
                }

                if (digits == 0 && value % 1000 > 100) {
                    stringBuilder.Append(Localization4.StringTable.J1xn0ktl0sW(6670));
                }
            }

            stringBuilder.Append(Localization4.StringTable.J1xn0ktl0sW(5690));
            // The scale word comes from SelectForm, chosen by the value and the given forms.
            stringBuilder.Append(SelectForm(value, forms));
            if (stringBuilder.Length != 0) {
                stringBuilder.Append(Localization4.StringTable.J1xn0ktl0sW(5690));
            }

            // Removes leading spaces left when the group text starts with the separator or is
            // empty.
            return stringBuilder.ToString().TrimStart(' ');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string UnitWord(bool male, long value) {
            // The table is indexed before the gender check, so value must be 0–19 or this throws
            // IndexOutOfRangeException.
            string word = units[value];
            // Only a non-male 1 swaps in the alternate word; every other value uses the table.
            if (!male && value == 1) {
                return Localization4.StringTable.J1xn0ktl0sW(225026);
            }

            return word;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string TensWord(bool male, long value) {
            return tens[value];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string HundredsWord(bool male, long value) {
            return hundreds[value / 100];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override NumberConversion.DeclensionForms GetThousandUnit() {
            return thousand;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override NumberConversion.DeclensionForms GetMillionUnit() {
            return million;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override NumberConversion.DeclensionForms GetBillionUnit() {
            return billion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override NumberConversion.DeclensionForms GetTrillionUnit() {
            return trillion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override NumberConversion.CultureEntry GetCurrency(string currency) {
            currency = currency.ToUpper();
            // One code is redirected to the key of the first dictionary entry, so both codes share
            // that entry.
            if (currency == Localization4.StringTable.J1xn0ktl0sW(223770)) {
                currency = Localization4.StringTable.J1xn0ktl0sW(219198);
            }

            return currencies[currency];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetZeroWord() {
            return Localization4.StringTable.J1xn0ktl0sW(225036);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetMinusWord() {
            return Localization4.StringTable.J1xn0ktl0sW(225048);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetHundredsSeparator() {
            return Localization4.StringTable.J1xn0ktl0sW(225062);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static NumeralSpeller() {
            currencies = new Dictionary<string, NumberConversion.CultureEntry>();
            currencies.Add(Localization4.StringTable.J1xn0ktl0sW(219198), new NumberConversion.CultureEntry(new NumberConversion.DeclensionForms(Localization4.StringTable.J1xn0ktl0sW(219208), Localization4.StringTable.J1xn0ktl0sW(219224)), new NumberConversion.DeclensionForms(Localization4.StringTable.J1xn0ktl0sW(219242), Localization4.StringTable.J1xn0ktl0sW(219254))));
            currencies.Add(Localization4.StringTable.J1xn0ktl0sW(153564), new NumberConversion.CultureEntry(new NumberConversion.DeclensionForms(Localization4.StringTable.J1xn0ktl0sW(219268), Localization4.StringTable.J1xn0ktl0sW(219280)), new NumberConversion.DeclensionForms(Localization4.StringTable.J1xn0ktl0sW(219242), Localization4.StringTable.J1xn0ktl0sW(219254))));
            currencies.Add(Localization4.StringTable.J1xn0ktl0sW(224646), new NumberConversion.CultureEntry(new NumberConversion.DeclensionForms(Localization4.StringTable.J1xn0ktl0sW(224646), Localization4.StringTable.J1xn0ktl0sW(224646)), new NumberConversion.DeclensionForms(Localization4.StringTable.J1xn0ktl0sW(224728), Localization4.StringTable.J1xn0ktl0sW(224728))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NumeralSpeller() {
        }
    }
}
