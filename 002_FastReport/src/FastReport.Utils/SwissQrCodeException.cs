using System;

namespace FastReport.Utils
{
    /// <summary>
    /// Thrown when the Swiss QR code's data is wrong or missing.
    /// </summary>
    public class SwissQrCodeException : Exception
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public SwissQrCodeException(string message) : base(message)
        {
        }
    }
}
