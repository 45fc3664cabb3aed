/*
 * Represents one row header together with the cell records of that row, which it holds as its list
 * items. Write emits the row's 16-byte body and remembers the stream position after it, and
 * RowBlockList measures the offset it writes after the cells from that position. Read records its
 * position the same way.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using FastReport.Export.BIFF8;

internal class RowBlock : ArrayList
{
  internal ushort RowIndex;

  internal ushort FirstColumn;

  internal ushort LastColumn;

  internal ushort Height;

  internal uint Flags;

  internal int StreamPosition;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal void Read(StreamHelper stream)
  {
    RowIndex = stream.ReadUInt16();
    FirstColumn = stream.ReadUInt16();
    LastColumn = stream.ReadUInt16();
    Height = stream.ReadUInt16();
    // Four bytes between height and flags are skipped.
    stream.SkipBytes(4);
    Flags = stream.ReadUInt32();
    StreamPosition = (int) stream.Position;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal void Write(StreamHelper stream)
  {
    stream.WriteUInt16(520);
    // Body length 16 is four 16-bit fields, 4 skipped bytes and the 32-bit flags.
    stream.WriteUInt16(16);
    stream.WriteUInt16(RowIndex);
    stream.WriteUInt16(FirstColumn);
    stream.WriteUInt16(LastColumn);
    stream.WriteUInt16(Height);
    stream.SkipBytes(4);
    stream.WriteUInt32(Flags);
    // This is the position just past this row's record. RowBlockList.Write measures the index
    // offset from the first block's value.
    StreamPosition = (int) stream.Position;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal RowBlock()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal RowBlock(ushort rw, ushort colFirst, ushort colLast, ushort height, uint flags)
  {
    RowIndex = rw;
    FirstColumn = colFirst;
    LastColumn = colLast;
    Height = height;
    Flags = flags;
  }
}
