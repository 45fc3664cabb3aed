using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// The dialog that shows JSON text.
    /// </summary>
    public class JsonViewerDialog : Form
    {
        private TextBox textBox;
        private Button btnCopy;

        /// <summary>
        /// Shows the text.
        /// </summary>
        public void LoadText(string text)
        {
            textBox.Text = text;
        }

        /// <summary>
        /// Enables the buttons that need text.
        /// </summary>
        public void UpdateButtons()
        {
            btnCopy.Enabled = textBox.TextLength > 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonViewerDialog"/> class.
        /// </summary>
        public JsonViewerDialog()
        {
            Text = Res.Get("Forms,JsonViewer");
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(600, 400);
            textBox = new TextBox();
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            textBox.Dock = DockStyle.Fill;
            btnCopy = new Button();
            btnCopy.Text = Res.Get("Forms,JsonViewer,Copy");
            btnCopy.Dock = DockStyle.Bottom;
            btnCopy.Click += delegate { Clipboard.SetText(textBox.Text); };
            Controls.AddRange(new Control[] { textBox, btnCopy });
        }
    }
}
