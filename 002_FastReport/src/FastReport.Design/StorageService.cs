using System;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Design
{
    /// <summary>
    /// Keeps a designer part's settings in the config file.
    /// </summary>
    public partial class StorageService
    {
        private string path;
        private Control control;

        private XmlItem Root
        {
            get
            {
                XmlItem item = Config.Root;
                foreach (string name in path.Split(','))
                    item = item.FindItem(name);
                return item;
            }
        }

        /// <summary>
        /// Stores a size measured on the control's screen, in 96-dpi units.
        /// </summary>
        public void SetDip(string key, int value)
        {
            Root.SetProp(key, ((int)Math.Round(value / UIUtils.DpiMultiplier(control))).ToString());
        }

        /// <summary>
        /// Reads a size stored in 96-dpi units, limited to min..max, and returns it for the control's screen.
        /// </summary>
        public int GetDip(string key, int defaultValue, int min, int max)
        {
            int value;
            if (!int.TryParse(Root.GetProp(key), out value))
                value = defaultValue;
            value = Math.Max(min, Math.Min(max, value));
            return UIUtils.LogicalToDevice(control, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageService"/> class.
        /// </summary>
        /// <param name="path">The config section, "Designer,Name" style.</param>
        /// <param name="control">The control whose screen the sizes are for.</param>
        public StorageService(string path, Control control)
        {
            this.path = path;
            this.control = control;
        }
    }
}
