using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using FastReport.DataVisualization.Charting;
using FastReport.Data;
using FastReport.Utils;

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
        [Editor(typeof(DataSourceEditors.DataSourceEditor), typeof(System.Drawing.Design.UITypeEditor))]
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
        /// </summary>
        [Browsable(false)]
        public string ChartData
        {
            get
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // Serializes the whole chart on every read, so each read costs a full save and
                    // reflects the chart's current state.
                    Chart.Serializer.Save(stream);
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
            set
            {
                // Null or empty leaves the chart unchanged. A value that is not base64 makes
                // FromBase64String throw.
                if (String.IsNullOrEmpty(value))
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
            // The name comes from the chart's series count; for example, with two series present
            // the new one is "Series3".
            Series series = new Series("Series" + (Chart.Series.Count + 1).ToString());
            series.ChartType = chartType;
            // The chart's series and the MSChartSeries wrappers are kept at matching positions,
            // which RemoveChild relies on.
            Chart.Series.Add(series);
            MSChartSeries result = new MSChartSeries();
            result.Parent = this;
            // A unique name is only made once the object belongs to a report.
            if (Report != null)
                result.CreateUniqueName();
            return result;
        }

        /// <summary>
        /// Gives a new chart what the chart's code reads first: one area, legend, title and column series.
        /// </summary>
        public override void OnBeforeInsert(int flags)
        {
            Chart.ChartAreas.Add("Default");
            Chart.Legends.Add("Default");
            Chart.Titles.Add(new Title());
            AddSeries(SeriesChartType.Column);
        }

        /// <summary>
        /// Fills the series' points from the rows of the data source that pass the filter.
        /// </summary>
        public void GetData()
        {
            if (DataSource == null)
                return;
            // Clearing first lets GetData run again without adding the points twice.
            foreach (MSChartSeries series in Series)
                series.ClearValues();
            // Init applies the filter, so rows that fail it are never visited.
            DataSource.Init(Filter);
            while (DataSource.HasMoreRows)
            {
                foreach (MSChartSeries series in Series)
                    series.AddValue(Report.Calc(series.XValue), Report.Calc(series.YValue1));
                DataSource.Next();
            }
        }

        /// <summary>
        /// Draws a placeholder of the chart: its back colour, border line and titles' text, and the object's border.
        /// </summary>
        public override void Draw(FRPaintEventArgs e)
        {
            Graphics g = e.Graphics;
            RectangleF rect = new RectangleF(AbsLeft * e.ScaleX, AbsTop * e.ScaleY, Width * e.ScaleX, Height * e.ScaleY);
            // A fully transparent back colour is skipped rather than filled.
            if (Chart.BackColor.A != 0)
                g.FillRectangle(e.Cache.GetBrush(Chart.BackColor), rect);
            // NotSet must be excluded because Enum.Parse maps by name. The other chart dash styles
            // share their names with DashStyle, but NotSet has no counterpart there.
            if (Chart.BorderlineDashStyle != ChartDashStyle.NotSet && Chart.BorderlineWidth > 0)
            {
                DashStyle dash = (DashStyle)Enum.Parse(typeof(DashStyle), Chart.BorderlineDashStyle.ToString());
                Pen pen = e.Cache.GetPen(Chart.BorderlineColor, Chart.BorderlineWidth * e.ScaleX, dash);
                g.DrawRectangle(pen, rect.Left, rect.Top, rect.Width, rect.Height);
            }
            // Titles are stacked downward in collection order, each one font line high. Hidden or
            // empty titles take no space.
            float top = rect.Top;
            foreach (Title title in Chart.Titles)
            {
                if (!title.Visible || String.IsNullOrEmpty(title.Text))
                    continue;
                using (Font font = new Font(title.Font.FontFamily, title.Font.Size * e.ScaleY, title.Font.Style))
                using (StringFormat format = new StringFormat())
                {
                    string align = title.Alignment.ToString();
                    // Alignment names are compared by their ending. For example, "TopLeft" gives
                    // Near, "MiddleRight" gives Far, and names ending in neither are centred.
                    format.Alignment = align.EndsWith("Left") ? StringAlignment.Near : align.EndsWith("Right") ? StringAlignment.Far : StringAlignment.Center;
                    RectangleF textRect = new RectangleF(rect.Left, top, rect.Width, font.GetHeight(g));
                    g.DrawString(title.Text, font, e.Cache.GetBrush(title.ForeColor), textRect, format);
                    top += textRect.Height;
                }
            }
            // The object's border is drawn last so it lies over the fill and titles.
            ObjectPainter.DrawBorder(Border, rect, e);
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
            // The index must be taken before removal, because IndexOf returns -1 afterwards. The
            // chart series at the same position is then removed with the wrapper.
            int index = Series.IndexOf(child);
            Series.Remove(child);
            if (index >= 0 && index < Chart.Series.Count)
                Chart.Series.RemoveAt(index);
        }

        /// <summary>
        /// Frees the chart.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The chart is disposed only on an explicit Dispose, not from a finalizer.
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
