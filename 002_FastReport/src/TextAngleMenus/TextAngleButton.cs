using System;
using FastReport.DevComponents.DotNetBar;
using System.Windows.Forms;
using FastReport.Forms;

namespace TextAngleMenus
{
    /// <summary>
    /// Represents the toolbar button with editing rotate angle.
    /// </summary>
    internal class TextAngleButton : ButtonItem
    {
        #region Private Properties

        private FastReport.Design.Designer Fdesigner;
        private Control FParent;
        private int FAngle;
        private EventHandler FEditorChanged;

        #endregion // Private Properties

        #region Public Events

        /// <summary>
        /// Adds a handler that is called when angle changed.
        /// </summary>
        public void AddAngleChangedHandler(EventHandler handler)
        {
            FEditorChanged += handler;
        }

        /// <summary>
        /// Removes a handler that is called when angle changed.
        /// </summary>
        public void RemoveAngleChangedHandler(EventHandler handler)
        {
            FEditorChanged -= handler;
        }

        #endregion // Public Events

        #region Public Properties

        /// <summary>
        /// Gets or sets a value of angle.
        /// </summary>
        public int Angle
        {
            get { return FAngle; }
            // Only stores the value; it neither raises the change event nor updates any open form.
            set { FAngle = value; }
        }

        #endregion // Public Properties

        #region Private Methods

        private void item_Click(object sender, EventArgs e)
        {
            // A new RotationForm, owned by the designer's form, is created on every click.
            RotationForm form = new RotationForm(Fdesigner.FindForm());
            // The starting angle comes from the first selected text object, not from Angle, so a
            // text object must be selected.
            form.Angle = Fdesigner.SelectedTextObjects.First.Angle;
            // Each change copies form.Angle into Angle before notifying, so handlers see the new
            // value. The form's args are passed through unchanged.
            form.EditorChanged += delegate(object s, EventArgs args)
            {
                Angle = form.Angle;
                if (FEditorChanged != null)
                    FEditorChanged(this, args);
            };
            // Shown at the lower-left corner of the button's bounds, relative to FParent.
            form.Show(FParent, this.Bounds.Left, this.Bounds.Bottom);
        }

        #endregion // Private Methods

        #region Constructors
       
        /// <summary>
        /// Initializes a new instance of the <see cref="TextAngleButton"/> class with the specified designer.
        /// </summary>
        /// <param name="designer">The <see cref="FastReport.Design.Designer"/> instance.</param>
        /// <param name="parent">The parent control for the popup.</param>
        public TextAngleButton(FastReport.Design.Designer designer, Control parent)
        {
            this.Fdesigner = designer;
            this.FParent = parent;
            this.Click += new EventHandler(item_Click);
        }

        #endregion // Constructors
    }
}
