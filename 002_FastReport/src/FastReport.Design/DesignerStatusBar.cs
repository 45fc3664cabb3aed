using System.Windows.Forms;

namespace FastReport.Design
{
    /// <summary>
    /// The designer's status bar: the mouse location, the selected object's size and a text.
    /// </summary>
    public class DesignerStatusBar : StatusStrip, IDesignerPlugin
    {
        private readonly Designer designer;
        private readonly ToolStripStatusLabel location = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel size = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel distance = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel text = new ToolStripStatusLabel();

        /// <summary>
        /// Shows the mouse location, the selected object's size and its distance to the right edge.
        /// </summary>
        public void UpdateLocationAndSize(string location, string size, string distanceRight)
        {
            this.location.Text = location;
            this.size.Text = size;
            distance.Text = distanceRight;
        }

        /// <summary>
        /// Shows a text.
        /// </summary>
        public void UpdateText(string text)
        {
            this.text.Text = text;
        }

        /// <inheritdoc/>
        public string PluginName
        {
            get { return "StatusBar"; }
        }

        /// <inheritdoc/>
        public void SaveState()
        {
        }

        /// <inheritdoc/>
        public void RestoreState()
        {
        }

        /// <inheritdoc/>
        public void SelectionChanged()
        {
            ComponentBase c = designer.SelectedObjects.Count == 1 ? designer.SelectedObjects[0] as ComponentBase : null;
            UpdateText(c != null ? c.Name : "");
        }

        /// <inheritdoc/>
        public void UpdateContent()
        {
        }

        /// <inheritdoc/>
        public void Lock()
        {
        }

        /// <inheritdoc/>
        public void Unlock()
        {
            // the location and size of the previous report's objects go until the mouse moves over the new one
            UpdateLocationAndSize("", "", "");
            SelectionChanged();
        }

        /// <inheritdoc/>
        public void Localize()
        {
        }

        /// <inheritdoc/>
        public FastReport.Forms.DesignerOptionsPage GetOptionsPage()
        {
            return null;
        }

        /// <inheritdoc/>
        public void UpdateUIStyle()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerStatusBar"/> class and puts it at the bottom of the designer.
        /// </summary>
        public DesignerStatusBar(Designer designer)
        {
            this.designer = designer;
            location.AutoSize = size.AutoSize = distance.AutoSize = false;
            location.Width = size.Width = distance.Width = 120;
            text.Spring = true;
            text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            Items.AddRange(new ToolStripItem[] { location, size, distance, text });
            designer.Controls.Add(this);
        }
    }
}
