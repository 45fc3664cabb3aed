/*
 * Holds a numeric cell in the compact 32-bit RK form, where the two low bits tell how to read the
 * upper 30 bits. The constructors store floats and decimals as whole hundredths and dates as whole
 * days since a fixed epoch. Write emits the result with the same position and size bookkeeping as
 * the other cell records.
 */
using System;
using System.Runtime.CompilerServices;
using Biff8Records;
using FastReport.Export.BIFF8;

internal class RkRecord : RecordBase
{
  private ushort row;

  private ushort column;

  private ushort xfIndex;

  private uint rkValue;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal override void Read(StreamHelper stream)
  {
    StartPosition = stream.Position;
    row = stream.ReadUInt16();
    column = stream.ReadUInt16();
    xfIndex = stream.ReadUInt16();
    rkValue = stream.ReadUInt32();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal override void Write(StreamHelper stream)
  {
    StartPosition = stream.Position;
    stream.WriteUInt16(638);
    stream.WriteUInt16(10);
    stream.WriteUInt16(row);
    stream.WriteUInt16(column);
    stream.WriteUInt16(xfIndex);
    stream.WriteUInt32(rkValue);
    RecordSize = (ushort) (stream.Position - StartPosition);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal RkRecord()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal RkRecord(ushort rw, ushort col, ushort xf, float value)
  {
    row = rw;
    column = col;
    xfIndex = xf;
    // The value is scaled to hundredths and rounded. For example, 1.25f gives 125, shifting gives
    // 500, and OR-ing 3 gives 503: bit 1 marks an integer and bit 0 marks a value divided by 100.
    rkValue = (uint) (int) Math.Round(value * 100f);
    rkValue <<= 2;
    rkValue |= 3u;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal RkRecord(ushort rw, ushort col, ushort xf, DateTime value)
  {
    row = rw;
    column = col;
    xfIndex = xf;
    DateTime epoch = new System.DateTime(1899, 12, 30);
    TimeSpan elapsed = new System.TimeSpan(value.Ticks - epoch.Ticks);
    // Only whole days are kept, so the time of day is dropped. For example, 2.75 elapsed days
    // becomes 2, shifts to 8, and ORs with 2 to set the integer flag without the divide-by100
    // flag.
    rkValue = (uint) elapsed.Days;
    rkValue <<= 2;
    rkValue |= 2u;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal RkRecord(ushort rw, ushort col, ushort xf, decimal value)
  {
    row = rw;
    column = col;
    xfIndex = xf;
    // The cast truncates toward zero, so 1.239m becomes 123 hundredths; the float constructor
    // rounds instead.
    long hundredths = (long) (value * 100m);
    // The uint cast keeps the two's-complement bits, so a negative value that fits in 30 bits
    // survives the shift as a signed integer.
    rkValue = (uint) hundredths;
    rkValue <<= 2;
    rkValue |= 3u;
  }
}
