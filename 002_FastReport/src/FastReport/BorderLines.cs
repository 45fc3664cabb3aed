using System;

namespace FastReport
{
    /// <summary>
    /// The sides of a border that are drawn.
    /// </summary>
    [Flags]
    public enum BorderLines
    {
        /// <summary>No lines.</summary>
        None = 0,
        /// <summary>The left line.</summary>
        Left = 1,
        /// <summary>The right line.</summary>
        Right = 2,
        /// <summary>The top line.</summary>
        Top = 4,
        /// <summary>The bottom line.</summary>
        Bottom = 8,
        /// <summary>All lines.</summary>
        All = 15
    }
}
