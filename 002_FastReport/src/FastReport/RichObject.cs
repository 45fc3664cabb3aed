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
        public string DataColumn { get; set; } = "";

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public RichObject()
        {
            BaseName = "Rich";
        }
    }
}
