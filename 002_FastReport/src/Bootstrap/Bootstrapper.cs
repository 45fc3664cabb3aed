namespace Bootstrap
{
    /// <summary>
    /// Prepares what the designer's menus read before they are built.
    /// </summary>
    internal static class Bootstrapper
    {
        /// <summary>
        /// Loads the string table the menus take their texts from.
        /// </summary>
        public static void Initialize()
        {
            Localization4.StringTable.Get(20706);
        }
    }
}
