using System.Windows.Forms;

namespace PreviewControls
{
    /// <summary>
    /// A button of the image preview's status bar.
    /// </summary>
    public class PreviewToolButton : ToolStripButton
    {
    }
}
