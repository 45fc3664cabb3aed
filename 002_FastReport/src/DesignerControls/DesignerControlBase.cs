using System.Windows.Forms;
using FastReport.Design;

namespace DesignerControls
{
    /// <summary>
    /// The base of the designer's own controls that are plug-ins (the pages panel, the page designers).
    /// </summary>
    public class DesignerControlBase : UserControl, IDesignerPlugin
    {
        /// <summary>
        /// Gets the designer.
        /// </summary>
        public Designer Designer { get; protected set; }

        /// <inheritdoc/>
        public virtual string PluginName
        {
            // Defaults to the control's Name, so two plug-ins with the same Name report the same
            // plug-in name.
            get { return Name; }
        }

        /// <summary>
        /// Gets the control that holds the content.
        /// </summary>
        public Control GetContainer()
        {
            // The control itself is the container. Subclasses add their content to it directly.
            return this;
        }

        /// <inheritdoc/>
        public virtual void SaveState()
        {
        }

        /// <inheritdoc/>
        public virtual void RestoreState()
        {
        }

        /// <inheritdoc/>
        public virtual void SelectionChanged()
        {
        }

        /// <inheritdoc/>
        public virtual void UpdateContent()
        {
        }

        /// <inheritdoc/>
        public virtual void Lock()
        {
        }

        /// <inheritdoc/>
        public virtual void Unlock()
        {
            // Unlocking refreshes the content so that changes made while locked show up. An
            // override that skips the base call loses this.
            UpdateContent();
        }

        /// <inheritdoc/>
        public virtual void Localize()
        {
        }

        /// <inheritdoc/>
        public virtual FastReport.Forms.DesignerOptionsPage GetOptionsPage()
        {
            // Null means this control adds no options page.
            return null;
        }

        /// <inheritdoc/>
        public virtual void UpdateUIStyle()
        {
        }

        /// <summary>
        /// Updates the sizes that depend on the screen's DPI.
        /// </summary>
        public virtual void UpdateDpiDependencies()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerControlBase"/> class.
        /// </summary>
        public DesignerControlBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerControlBase"/> class for the designer.
        /// </summary>
        public DesignerControlBase(Designer designer)
        {
            // Designer is set only here. The parameterless constructor leaves it null.
            Designer = designer;
        }
    }
}
