using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Utils
{
    /// <summary>
    /// User interface helpers: screen resolution, icons, right-to-left layout and owner-drawn items.
    /// </summary>
    public static partial class UIUtils
    {
        /// <summary>
        /// Returns the resolution of the screen the control is on.
        /// </summary>
        public static int Dpi(Control control)
        {
            return DrawUtils.ScreenDpi;
        }

        /// <summary>
        /// Returns the ratio of the control's resolution to 96 dpi.
        /// </summary>
        public static float DpiMultiplier(Control control)
        {
            return Dpi(control) / 96f;
        }

        /// <summary>
        /// Returns the ratio a font size in points must be multiplied by on the control's screen
        /// (points already follow the system resolution).
        /// </summary>
        public static float FontDpiMultiplier(Control control)
        {
            return DpiMultiplier(control) * 96f / DrawUtils.ScreenDpi;
        }

        /// <summary>
        /// Converts a size in pixels at 96 dpi to pixels on the control's screen.
        /// </summary>
        public static int LogicalToDevice(Control control, int value)
        {
            return (int)(value * DpiMultiplier(control));
        }

        /// <summary>
        /// Converts a size in pixels at 96 dpi to pixels on the control's screen.
        /// </summary>
        public static float LogicalToDevice(Control control, float value)
        {
            return value * DpiMultiplier(control);
        }

        /// <summary>
        /// Returns the font scaled for the control's screen; disposes the given font if asked.
        /// </summary>
        public static Font LogicalToDevice(Control control, Font font, bool disposeOriginal)
        {
            Font result = new Font(font.FontFamily, font.Size * FontDpiMultiplier(control), font.Style);
            if (disposeOriginal)
                font.Dispose();
            return result;
        }

        /// <summary>
        /// Returns an icon for the control's screen.
        /// </summary>
        public static Bitmap GetImage(Control control, int index)
        {
            return Res.GetImage(index, Dpi(control));
        }

        /// <summary>
        /// Returns the icons for the control's screen.
        /// </summary>
        public static ImageList GetImages(Control control)
        {
            return Res.GetImages(Dpi(control));
        }

        /// <summary>
        /// Lays the control out right to left if the settings say so.
        /// </summary>
        public static void CheckRTL(Control control)
        {
            if (!Config.RightToLeft)
                return;
            control.RightToLeft = RightToLeft.Yes;
            if (control is Form)
                ((Form)control).RightToLeftLayout = true;
        }

        /// <summary>
        /// Draws an owner-drawn list item: its background, an icon and a text.
        /// </summary>
        public static void DrawImageAndText(Control control, DrawItemEventArgs e, Image image, string text)
        {
            e.DrawBackground();
            int size = LogicalToDevice(control, 16);
            int x = e.Bounds.Left + 2;
            if (image != null)
                e.Graphics.DrawImage(image, x, e.Bounds.Top + (e.Bounds.Height - size) / 2, size, size);
            x += size + 4;
            Rectangle textRect = new Rectangle(x, e.Bounds.Top, e.Bounds.Right - x, e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, text, e.Font, textRect, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }
    }
}
