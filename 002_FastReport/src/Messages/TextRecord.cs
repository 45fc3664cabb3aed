using System;
using App.Messages;

namespace Messages
{
    /// <summary>
    /// E-mail message payload (MATMSG): address, subject and body.
    /// </summary>
    public class TextRecord : MessageBase
    {
        /// <summary>
        /// The address.
        /// </summary>
        public string Header;
        /// <summary>
        /// The subject.
        /// </summary>
        public string Body;
        /// <summary>
        /// The message text.
        /// </summary>
        public string Trailer;

        /// <inheritdoc/>
        public override string Serialize()
        {
            // Field values are not escaped, so Deserialize recovers them only if none of them
            // contains a separator.
            return "MATMSG:TO:" + Header + ";SUB:" + Body + ";BODY:" + Trailer + ";;";
        }

        /// <inheritdoc/>
        public override void Deserialize(string data)
        {
            // parts[0] is the text before the leading marker, so the fields start at index 1.
            // Fewer than four parts makes the indexing throw IndexOutOfRangeException.
            string[] parts = data.Split(new string[] { "MATMSG:TO:", ";SUB:", ";BODY:", ";;" }, StringSplitOptions.None);
            Header = parts[1];
            Body = parts[2];
            Trailer = parts[3];
        }
    }
}
