/*
 * Stores a rectangular cell range as first row, last row, first column and last column, and moves
 * it to or from a stream as four 16-bit values in that order. Read and Write leave StartPosition
 * and RecordSize untouched, and Write emits no id or length, so any header comes from the caller.
 */
using System.Runtime.CompilerServices;
using Biff8Records;
using FastReport.Export.BIFF8;

internal class CellRangeRecord : RecordBase
{
  private ushort firstRow;

  private ushort lastRow;

  private ushort firstColumn;

  private ushort lastColumn;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal override void Read(StreamHelper stream)
  {
    firstRow = stream.ReadUInt16();
    lastRow = stream.ReadUInt16();
    firstColumn = stream.ReadUInt16();
    lastColumn = stream.ReadUInt16();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal override void Write(StreamHelper stream)
  {
    // The field order must match Read so that a written range reads back unchanged.
    stream.WriteUInt16(firstRow);
    stream.WriteUInt16(lastRow);
    stream.WriteUInt16(firstColumn);
    stream.WriteUInt16(lastColumn);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal CellRangeRecord()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal CellRangeRecord(ushort rwFirst, ushort rwLast, ushort colFirst, ushort colLast)
  {
    firstRow = rwFirst;
    lastRow = rwLast;
    firstColumn = colFirst;
    lastColumn = colLast;
  }
}
