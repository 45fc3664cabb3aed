using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FastReport
{
    /// <summary>
    /// The base of picture objects: where the picture comes from and how it is sized.
    /// </summary>
    public class PictureObjectBase : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets the file name or web address of the picture.
        /// </summary>
        public string ImageLocation { get; set; } = "";

        /// <summary>
        /// Gets or sets the data column that gives the picture.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.DataColumnEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DataColumn { get; set; } = "";

        /// <summary>
        /// Gets or sets the space between the border and the picture.
        /// </summary>
        public System.Windows.Forms.Padding Padding { get; set; }

        /// <summary>
        /// Gets or sets how the picture is sized in the object.
        /// </summary>
        public PictureBoxSizeMode SizeMode { get; set; } = PictureBoxSizeMode.Zoom;

        /// <summary>
        /// Gets or sets whether the picture is drawn in shades of gray.
        /// </summary>
        public bool Grayscale { get; set; }

        /// <summary>
        /// Gets or sets the rotation of the picture, in degrees.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.AngleEditor), typeof(System.Drawing.Design.UITypeEditor))]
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
    }
}
