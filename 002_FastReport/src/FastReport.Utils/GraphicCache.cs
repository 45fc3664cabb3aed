using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport.Utils
{
    /// <summary>
    /// Keeps the pens and brushes used while drawing, and disposes them.
    /// </summary>
    public class GraphicCache : IDisposable
    {
        private Dictionary<string, Pen> pens = new Dictionary<string, Pen>();
        private Dictionary<Color, Brush> brushes = new Dictionary<Color, Brush>();

        /// <summary>
        /// Gets a pen of the given color, width and dash style.
        /// </summary>
        public Pen GetPen(Color color, float width, DashStyle style)
        {
            string key = color.ToArgb() + "/" + width + "/" + style;
            Pen pen;
            if (!pens.TryGetValue(key, out pen))
            {
                pen = new Pen(color, width);
                pen.DashStyle = style;
                pens[key] = pen;
            }
            return pen;
        }

        /// <summary>
        /// Gets a solid brush of the given color.
        /// </summary>
        public Brush GetBrush(Color color)
        {
            Brush brush;
            if (!brushes.TryGetValue(color, out brush))
            {
                brush = new SolidBrush(color);
                brushes[color] = brush;
            }
            return brush;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            foreach (Pen pen in pens.Values)
                pen.Dispose();
            foreach (Brush brush in brushes.Values)
                brush.Dispose();
            pens.Clear();
            brushes.Clear();
        }
    }
}
