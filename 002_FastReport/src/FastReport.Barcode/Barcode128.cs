using System;
using System.Text;

namespace FastReport.Barcode
{
    /// <summary>
    /// The Code 128 barcode.
    /// </summary>
    public class Barcode128 : LinearBarcodeBase
    {
        /// <summary>
        /// Gets or sets whether the code sets are chosen automatically.
        /// </summary>
        public bool AutoEncode { get; set; } = true;

        /// <summary>
        /// Indexed by Code 128 symbol value, 0 to 106. Index 104 is Start B and index 106 is the
        /// stop pattern.
        /// </summary>
        private static readonly string[] patterns =
        {
            "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
            "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
            "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
            "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
            "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
            "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
            "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
            "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
            "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
            "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
            "114131", "311141", "411131", "211412", "211214", "211232", "2331112"
        };

        /// <summary>
        /// Returns the bars of the data in code set B (start, the characters, the check character, stop).
        /// </summary>
        internal override string GetPattern()
        {
            StringBuilder result = new StringBuilder(patterns[104]);
            int sum = 104;
            for (int i = 0; i < Text.Length; i++)
            {
                // Code set B maps characters 32 to 127 onto values 0 to 95. For example, 'A' (65)
                // becomes 33.
                int value = Text[i] - 32;
                if (value < 0 || value > 95)
                    throw new FormatException("The character at position " + i + " cannot be encoded in code set B.");
                result.Append(patterns[value]);
                // The weight is the character's 1-based position; the start symbol counts once
                // with weight 1. For example, "AB" gives 104 + 1*33 + 2*34 = 205.
                sum += (i + 1) * value;
            }
            // The check symbol is sum mod 103. For "AB", 205 % 103 = 102. Empty text gives 104 %
            // 103 = 1.
            return result.Append(patterns[sum % 103]).Append(patterns[106]).ToString();
        }
    }
}
