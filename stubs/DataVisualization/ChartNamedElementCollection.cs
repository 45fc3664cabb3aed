// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System;
using System.Collections.ObjectModel;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// A collection of named chart elements: an element added without a name is given one,
    /// and the elements are found by name.
    /// </summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement, new()
    {
        /// <summary>
        /// Gets the element of the given name.
        /// </summary>
        public T this[string name]
        {
            get
            {
                T result = FindByName(name);
                if (result == null)
                    throw new ArgumentException("No " + typeof(T).Name + " named '" + name + "'.");
                return result;
            }
        }

        /// <summary>
        /// Returns the element of the given name, or null.
        /// </summary>
        public T FindByName(string name)
        {
            int index = IndexOf(name);
            return index < 0 ? null : this[index];
        }

        private int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Name == name)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Adds a new element of the given name and returns it.
        /// </summary>
        public T Add(string name)
        {
            T element = new T();
            element.Name = name;
            Add(element);
            return element;
        }

        /// <summary>
        /// Inserts an element, naming it after its type and place when it has no name.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            if (String.IsNullOrEmpty(item.Name))
            {
                // Numbering starts at Count + 1 here, while MS Chart tries 1 first, so it reuses a
                // freed "Series1".
                int n = Count + 1;
                while (IndexOf(typeof(T).Name + n) >= 0)
                    n++;
                item.Name = typeof(T).Name + n;
            }
            else if (IndexOf(item.Name) >= 0)
                throw new ArgumentException("A " + typeof(T).Name + " named '" + item.Name + "' is already in the collection.");
            base.InsertItem(index, item);
        }
    }
}
