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
        /// Creates a report, loads the .frx file named on the command line if any (else, when the designer's option says
        /// so, the last report opened), and opens the designer.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Report report = new Report();
            if (args.Length > 0)
                report.Load(args[0]);
            else
            {
                // "Open the last report at start": the newest file of the recent list that still exists
                DesignerEnvironment.DesignerSettings.Restore();
                if (DesignerEnvironment.DesignerSettings.RestoreOnStart)
                    foreach (string file in FastReport.Utils.Config.Root.FindItem("Designer").FindItem("RecentFiles").GetProp("Files").Split('\r'))
                        if (file != "" && System.IO.File.Exists(file))
                        {
                            FastReport.Utils.Config.DesignerSettings.DesignerLoaded += (s, e) => report.Designer.LoadReport(file, false);
                            break;
                        }
            }
            report.Design();
        }
    }
}
