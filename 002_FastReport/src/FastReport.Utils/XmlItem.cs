using System;
using System.Collections.Generic;

namespace FastReport.Utils
{
    /// <summary>
    /// An element of the <see cref="XmlDocument"/>: a name, properties, a text value and child items.
    /// </summary>
    public class XmlItem : IDisposable
    {
        private List<XmlItem> items;
        private XmlProperty[] properties = new XmlProperty[0];

        /// <summary>
        /// Gets or sets the element name.
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// Gets or sets the element's inner text.
        /// </summary>
        public string Value { get; set; } = "";

        /// <summary>
        /// Gets the parent item.
        /// </summary>
        public XmlItem Parent { get; private set; }

        /// <summary>
        /// Gets the child items.
        /// </summary>
        public List<XmlItem> Items
        {
            get
            {
                if (items == null)
                    items = new List<XmlItem>();
                return items;
            }
        }

        /// <summary>
        /// Gets or sets the element's properties (attributes).
        /// </summary>
        public XmlProperty[] Properties
        {
            get { return properties; }
            set { properties = value ?? new XmlProperty[0]; }
        }

        /// <summary>
        /// Gets the number of child items.
        /// </summary>
        public int Count
        {
            get { return items == null ? 0 : items.Count; }
        }

        /// <summary>
        /// Gets a child item by index.
        /// </summary>
        public XmlItem this[int index]
        {
            get { return Items[index]; }
        }

        /// <summary>
        /// Adds a new child item.
        /// </summary>
        public XmlItem Add()
        {
            XmlItem result = new XmlItem();
            AddItem(result);
            return result;
        }

        /// <summary>
        /// Adds the given item as a child.
        /// </summary>
        public void AddItem(XmlItem item)
        {
            if (item.Parent != null)
                item.Parent.Items.Remove(item);
            Items.Add(item);
            item.Parent = this;
        }

        /// <summary>
        /// Returns the index of the first child with the given name, or -1.
        /// </summary>
        public int Find(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (String.Equals(items[i].Name, name, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Returns the first child with the given name, creating it if there is none.
        /// </summary>
        public XmlItem FindItem(string name)
        {
            int index = Find(name);
            if (index != -1)
                return items[index];
            XmlItem result = Add();
            result.Name = name;
            return result;
        }

        /// <summary>
        /// Returns the value of a property, or an empty string.
        /// </summary>
        public string GetProp(string key)
        {
            foreach (XmlProperty p in properties)
            {
                if (p.Key == key)
                    return p.Value;
            }
            return "";
        }

        /// <summary>
        /// Sets the value of a property, adding it if needed.
        /// </summary>
        public void SetProp(string key, string value)
        {
            for (int i = 0; i < properties.Length; i++)
            {
                if (properties[i].Key == key)
                {
                    properties[i].Value = value;
                    return;
                }
            }
            Array.Resize(ref properties, properties.Length + 1);
            properties[properties.Length - 1] = XmlProperty.Create(key, value);
        }

        /// <summary>
        /// Removes all child items and properties.
        /// </summary>
        public void Clear()
        {
            if (items != null)
            {
                foreach (XmlItem item in items)
                    item.Parent = null;
                items.Clear();
            }
            properties = new XmlProperty[0];
        }

        /// <summary>
        /// Detaches the item from its parent and clears it.
        /// </summary>
        public void Dispose()
        {
            if (Parent != null)
                Parent.Items.Remove(this);
            Parent = null;
            Clear();
        }
    }
}
