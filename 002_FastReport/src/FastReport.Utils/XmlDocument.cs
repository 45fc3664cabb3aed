using System;
using System.IO;
using System.Text;
using System.Xml;

namespace FastReport.Utils
{
    /// <summary>
    /// A lightweight XML document made of <see cref="XmlItem"/> elements.
    /// </summary>
    public class XmlDocument
    {
        /// <summary>
        /// Gets the root item.
        /// </summary>
        public XmlItem Root { get; private set; } = new XmlItem();

        /// <summary>
        /// Gets or sets whether the output is indented.
        /// </summary>
        public bool AutoIndent { get; set; } = true;

        /// <summary>
        /// Loads the document from a stream.
        /// </summary>
        public void Load(Stream stream)
        {
            Root = new XmlItem();
            using (XmlTextReader reader = new XmlTextReader(stream))
            {
                reader.Namespaces = false;
                reader.DtdProcessing = DtdProcessing.Ignore;
                XmlItem current = null;
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            XmlItem item = current == null ? Root : current.Add();
                            item.Name = reader.Name;
                            bool empty = reader.IsEmptyElement;
                            if (reader.MoveToFirstAttribute())
                            {
                                do
                                {
                                    item.SetProp(reader.Name, reader.Value);
                                }
                                while (reader.MoveToNextAttribute());
                            }
                            if (!empty)
                                current = item;
                            break;
                        case XmlNodeType.EndElement:
                            current = current.Parent;
                            break;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                            if (current != null)
                                current.Value += reader.Value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the document from a file.
        /// </summary>
        public void Load(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                Load(stream);
        }

        /// <summary>
        /// Saves the document to a stream.
        /// </summary>
        public void Save(Stream stream)
        {
            StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
            writer.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            WriteItem(writer, Root, 0);
            writer.Flush();
        }

        /// <summary>
        /// Saves the document to a file.
        /// </summary>
        public void Save(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
                Save(stream);
        }

        private void WriteItem(StreamWriter writer, XmlItem item, int level)
        {
            if (AutoIndent)
                writer.Write("\r\n" + new string(' ', level * 2));
            writer.Write("<" + item.Name);
            foreach (XmlProperty p in item.Properties)
                writer.Write(" " + p.Key + "=\"" + Escape(p.Value, true) + "\"");
            if (item.Count == 0 && String.IsNullOrEmpty(item.Value))
            {
                writer.Write("/>");
                return;
            }
            writer.Write(">" + Escape(item.Value, false));
            for (int i = 0; i < item.Count; i++)
                WriteItem(writer, item[i], level + 1);
            if (AutoIndent && item.Count > 0)
                writer.Write("\r\n" + new string(' ', level * 2));
            writer.Write("</" + item.Name + ">");
        }

        private static string Escape(string s, bool attribute)
        {
            if (String.IsNullOrEmpty(s))
                return "";
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    case '"': sb.Append(attribute ? "&quot;" : "\""); break;
                    case '\r': sb.Append(attribute ? "&#13;" : "\r"); break;
                    case '\n': sb.Append(attribute ? "&#10;" : "\n"); break;
                    case '\t': sb.Append(attribute ? "&#9;" : "\t"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
    }
}
