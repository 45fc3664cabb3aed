namespace FastReport
{
    /// <summary>
    /// The order of the rows in the columns of a data band.
    /// </summary>
    public enum ColumnLayout
    {
        /// <summary>Across, then down.</summary>
        AcrossThenDown,
        /// <summary>Down, then across.</summary>
        DownThenAcross
    }
}
