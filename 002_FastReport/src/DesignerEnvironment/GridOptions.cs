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

        /// <summary>Gets or sets the grid step in millimeters.</summary>
        public float SnapSizeMillimeters { get; set; } = 2.5f;

        /// <summary>Gets or sets the grid step in centimeters.</summary>
        public float SnapSizeCentimeters { get; set; } = 0.25f;

        /// <summary>Gets or sets the grid step in inches.</summary>
        public float SnapSizeInches { get; set; } = 0.1f;

        /// <summary>Gets or sets the grid step in hundredths of inch.</summary>
        public float SnapSizeHundrethsOfInch { get; set; } = 10;

        /// <summary>Gets or sets a value indicating whether the grid is drawn as dots.</summary>
        public bool Dotted { get; set; } = true;

        /// <summary>
        /// Gets the grid step in pixels; setting it gives the step in the current units.
        /// </summary>
        public float SnapSize
        {
            get
            {
                return units == PageUnits.Millimeters ? SnapSizeMillimeters * Units.Millimeters : units == PageUnits.Centimeters ? SnapSizeCentimeters * Units.Centimeters :
                    units == PageUnits.Inches ? SnapSizeInches * Units.Inches : SnapSizeHundrethsOfInch * Units.HundrethsOfInch;
            }
            set
            {
                if (units == PageUnits.Millimeters)
                    SnapSizeMillimeters = value;
                else if (units == PageUnits.Centimeters)
                    SnapSizeCentimeters = value;
                else if (units == PageUnits.Inches)
                    SnapSizeInches = value;
                else
                    SnapSizeHundrethsOfInch = value;
            }
        }
    }
}
