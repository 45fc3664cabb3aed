using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// The base of the program's dialogs: OK and Cancel buttons and the caption texts from the locale.
    /// </summary>
    public class BaseDialogForm : Form
    {
        /// <summary>The OK button.</summary>
        protected internal Button btnOk;

        /// <summary>The Cancel button.</summary>
        protected internal Button btnCancel;

        /// <summary>
        /// Sets the captions from the locale.
        /// </summary>
        public virtual void Localize()
        {
            btnOk.Text = Res.Get("Buttons,OK");
            btnCancel.Text = Res.Get("Buttons,Cancel");
            Localized = true;
        }

        /// <summary>
        /// Gets whether the captions were set (a form lists some choices when localized, before its values are shown).
        /// </summary>
        protected bool Localized { get; private set; }

        /// <inheritdoc/>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (!Localized)
                Localize();
        }

        /// <summary>
        /// Returns the program's icon with the given index.
        /// </summary>
        public System.Drawing.Bitmap GetImage(int index)
        {
            return Res.GetImage(index, 96);
        }

        /// <summary>
        /// Returns the program's picture with the given name.
        /// </summary>
        public System.Drawing.Bitmap GetImage(string name)
        {
            return Res.GetImage(name, 96);
        }

        /// <summary>
        /// Returns the icons for the form's screen.
        /// </summary>
        public ImageList GetImages()
        {
            return UIUtils.GetImages(this);
        }

        /// <summary>
        /// Updates what depends on the screen's DPI.
        /// </summary>
        public virtual void UpdateDpiDependencies()
        {
        }

        /// <summary>
        /// Initializes the dialog.
        /// </summary>
        public BaseDialogForm()
        {
            btnOk = new Button();
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.DialogResult = DialogResult.OK;
            btnCancel = new Button();
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Font = DrawUtils.DefaultFont;
        }
    }
}
