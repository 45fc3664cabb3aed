using FastReport.Utils;
using FastReport.Format;
using FastReport.Export.BIFF8;
using ExportStyles;

namespace Biff8Styles
{
  /// <summary>
  /// Wraps the STYLE record.
  /// </summary>
  class StyleRecord // 0x293 (659)
  {
    private ushort value1;
    private string value;
    private byte value7;
    private byte value8;

    internal void   ReadStyleRecord(StreamHelper reader)
    {
        value1 = reader.ReadUInt16();

        if ((value1 & 32768) == 0)
        {
            value = reader.ReadString(false);
        }
        else
        {
            value7 = (byte)reader.ReadByte();
            value8 = (byte)reader.ReadByte();
        }
    }


    internal void   WriteStyleRecord(StreamHelper writer)
    {
        writer.WriteUInt16(659);

        if ((value1 & 32768) == 0)
        {
            writer.WriteUInt16((ushort)(2 + writer.GetStringSize(value, false)));
            writer.WriteUInt16(value1);
            writer.WriteString(value, false);
        }
        else
        {
            writer.WriteUInt16(4);
            writer.WriteUInt16(value1);
            writer.WriteByte(value7);
            writer.WriteByte(value8);
        }
    }


    internal StyleRecord ()
    {
        value1 = 32768;
        value7 = 0;
        value8 = 255;
    }

    internal StyleRecord (ushort xfIndex, FontSource style)
    {
        value1 = (ushort)(32768 + xfIndex);
        value7 = 0;
        value8 = 255;
    }

  }
}
