using FastReport.Utils;
using OoXmlPackage;

namespace FastReport.Export.OoXML
{
    /// <summary>
    /// The base of exports that write an Open Packaging (zip) document.
    /// </summary>
    public abstract class OOExportBase : ExportBase
    {
        /// <summary>
        /// Stays null until CreatePackage is called.
        /// </summary>
        private ZipArchive zip;

        /// <summary>
        /// Starts a new package.
        /// </summary>
        protected void CreatePackage(ZipArchive archive)
        {
            zip = archive;
        }

        /// <summary>
        /// Returns the package being written.
        /// </summary>
        public ZipArchive GetZipArchive()
        {
            return zip;
        }

        /// <summary>
        /// Returns the text in double quotes, escaped for XML.
        /// </summary>
        protected static string Quoted(string value)
        {
            return PackagePart.Quoted(value);
        }
    }
}
