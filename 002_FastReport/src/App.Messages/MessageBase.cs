namespace App.Messages
{
    /// <summary>
    /// A QR code payload: written to and read from the barcode's text.
    /// </summary>
    public abstract class MessageBase
    {
        /// <summary>
        /// Creates an empty payload.
        /// </summary>
        protected MessageBase()
        {
        }

        /// <summary>
        /// Creates a payload read from the barcode's text.
        /// </summary>
        protected MessageBase(string data)
        {
            Deserialize(data);
        }

        /// <summary>
        /// Returns the payload as the barcode's text.
        /// </summary>
        public abstract string Serialize();

        /// <summary>
        /// Reads the payload from the barcode's text.
        /// </summary>
        public abstract void Deserialize(string data);
    }
}
