using System;
using System.Collections.Generic;

namespace FastReport.Utils
{
    /// <summary>
    /// Knows the classes that can be read from a report file, by their names.
    /// </summary>
    public static partial class RegisteredObjects
    {
        private static Dictionary<string, Type> types;

        /// <summary>
        /// Returns the serializable class of the program with the given name, or null.
        /// </summary>
        public static Type FindType(string name)
        {
            if (types == null)
            {
                Dictionary<string, Type> list = new Dictionary<string, Type>();
                foreach (Type t in typeof(RegisteredObjects).Assembly.GetTypes())
                {
                    if (!t.IsAbstract && t.IsPublic && typeof(IFRSerializable).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                        list[t.Name] = t;
                }
                types = list;
            }
            Type result;
            types.TryGetValue(name, out result);
            return result;
        }
    }
}
