using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms.DataVisualization.Charting;
using FastReport.Data;

namespace FastReport.MSChart
{
    /// <summary>
    /// An object that prints an MS Chart; its series are child objects that take their values from the data.
    /// </summary>
    public class MSChartObject : ReportComponentBase
    {
        /// <summary>
        /// Gets the chart.
        /// </summary>
        [Browsable(false)]
        public Chart Chart { get; private set; }

        /// <summary>
        /// Gets the series.
        /// </summary>
        [Browsable(false)]
        public SeriesCollection Series { get; private set; }

        /// <summary>
        /// Gets or sets the data source of the series' values.
        /// </summary>
        public DataSourceBase DataSource { get; set; }

        /// <summary>
        /// Gets or sets the filter expression of the data rows.
        /// </summary>
        public string Filter { get; set; } = "";

        /// <summary>
        /// Gets or sets the data column (or expression) whose values make a series each.
        /// </summary>
        public string AutoSeriesColumn { get; set; } = "";

        /// <summary>
        /// Gets or sets the expression giving the color of each automatic series.
        /// </summary>
        public string AutoSeriesColor { get; set; } = "";

        /// <summary>
        /// Gets or sets the order of the automatic series.
        /// </summary>
        public SortOrder AutoSeriesSortOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the automatic series are made even without data.
        /// </summary>
        public bool AutoSeriesForce { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the series' X values are aligned.
        /// </summary>
        public bool AlignXValues { get; set; }

        /// <summary>
        /// Gets or sets the chart's own settings, as the chart serializer writes them (base64).
        /// Empty where the platform's chart has no serializer (Mono).
        /// </summary>
        [Browsable(false)]
        public string ChartData
        {
            get
            {
                if (Chart.Serializer == null)
                    return "";
                using (MemoryStream stream = new MemoryStream())
                {
                    Chart.Serializer.Save(stream);
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
            set
            {
                if (Chart.Serializer == null || String.IsNullOrEmpty(value))
                    return;
                using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(value)))
                    Chart.Serializer.Load(stream);
            }
        }

        /// <summary>
        /// Adds a series of the given chart type.
        /// </summary>
        public MSChartSeries AddSeries(SeriesChartType chartType)
        {
            Series series = new Series("Series" + (Chart.Series.Count + 1).ToString());
            series.ChartType = chartType;
            Chart.Series.Add(series);
            MSChartSeries result = new MSChartSeries();
            result.Parent = this;
            if (Report != null)
                result.CreateUniqueName();
            return result;
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (Base s in Series)
                list.Add(s);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is MSChartSeries;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            Series.Add(child);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            Series.Remove(child);
        }

        /// <summary>
        /// Frees the chart.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Chart.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public MSChartObject()
        {
            BaseName = "Chart";
            Chart = new Chart();
            Series = new SeriesCollection(this);
        }
    }
}
