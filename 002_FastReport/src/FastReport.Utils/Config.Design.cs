using System.IO;
using FastReport.Design;

namespace FastReport.Utils
{
    public static partial class Config
    {
        private static readonly ReportDesignerSettings designerSettings = new ReportDesignerSettings();

        /// <summary>
        /// Gets the designer's settings and events.
        /// </summary>
        public static ReportDesignerSettings DesignerSettings
        {
            get { return designerSettings; }
        }

        /// <summary>
        /// Gets the folder of the designer's autosave files.
        /// </summary>
        public static string AutoSaveFolder
        {
            get { return Path.Combine(Folder, "AutoSave"); }
        }

        /// <summary>
        /// Gets the autosaved report.
        /// </summary>
        public static string AutoSaveFile
        {
            get { return Path.Combine(AutoSaveFolder, "autosave.frx"); }
        }

        /// <summary>
        /// Gets the file holding the autosaved report's original file name.
        /// </summary>
        public static string AutoSaveFileName
        {
            get { return Path.Combine(AutoSaveFolder, "autosave.txt"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ribbon is shown expanded.
        /// </summary>
        public static bool ShowRibbon
        {
            get { return Root.FindItem("Designer").GetProp("ShowRibbon") != "False"; }
            set { Root.FindItem("Designer").SetProp("ShowRibbon", value ? "True" : "False"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the designer's shortcut keys are off.
        /// </summary>
        public static bool DisableHotkeys
        {
            get { return Root.FindItem("Designer").GetProp("DisableHotkeys") == "True"; }
            set { Root.FindItem("Designer").SetProp("DisableHotkeys", value ? "True" : "False"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a new text object gets the format last applied.
        /// </summary>
        public static bool ApplyLastFormat { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the designer has a welcome window.
        /// </summary>
        public static bool WelcomeEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the welcome window is shown when the designer starts.
        /// </summary>
        public static bool WelcomeShowOnStartup
        {
            get { return Root.FindItem("Designer").GetProp("WelcomeShowOnStartup") != "False"; }
            set { Root.FindItem("Designer").SetProp("WelcomeShowOnStartup", value ? "True" : "False"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the designer shows the ribbon (else menus and toolbars).
        /// </summary>
        public static bool UseRibbon
        {
            get { return Root.FindItem("Designer").GetProp("UseRibbon") != "False"; }
            set { Root.FindItem("Designer").SetProp("UseRibbon", value ? "True" : "False"); }
        }
    }
}
