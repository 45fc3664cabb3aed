/*
 * Represents a text cell whose string is stored as an index into a shared string table, along with
 * its row, column and format index. Write records where the record started and how many bytes it
 * took, which RowBlockList uses to split and size the cells of each row.
 */
using System.Runtime.CompilerServices;
using Biff8Records;
using FastReport.Export.BIFF8;

internal class LabelSstRecord : RecordBase
{
  internal ushort Row;

  internal ushort Column;

  internal ushort Xf;

  internal uint SstIndex;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal override void Read(StreamHelper stream)
  {
    // Read takes StartPosition at the body, and RowBlockList.Read compares that value against the
    // bounds of each row.
    StartPosition = stream.Position;
    Row = stream.ReadUInt16();
    Column = stream.ReadUInt16();
    Xf = stream.ReadUInt16();
    SstIndex = stream.ReadUInt32();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal override void Write(StreamHelper stream)
  {
    StartPosition = stream.Position;
    stream.WriteUInt16(253);
    // Body length 10 is three 16-bit fields plus the 32-bit string index.
    stream.WriteUInt16(10);
    stream.WriteUInt16(Row);
    stream.WriteUInt16(Column);
    stream.WriteUInt16(Xf);
    stream.WriteUInt32(SstIndex);
    // RecordSize includes the 4-byte header, so it comes to 14 here.
    RecordSize = (ushort) (stream.Position - StartPosition);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal LabelSstRecord()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal LabelSstRecord(ushort rw, ushort col, ushort xf, uint sstIndex)
  {
    Row = rw;
    Column = col;
    Xf = xf;
    SstIndex = sstIndex;
  }
}
