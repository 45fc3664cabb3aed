/*
 * Holds a numeric cell as row, column, format index and an 8-byte floating-point value. The
 * decimal constructor converts the value to double, and Write keeps StartPosition and RecordSize
 * the same way the other cell records do.
 */
using System.Runtime.CompilerServices;
using Biff8Records;
using FastReport.Export.BIFF8;

internal class NumberRecord : RecordBase
{
  private ushort row;

  private ushort column;

  private ushort xfIndex;

  private double number;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal override void Read(StreamHelper stream)
  {
    StartPosition = stream.Position;
    row = stream.ReadUInt16();
    column = stream.ReadUInt16();
    xfIndex = stream.ReadUInt16();
    number = stream.ReadDouble();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal override void Write(StreamHelper stream)
  {
    StartPosition = stream.Position;
    stream.WriteUInt16(515);
    // Body length 14 is three 16-bit fields plus the 8-byte double. With the header, RecordSize
    // comes to 18.
    stream.WriteUInt16(14);
    stream.WriteUInt16(row);
    stream.WriteUInt16(column);
    stream.WriteUInt16(xfIndex);
    stream.WriteDouble(number);
    RecordSize = (ushort) (stream.Position - StartPosition);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal NumberRecord()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal NumberRecord(ushort rw, ushort col, ushort xf, decimal value)
  {
    row = rw;
    column = col;
    xfIndex = xf;
    // Converting decimal to double can lose precision for values with many significant digits.
    number = (double) value;
  }
}
