using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport
{
    /// <summary>
    /// The base of report objects that have bounds.
    /// </summary>
    public class ComponentBase : Base
    {
        /// <summary>
        /// Gets or sets the left coordinate, relative to the parent.
        /// </summary>
        public virtual float Left { get; set; }

        /// <summary>
        /// Gets or sets the top coordinate, relative to the parent.
        /// </summary>
        public virtual float Top { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public virtual float Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public virtual float Height { get; set; }

        /// <summary>
        /// Gets the right coordinate, relative to the parent.
        /// </summary>
        [Browsable(false)]
        public float Right
        {
            get { return Left + Width; }
        }

        /// <summary>
        /// Gets the bottom coordinate, relative to the parent.
        /// </summary>
        [Browsable(false)]
        public float Bottom
        {
            get { return Top + Height; }
        }

        /// <summary>
        /// Gets or sets the bounds, relative to the parent.
        /// </summary>
        [Browsable(false)]
        public RectangleF Bounds
        {
            get { return new RectangleF(Left, Top, Width, Height); }
            set
            {
                Left = value.Left;
                Top = value.Top;
                Width = value.Width;
                Height = value.Height;
            }
        }

        /// <summary>
        /// Gets the left coordinate on the page.
        /// </summary>
        [Browsable(false)]
        public float AbsLeft
        {
            get { return Parent is ComponentBase ? ((ComponentBase)Parent).AbsLeft + Left : Left; }
        }

        /// <summary>
        /// Gets the top coordinate on the page.
        /// </summary>
        [Browsable(false)]
        public float AbsTop
        {
            get { return Parent is ComponentBase ? ((ComponentBase)Parent).AbsTop + Top : Top; }
        }

        /// <summary>
        /// Gets the right coordinate on the page.
        /// </summary>
        [Browsable(false)]
        public float AbsRight
        {
            get { return AbsLeft + Width; }
        }

        /// <summary>
        /// Gets the bottom coordinate on the page.
        /// </summary>
        [Browsable(false)]
        public float AbsBottom
        {
            get { return AbsTop + Height; }
        }

        /// <summary>
        /// Gets the bounds on the page.
        /// </summary>
        [Browsable(false)]
        public RectangleF AbsBounds
        {
            get { return new RectangleF(AbsLeft, AbsTop, Width, Height); }
        }

        private DockStyle dock;

        /// <summary>
        /// Gets or sets how the object is docked in its parent; Fill sizes it to the parent.
        /// </summary>
        public DockStyle Dock
        {
            get { return dock; }
            set
            {
                dock = value;
                if (dock == DockStyle.Fill && Parent is ComponentBase)
                    Bounds = new RectangleF(0, 0, ((ComponentBase)Parent).Width, ((ComponentBase)Parent).Height);
            }
        }

        /// <summary>
        /// Gets or sets the parent edges the object keeps its distance to.
        /// </summary>
        public AnchorStyles Anchor { get; set; } = AnchorStyles.Left | AnchorStyles.Top;

        /// <summary>
        /// Gets or sets whether the object is shown.
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the object is printed.
        /// </summary>
        public bool Printable { get; set; } = true;

        /// <summary>
        /// Gets or sets a string the user can attach to the object.
        /// </summary>
        public string Tag { get; set; } = "";
    }
}
