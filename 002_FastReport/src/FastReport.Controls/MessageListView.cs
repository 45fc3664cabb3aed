using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Controls
{
    /// <summary>
    /// The list of error and warning messages.
    /// </summary>
    public class MessageListView : ListView
    {
        /// <summary>
        /// Applies the UI style to the list.
        /// </summary>
        public void SetUIStyle(UIStyle style)
        {
            BackColor = style == UIStyle.Office2007Black ? UIStyleUtils.GetControlColor(style) : System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageListView"/> class.
        /// </summary>
        public MessageListView()
        {
            DoubleBuffered = true;
        }
    }
}
