using System.Collections.Generic;

namespace FastReport.Export.Text
{
    /// <summary>
    /// A kind of dot-matrix printer: its name and its control commands.
    /// </summary>
    public class TextExportPrinterType
    {
        /// <summary>
        /// Gets or sets the name of the printer type.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the control commands of the printer type.
        /// </summary>
        public List<TextExportPrinterCommand> Commands { get; private set; } = new List<TextExportPrinterCommand>();

        /// <summary>
        /// Initializes a printer type.
        /// </summary>
        public TextExportPrinterType(string name)
        {
            Name = name;
        }
    }
}
