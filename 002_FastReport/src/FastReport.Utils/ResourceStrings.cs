namespace FastReport.Utils
{
    /// <summary>
    /// Names of the embedded resources.
    /// </summary>
    public static class ResourceStrings
    {
        /// <summary>
        /// The prefix of all embedded resource names.
        /// </summary>
        public const string RootRes = "FastReport.Resources";

        /// <summary>
        /// The sprite of the small icons, 10 icons a row.
        /// </summary>
        public const string ImagesSmall48 = "buttons48.png";

        /// <summary>
        /// The module name of the program assembly.
        /// </summary>
        public const string ApplicationCompiled = "FastReport.exe";
    }
}
