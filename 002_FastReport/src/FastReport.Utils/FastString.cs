using System.Text;

namespace FastReport.Utils
{
    /// <summary>
    /// A growing string, edited in place.
    /// </summary>
    public class FastString
    {
        private StringBuilder sb;

        /// <summary>
        /// Gets the length.
        /// </summary>
        public int Length
        {
            get { return sb.Length; }
        }

        /// <summary>
        /// Gets a character.
        /// </summary>
        public char this[int index]
        {
            get { return sb[index]; }
        }

        /// <summary>
        /// Appends a string.
        /// </summary>
        public FastString Append(string value)
        {
            sb.Append(value);
            return this;
        }

        /// <summary>
        /// Appends a character.
        /// </summary>
        public FastString Append(char value)
        {
            sb.Append(value);
            return this;
        }

        /// <summary>
        /// Appends the text of a value.
        /// </summary>
        public FastString Append(object value)
        {
            sb.Append(value);
            return this;
        }

        /// <summary>
        /// Appends a string and a line break.
        /// </summary>
        public FastString AppendLine(string value)
        {
            sb.AppendLine(value);
            return this;
        }

        /// <summary>
        /// Appends a line break.
        /// </summary>
        public FastString AppendLine()
        {
            sb.AppendLine();
            return this;
        }

        /// <summary>
        /// Appends a formatted string.
        /// </summary>
        public FastString AppendFormat(string format, params object[] args)
        {
            sb.AppendFormat(format, args);
            return this;
        }

        /// <summary>
        /// Inserts a string.
        /// </summary>
        public FastString Insert(int index, string value)
        {
            sb.Insert(index, value);
            return this;
        }

        /// <summary>
        /// Removes characters.
        /// </summary>
        public FastString Remove(int index, int length)
        {
            sb.Remove(index, length);
            return this;
        }

        /// <summary>
        /// Returns a part of the string.
        /// </summary>
        public string Substring(int index, int length)
        {
            return sb.ToString(index, length);
        }

        /// <summary>
        /// Returns the string.
        /// </summary>
        public override string ToString()
        {
            return sb.ToString();
        }

        /// <summary>
        /// Initializes an empty string.
        /// </summary>
        public FastString()
        {
            sb = new StringBuilder();
        }

        /// <summary>
        /// Initializes a string with the given text.
        /// </summary>
        public FastString(string value)
        {
            sb = new StringBuilder(value);
        }
    }
}
