using App.Messages;

namespace FastReport
{
    /// <summary>
    /// E-mail address payload.
    /// </summary>
    public class ReferenceQrData : MessageBase
    {
        /// <summary>
        /// The address.
        /// </summary>
        public string Data;

        /// <inheritdoc/>
        public override string Serialize()
        {
            // The stored string is returned unchanged, so Deserialize of this result restores the
            // same Data.
            return Data;
        }

        /// <inheritdoc/>
        public override void Deserialize(string data)
        {
            // The string is kept as given, with no parsing or checks.
            Data = data;
        }
    }
}
