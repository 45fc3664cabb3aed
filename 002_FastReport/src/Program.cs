using System;
using System.Linq;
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
            string file = args.Length > 0 ? args[0] : null;
            if (file == null)
            {
                // "Open the last report at start": the newest file of the recent list that still exists
                DesignerEnvironment.DesignerSettings.Restore();
                if (DesignerEnvironment.DesignerSettings.RestoreOnStart)
                    file = FastReport.Utils.Config.Root.FindItem("Designer").FindItem("RecentFiles").GetProp("Files").Split('\r')
                        .FirstOrDefault(f => f != "" && System.IO.File.Exists(f));
            }
            // loaded as File > Open loads it, so a file that doesn't load shows its message and the designer starts
            if (file != null)
                FastReport.Utils.Config.DesignerSettings.DesignerLoaded += (s, e) => report.Designer.LoadReport(file, false);
            report.Design();
        }
    }
}
