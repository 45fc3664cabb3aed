using System;
using System.Globalization;
using System.Text;

namespace FastReport.Export.Hpgl.Commands
{
    /// <summary>
    /// An HPGL instruction: its two-letter mnemonic and its numbers, or the text of a label.
    /// </summary>
    public class HpglCommand
    {
        /// <summary>Gets the mnemonic ("PU", "PD", "LB"...).</summary>
        public string Name { get; private set; }

        /// <summary>Gets the numbers of the instruction.</summary>
        public float[] Parameters { get; private set; }

        /// <summary>Gets the text of a label instruction.</summary>
        public string Text { get; private set; }

        /// <summary>
        /// Returns the instruction as written to the file: "PD10.5,20;", labels ended by ETX.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(Name);
            if (Text != null)
                return sb.Append(Text).Append('\x03').ToString();
            for (int i = 0; i < Parameters.Length; i++)
            {
                if (i > 0)
                    sb.Append(',');
                sb.Append(Math.Round(Parameters[i], 2).ToString(CultureInfo.InvariantCulture));
            }
            return sb.Append(';').ToString();
        }

        /// <summary>
        /// Creates an instruction with numbers.
        /// </summary>
        public HpglCommand(string name, params float[] parameters)
        {
            Name = name;
            Parameters = parameters;
        }

        /// <summary>
        /// Creates a label instruction.
        /// </summary>
        public HpglCommand(string name, string text)
        {
            Name = name;
            Text = text;
            Parameters = new float[0];
        }
    }
}
