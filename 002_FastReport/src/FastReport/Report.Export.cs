using System.Drawing;
using FastReport.Utils;

namespace FastReport
{
    public partial class Report
    {
        private IGraphics measureGraphics;

        /// <summary>
        /// Gets the surface that exports measure text on.
        /// </summary>
        public IGraphics MeasureGraphics
        {
            get
            {
                if (measureGraphics == null)
                    measureGraphics = new GdiGraphics(Graphics.FromImage(new Bitmap(1, 1)));
                return measureGraphics;
            }
        }
    }
}
