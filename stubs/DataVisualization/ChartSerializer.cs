// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Saves a chart as XML and loads it back. Each element is an XML element whose attributes are the
    /// properties that differ from a new element's; collections and nested settings are child elements
    /// named after the property (&lt;Chart Palette="Berry"&gt;&lt;ChartAreas&gt;&lt;ChartArea Name="Default"
    /// BackColor="Plum" /&gt;&lt;/ChartAreas&gt;&lt;/Chart&gt;).
    /// </summary>
    public class ChartSerializer
    {
        private readonly Chart chart;

        /// <summary>
        /// Gets or sets what is saved and loaded; the series' points are saved with Default or Data.
        /// </summary>
        public SerializationContents Content { get; set; } = SerializationContents.Default;

        private static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Color) ||
                type == typeof(Font) || type == typeof(double[]);
        }

        private static int Depth(Type type)
        {
            int result = 0;
            for (; type != null; type = type.BaseType)
                result++;
            return result;
        }

        // the chart's own properties (not those of Control), base classes first
        private static IEnumerable<PropertyInfo> GetProperties(object obj)
        {
            return obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.DeclaringType.Assembly == typeof(Chart).Assembly && p.GetIndexParameters().Length == 0)
                .Where(p =>
                {
                    DesignerSerializationVisibilityAttribute attr = (DesignerSerializationVisibilityAttribute)
                        Attribute.GetCustomAttribute(p, typeof(DesignerSerializationVisibilityAttribute));
                    return attr == null || attr.Visibility != DesignerSerializationVisibility.Hidden;
                })
                .OrderBy(p => Depth(p.DeclaringType));
        }

        private static string ToText(object value)
        {
            if (value == null)
                return "";
            if (value is double[])
                return String.Join(",", Array.ConvertAll((double[])value, v => v.ToString("R", CultureInfo.InvariantCulture)));
            return TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
        }

        private static object FromText(Type type, string text)
        {
            if (type == typeof(double[]))
                return Array.ConvertAll(text.Split(','), s => Double.Parse(s, CultureInfo.InvariantCulture));
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }

        private void Write(XmlElement element, object obj, object diff)
        {
            foreach (PropertyInfo p in GetProperties(obj))
            {
                object value = p.GetValue(obj, null);
                object diffValue = p.GetValue(diff, null);
                if (IsSimple(p.PropertyType))
                {
                    string text = ToText(value);
                    if (p.GetSetMethod() != null && text != ToText(diffValue))
                        element.SetAttribute(p.Name, text);
                }
                else if (value is IList)
                {
                    if (((IList)value).Count == 0 ||
                        value is DataPointCollection && (Content & (SerializationContents.Default | SerializationContents.Data)) == 0)
                        continue;
                    XmlElement list = element.OwnerDocument.CreateElement(p.Name);
                    foreach (object item in (IList)value)
                    {
                        XmlElement child = element.OwnerDocument.CreateElement(item.GetType().Name);
                        Write(child, item, Activator.CreateInstance(item.GetType()));
                        list.AppendChild(child);
                    }
                    element.AppendChild(list);
                }
                else
                {
                    XmlElement child = element.OwnerDocument.CreateElement(p.Name);
                    Write(child, value, diffValue);
                    if (child.HasAttributes || child.HasChildNodes)
                        element.AppendChild(child);
                }
            }
        }

        // puts the properties back to those of a new element and empties the collections
        private static void Reset(object obj, object fresh)
        {
            foreach (PropertyInfo p in GetProperties(obj))
            {
                object value = p.GetValue(obj, null);
                if (IsSimple(p.PropertyType))
                {
                    if (p.GetSetMethod() != null)
                        p.SetValue(obj, p.GetValue(fresh, null), null);
                }
                else if (value is IList)
                    ((IList)value).Clear();
                else
                    Reset(value, p.GetValue(fresh, null));
            }
        }

        private static void Read(XmlElement element, object obj)
        {
            foreach (XmlAttribute attr in element.Attributes)
            {
                PropertyInfo p = obj.GetType().GetProperty(attr.Name);
                if (p != null && p.GetSetMethod() != null && IsSimple(p.PropertyType))
                    p.SetValue(obj, FromText(p.PropertyType, attr.Value), null);
            }
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                PropertyInfo p = child == null ? null : obj.GetType().GetProperty(child.Name);
                if (p == null || IsSimple(p.PropertyType))
                    continue;
                object value = p.GetValue(obj, null);
                if (value is IList)
                {
                    foreach (XmlNode itemNode in child.ChildNodes)
                    {
                        Type type = itemNode is XmlElement ? typeof(Chart).Assembly.GetType(typeof(Chart).Namespace + "." + itemNode.Name) : null;
                        if (type == null)
                            continue;
                        object item = Activator.CreateInstance(type);
                        Read((XmlElement)itemNode, item);
                        ((IList)value).Add(item);
                    }
                }
                else
                    Read(child, value);
            }
        }

        /// <summary>
        /// Saves the chart to a stream.
        /// </summary>
        public void Save(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Chart");
            doc.AppendChild(root);
            using (Chart fresh = new Chart())
                Write(root, chart, fresh);
            doc.Save(stream);
        }

        /// <summary>
        /// Saves the chart to a file.
        /// </summary>
        public void Save(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
                Save(stream);
        }

        /// <summary>
        /// Loads the chart from a stream: the chart is put back to a new chart's settings, then given those read.
        /// </summary>
        public void Load(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            using (Chart fresh = new Chart())
                Reset(chart, fresh);
            Read(doc.DocumentElement, chart);
        }

        internal ChartSerializer(Chart chart)
        {
            this.chart = chart;
        }
    }
}
