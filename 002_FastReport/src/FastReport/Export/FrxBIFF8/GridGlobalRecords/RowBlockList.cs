/*
 * Splits row records into row blocks and writes them back followed by a trailer of offsets. Read
 * needs the list already holding one RowBlock per entry and Rows filled; it gives each record to
 * the block whose byte range holds its start position.
 */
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
    int blockStart = (int) stream.Position;
    rowOffset = stream.ReadInt32();
    // One offset is read per block, so Count must already match the stream.
    cellOffsets = stream.ReadUInt16Array(Count);
    blockStart -= rowOffset;
    blockStart += 20;
    int blockIndex = 0;
    while (blockIndex < cellOffsets.Length)
    {
      blockStart += cellOffsets[blockIndex];
      RowBlock rowBlock = this[blockIndex++] as RowBlock;
      int blockEnd;
      if (blockIndex < cellOffsets.Length)
      {
        blockEnd = blockStart + cellOffsets[blockIndex];
      }
      else
      {
        // The last block has no upper bound and takes every later record.
        blockEnd = int.MaxValue;
      }
      foreach (RecordBase record in Rows)
      {
        if (record.StartPosition >= blockStart && record.StartPosition < blockEnd)
        {
          rowBlock.Add(record);
        }
      }
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal void Write(StreamHelper stream)
  {
    RowBlock firstBlock;
    ushort cellOffset;
    foreach (RowBlock block in this)
    {
      block.Write(stream);
    }
    foreach (RowBlock block in this)
    {
      foreach (RecordBase record in block)
      {
        record.Write(stream);
      }
    }
    // The trailer is a header of id 215 and length 4 + 2 × Count, a 32-bit distance back to the
    // first block, then one offset per block.
    stream.WriteUInt16(215);
    stream.WriteUInt16((ushort) (4 + Count * 2));
    firstBlock = this[0] as RowBlock;
    stream.WriteUInt32((uint) (stream.Position + 16 - firstBlock.StreamPosition));
    // The first offset is (Count - 1) × 20, e.g. 40 for three blocks; each later offset is the
    // byte sum of the previous block's records.
    cellOffset = (ushort) ((Count - 1) * 20);
    foreach (RowBlock block in this)
    {
      stream.WriteUInt16(cellOffset);
      cellOffset = 0;
      foreach (RecordBase record in block)
        cellOffset += record.RecordSize;
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public RowBlockList()
  {
    Rows = new ArrayList();
  }
}
