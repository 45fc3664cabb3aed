using System.ComponentModel;

namespace FastReport
{
    /// <summary>
    /// A line from the object's top left corner to its bottom right one, drawn with the border's look.
    /// </summary>
    public class LineObject : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets whether the line is diagonal (not only horizontal or vertical).
        /// </summary>
        public bool Diagonal { get; set; }

        /// <summary>
        /// Gets the cap of the line's start.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CapSettings StartCap { get; private set; } = new CapSettings();

        /// <summary>
        /// Gets the cap of the line's end.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CapSettings EndCap { get; private set; } = new CapSettings();

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public LineObject()
        {
            BaseName = "Line";
        }
    }
}
