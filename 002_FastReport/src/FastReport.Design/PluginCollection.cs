using System.Collections.Generic;
using System.Windows.Forms;

namespace FastReport.Design
{
    /// <summary>
    /// Holds the designer's plug-ins and passes the designer's notifications to each of them.
    /// </summary>
    public class PluginCollection : List<IDesignerPlugin>
    {
        private readonly Designer designer;

        /// <summary>
        /// Finds a plug-in by its name.
        /// </summary>
        public IDesignerPlugin Find(string name)
        {
            foreach (IDesignerPlugin plugin in this)
                if (plugin.PluginName == name)
                    return plugin;
            return null;
        }

        /// <summary>
        /// Calls SelectionChanged of each plug-in but the initiator.
        /// </summary>
        public void SelectionChanged(IDesignerPlugin initiator)
        {
            foreach (IDesignerPlugin plugin in ToArray())
                if (plugin != initiator)
                    plugin.SelectionChanged();
        }

        /// <summary>
        /// Calls UpdateContent of each plug-in.
        /// </summary>
        public void UpdateContent()
        {
            foreach (IDesignerPlugin plugin in ToArray())
                plugin.UpdateContent();
        }

        /// <summary>
        /// Locks each plug-in.
        /// </summary>
        public void Lock()
        {
            foreach (IDesignerPlugin plugin in ToArray())
                plugin.Lock();
        }

        /// <summary>
        /// Unlocks each plug-in.
        /// </summary>
        public void Unlock()
        {
            foreach (IDesignerPlugin plugin in ToArray())
                plugin.Unlock();
        }

        /// <summary>
        /// Saves the state of each plug-in.
        /// </summary>
        public void SaveState()
        {
            foreach (IDesignerPlugin plugin in ToArray())
                plugin.SaveState();
        }

        /// <summary>
        /// Restores the state of each plug-in.
        /// </summary>
        public void RestoreState()
        {
            foreach (IDesignerPlugin plugin in ToArray())
                plugin.RestoreState();
        }

        /// <summary>
        /// Localizes each plug-in.
        /// </summary>
        public void Localize()
        {
            foreach (IDesignerPlugin plugin in ToArray())
                plugin.Localize();
        }

        /// <summary>
        /// Applies the UI style to each plug-in.
        /// </summary>
        public void UpdateUIStyle()
        {
            foreach (IDesignerPlugin plugin in ToArray())
                plugin.UpdateUIStyle();
        }

        /// <summary>
        /// Updates the DPI-dependent sizes of each plug-in that is a control.
        /// </summary>
        public void UpdateDpiDependencies(object sender)
        {
            foreach (IDesignerPlugin plugin in ToArray())
                if (plugin != sender && plugin is DesignerControls.DesignerControlBase)
                    (plugin as DesignerControls.DesignerControlBase).UpdateDpiDependencies();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginCollection"/> class.
        /// </summary>
        public PluginCollection(Designer designer)
        {
            this.designer = designer;
        }
    }
}
