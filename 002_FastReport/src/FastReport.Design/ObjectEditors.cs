using System;
using System.Collections.Generic;

namespace FastReport.Design
{
    /// <summary>
    /// The editors the page view opens on double-click, by object type.
    /// </summary>
    public static class ObjectEditors
    {
        private static readonly Dictionary<Type, Func<ComponentBase, bool>> editors = new Dictionary<Type, Func<ComponentBase, bool>>();

        /// <summary>
        /// Registers the editor of an object type; it returns true when it changed the object.
        /// </summary>
        public static void Register(Type objectType, Func<ComponentBase, bool> editor)
        {
            editors[objectType] = editor;
        }

        /// <summary>
        /// Determines whether an editor is registered for the object's type or one of its ancestor types.
        /// </summary>
        public static bool HasEditor(ComponentBase obj)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
                if (editors.ContainsKey(type))
                    return true;
            return false;
        }

        /// <summary>
        /// Opens the editor of the object's type or of its nearest ancestor type; returns true when the object changed.
        /// </summary>
        public static bool Invoke(ComponentBase obj)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                Func<ComponentBase, bool> editor;
                if (editors.TryGetValue(type, out editor))
                    return editor(obj);
            }
            return false;
        }
    }
}
