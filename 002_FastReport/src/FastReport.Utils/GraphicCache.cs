using System;
using System.Collections.Generic;
using System.Drawing;

namespace FastReport.Utils
{
    /// <summary>
    /// Pens and brushes made once and reused while drawing; freed with the cache.
    /// </summary>
    public partial class GraphicCache : IDisposable
    {
        private Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
        private Dictionary<string, Pen> pens = new Dictionary<string, Pen>();

        /// <summary>
        /// Returns a solid brush of the color.
        /// </summary>
        public Brush GetBrush(Color color)
        {
            SolidBrush result;
            if (!brushes.TryGetValue(color, out result))
            {
                result = new SolidBrush(color);
                brushes[color] = result;
            }
            return result;
        }

        /// <summary>
        /// Returns a pen of the color, width and dash style.
        /// </summary>
        public Pen GetPen(Color color, float width, System.Drawing.Drawing2D.DashStyle style)
        {
            string key = color.ToArgb() + "/" + width + "/" + style;
            Pen result;
            if (!pens.TryGetValue(key, out result))
            {
                result = new Pen(color, width);
                result.DashStyle = style;
                pens[key] = result;
            }
            return result;
        }

        /// <summary>
        /// Frees the pens and brushes.
        /// </summary>
        public void Dispose()
        {
            foreach (Brush b in brushes.Values)
                b.Dispose();
            foreach (Pen p in pens.Values)
                p.Dispose();
            brushes.Clear();
            pens.Clear();
        }
    }
}
