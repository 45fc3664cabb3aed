using System.IO;

namespace CloudTemplates
{
    /// <summary>
    /// A report template fetched from the cloud: its stream, name, id and address.
    /// </summary>
    public class ExportResult
    {
        private readonly Stream stream;

        /// <summary>
        /// Gets the template's file name.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets the template's id.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets the template's address.
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// Gets the source the report was fetched from.
        /// </summary>
        public ExportResult GetSource()
        {
            // Returns this instance itself, not a copy.
            return this;
        }

        /// <summary>
        /// Gets the template's content.
        /// </summary>
        public Stream GetStream()
        {
            // Can be null. Publish builds a source with no stream.
            return stream;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportResult"/> class.
        /// </summary>
        public ExportResult(Stream stream, string fileName, string id, object tag, string url)
        {
            this.stream = stream;
            FileName = fileName;
            Id = id;
            // FolderId stays null for instances made through this constructor.
            Url = url;
        }

        /// <summary>
        /// Gets the id of the cloud folder the file lies in.
        /// </summary>
        public string FolderId { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportResult"/> class for a file picked in a cloud folder.
        /// </summary>
        public ExportResult(Stream stream, string fileName, string id, string folderId, System.DateTime modified)
            : this(stream, fileName, id, null, (string)null)
        {
            FolderId = folderId;
        }
    }
}
