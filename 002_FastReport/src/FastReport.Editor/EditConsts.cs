namespace FastReport.Editor
{
    /// <summary>
    /// The text editor's constants.
    /// </summary>
    public static class EditConsts
    {
        /// <summary>
        /// The half width of the zone around a ruler's indent marker that the mouse grabs.
        /// </summary>
        public const int DefaultRulerHitWidth = 4;
    }
}
