using System;
using System.Windows.Forms;

namespace FastReport
{
    /// <summary>
    /// The program's start: the report designer.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Creates a report, loads the .frx file named on the command line if any, and opens the designer.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Report report = new Report();
            if (args.Length > 0)
                report.Load(args[0]);
            report.Design();
        }
    }
}
