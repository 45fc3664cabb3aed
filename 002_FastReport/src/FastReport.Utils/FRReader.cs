using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace FastReport.Utils
{
    /// <summary>
    /// Reads report objects from the XML of a report file.
    /// </summary>
    public class FRReader : IDisposable
    {
        private class Fixup
        {
            public object Target;
            public PropertyInfo Property;
            public string Name;
        }

        private Report report;
        private Base root;
        private XmlDocument doc;
        private XmlItem item;
        private XmlItem curItem;
        private int index;
        private List<Fixup> fixups = new List<Fixup>();

        /// <summary>
        /// Gets the name of the current item.
        /// </summary>
        public string ItemName
        {
            get { return curItem.Name; }
        }

        /// <summary>
        /// Gets the root item of the document.
        /// </summary>
        public XmlItem Root
        {
            get { return doc.Root; }
        }

        /// <summary>
        /// Gets the report being read.
        /// </summary>
        public Report Report
        {
            get { return report; }
        }

        /// <summary>
        /// Loads the document from a stream.
        /// </summary>
        public void Load(Stream stream)
        {
            doc.Load(stream);
            curItem = doc.Root;
        }

        /// <summary>
        /// Moves to the next child item of the item being read. Returns false when there are no more.
        /// </summary>
        public bool NextItem()
        {
            if (item == null || index + 1 >= item.Count)
                return false;
            index++;
            curItem = item[index];
            return true;
        }

        /// <summary>
        /// Reads an object from the current item.
        /// </summary>
        public void Read(IFRSerializable obj)
        {
            if (root == null)
                root = obj as Base;
            XmlItem read = curItem;
            XmlItem saveItem = item;
            int saveIndex = index;
            item = read;
            index = -1;
            try
            {
                obj.Deserialize(this);
            }
            finally
            {
                item = saveItem;
                index = saveIndex;
                curItem = read;
            }
        }

        /// <summary>
        /// Creates an object of the type the current item names and reads it. Returns null for an unknown name.
        /// </summary>
        public object Read()
        {
            Type type = RegisteredObjects.FindType(curItem.Name);
            if (type == null)
                return null;
            IFRSerializable obj = (IFRSerializable)Activator.CreateInstance(type);
            Read(obj);
            return obj;
        }

        /// <summary>
        /// Determines whether the item being read has the property.
        /// </summary>
        public bool HasProperty(string name)
        {
            foreach (XmlProperty p in item.Properties)
            {
                if (p.Key == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reads a string property.
        /// </summary>
        public string ReadStr(string name)
        {
            return item.GetProp(name);
        }

        /// <summary>
        /// Reads a boolean property.
        /// </summary>
        public bool ReadBool(string name)
        {
            return String.Equals(item.GetProp(name), "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads an integer property.
        /// </summary>
        public int ReadInt(string name)
        {
            return (int)Converter.FromString(typeof(int), item.GetProp(name));
        }

        /// <summary>
        /// Reads a float property.
        /// </summary>
        public float ReadFloat(string name)
        {
            return (float)Converter.FromString(typeof(float), item.GetProp(name));
        }

        /// <summary>
        /// Reads a double property.
        /// </summary>
        public double ReadDouble(string name)
        {
            return (double)Converter.FromString(typeof(double), item.GetProp(name));
        }

        /// <summary>
        /// Sets the object's public properties from the properties of the item being read.
        /// "A.B" names set the property B of the object in the property A; a Content property of
        /// an abstract type is given an object of the type its value names; references to report
        /// objects are set when the reading is done.
        /// </summary>
        public void ReadProperties(object obj)
        {
            foreach (XmlProperty prop in item.Properties)
            {
                object target = obj;
                string[] path = prop.Key.Split('.');
                for (int i = 0; i < path.Length - 1 && target != null; i++)
                {
                    PropertyInfo pi = target.GetType().GetProperty(path[i]);
                    target = pi == null ? null : pi.GetValue(target, null);
                }
                if (target == null)
                    continue;
                PropertyInfo p = target.GetType().GetProperty(path[path.Length - 1]);
                if (p == null)
                    continue;
                if (FRWriter.GetVisibility(p) == DesignerSerializationVisibility.Content)
                {
                    Type type = RegisteredObjects.FindType(prop.Value);
                    if (p.PropertyType.IsAbstract && type != null && p.GetSetMethod() != null)
                        p.SetValue(target, Activator.CreateInstance(type), null);
                }
                else if (p.GetSetMethod() == null)
                    continue;
                else if (typeof(Base).IsAssignableFrom(p.PropertyType))
                {
                    Fixup fixup = new Fixup();
                    fixup.Target = target;
                    fixup.Property = p;
                    fixup.Name = prop.Value;
                    fixups.Add(fixup);
                }
                else if (Converter.CanConvert(p.PropertyType))
                    p.SetValue(target, Converter.FromString(p.PropertyType, prop.Value), null);
            }
        }

        /// <summary>
        /// Sets the references to report objects, once all objects are read: objects of the report,
        /// or of the object read first if the reader has no report.
        /// </summary>
        public void Resolve()
        {
            Base owner = report != null ? report : root;
            foreach (Fixup fixup in fixups)
            {
                if (!String.IsNullOrEmpty(fixup.Name) && owner != null)
                    fixup.Property.SetValue(fixup.Target, owner.FindObject(fixup.Name), null);
            }
            fixups.Clear();
        }

        /// <summary>
        /// Frees the document.
        /// </summary>
        public void Dispose()
        {
            doc.Root.Clear();
        }

        /// <summary>
        /// Initializes a reader of the given report.
        /// </summary>
        public FRReader(Report report)
        {
            this.report = report;
            doc = new XmlDocument();
        }

        /// <summary>
        /// Initializes a reader of the given report that reads the given item.
        /// </summary>
        public FRReader(Report report, XmlItem root) : this(report)
        {
            curItem = root;
        }
    }
}
