using System.Drawing;

namespace FastReport
{
    /// <summary>
    /// An object that prints a picture: stored in the report, from a file or web address, or from a data column.
    /// </summary>
    public class PictureObject : PictureObjectBase
    {
        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets the transparency of the picture (0..1).
        /// </summary>
        public float Transparency { get; set; }

        /// <summary>
        /// Gets or sets the color drawn transparent.
        /// </summary>
        public Color TransparentColor { get; set; } = Color.Transparent;

        /// <summary>
        /// Gets or sets whether the picture is tiled.
        /// </summary>
        public bool Tile { get; set; }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public PictureObject()
        {
            BaseName = "Picture";
        }
    }
}
