using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Design
{
    /// <summary>
    /// The Open command: asks for a report file and loads it.
    /// </summary>
    public class OpenCommand : DesignerCommand
    {
        /// <summary>
        /// Loads the report file into the designer.
        /// </summary>
        public bool LoadFile(string fileName, bool reThrowException)
        {
            return Designer.LoadReport(fileName, reThrowException);
        }

        private static void Open(Designer designer)
        {
            designer.LoadReport("", false);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenCommand"/> class.
        /// </summary>
        public OpenCommand(Designer designer) : base(designer, () => Open(designer), () => !designer.Restrictions.DontLoadReport)
        {
        }
    }
}
