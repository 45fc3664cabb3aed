using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// The options form of the XPS export: the pages to write and whether to open the file.
    /// </summary>
    public class XpsExportForm : BaseExportForm
    {
        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            Text = Res.Get("Export,Xps");
        }
    }
}
