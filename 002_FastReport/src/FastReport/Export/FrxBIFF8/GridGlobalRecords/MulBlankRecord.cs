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
    int num = recordLength - 6 >> 1;
    xfIndexes = new ushort[num];
    for (int i = 0; i < num; i++)
    {
      xfIndexes[i] = stream.ReadUInt16();
    }
    lastColumn = stream.ReadUInt16();
    if ((int) lastColumn - (int) firstColumn + 1 != num)
    {
      throw new Exception(StringTable.GetString(447376));
    }
    RecordSize = (ushort) (stream.Position - StartPosition);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal override void Write(StreamHelper stream)
  {
    StartPosition = stream.Position;
    ushort num = (ushort) (xfIndexes.Length * 2 + 6);
    stream.WriteUInt16(190);
    stream.WriteUInt16(num);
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
  public MulBlankRecord(ushort curCount)
  {
    recordLength = curCount;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public MulBlankRecord(ushort rw, ushort colFirst, ushort colLast, ushort xf)
  {
    int num = colLast - colFirst + 1;
    row = rw;
    firstColumn = colFirst;
    lastColumn = colLast;
    xfIndexes = new ushort[num];
    for (int i = 0; i < num; i++)
    {
      xfIndexes[i] = xf;
    }
  }
}
