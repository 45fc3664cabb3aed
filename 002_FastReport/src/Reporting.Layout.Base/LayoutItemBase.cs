/*
 * Holds the position and size of one item laid out in a row on a host control, and gives
 * subclasses hooks to size, place, paint and react to clicks. Subclasses set Width in SyncHeight,
 * and ArrangeHorizontal then reads it, so sizing comes before placing. The host must be set with
 * SetHost first, since these methods dereference it.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Reporting.Layout.Base
{
    /// <summary>
    /// Base class for any item of the overflow panels.
    /// </summary>
    internal class LayoutItemBase
    {
        private Reporting.Controls.HostControl host;         private int left;         private int top;         private int width;         private int height;         private bool visible;
        #region Internal Properties

        internal Reporting.Controls.HostControl GetHost()        {
            return host;
        }

        internal int Left {
            get {
                return left;
            }
            set {
                left = value;
            }
        }

        internal int Top {
            get {
                return top;
            }
            set {
                top = value;
            }
        }

        internal int Width {
            get {
                return width;
            }
            set {
                width = value;
            }
        }

        internal int Height {
            get {
                return height;
            }
            set {
                height = value;
            }
        }

        internal System.Drawing.Rectangle GetBounds()        {
            return new Rectangle(Left, Top, Width, Height);
        }

        internal bool GetVisible()        {
            return visible;
        }

        internal void SetVisible(bool value)        {
            visible = value;
        }

        #endregion // Internal Properties

        internal void SetHost(Reporting.Controls.HostControl value)        {
            host = value;
        }


        /// <summary>
        /// The base version copies only the host's height; Width keeps whatever was assigned
        /// before.
        /// </summary>
        internal virtual void SyncHeight()        {
            Height = GetHost().Height;
        }

        /// <summary>
        /// Places the item at the running position and returns the position for the next one. Left
        /// to right, position 10 and Width 30 give Left 10 and return 40. Right to left, position
        /// 200 gives Left 170 and returns 170, so items stack inward from the right edge.
        /// </summary>
        internal virtual int ArrangeHorizontal(int position)        {
            bool rightToLeft = GetHost().RightToLeft == System.Windows.Forms.RightToLeft.Yes;
            Left = rightToLeft ? position - Width : position;
            Top = 0;
            if (!rightToLeft)            {
                return position + Width;
            }
            return position - Width;
        }
        internal virtual void PaintBackground(System.Drawing.Graphics g)        {
            if (GetVisible())            {
                g.FillRectangle(SystemBrushes.ControlLight, GetBounds());
            }
        }
        internal virtual void OnClick()        {
        }
    }
}
