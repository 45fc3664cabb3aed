using App.Messages;

namespace FastReport
{
    /// <summary>
    /// Plain text payload.
    /// </summary>
    public class TextBarcode : MessageBase
    {
        /// <summary>
        /// The text.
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
            // The text is kept unchanged, so Serialize returns exactly what was read.
            Data = data;
        }
    }
}
