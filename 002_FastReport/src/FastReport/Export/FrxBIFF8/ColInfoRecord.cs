/*
 * Holds one column-information record: a span of columns, its width, a format index and flags, all
 * as 16-bit fields. Read fills the fields from a stream already at the record body, while Write
 * first emits a record id and a body length.
 */
using System.Runtime.CompilerServices;
using FastReport.Export.BIFF8;

internal class ColInfoRecord
{
  internal ushort FirstColumn;

  internal ushort LastColumn;

  internal ushort Width;

  internal ushort Xf;

  internal ushort Flags;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal void Read(StreamHelper stream)
  {
    FirstColumn = stream.ReadUInt16();
    LastColumn = stream.ReadUInt16();
    Width = stream.ReadUInt16();
    Xf = stream.ReadUInt16();
    Flags = stream.ReadUInt16();
    // The body ends with two bytes that are skipped rather than read.
    stream.SkipBytes(2);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal void Write(StreamHelper stream)
  {
    stream.WriteUInt16(125);
    // Body length 12 is five 16-bit fields (10 bytes) plus the 2 bytes skipped at the end.
    stream.WriteUInt16(12);
    stream.WriteUInt16(FirstColumn);
    stream.WriteUInt16(LastColumn);
    stream.WriteUInt16(Width);
    stream.WriteUInt16(Xf);
    stream.WriteUInt16(Flags);
    stream.SkipBytes(2);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal ColInfoRecord()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal ColInfoRecord(ushort column, ushort width, ushort xf)
  {
    // This makes a span of a single column, so the first and last column are the same index.
    FirstColumn = column;
    LastColumn = column;
    Width = width;
    Xf = xf;
    Flags = 0;
  }
}
