// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// The points of a series.
    /// </summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        private static double ToDouble(object value)
        {
            if (value == null || value is DBNull)
                return 0;
            if (value is DateTime)
                return ((DateTime)value).ToOADate();
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Adds a point; an X value that is not a number nor a date becomes the point's axis label.
        /// Returns the point's index.
        /// </summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            DataPoint point = new DataPoint();
            double x;
            if (xValue is string && !Double.TryParse((string)xValue, NumberStyles.Float, CultureInfo.InvariantCulture, out x))
                point.AxisLabel = (string)xValue;
            else
                point.XValue = ToDouble(xValue);
            point.YValues = Array.ConvertAll(yValue, ToDouble);
            Add(point);
            return Count - 1;
        }
    }
}
