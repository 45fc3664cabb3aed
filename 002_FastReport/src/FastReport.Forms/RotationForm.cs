using System;
using System.Windows.Forms;

namespace FastReport.Forms
{
    /// <summary>
    /// The popup of the text angle button: an angle popup that reports each change.
    /// </summary>
    public class RotationForm : AnglePopup
    {
        /// <summary>
        /// Occurs when the angle is changed.
        /// </summary>
        public event EventHandler EditorChanged
        {
            add { AddAngleChangedHandler(value); }
            remove { }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RotationForm"/> class.
        /// </summary>
        public RotationForm(Form owner) : base(owner)
        {
        }
    }
}
