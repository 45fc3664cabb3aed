using FastReport.Import.StimulSoft;
using FastReport.Utils;

namespace FastReport.Design.ImportPlugins.StimulSoft
{
    /// <summary>
    /// The designer's plug-in that opens StimulSoft reports (.mrt).
    /// </summary>
    public class StimulSoftImportPlugin : ImportPlugin
    {
        /// <inheritdoc/>
        protected override string GetFilter()
        {
            return new MyRes("FileFilters").Get("StimulSoftFiles");
        }

        /// <inheritdoc/>
        public override void LoadReport(Report report, string filename)
        {
            Report = report;
            new StimulSoftImport().LoadReport(report, filename);
        }

        /// <summary>
        /// Initializes a plug-in without a designer.
        /// </summary>
        public StimulSoftImportPlugin()
        {
        }

        /// <summary>
        /// Initializes a plug-in of the designer.
        /// </summary>
        public StimulSoftImportPlugin(Designer designer) : base(designer)
        {
        }
    }
}
