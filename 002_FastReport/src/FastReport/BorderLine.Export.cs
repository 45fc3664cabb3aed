using System.Drawing.Drawing2D;

namespace FastReport
{
    public partial class BorderLine
    {
        /// <summary>
        /// Returns the GDI+ dash style of the line's style.
        /// </summary>
        public DashStyle GetDashStyle()
        {
            switch (Style)
            {
                case LineStyle.Dot:
                    return DashStyle.Dot;
                case LineStyle.Dash:
                    return DashStyle.Dash;
                case LineStyle.DashDot:
                    return DashStyle.DashDot;
                case LineStyle.DashDotDot:
                    return DashStyle.DashDotDot;
                default:
                    return DashStyle.Solid;
            }
        }
    }
}
