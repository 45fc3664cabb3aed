using FastReport.Utils;

namespace DesignerEnvironment
{
    /// <summary>
    /// The page designer's grid: its units and snap size.
    /// </summary>
    public class GridOptions
    {
        private PageUnits units = PageUnits.Centimeters;

        /// <summary>
        /// Gets the units of the rulers and the grid.
        /// </summary>
        public PageUnits GetUnits()
        {
            return units;
        }

        /// <summary>
        /// Sets the units of the rulers and the grid.
        /// </summary>
        public void SetUnits(PageUnits value)
        {
            units = value;
        }

        /// <summary>
        /// Gets the grid step in pixels: 2.5 mm for metric units, 0.1 inch otherwise.
        /// </summary>
        public float SnapSize
        {
            get { return units == PageUnits.Millimeters || units == PageUnits.Centimeters ? Units.Millimeters * 2.5f : Units.TenthsOfInch; }
        }
    }
}
