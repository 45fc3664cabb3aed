using System;
using FastReport.Barcode;

namespace BarcodeSymbologies
{
    /// <summary>
    /// The barcode symbologies by name.
    /// </summary>
    internal static class SymbologyCatalog
    {
        /// <summary>
        /// Parallel arrays: name i belongs to type i, so add or reorder both together.
        /// </summary>
        private static readonly string[] names = { "Code128", "QR Code" };
        private static readonly Type[] types = { typeof(Barcode128), typeof(BarcodeQR) };

        /// <summary>
        /// Returns the names of the symbologies.
        /// </summary>
        public static string[] GetSymbologyNames()
        {
            // A copy, so callers cannot alter the catalog.
            return (string[])names.Clone();
        }

        /// <summary>
        /// Returns the name of the barcode's symbology.
        /// </summary>
        public static string GetName(BarcodeBase barcode)
        {
            // An unlisted type gives index -1 and throws; Create does the same for an unknown
            // name.
            return names[Array.IndexOf(types, barcode.GetType())];
        }

        /// <summary>
        /// Creates a barcode of the named symbology.
        /// </summary>
        public static BarcodeBase Create(string name)
        {
            return (BarcodeBase)Activator.CreateInstance(types[Array.IndexOf(names, name)]);
        }
    }
}
