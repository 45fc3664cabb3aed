using System.Collections.Generic;
using FastReport.Utils;

namespace FastReport.Code
{
    /// <summary>
    /// Finds the bracketed expressions of report texts.
    /// </summary>
    public static class CodeUtils
    {
        private static bool At(FastString text, int index, string s)
        {
            if (index + s.Length > text.Length)
                return false;
            for (int i = 0; i < s.Length; i++)
            {
                if (text[index + i] != s[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the next expression from args.StartIndex; brackets nest, and with skipStrings set,
        /// brackets in quoted strings of the expression don't count. Sets StartIndex to the opening
        /// bracket, EndIndex after the closing one and FoundText; returns the expression, or null.
        /// </summary>
        public static string GetExpression(FindTextArgs args, bool skipStrings)
        {
            FastString text = args.Text;
            int start = args.StartIndex;
            while (start < text.Length && !At(text, start, args.OpenBracket))
                start++;
            if (start >= text.Length)
                return null;
            int depth = 0;
            bool inString = false;
            for (int i = start; i < text.Length; i++)
            {
                if (skipStrings && text[i] == '"')
                    inString = !inString;
                if (inString)
                    continue;
                if (At(text, i, args.OpenBracket))
                {
                    depth++;
                    i += args.OpenBracket.Length - 1;
                }
                else if (At(text, i, args.CloseBracket))
                {
                    depth--;
                    if (depth == 0)
                    {
                        args.StartIndex = start;
                        args.EndIndex = i + args.CloseBracket.Length;
                        args.FoundText = text.Substring(start + args.OpenBracket.Length, i - start - args.OpenBracket.Length);
                        return args.FoundText;
                    }
                    i += args.CloseBracket.Length - 1;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns all expressions of the text.
        /// </summary>
        public static List<string> GetExpressions(string text, string openBracket, string closeBracket)
        {
            List<string> result = new List<string>();
            FindTextArgs args = new FindTextArgs();
            args.Text = new FastString(text);
            args.OpenBracket = openBracket;
            args.CloseBracket = closeBracket;
            string expression;
            while ((expression = GetExpression(args, true)) != null)
            {
                result.Add(expression);
                args.StartIndex = args.EndIndex;
            }
            return result;
        }

        /// <summary>
        /// Determines whether args.StartIndex is inside an expression (an opening bracket before it is not closed).
        /// </summary>
        public static bool IsNewCodeBlock(FindTextArgs args)
        {
            int depth = 0;
            for (int i = 0; i < args.StartIndex && i < args.Text.Length; i++)
            {
                if (At(args.Text, i, args.OpenBracket))
                    depth++;
                else if (At(args.Text, i, args.CloseBracket) && depth > 0)
                    depth--;
            }
            return depth > 0;
        }
    }
}
