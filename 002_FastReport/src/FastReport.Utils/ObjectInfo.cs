using System;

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
        /// Initializes a new instance of the <see cref="ObjectInfo"/> class.
        /// </summary>
        public ObjectInfo(Type obj, int imageIndex)
        {
            Object = obj;
            ImageIndex = imageIndex;
        }
    }
}
