using System.Collections;
using FastReport.Utils;

namespace FastReport.Matrix
{
    /// <summary>
    /// The column headers, row headers or cells of a matrix, written as one item of the report file.
    /// </summary>
    public class MatrixDescriptorCollection<T> : CollectionBase, IFRSerializable where T : MatrixDescriptor, new()
    {
        private string itemName;

        /// <summary>
        /// Gets a descriptor by index.
        /// </summary>
        public T this[int index]
        {
            get { return (T)List[index]; }
        }

        /// <summary>
        /// Adds a descriptor.
        /// </summary>
        public int Add(T descriptor)
        {
            return List.Add(descriptor);
        }

        /// <summary>
        /// Removes a descriptor.
        /// </summary>
        public void Remove(T descriptor)
        {
            List.Remove(descriptor);
        }

        /// <inheritdoc/>
        public void Serialize(FRWriter writer)
        {
            writer.ItemName = itemName;
            foreach (T descriptor in List)
                writer.Write(descriptor);
        }

        /// <inheritdoc/>
        public void Deserialize(FRReader reader)
        {
            Clear();
            while (reader.NextItem())
            {
                T descriptor = new T();
                reader.Read(descriptor);
                Add(descriptor);
            }
        }

        /// <summary>
        /// Initializes a list written as an item of the given name.
        /// </summary>
        public MatrixDescriptorCollection(string itemName)
        {
            this.itemName = itemName;
        }
    }
}
