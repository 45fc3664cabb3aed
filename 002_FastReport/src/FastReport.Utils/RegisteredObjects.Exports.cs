namespace FastReport.Utils
{
    partial class RegisteredObjects
    {
        private static ObjectInfo exports;

        /// <summary>
        /// Gets the registered exports: the export classes that <see cref="ExportsOptions"/> lists.
        /// </summary>
        public static ObjectInfo Exports
        {
            get
            {
                if (exports == null)
                {
                    exports = new ObjectInfo(null, -1);
                    foreach (ExportsOptions.ExportsTreeNode node in ExportsOptions.GetInstance().ExportsMenu)
                        exports.Items.Add(new ObjectInfo(node.ExportType, node.ImageIndex) { Text = node.ToString() });
                }
                return exports;
            }
        }
    }
}
