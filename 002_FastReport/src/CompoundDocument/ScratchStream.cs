using System.IO;

namespace CompoundDocument
{
    /// <summary>
    /// The mini stream of a compound file, held in memory.
    /// </summary>
    internal class ScratchStream : MemoryStream
    {
    }
}
