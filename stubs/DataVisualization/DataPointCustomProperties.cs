// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// The custom properties of a series: named values that only some chart types read
    /// (LineStyle, DrawSide, CollectedThreshold...).
    /// </summary>
    public class DataPointCustomProperties : ChartNamedElement
    {
        private readonly Dictionary<string, string> customProperties = new Dictionary<string, string>();
        private readonly List<string> order = new List<string>();

        /// <summary>
        /// Gets or sets a custom property; null when it is not set.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string value;
                return customProperties.TryGetValue(name, out value) ? value : null;
            }
            set
            {
                if (!customProperties.ContainsKey(name))
                    order.Add(name);
                customProperties[name] = value;
            }
        }

        /// <summary>
        /// Gets or sets all custom properties as "Name=Value, Name=Value".
        /// </summary>
        public string CustomProperties
        {
            get { return String.Join(", ", order.ConvertAll(name => name + "=" + customProperties[name])); }
            set
            {
                customProperties.Clear();
                order.Clear();
                if (String.IsNullOrEmpty(value))
                    return;
                foreach (string pair in Regex.Split(value, @",\s*(?=[\w.]+=)"))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0)
                        this[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
                }
            }
        }

        /// <summary>
        /// Removes a custom property.
        /// </summary>
        public void DeleteCustomProperty(string name)
        {
            customProperties.Remove(name);
            order.Remove(name);
        }
    }
}
