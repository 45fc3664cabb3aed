using System.Windows.Forms;
using FastReport.Forms;
using FastReport.Utils;

namespace ReportBrowserDialogs
{
    /// <summary>
    /// Asks for the name of a new cloud folder or the new name of a file.
    /// </summary>
    internal class NameDialog : BaseDialogForm
    {
        /// <summary>What the name is asked for.</summary>
        public enum DialogMode
        {
            /// <summary>Renaming a file or folder</summary>
            Rename,

            /// <summary>Making a folder</summary>
            CreateFolder
        }

        private readonly TextBox textBox = new TextBox();

        /// <summary>Gets the name typed, or null when the dialog was cancelled.</summary>
        public string ResultName { get; private set; }

        /// <summary>Initializes a new instance of the <see cref="NameDialog"/> class.</summary>
        public NameDialog(DialogMode mode)
        {
            MyRes res = new MyRes("CloudBrowser");
            Text = res.Get(mode == DialogMode.Rename ? "Rename" : "NewFolder");
            ClientSize = new System.Drawing.Size(300, 75);
            textBox.SetBounds(12, 12, 276, 20);
            btnOk.Location = new System.Drawing.Point(132, 42);
            btnCancel.Location = new System.Drawing.Point(213, 42);
            Controls.Add(textBox);
            btnOk.Click += (s, e) => ResultName = textBox.Text;
        }

        /// <summary>Sets the name shown.</summary>
        public void SetName(string name)
        {
            textBox.Text = name;
        }
    }
}
