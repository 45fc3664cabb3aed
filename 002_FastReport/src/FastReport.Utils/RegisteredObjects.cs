using System;
using System.Collections.Generic;
using System.Reflection;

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
                Type[] all;
                try
                {
                    all = typeof(RegisteredObjects).Assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    all = e.Types;
                }
                foreach (Type t in all)
                {
                    if (t != null && !t.IsAbstract && t.IsPublic && typeof(IFRSerializable).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    {
                        // a class of the FastReport namespaces wins over a namesake of another namespace
                        if (!list.ContainsKey(t.Name) || (t.Namespace ?? "").StartsWith("FastReport"))
                            list[t.Name] = t;
                    }
                }
                types = list;
            }
            Type result;
            types.TryGetValue(name, out result);
            return result;
        }
    }
}
