using System.Collections;
using System.Runtime.CompilerServices;
using Biff8Records;
using FastReport.Export.BIFF8;

internal class RowBlockList : ArrayList
{
  internal ArrayList Rows;

  private ushort[] cellOffsets;

  private int rowOffset;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal void Read(StreamHelper stream)
  {
    int num = (int) stream.Position;
    rowOffset = stream.ReadInt32();
    cellOffsets = stream.ReadUInt16Array(Count);
    num -= rowOffset;
    num += 20;
    int num2 = 0;
    num2 = 0;
    while (num2 < cellOffsets.Length)
    {
      num += cellOffsets[num2];
      RowBlock rowBlock = this[num2++] as RowBlock;
      int num3;
      if (num2 < cellOffsets.Length)
      {
        num3 = num + cellOffsets[num2];
      }
      else
      {
        num3 = int.MaxValue;
      }
      foreach (RecordBase record in Rows)
      {
        if (record.StartPosition >= num && record.StartPosition < num3)
        {
          rowBlock.Add(record);
        }
      }
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal void Write2(StreamHelper stream)
  {
    ushort num;
    RowBlock rowBlock;
    uint num2;
    ushort num3;
    foreach (object item in this)
    {
      ((RowBlock) item).Write(stream);
    }
    foreach (object block in this)
    {
      foreach (object record in (RowBlock) block)
      {
        ((RecordBase) record).Write(stream);
      }
    }
    stream.WriteUInt16(215);
    num = (ushort) (4 + Count * 2);
    stream.WriteUInt16(num);
    rowBlock = this[0] as RowBlock;
    num2 = (uint) (stream.Position + 16 - rowBlock.StreamPosition);
    stream.WriteUInt32(num2);
    num3 = (ushort) ((Count - 1) * 20);
    foreach (RowBlock block in this)
    {
      if (block.Count != 0)
      {
        stream.WriteUInt16(num3);
        num3 = 0;
        foreach (RecordBase record in block)
          num3 += record.RecordSize;
      }
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public RowBlockList()
  {
    Rows = new ArrayList();
  }
}
