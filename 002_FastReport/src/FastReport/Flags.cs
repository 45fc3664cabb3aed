using System;

namespace FastReport
{
    /// <summary>
    /// What an object's kind allows in the designer.
    /// </summary>
    [Flags]
    public enum Flags
    {
        /// <summary>Nothing.</summary>
        None = 0,
        /// <summary>The object can be moved.</summary>
        CanMove = 1,
        /// <summary>The object can be resized.</summary>
        CanResize = 2,
        /// <summary>The object can be deleted.</summary>
        CanDelete = 4,
        /// <summary>The object can be edited.</summary>
        CanEdit = 8,
        /// <summary>The object's z-order can be changed.</summary>
        CanChangeOrder = 16,
        /// <summary>The object can be moved to another parent.</summary>
        CanChangeParent = 32,
        /// <summary>The object can be copied.</summary>
        CanCopy = 64,
        /// <summary>The object can be drawn.</summary>
        CanDraw = 128,
        /// <summary>The object can be grouped.</summary>
        CanGroup = 256,
        /// <summary>The object's children are written to the report file.</summary>
        CanWriteChildren = 512,
        /// <summary>The object's bounds are written to the report file.</summary>
        CanWriteBounds = 1024,
        /// <summary>The object's children are shown in the report tree.</summary>
        CanShowChildrenInReportTree = 2048
    }
}
