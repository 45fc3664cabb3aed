using System;
using System.Globalization;
using System.IO;

namespace FastReport.Utils
{
    /// <summary>
    /// Holds the program settings, kept in the FastReport.config XML file.
    /// </summary>
    public static partial class Config
    {
        private static XmlDocument doc;
        private static string folder;

        /// <summary>
        /// Gets or sets the folder that holds the settings file. By default it is the FASTREPORT_CONFIG_FOLDER
        /// environment variable, or the FastReport folder of the user's local application data.
        /// </summary>
        public static string Folder
        {
            get
            {
                if (String.IsNullOrEmpty(folder))
                {
                    folder = Environment.GetEnvironmentVariable("FASTREPORT_CONFIG_FOLDER");
                    if (String.IsNullOrEmpty(folder))
                        folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FastReport");
                }
                return folder;
            }
            set
            {
                folder = value;
                doc = null;
            }
        }

        /// <summary>
        /// Gets the full name of the settings file.
        /// </summary>
        public static string FileName
        {
            get { return Path.Combine(Folder, "FastReport.config"); }
        }

        /// <summary>
        /// Gets the root item of the settings, loading the file on first use.
        /// </summary>
        public static XmlItem Root
        {
            get
            {
                if (doc == null)
                {
                    doc = new XmlDocument();
                    if (File.Exists(FileName))
                    {
                        try
                        {
                            doc.Load(FileName);
                        }
                        catch (Exception)
                        {
                            doc = new XmlDocument();
                        }
                    }
                    doc.Root.Name = "Config";
                }
                return doc.Root;
            }
        }

        /// <summary>
        /// Gets the folder of the running program.
        /// </summary>
        public static string ApplicationFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// Gets or sets whether the program runs without a desktop (no registry, no user interface).
        /// </summary>
        public static bool WebMode { get; set; }

        /// <summary>
        /// Gets the invariant English culture.
        /// </summary>
        public static CultureInfo EngCultureInfo
        {
            get { return CultureInfo.GetCultureInfo("en-US"); }
        }

        /// <summary>
        /// Gets or sets the icon pack number.
        /// </summary>
        public static int IconPack
        {
            get
            {
                int result;
                int.TryParse(Root.FindItem("Designer").GetProp("IconPack"), out result);
                return result;
            }
            set { Root.FindItem("Designer").SetProp("IconPack", value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// Gets or sets whether the user interface is right-to-left.
        /// </summary>
        public static bool RightToLeft
        {
            get { return Root.FindItem("Designer").GetProp("RightToLeft") == "True"; }
            set { Root.FindItem("Designer").SetProp("RightToLeft", value ? "True" : "False"); }
        }

        /// <summary>
        /// Gets or sets the user interface style.
        /// </summary>
        public static UIStyle UIStyle
        {
            get
            {
                string value = Root.FindItem("Designer").GetProp("UIStyle");
                return String.IsNullOrEmpty(value) ? UIStyle.Office2007Blue : (UIStyle)Enum.Parse(typeof(UIStyle), value);
            }
            set { Root.FindItem("Designer").SetProp("UIStyle", value.ToString()); }
        }

        /// <summary>
        /// Writes the settings to the settings file.
        /// </summary>
        public static void SaveSettings()
        {
            if (WebMode)
                return;
            Directory.CreateDirectory(Folder);
            XmlItem root = Root;
            doc.Save(FileName);
        }
    }
}
