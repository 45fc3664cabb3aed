using System.ComponentModel;

namespace FastReport
{
    public abstract partial class Base
    {
        /// <summary>
        /// Gets a value indicating that the object's report is open in the designer.
        /// </summary>
        [Browsable(false)]
        public bool IsDesigning
        {
            get
            {
                Report report = Report;
                return report != null && report.Designer != null;
            }
        }
    }
}
