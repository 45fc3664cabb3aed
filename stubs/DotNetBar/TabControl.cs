// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// A tab strip above the area that shows the attached control of the selected tab.
    /// </summary>
    public class TabControl : Control
    {
        private readonly TabStrip strip = new TabStrip();

        /// <summary>Occurs when another tab is selected.</summary>
        public event TabStrip.SelectedTabChangedEventHandler SelectedTabChanged;

        /// <summary>Creates an empty tab control.</summary>
        public TabControl()
        {
            strip.Dock = DockStyle.Top;
            strip.changed = delegate
            {
                if (strip.SelectedTab == null && strip.Tabs.Count > 0)
                    strip.SelectedTab = strip.Tabs[0];
                ShowSelected();
            };
            strip.SelectedTabChanged += delegate(object sender, TabStripTabChangedEventArgs e)
            {
                ShowSelected();
                if (SelectedTabChanged != null)
                    SelectedTabChanged(this, e);
            };
            Controls.Add(strip);
        }

        /// <summary>Gets the tabs.</summary>
        public TabsCollection Tabs
        {
            get { return strip.Tabs; }
        }

        /// <summary>Gets or sets the selected tab.</summary>
        public TabItem SelectedTab
        {
            get { return strip.SelectedTab; }
            set { strip.SelectedTab = value; }
        }

        private void ShowSelected()
        {
            foreach (TabItem tab in strip.Tabs)
            {
                if (tab.AttachedControl != null)
                    tab.AttachedControl.Visible = tab == strip.SelectedTab;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != strip)
            {
                e.Control.BringToFront();
                ShowSelected();
            }
        }
    }
}
