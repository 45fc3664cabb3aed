using System;

namespace FastReport
{
    /// <summary>
    /// What the designer's user may not do with an object.
    /// </summary>
    [Flags]
    public enum Restrictions
    {
        /// <summary>No restrictions.</summary>
        None = 0,
        /// <summary>The object can't be moved.</summary>
        DontMove = 1,
        /// <summary>The object can't be resized.</summary>
        DontResize = 2,
        /// <summary>The object's properties can't be changed.</summary>
        DontModify = 4,
        /// <summary>The object can't be edited.</summary>
        DontEdit = 8,
        /// <summary>The object can't be deleted.</summary>
        DontDelete = 16,
        /// <summary>The object's properties are hidden.</summary>
        HideAllProperties = 32
    }
}
