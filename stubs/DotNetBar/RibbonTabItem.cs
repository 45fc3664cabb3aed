// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>A ribbon tab: checking it shows its panel.</summary>
    public class RibbonTabItem : ButtonItem
    {
        private RibbonPanel panel;

        /// <summary>Gets or sets the panel shown while the tab is checked.</summary>
        public RibbonPanel Panel
        {
            get { return panel; }
            set { panel = value; UpdateRibbon(); }
        }

        /// <inheritdoc/>
        public override void PerformClick()
        {
            Checked = true;
            RaiseClick();
        }

        internal override void OnCheckedChanged()
        {
            if (Checked)
            {
                RibbonControl ribbon = ContainerControl as RibbonControl;
                if (ribbon != null)
                    ribbon.Select(this);
            }
            UpdateRibbon();
        }

        private void UpdateRibbon()
        {
            RibbonControl ribbon = ContainerControl as RibbonControl;
            if (ribbon != null)
                ribbon.UpdatePanels();
        }
    }
}
