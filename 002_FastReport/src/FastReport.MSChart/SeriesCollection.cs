namespace FastReport.MSChart
{
    /// <summary>
    /// The series of a chart object.
    /// </summary>
    public class SeriesCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets a series by index.
        /// </summary>
        public new MSChartSeries this[int index]
        {
            get { return (MSChartSeries)List[index]; }
        }

        /// <summary>
        /// Initializes the series of the chart object.
        /// </summary>
        public SeriesCollection(Base owner) : base(owner)
        {
        }
    }
}
