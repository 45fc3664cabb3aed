using App.Messages;

namespace FastReport
{
    /// <summary>
    /// Web address (URI) payload.
    /// </summary>
    public class PlainTextBarcode : MessageBase
    {
        /// <summary>
        /// The address.
        /// </summary>
        public string Data;

        /// <inheritdoc/>
        public override string Serialize()
        {
            return Data;
        }

        /// <inheritdoc/>
        public override void Deserialize(string data)
        {
            // The text is stored and returned unchanged, null included.
            Data = data;
        }
    }
}
