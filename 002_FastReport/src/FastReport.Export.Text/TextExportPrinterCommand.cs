namespace FastReport.Export.Text
{
    /// <summary>
    /// A control command of a printer type: the codes sent before the text when it is on, and after it.
    /// </summary>
    public class TextExportPrinterCommand
    {
        /// <summary>
        /// Gets or sets the name of the command.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets whether the command is sent.
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Gets or sets the codes sent before the text.
        /// </summary>
        public string SequenceOn { get; set; }

        /// <summary>
        /// Gets or sets the codes sent after the text.
        /// </summary>
        public string SequenceOff { get; set; }

        /// <summary>
        /// Initializes a command.
        /// </summary>
        public TextExportPrinterCommand(string name, string sequenceOn, string sequenceOff)
        {
            Name = name;
            SequenceOn = sequenceOn;
            SequenceOff = sequenceOff;
        }
    }
}
