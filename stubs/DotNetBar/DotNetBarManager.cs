// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// Manages the toolbars of a form: they are docked in its top dock site.
    /// </summary>
    public class DotNetBarManager : Component
    {
        /// <summary>Handles the PopupOpen event.</summary>
        public delegate void PopupOpenEventHandler(object sender, PopupOpenEventArgs e);

        /// <summary>Handles the LocalizeString event.</summary>
        public delegate void LocalizeStringEventHandler(object sender, LocalizeEventArgs e);

        private readonly DockSite topDockSite = new DockSite();
        private bool suspended;

        /// <summary>Gets the dock site at the top of the form.</summary>
        public DockSite ToolbarTopDockSite
        {
            get { return topDockSite; }
        }

        /// <summary>Gets or sets the style of the bars.</summary>
        public eDotNetBarStyle Style { get; set; }

        /// <summary>Gets or sets whether the layout of the bars is held back.</summary>
        public bool SuspendLayout
        {
            get { return suspended; }
            set
            {
                if (value == suspended)
                    return;
                suspended = value;
                if (value)
                    topDockSite.SuspendLayout();
                else
                    topDockSite.ResumeLayout(true);
            }
        }

        /// <summary>Gets the bars docked in the dock sites.</summary>
        public List<Bar> Bars
        {
            get
            {
                List<Bar> bars = new List<Bar>();
                foreach (Control control in topDockSite.Controls)
                {
                    if (control is Bar)
                        bars.Add((Bar)control);
                }
                return bars;
            }
        }
    }
}
