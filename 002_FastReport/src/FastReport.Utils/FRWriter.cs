using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace FastReport.Utils
{
    /// <summary>
    /// Writes report objects to the XML of a report file. An object writes only the properties
    /// that differ from a fresh object of its type (the <see cref="DiffObject"/>).
    /// </summary>
    public class FRWriter : IDisposable
    {
        private XmlDocument doc;
        private XmlItem curItem;

        /// <summary>
        /// Gets or sets the name of the item being written.
        /// </summary>
        public string ItemName
        {
            get { return curItem.Name; }
            set { curItem.Name = value; }
        }

        /// <summary>
        /// Gets the object to compare the written object with.
        /// </summary>
        public object DiffObject { get; private set; }

        /// <summary>
        /// Gets or sets where the objects are written to.
        /// </summary>
        public SerializeTo SerializeTo { get; set; }

        /// <summary>
        /// Writes a string property.
        /// </summary>
        public void WriteStr(string name, string value)
        {
            curItem.SetProp(name, value);
        }

        /// <summary>
        /// Writes a boolean property.
        /// </summary>
        public void WriteBool(string name, bool value)
        {
            curItem.SetProp(name, value ? "true" : "false");
        }

        /// <summary>
        /// Writes an integer property.
        /// </summary>
        public void WriteInt(string name, int value)
        {
            curItem.SetProp(name, Converter.ToString(value));
        }

        /// <summary>
        /// Writes a float property.
        /// </summary>
        public void WriteFloat(string name, float value)
        {
            curItem.SetProp(name, Converter.ToString(value));
        }

        /// <summary>
        /// Writes a double property.
        /// </summary>
        public void WriteDouble(string name, double value)
        {
            curItem.SetProp(name, Converter.ToString(value));
        }

        /// <summary>
        /// Writes a property of any type that <see cref="Converter"/> handles.
        /// </summary>
        public void WriteValue(string name, object value)
        {
            curItem.SetProp(name, Converter.ToString(value));
        }

        /// <summary>
        /// Writes a reference to another report object (its name).
        /// </summary>
        public void WriteRef(string name, Base value)
        {
            curItem.SetProp(name, value == null ? "" : value.Name);
        }

        /// <summary>
        /// Writes an object as a new item, compared with a fresh object of its type.
        /// </summary>
        public void Write(IFRSerializable obj)
        {
            object diff = null;
            if (obj.GetType().GetConstructor(Type.EmptyTypes) != null)
                diff = Activator.CreateInstance(obj.GetType());
            Write(obj, diff);
        }

        /// <summary>
        /// Writes an object as a new item, compared with the given object.
        /// </summary>
        public void Write(IFRSerializable obj, object diff)
        {
            XmlItem saveItem = curItem;
            object saveDiff = DiffObject;
            curItem = curItem == null ? doc.Root : curItem.Add();
            curItem.Name = obj.GetType().Name;
            DiffObject = diff;
            try
            {
                obj.Serialize(this);
                Base b = obj as Base;
                if (b != null && b.HasFlag(Flags.CanWriteChildren))
                {
                    foreach (Base child in b.ChildObjects)
                        Write(child);
                }
            }
            finally
            {
                curItem = saveItem;
                DiffObject = saveDiff;
                if (diff is IDisposable)
                    ((IDisposable)diff).Dispose();
            }
        }

        /// <summary>
        /// Writes the public properties of an object that differ from those of the diff object (with no diff object,
        /// an empty string too, so that a copy keeps it).
        /// Properties marked DesignerSerializationVisibility.Hidden are skipped; those marked Content
        /// are written with their own properties, prefixed by the property name.
        /// </summary>
        public void WriteProperties(object obj)
        {
            WriteProperties(obj, DiffObject, "");
        }

        private void WriteProperties(object obj, object diff, string prefix)
        {
            List<PropertyInfo> props = new List<PropertyInfo>(obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance));
            // properties of base classes first, in declaration order
            props = props.OrderBy(p => Depth(p.DeclaringType)).ToList();
            foreach (PropertyInfo p in props)
            {
                if (p.GetIndexParameters().Length > 0 || !p.CanRead)
                    continue;
                MethodInfo shouldSerialize = obj.GetType().GetMethod("ShouldSerialize" + p.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
                if (shouldSerialize != null && !(bool)shouldSerialize.Invoke(obj, null))
                    continue;
                DesignerSerializationVisibility visibility = GetVisibility(p);
                if (visibility == DesignerSerializationVisibility.Hidden)
                    continue;
                object value = p.GetValue(obj, null);
                object diffValue = diff == null ? null : p.GetValue(diff, null);
                if (visibility == DesignerSerializationVisibility.Content)
                {
                    if (value == null)
                        continue;
                    if (diffValue == null || diffValue.GetType() != value.GetType())
                    {
                        if (p.PropertyType.IsAbstract)
                            curItem.SetProp(prefix + p.Name, value.GetType().Name);
                        diffValue = value.GetType().GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(value.GetType()) : null;
                    }
                    WriteProperties(value, diffValue, prefix + p.Name + ".");
                    continue;
                }
                if (p.GetSetMethod() == null)
                    continue;
                if (typeof(Base).IsAssignableFrom(p.PropertyType))
                {
                    if (value != diffValue && (value == null || diffValue == null || ((Base)value).Name != ((Base)diffValue).Name))
                        WriteRef(prefix + p.Name, (Base)value);
                }
                else if (Converter.CanConvert(p.PropertyType))
                {
                    string s = Converter.ToString(value);
                    if (s != Converter.ToString(diffValue) || (diff == null && value is string))
                        curItem.SetProp(prefix + p.Name, s);
                }
            }
        }

        private static int Depth(Type type)
        {
            int result = 0;
            for (; type != null; type = type.BaseType)
                result++;
            return result;
        }

        internal static DesignerSerializationVisibility GetVisibility(PropertyInfo p)
        {
            DesignerSerializationVisibilityAttribute attr = (DesignerSerializationVisibilityAttribute)
                Attribute.GetCustomAttribute(p, typeof(DesignerSerializationVisibilityAttribute));
            return attr == null ? DesignerSerializationVisibility.Visible : attr.Visibility;
        }

        /// <summary>
        /// Saves what was written to a stream.
        /// </summary>
        public void Save(Stream stream)
        {
            doc.Save(stream);
        }

        /// <summary>
        /// Frees the written document.
        /// </summary>
        public void Dispose()
        {
            doc.Root.Clear();
        }

        /// <summary>
        /// Initializes a writer with an empty document.
        /// </summary>
        public FRWriter()
        {
            doc = new XmlDocument();
        }
    }
}
