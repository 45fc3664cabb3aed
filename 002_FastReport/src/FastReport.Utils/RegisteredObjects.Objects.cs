using System.Collections.Generic;

namespace FastReport.Utils
{
    partial class RegisteredObjects
    {
        /// <summary>
        /// Gets the object types registered for the designer.
        /// </summary>
        public static List<ObjectInfo> Objects { get; } = new List<ObjectInfo>();

        /// <summary>
        /// Finds the registration of the object's type, or of its nearest registered base type.
        /// </summary>
        public static ObjectInfo FindObjectInfo(Base obj)
        {
            for (System.Type type = obj.GetType(); type != null; type = type.BaseType)
                foreach (ObjectInfo info in Objects)
                    if (info.Object == type)
                        return info;
            return null;
        }
    }
}
