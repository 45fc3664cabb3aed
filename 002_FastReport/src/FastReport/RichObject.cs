using System.ComponentModel;
namespace FastReport
{
    /// <summary>
    /// An object that prints RTF text.
    /// </summary>
    public class RichObject : TextObjectBase
    {
        /// <summary>
        /// Gets or sets the data column that gives the text.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.DataColumnEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DataColumn { get; set; } = "";

        /// <summary>
        /// Gets or sets a value indicating whether the rich text is converted to text objects in the preview.
        /// </summary>
        public bool ConvertRichText { get; set; }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public RichObject()
        {
            BaseName = "Rich";
        }
    }
}
