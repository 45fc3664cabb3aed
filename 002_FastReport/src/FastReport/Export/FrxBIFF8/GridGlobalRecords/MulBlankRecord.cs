/*
 * Describes a run of blank but formatted cells in one row, with one format index for each column
 * from firstColumn to lastColumn. Reading needs the constructor that takes only a length, because
 * Read works out the number of indexes from that body length. The four-argument constructor builds
 * a run that gives every column the same format, ready for Write.
 */
using System;
using System.Runtime.CompilerServices;
using Biff8Records;
using FastReport.Export.BIFF8;
using Localization4;

internal class MulBlankRecord : RecordBase
{
  private ushort row;

  private ushort firstColumn;

  private ushort lastColumn;

  private ushort[] xfIndexes;

  private ushort recordLength;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal override void Read(StreamHelper stream)
  {
    StartPosition = stream.Position;
    row = stream.ReadUInt16();
    firstColumn = stream.ReadUInt16();
    // The body holds row, first column and last column (6 bytes) plus 2 bytes per index. For
    // example, length 12 gives (12 - 6) >> 1 = 3 indexes.
    int xfCount = recordLength - 6 >> 1;
    xfIndexes = new ushort[xfCount];
    for (int i = 0; i < xfCount; i++)
    {
      xfIndexes[i] = stream.ReadUInt16();
    }
    // The last column comes after the index list, so it can only be checked once the loop is done.
    lastColumn = stream.ReadUInt16();
    // The inclusive span must equal the index count. Columns 2 to 4 need exactly 3 indexes; any
    // other count throws an exception with a localized message.
    if (lastColumn - firstColumn + 1 != xfCount)
    {
      throw new Exception(StringTable.GetString(447376));
    }
    RecordSize = (ushort) (stream.Position - StartPosition);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal override void Write(StreamHelper stream)
  {
    StartPosition = stream.Position;
    // This mirrors Read's formula: 3 indexes give 3 * 2 + 6 = 12.
    ushort length = (ushort) (xfIndexes.Length * 2 + 6);
    stream.WriteUInt16(190);
    stream.WriteUInt16(length);
    stream.WriteUInt16(row);
    stream.WriteUInt16(firstColumn);
    for (int i = 0; i < xfIndexes.Length; i++)
    {
      stream.WriteUInt16(xfIndexes[i]);
    }
    stream.WriteUInt16(lastColumn);
    RecordSize = (ushort) (stream.Position - StartPosition);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public MulBlankRecord(ushort length)
  {
    recordLength = length;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public MulBlankRecord(ushort rw, ushort colFirst, ushort colLast, ushort xf)
  {
    // The span is inclusive, so colFirst 2 and colLast 4 give 3 entries. colLast must not be below
    // colFirst.
    int columnCount = colLast - colFirst + 1;
    row = rw;
    firstColumn = colFirst;
    lastColumn = colLast;
    xfIndexes = new ushort[columnCount];
    for (int i = 0; i < columnCount; i++)
    {
      xfIndexes[i] = xf;
    }
  }
}
