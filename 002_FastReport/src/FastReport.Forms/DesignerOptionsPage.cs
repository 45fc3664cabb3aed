using System.Windows.Forms;

namespace FastReport.Forms
{
    /// <summary>
    /// A page of the designer's Options dialog, given by a plug-in.
    /// </summary>
    public class DesignerOptionsPage : Form
    {
        /// <summary>The page's tabs.</summary>
        protected TabControl OptionsTabs;
        /// <summary>The first tab.</summary>
        protected TabPage GeneralTab;

        /// <summary>
        /// Gets or sets a value indicating whether the changes take effect after the designer restarts.
        /// </summary>
        public bool RestartRequired { get; set; }

        /// <summary>
        /// Updates the sizes that depend on the screen's DPI.
        /// </summary>
        public virtual void UpdateDpiDependencies()
        {
        }

        /// <summary>
        /// Loads the page's settings into its controls.
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// Saves the page's settings when the dialog closes with OK.
        /// </summary>
        public virtual void Done(DialogResult result)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerOptionsPage"/> class.
        /// </summary>
        public DesignerOptionsPage()
        {
            OptionsTabs = new TabControl();
            GeneralTab = new TabPage();
            OptionsTabs.Dock = DockStyle.Fill;
            OptionsTabs.Controls.Add(GeneralTab);
            Controls.Add(OptionsTabs);
        }
    }
}
