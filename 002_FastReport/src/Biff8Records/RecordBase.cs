using FastReport.Export.BIFF8;

namespace Biff8Records
{
  /// <summary>
  /// Base of the records that remember where they start and how long they are.
  /// </summary>
  abstract class RecordBase
  {
    internal long StartPosition;
    /// <summary>
    /// Being a ushort, the stored size cannot exceed 65535.
    /// </summary>
    internal ushort RecordSize;

    internal abstract void Read(StreamHelper reader);

    internal abstract void Write(StreamHelper writer);

    protected RecordBase()
    {
    }
  }
}
