using FastReport.Table;

namespace FastReport
{
    /// <summary>
    /// Shows its text one character a cell, in a grid of cells.
    /// </summary>
    public partial class CellularTextObject : TextObject
    {
        /// <summary>
        /// Gets or sets the width of a cell, in pixels; 0 makes it fit the font.
        /// </summary>
        public float CellWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of a cell, in pixels; 0 makes it fit the font.
        /// </summary>
        public float CellHeight { get; set; }

        /// <summary>
        /// Draws the cells of <see cref="GetTable"/>, one character of the text in each, as the exports do.
        /// </summary>
        public override void Draw(FRPaintEventArgs e)
        {
            foreach (TableRow row in GetTable().Rows)
            {
                for (int i = 0; i < row.Count; i++)
                    row[i].Draw(e);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CellularTextObject"/> class.
        /// </summary>
        public CellularTextObject()
        {
            BaseName = "CellularText";
        }
    }
}
