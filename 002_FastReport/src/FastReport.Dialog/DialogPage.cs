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
        /// Gets the controls of the dialog.
        /// </summary>
        [Browsable(false)]
        public ReportComponentCollection Controls { get; private set; }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (Base c in Controls)
                list.Add(c);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is DialogControl;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            if (child is DialogControl)
            {
                Controls.Add(child);
                Form.Controls.Add(((DialogControl)child).Control);
            }
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            if (child is DialogControl)
                Form.Controls.Remove(((DialogControl)child).Control);
            Controls.Remove(child);
        }

        /// <summary>
        /// Gives the dialog its default size and its OK and Cancel buttons.
        /// </summary>
        public override void SetDefaults()
        {
            Form.ClientSize = new Size(300, 200);
            ButtonControl ok = new ButtonControl() { Text = FastReport.Utils.Res.Get("Buttons,OK"), DialogResult = DialogResult.OK };
            ButtonControl cancel = new ButtonControl() { Text = FastReport.Utils.Res.Get("Buttons,Cancel"), DialogResult = DialogResult.Cancel };
            ok.Bounds = new RectangleF(134, 165, 75, 23);
            cancel.Bounds = new RectangleF(215, 165, 75, 23);
            foreach (ButtonControl button in new ButtonControl[] { ok, cancel })
            {
                button.Parent = this;
                if (Report != null)
                    button.CreateUniqueName();
            }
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
            Controls = new ReportComponentCollection(this);
            Form.ShowIcon = false;
            Form.ShowInTaskbar = false;
            Form.FormBorderStyle = FormBorderStyle.FixedDialog;
            Form.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
