using System;
using System.Collections.Generic;

namespace FastReport.Utils
{
    /// <summary>
    /// A registered object type with its designer icon.
    /// </summary>
    public class ObjectInfo
    {
        /// <summary>
        /// Gets the object type.
        /// </summary>
        public Type Object { get; private set; }

        /// <summary>
        /// Gets the index of the object's icon.
        /// </summary>
        public int ImageIndex { get; private set; }

        /// <summary>
        /// Gets or sets the locale key of the object's name.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets the registrations grouped under this one.
        /// </summary>
        public List<ObjectInfo> Items { get; } = new List<ObjectInfo>();

        /// <summary>
        /// Adds the registrations under this one, and theirs, to the list.
        /// </summary>
        public void EnumItems(List<ObjectInfo> list)
        {
            foreach (ObjectInfo item in Items)
            {
                list.Add(item);
                item.EnumItems(list);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectInfo"/> class.
        /// </summary>
        public ObjectInfo(Type obj, int imageIndex)
        {
            Object = obj;
            ImageIndex = imageIndex;
        }
    }
}
