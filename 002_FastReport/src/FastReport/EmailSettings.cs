using System;
using System.ComponentModel;

namespace FastReport
{
    /// <summary>
    /// The e-mail a report is sent with: recipients, copies, subject and message.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EmailSettings
    {
        /// <summary>Gets or sets the recipients' addresses.</summary>
        public string[] Recipients { get; set; } = new string[0];

        /// <summary>Gets or sets the addresses the e-mail is copied to.</summary>
        public string[] CC { get; set; } = new string[0];

        /// <summary>Gets or sets the subject.</summary>
        public string Subject { get; set; } = "";

        /// <summary>Gets or sets the message.</summary>
        public string Message { get; set; } = "";

        /// <summary>Returns the recipients' addresses joined by ";".</summary>
        public string GetAddress()
        {
            return String.Join(";", Recipients);
        }

        /// <summary>Returns the copies' addresses joined by ";".</summary>
        public string GetCC()
        {
            return String.Join(";", CC);
        }
    }
}
