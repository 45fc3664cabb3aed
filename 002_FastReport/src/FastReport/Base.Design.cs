namespace FastReport
{
    partial class Base
    {
        /// <summary>
        /// Determines whether the given object is a parent of this object at any level.
        /// </summary>
        public bool HasParent(Base obj)
        {
            for (Base p = Parent; p != null; p = p.Parent)
                if (p == obj)
                    return true;
            return false;
        }

        /// <summary>
        /// Gets the object's context menu in the designer, or null.
        /// </summary>
        public virtual ContextMenuBase GetContextMenu()
        {
            return null;
        }

        /// <summary>
        /// Gets the object's smart tag in the designer, or null.
        /// </summary>
        public virtual SmartTagBase GetSmartTag()
        {
            return null;
        }
    }
}
