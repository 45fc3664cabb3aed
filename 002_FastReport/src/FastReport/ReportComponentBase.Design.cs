using System.ComponentModel;

namespace FastReport
{
    public partial class ReportComponentBase
    {
        /// <summary>
        /// Gets the band that holds this object, or null.
        /// </summary>
        [Browsable(false)]
        public BandBase Band
        {
            get
            {
                Base obj = this;
                while (obj != null && !(obj is BandBase))
                    obj = obj.Parent;
                return obj as BandBase;
            }
        }

        /// <inheritdoc/>
        public override ContextMenuBase GetContextMenu()
        {
            return new ReportComponentBaseMenu(Report.Designer);
        }
    }
}
