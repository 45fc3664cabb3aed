// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>A tab of a tab strip.</summary>
    public class TabItem : Component
    {
        private string text = "";
        private Image image;
        private bool visible = true;
        internal TabStrip strip;
        internal Rectangle bounds { get; set; }

        /// <summary>Gets or sets the text.</summary>
        public string Text
        {
            get { return text; }
            set { text = value ?? ""; Changed(); }
        }

        /// <summary>Gets or sets the image.</summary>
        public Image Image
        {
            get { return image; }
            set { image = value; Changed(); }
        }

        /// <summary>Gets or sets whether the tab is shown.</summary>
        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed(); }
        }

        /// <summary>Gets or sets user data.</summary>
        public object Tag { get; set; }

        /// <summary>Gets or sets the control shown while the tab is selected (in a TabControl).</summary>
        public Control AttachedControl { get; set; }

        /// <summary>Gets whether the mouse is over the tab.</summary>
        public bool IsMouseOver
        {
            get { return strip != null && strip.hot == this; }
        }

        private void Changed()
        {
            if (strip != null)
                strip.Invalidate();
        }
    }
}
