namespace FastReport
{
    public partial class SolidFill
    {
        /// <summary>
        /// Gets whether the fill's color is fully transparent.
        /// </summary>
        public bool IsTransparent
        {
            get { return Color.A == 0; }
        }
    }
}
