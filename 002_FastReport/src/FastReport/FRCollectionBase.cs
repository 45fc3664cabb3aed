using System.Collections;

namespace FastReport
{
    /// <summary>
    /// A list of report objects; if it has an owner, its items are the owner's children.
    /// </summary>
    public class FRCollectionBase : CollectionBase
    {
        /// <summary>
        /// Gets the owner of the items.
        /// </summary>
        public Base Owner { get; private set; }

        /// <summary>
        /// Gets or sets an item by index.
        /// </summary>
        public Base this[int index]
        {
            get { return (Base)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Adds an item.
        /// </summary>
        public int Add(Base value)
        {
            if (value == null)
                return -1;
            return List.Add(value);
        }

        /// <summary>
        /// Inserts an item at the given index.
        /// </summary>
        public void Insert(int index, Base value)
        {
            if (value != null)
                List.Insert(index, value);
        }

        /// <summary>
        /// Removes an item.
        /// </summary>
        public void Remove(Base value)
        {
            if (Contains(value))
                List.Remove(value);
        }

        /// <summary>
        /// Returns the index of an item, or -1.
        /// </summary>
        public int IndexOf(Base value)
        {
            return List.IndexOf(value);
        }

        /// <summary>
        /// Determines whether the list holds the item.
        /// </summary>
        public bool Contains(Base value)
        {
            return List.Contains(value);
        }

        /// <inheritdoc/>
        protected override void OnInsertComplete(int index, object value)
        {
            Base item = (Base)value;
            if (Owner != null && item.Parent != Owner)
            {
                if (item.Parent != null)
                    item.Parent.RemoveChild(item);
                item.SetParent(Owner);
            }
        }

        /// <inheritdoc/>
        protected override void OnRemoveComplete(int index, object value)
        {
            Base item = (Base)value;
            if (Owner != null && item.Parent == Owner)
                item.SetParent(null);
        }

        /// <inheritdoc/>
        protected override void OnClear()
        {
            if (Owner != null)
            {
                foreach (Base item in List)
                    item.SetParent(null);
            }
        }

        /// <summary>
        /// Initializes a list with the given owner.
        /// </summary>
        public FRCollectionBase(Base owner)
        {
            Owner = owner;
        }
    }
}
