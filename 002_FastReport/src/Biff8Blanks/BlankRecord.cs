/*
 * Holds one blank cell record (a row, a column and a format index), read from a payload whose
 * header was already consumed and written back with its own header. RecordSize is measured from
 * the stream position, so it counts only what that call itself read or wrote.
 */
using FastReport.Export.BIFF8;
using FastReport.Utils;
using Biff8Records;

namespace Biff8Blanks
{
  class BlankRecord : RecordBase // 0x201 (513)
  {
    private ushort row;
    private ushort column;
    private ushort xfIndex;


    internal override void   Read(StreamHelper reader)
    {
        // RecordHeader should be already read
        // time to read rest data
        StartPosition = reader.Position;
        row = reader.ReadUInt16();
        column = reader.ReadUInt16();
        xfIndex = reader.ReadUInt16();
        RecordSize = (ushort)(reader.Position - StartPosition);
    }


    internal override void   Write(StreamHelper writer)
    {
        StartPosition = writer.Position;
        writer.WriteUInt16(513);
        writer.WriteUInt16(6);
        writer.WriteUInt16(row);
        writer.WriteUInt16(column);
        writer.WriteUInt16(xfIndex);
        // This count includes the 4-byte header, so a write gives 10 while a read of the same
        // record gives 6.
        RecordSize = (ushort)(writer.Position - StartPosition);
    }


    internal BlankRecord ()
    {
    }


    internal BlankRecord (ushort row, ushort column, ushort xfIndex)
    {
        this.row = row;
        this.column = column;
        this.xfIndex = xfIndex;
    }
  }
}
