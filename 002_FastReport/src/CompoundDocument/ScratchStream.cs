using System.IO;

namespace rY2p7XP8T2kWLJOUcaD
{
    /// <summary>
    /// The mini stream of a compound file, held in memory.
    /// </summary>
    internal class ScratchStream : MemoryStream
    {
    }
}
