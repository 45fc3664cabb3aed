using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport
{
    /// <summary>
    /// An object that prints a picture: stored in the report, from a file or web address, or from a data column.
    /// </summary>
    public class PictureObject : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets the file name or web address of the picture.
        /// </summary>
        public string ImageLocation { get; set; } = "";

        /// <summary>
        /// Gets or sets the data column that gives the picture.
        /// </summary>
        public string DataColumn { get; set; } = "";

        /// <summary>
        /// Gets or sets how the picture is sized in the object.
        /// </summary>
        public PictureBoxSizeMode SizeMode { get; set; } = PictureBoxSizeMode.Zoom;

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
        /// Gets or sets the rotation of the picture, in degrees.
        /// </summary>
        public int Angle { get; set; }

        /// <summary>
        /// Gets whether the picture comes from a data column.
        /// </summary>
        [Browsable(false)]
        public bool IsDataColumn
        {
            get { return !String.IsNullOrEmpty(DataColumn); }
        }

        /// <summary>
        /// Gets whether the picture comes from a file.
        /// </summary>
        [Browsable(false)]
        public bool IsFileLocation
        {
            get { return !String.IsNullOrEmpty(ImageLocation) && !IsWebLocation; }
        }

        /// <summary>
        /// Gets whether the picture comes from a web address.
        /// </summary>
        [Browsable(false)]
        public bool IsWebLocation
        {
            get { return ImageLocation.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || ImageLocation.StartsWith("https://", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public PictureObject()
        {
            BaseName = "Picture";
        }
    }
}
