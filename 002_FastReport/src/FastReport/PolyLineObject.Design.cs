using System.ComponentModel;

namespace FastReport
{
    public partial class PolyLineObject
    {
        /// <summary>
        /// Gets or sets the way the designer edits the points.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PolygonSelectionMode SelectionMode { get; set; } = PolygonSelectionMode.MoveAndScale;
    }
}
