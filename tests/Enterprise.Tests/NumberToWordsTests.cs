using System;
using System.Collections.Generic;
using CatalogCore;
using ExtendedCatalog;
using FastReport;
using Localization;
using NumberSpelling.Russian;
using NumberSpelling.Primary;
using NumberSpelling.Variants;
using NumberToWords;
using NumberWords;
using NumberConversion;
using Xunit;

namespace Enterprise.Tests
{
    public class NumberToWordsTests
    {
        static NumberConverterBase Speller(string lang)
        {
            switch (lang)
            {
                case "en": return new CatalogBase();
                case "gb": return new RegionalCatalog();
                case "in": return new NumberSpelling.NumberWordsConverter();
                case "ru": return new LanguageResources();
                case "uk": return new SlavicLocale();
                case "fr": return new NumeralSpeller();
                case "es": return new NumberWordsSecondary();
                case "fa": return new NumberWordsPrimary();
                default: return new NumberToWordsConverter();
            }
        }

        [Fact]
        public void ReportFunctionsWriteWords()
        {
            Assert.Equal("one hundred twenty-three dollars and forty-five cents", StdFunctions.ToWords(123.45, "USD"));
            Assert.Equal("one hundred twenty-three", StdFunctions.ToWords(123));
            Assert.Equal("one milliard", StdFunctions.ToWordsEnGb(1000000000L));
            Assert.Equal("one crore rupees zero paise", StdFunctions.ToWordsIn(10000000, "INR"));
            Assert.Equal("двадцать один рубль пятьдесят копеек", StdFunctions.ToWordsRu(21.5m, "RUB"));
            Assert.Equal("дві гривні десять копійок", StdFunctions.ToWordsUkr(2.1, "UAH"));
            Assert.Equal("quatre-vingts", StdFunctions.ToWordsFr(80));
            Assert.Equal("veintiuno", StdFunctions.ToWordsEs(21));
            Assert.Equal("بیست و یک", StdFunctions.ToWordsPersian(21));
            Assert.Equal("pět korun a padesát haléř", StdFunctions.ToWordsCz(5.5, "CZK"));
            Assert.Equal("MCMXCIV", StdFunctions.ToRoman(1994));
        }

        [Theory]
        [InlineData("en", 1, "one")]
        [InlineData("en", 2, "two")]
        [InlineData("en", 5, "five")]
        [InlineData("en", 11, "eleven")]
        [InlineData("en", 21, "twenty-one")]
        [InlineData("en", 100, "one hundred")]
        [InlineData("en", 1001, "one thousand one")]
        [InlineData("en", 1000000, "one million")]
        [InlineData("en", -5, "minus five")]
        [InlineData("en", 0, "zero")]
        [InlineData("gb", 1000000000000, "one billion")]
        [InlineData("in", 21, "twenty-one")]
        [InlineData("in", 100000, "one lakh")]
        [InlineData("in", 2500000, "twenty-five lakh")]
        [InlineData("ru", 1, "один")]
        [InlineData("ru", 2, "два")]
        [InlineData("ru", 5, "пять")]
        [InlineData("ru", 11, "одиннадцать")]
        [InlineData("ru", 21, "двадцать один")]
        [InlineData("ru", 100, "сто")]
        [InlineData("ru", 1001, "одна тысяча один")]
        [InlineData("ru", 2000, "две тысячи")]
        [InlineData("ru", 1000000, "один миллион")]
        [InlineData("ru", 5000000, "пять миллионов")]
        [InlineData("ru", -5, "минус пять")]
        [InlineData("uk", 1, "один")]
        [InlineData("uk", 2, "два")]
        [InlineData("uk", 5, "п'ять")]
        [InlineData("uk", 11, "одинадцять")]
        [InlineData("uk", 21, "двадцять один")]
        [InlineData("uk", 100, "сто")]
        [InlineData("uk", 1001, "одна тисяча один")]
        [InlineData("uk", 2000, "дві тисячі")]
        [InlineData("uk", 1000000, "один мільйон")]
        [InlineData("uk", -5, "мінус п'ять")]
        [InlineData("fr", 1, "un")]
        [InlineData("fr", 2, "deux")]
        [InlineData("fr", 5, "cinq")]
        [InlineData("fr", 11, "onze")]
        [InlineData("fr", 21, "vingt et un")]
        [InlineData("fr", 71, "soixante et onze")]
        [InlineData("fr", 100, "cent")]
        [InlineData("fr", 200, "deux cents")]
        [InlineData("fr", 1001, "mille un")]
        [InlineData("fr", 21000, "vingt et un mille")]
        [InlineData("fr", 1000000, "un million")]
        [InlineData("fr", 2000000, "deux millions")]
        [InlineData("fr", -5, "moins cinq")]
        [InlineData("es", 1, "uno")]
        [InlineData("es", 2, "dos")]
        [InlineData("es", 5, "cinco")]
        [InlineData("es", 11, "once")]
        [InlineData("es", 21, "veintiuno")]
        [InlineData("es", 31, "treinta y uno")]
        [InlineData("es", 100, "cien")]
        [InlineData("es", 101, "ciento uno")]
        [InlineData("es", 1000, "mil")]
        [InlineData("es", 21000, "veintiún mil")]
        [InlineData("es", 1000000, "un millón")]
        [InlineData("es", 2000000, "dos millones")]
        [InlineData("es", -5, "menos cinco")]
        [InlineData("fa", 1, "یک")]
        [InlineData("fa", 2, "دو")]
        [InlineData("fa", 5, "پنج")]
        [InlineData("fa", 11, "یازده")]
        [InlineData("fa", 100, "صد")]
        [InlineData("fa", 121, "صد و بیست و یک")]
        [InlineData("fa", 1001, "یک هزار و یک")]
        [InlineData("fa", 1000000, "یک میلیون")]
        [InlineData("fa", -5, "منفی پنج")]
        [InlineData("cz", 1, "jedna")]
        [InlineData("cz", 2, "dvě")]
        [InlineData("cz", 5, "pět")]
        [InlineData("cz", 11, "jedenáct")]
        [InlineData("cz", 21, "dvacet jedna")]
        [InlineData("cz", 100, "sto")]
        [InlineData("cz", 5000, "pěttisíc")]
        [InlineData("cz", 1000000, "jeden milion")]
        [InlineData("cz", -5, "mínus pět")]
        public void Numbers(string lang, long number, string expected)
        {
            Assert.Equal(expected, Speller(lang).ConvertNumber(number));
        }

        [Theory]
        [InlineData("en", 1.01, "usd", "one dollar and one cent")]
        [InlineData("en", 1000, "EUR", "one thousand euros and zero cents")]
        [InlineData("en", 2.5, "$", "two dollars and fifty cents")]
        [InlineData("gb", 3.02, "CZK", "three koruny and two haléř")]
        [InlineData("in", 1.5, "INR", "one rupee fifty paise")]
        [InlineData("in", 21.05, "USD", "twenty-one dollars five cents")]
        [InlineData("ru", 2.02, "USD", "два доллара два цента")]
        [InlineData("ru", 5.21, "UAH", "пять гривен двадцать одна копейка")]
        [InlineData("ru", -1, "EUR", "минус один евро ноль евроцентов")]
        [InlineData("uk", 1.01, "UAH", "одна гривня одна копійка")]
        [InlineData("uk", 5.5, "USD", "п'ять доларів п'ятдесят центів")]
        [InlineData("fr", 1.01, "EUR", "un euro un cent")]
        [InlineData("fr", 20.8, "USD", "vingt dollars quatre-vingts cents")]
        [InlineData("es", 5.5, "EUR", "cinco euros con cincuenta céntimos")]
        [InlineData("es", 2.25, "usd", "dos dólares con veinticinco céntimos")]
        [InlineData("es", 1.21, "EUR", "un euro con veintiún céntimos")]
        [InlineData("es", 21, "USD", "veintiún dólares con cero céntimos")]
        [InlineData("fa", 10.5, "USD", "ده دلار و پنجاه سنت")]
        [InlineData("fa", 3.05, "IQD", "سه دینار و پنج فلس")]
        [InlineData("cz", 5.5, "EUR", "pět euro a padesát centy")]
        [InlineData("cz", 20, "CZK", "dvacet korun a nula haléř")]
        public void Amounts(string lang, double amount, string currency, string expected)
        {
            Assert.Equal(expected, Speller(lang).ConvertCurrency((decimal)amount, currency));
        }

        [Fact]
        public void UnknownCurrencyFails()
        {
            Assert.Throws<KeyNotFoundException>(() => StdFunctions.ToWordsRu(1, "XYZ"));
        }

        [Theory]
        [InlineData(4, "IV")]
        [InlineData(9, "IX")]
        [InlineData(14, "XIV")]
        [InlineData(1994, "MCMXCIV")]
        [InlineData(3998, "MMMCMXCVIII")]
        public void Roman(int number, string expected)
        {
            Assert.Equal(expected, StdFunctions.ToRoman(number));
        }

        [Fact]
        public void RomanOutOfRangeFails()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => StdFunctions.ToRoman(3999));
        }
    }
}
