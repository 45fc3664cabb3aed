using FastReport.Design.ToolWindows;

namespace FastReport.Design
{
    partial class Designer
    {
        private PropertiesWindow propertiesWindow;

        /// <summary>
        /// Gets the "Properties" tool window.
        /// </summary>
        public PropertiesWindow PropertiesWindow
        {
            get
            {
                InitToolWindows();
                return propertiesWindow;
            }
        }

        /// <summary>
        /// Creates the tool windows and adds them to the plugins, once.
        /// </summary>
        public void InitToolWindows()
        {
            if (propertiesWindow != null)
                return;
            propertiesWindow = new PropertiesWindow(this);
            Plugins.AddRange(new IDesignerPlugin[] { propertiesWindow });
        }
    }
}
