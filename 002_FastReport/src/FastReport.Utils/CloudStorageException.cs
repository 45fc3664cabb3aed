using System;

namespace FastReport.Utils
{
    /// <summary>
    /// The error of an upload to a cloud storage.
    /// </summary>
    public class CloudStorageException : Exception
    {
        /// <summary>
        /// Initializes the exception with its message and cause.
        /// </summary>
        public CloudStorageException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
