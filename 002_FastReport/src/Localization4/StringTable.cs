using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Localization4
{
    /// <summary>
    /// The program's string table: entries of the embedded StringTable.txt, looked up by number.
    /// </summary>
    public static class StringTable
    {
        private static Dictionary<int, string> table;

        /// <summary>
        /// Returns the string with the given number.
        /// </summary>
        public static string J1xn0ktl0sW(int n)
        {
            if (table == null)
                table = Load();
            string result;
            if (!table.TryGetValue(n, out result))
                throw new KeyNotFoundException("StringTable has no entry " + n.ToString(CultureInfo.InvariantCulture));
            return result;
        }

        /// <summary>
        /// Returns the string with the given number.
        /// </summary>
        public static string Get(int n)
        {
            return J1xn0ktl0sW(n);
        }

        /// <summary>
        /// Returns the string with the given number.
        /// </summary>
        public static string GetString(int n)
        {
            return J1xn0ktl0sW(n);
        }

        private static Dictionary<int, string> Load()
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            using (Stream stream = typeof(StringTable).Assembly.GetManifestResourceStream("Localization4.StringTable.txt"))
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int tab = line.IndexOf('\t');
                    if (tab < 0)
                        continue;
                    result[int.Parse(line.Substring(0, tab), CultureInfo.InvariantCulture)] = Unescape(line.Substring(tab + 1));
                }
            }
            return result;
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
