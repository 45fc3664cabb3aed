using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// The base of the controls of a dialog page: a report object that holds a WinForms control.
    /// </summary>
    public abstract class DialogControl : ReportComponentBase
    {
        /// <summary>
        /// Gets the WinForms control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control Control { get; private set; }

        /// <summary>
        /// Gets the controls that this control holds.
        /// </summary>
        [Browsable(false)]
        public ReportComponentCollection Controls { get; private set; }

        /// <summary>
        /// Gets or sets the control's text.
        /// </summary>
        public virtual string Text
        {
            get { return Control.Text; }
            set { Control.Text = value; }
        }

        /// <inheritdoc/>
        public override float Left
        {
            get { return Control.Left; }
            set { Control.Left = (int)value; }
        }

        /// <inheritdoc/>
        public override float Top
        {
            get { return Control.Top; }
            set { Control.Top = (int)value; }
        }

        /// <inheritdoc/>
        public override float Width
        {
            get { return Control.Width; }
            set { Control.Width = (int)value; }
        }

        /// <inheritdoc/>
        public override float Height
        {
            get { return Control.Height; }
            set { Control.Height = (int)value; }
        }

        /// <summary>
        /// Gets or sets the control's location in its parent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point Location
        {
            get { return Control.Location; }
            set { Control.Location = value; }
        }

        /// <summary>
        /// Gets or sets the control's size.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size Size
        {
            get { return Control.Size; }
            set { Control.Size = value; }
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (Base c in Controls)
                list.Add(c);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is DialogControl && (Control is GroupBox || Control is Panel);
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            if (CanContain(child))
            {
                Controls.Add(child);
                Control.Controls.Add(((DialogControl)child).Control);
            }
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            if (child is DialogControl)
                Control.Controls.Remove(((DialogControl)child).Control);
            Controls.Remove(child);
        }

        /// <summary>
        /// Initializes a control that holds the given WinForms control.
        /// </summary>
        protected DialogControl(Control control)
        {
            Control = control;
            Controls = new ReportComponentCollection(this);
            BaseName = GetType().Name.Replace("Control", "");
        }
    }
}
