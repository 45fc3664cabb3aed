using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// The base of the program's windows: localized, and sized for the screen's DPI.
    /// </summary>
    public class BaseForm : Form
    {
        private FastReport.Design.StorageService storage;

        /// <summary>
        /// Gets the settings storage of the window.
        /// </summary>
        protected FastReport.Design.StorageService Storage
        {
            get
            {
                if (storage == null)
                    storage = new FastReport.Design.StorageService("Forms," + Name, this);
                return storage;
            }
        }

        /// <summary>
        /// Sets the texts of the window from the locale.
        /// </summary>
        public virtual void Localize()
        {
        }

        /// <summary>
        /// Updates the sizes and images that depend on the screen's DPI.
        /// </summary>
        public virtual void UpdateDpiDependencies()
        {
            Font = UIUtils.LogicalToDevice(this, DrawUtils.DefaultFont, false);
        }

        /// <summary>
        /// Returns the program's icon with the given index.
        /// </summary>
        public System.Drawing.Bitmap GetImage(int index)
        {
            return Res.GetImage(index, UIUtils.Dpi(this));
        }

        /// <summary>
        /// Returns the program's icons as an image list.
        /// </summary>
        public ImageList GetImages()
        {
            return Res.GetImages(UIUtils.Dpi(this));
        }
    }
}
