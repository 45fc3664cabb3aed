using System.Drawing;

namespace FastReport.Export.Hpgl.Utils
{
    /// <summary>
    /// Helpers of the HPGL export for point arrays.
    /// </summary>
    public static class PointArrayExtensions
    {
        /// <summary>
        /// Returns the points mirrored on the x axis (the plotter's y axis points up).
        /// </summary>
        public static PointF[] InvertY(this PointF[] points)
        {
            PointF[] result = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
                result[i] = new PointF(points[i].X, -points[i].Y);
            return result;
        }
    }
}
