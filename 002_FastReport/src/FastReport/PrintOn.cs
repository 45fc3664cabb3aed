using System;

namespace FastReport
{
    /// <summary>
    /// The pages an object is printed on.
    /// </summary>
    [Flags]
    public enum PrintOn
    {
        /// <summary>No pages.</summary>
        None = 0,
        /// <summary>The first page.</summary>
        FirstPage = 1,
        /// <summary>The last page.</summary>
        LastPage = 2,
        /// <summary>Odd pages.</summary>
        OddPages = 4,
        /// <summary>Even pages.</summary>
        EvenPages = 8,
        /// <summary>Repeated bands.</summary>
        RepeatedBand = 16,
        /// <summary>A report of one page.</summary>
        SinglePage = 32
    }
}
