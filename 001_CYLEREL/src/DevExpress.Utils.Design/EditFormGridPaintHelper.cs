/*
 * Draws a cell highlight: an outline in the given colour over a fill of that colour at alpha 48 of
 * 255.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using System.Drawing;
namespace DevExpress.Utils.Design {
    static class EditFormGridPaintHelper {
        public static void DrawCellDecorator(Utils.Drawing.GraphicsCache cache, Rectangle bounds, Color color) {
            cache.DrawRectangle(cache.GetPen(color), bounds);
            cache.FillRectangle(cache.GetSolidBrush(Color.FromArgb(48, color)), bounds);
        }
    }
}
