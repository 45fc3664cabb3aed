using System.IO;

namespace CloudBase
{
    /// <summary>Binary content of a cloud response</summary>
    internal sealed class BinaryResponse
    {
        /// <summary>Gets the HTTP status code</summary>
        public int StatusCode { get; }

        /// <summary>Gets the content</summary>
        public MemoryStream Stream { get; }

        /// <summary>Initializes a new instance of the <see cref="BinaryResponse"/> class.</summary>
        public BinaryResponse(int statusCode, MemoryStream stream)
        {
            // ReadBinaryResponse passes a stream already rewound to position 0; the caller owns
            // and disposes it.
            StatusCode = statusCode;
            Stream = stream;
        }
    }
}
