namespace Parsing.Rules
{
    /// <summary>
    /// The string hash that string switches are computed with (32-bit FNV-1a).
    /// </summary>
    internal static class StringHasher
    {
        /// <summary>
        /// Returns the 32-bit FNV-1a hash of the string's characters.
        /// </summary>
        public static uint ComputeStringHash(string s)
        {
            uint hash = 2166136261;
            if (s != null)
            {
                foreach (char c in s)
                    hash = unchecked((c ^ hash) * 16777619);
            }
            return hash;
        }
    }
}
