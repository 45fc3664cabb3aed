using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A page of a report that is a dialog form shown before the report is built.
    /// </summary>
    public class DialogPage : PageBase
    {
        /// <summary>
        /// Gets the form of the dialog.
        /// </summary>
        [Browsable(false)]
        public Form Form { get; private set; }

        /// <summary>
        /// Gets or sets the title of the form.
        /// </summary>
        public string Text
        {
            get { return Form.Text; }
            set { Form.Text = value; }
        }

        /// <summary>
        /// Gets or sets the width of the form.
        /// </summary>
        public override float Width
        {
            get { return Form.Width; }
            set { Form.Width = (int)value; }
        }

        /// <summary>
        /// Gets or sets the height of the form.
        /// </summary>
        public override float Height
        {
            get { return Form.Height; }
            set { Form.Height = (int)value; }
        }

        /// <summary>
        /// Gives the dialog its default size.
        /// </summary>
        public override void SetDefaults()
        {
            Form.ClientSize = new Size(300, 200);
        }

        /// <summary>
        /// Frees the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Form.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes a dialog page.
        /// </summary>
        public DialogPage()
        {
            BaseName = "Form";
            Form = new Form();
            Form.ShowIcon = false;
            Form.ShowInTaskbar = false;
            Form.FormBorderStyle = FormBorderStyle.FixedDialog;
            Form.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
