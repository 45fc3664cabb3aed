using System;
using CatalogCore;
using ExtendedCatalog;
using Localization;
using NumberSpelling.Russian;
using NumberSpelling.Primary;
using NumberSpelling.Variants;
using NumberToWords;
using NumberWords;
using NumberConversion;

namespace FastReport
{
    /// <summary>
    /// Report functions that write numbers and amounts in words and numbers as Roman numerals.
    /// </summary>
    public static class StdFunctions
    {
        /// <summary>
        /// All ToWords variants share this helper. Each call gets a fresh converter for its
        /// language, so nothing is shared between calls.
        /// </summary>
        private static string Words(NumberConverterBase converter, object value, string currencyName)
        {
            // A numeric value or numeric string is converted, strings using the current culture.
            // Null becomes 0. Other text throws FormatException, and a double beyond decimal range
            // throws OverflowException.
            decimal number = Convert.ToDecimal(value);
            // Only a null currency name gives plain number words. Any other name, even an empty
            // one, goes to ConvertCurrency.
            return currencyName == null ? converter.ConvertNumber(number) : converter.ConvertCurrency(number, currencyName);
        }

        /// <summary>Writes a number in English words.</summary>
        public static string ToWords(object value) => Words(new CatalogBase(), value, null);

        /// <summary>Writes an amount in English words with the names of a currency (USD, EUR, CZK).</summary>
        public static string ToWords(object value, string currencyName) => Words(new CatalogBase(), value, currencyName);

        /// <summary>Writes a number in British English words (long scale).</summary>
        public static string ToWordsEnGb(object value) => Words(new RegionalCatalog(), value, null);

        /// <summary>Writes an amount in British English words with the names of a currency.</summary>
        public static string ToWordsEnGb(object value, string currencyName) => Words(new RegionalCatalog(), value, currencyName);

        /// <summary>Writes a number in Indian English words (lakh, crore).</summary>
        public static string ToWordsIn(object value) => Words(new NumberSpelling.NumberWordsConverter(), value, null);

        /// <summary>Writes an amount in Indian English words with the names of a currency (INR, USD, EUR).</summary>
        public static string ToWordsIn(object value, string currencyName) => Words(new NumberSpelling.NumberWordsConverter(), value, currencyName);

        /// <summary>Writes a number in Russian words.</summary>
        public static string ToWordsRu(object value) => Words(new LanguageResources(), value, null);

        /// <summary>Writes an amount in Russian words with the names of a currency (RUB, UAH, EUR, USD, ...).</summary>
        public static string ToWordsRu(object value, string currencyName) => Words(new LanguageResources(), value, currencyName);

        /// <summary>Writes a number in Ukrainian words.</summary>
        public static string ToWordsUkr(object value) => Words(new SlavicLocale(), value, null);

        /// <summary>Writes an amount in Ukrainian words with the names of a currency (UAH, RUB, EUR, USD).</summary>
        public static string ToWordsUkr(object value, string currencyName) => Words(new SlavicLocale(), value, currencyName);

        /// <summary>Writes a number in French words.</summary>
        public static string ToWordsFr(object value) => Words(new NumeralSpeller(), value, null);

        /// <summary>Writes an amount in French words with the names of a currency (USD, EUR, CZK).</summary>
        public static string ToWordsFr(object value, string currencyName) => Words(new NumeralSpeller(), value, currencyName);

        /// <summary>Writes a number in Spanish words.</summary>
        public static string ToWordsEs(object value) => Words(new NumberWordsSecondary(), value, null);

        /// <summary>Writes an amount in Spanish words with the names of a currency (EUR, USD).</summary>
        public static string ToWordsEs(object value, string currencyName) => Words(new NumberWordsSecondary(), value, currencyName);

        /// <summary>Writes a number in Persian words.</summary>
        public static string ToWordsPersian(object value) => Words(new NumberWordsPrimary(), value, null);

        /// <summary>Writes an amount in Persian words with the names of a currency (EUR, USD, IQD).</summary>
        public static string ToWordsPersian(object value, string currencyName) => Words(new NumberWordsPrimary(), value, currencyName);

        /// <summary>Writes a number in Czech words.</summary>
        public static string ToWordsCz(object value) => Words(new NumberToWordsConverter(), value, null);

        /// <summary>Writes an amount in Czech words with the names of a currency (CZK, EUR, RUR).</summary>
        public static string ToWordsCz(object value, string currencyName) => Words(new NumberToWordsConverter(), value, currencyName);

        /// <summary>Writes a number from 1 to 3998 as a Roman numeral.</summary>
        public static string ToRoman(object value) => RomanNumerals.NumberSpeller.ToWords(Convert.ToInt32(value));
    }
}
