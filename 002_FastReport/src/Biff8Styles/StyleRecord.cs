/*
 * Holds a style record that refers to a format index and is either built in, with an id and an
 * outline level, or named. Bit 32768 of xfIndexAndFlags selects which form, and reading and
 * writing branch on it the same way.
 */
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
    private ushort xfIndexAndFlags;
    private string name;
    private byte builtInStyle;
    private byte outlineLevel;

    internal void   ReadStyleRecord(StreamHelper reader)
    {
        xfIndexAndFlags = reader.ReadUInt16();

        if ((xfIndexAndFlags & 32768) == 0)
        {
            name = reader.ReadString(false);
        }
        else
        {
            builtInStyle = (byte)reader.ReadByte();
            outlineLevel = (byte)reader.ReadByte();
        }
    }


    internal void   WriteStyleRecord(StreamHelper writer)
    {
        writer.WriteUInt16(659);

        if ((xfIndexAndFlags & 32768) == 0)
        {
            // The length is the 2-byte index plus whatever GetStringSize reports for the name.
            writer.WriteUInt16((ushort)(2 + writer.GetStringSize(name, false)));
            writer.WriteUInt16(xfIndexAndFlags);
            writer.WriteString(name, false);
        }
        else
        {
            writer.WriteUInt16(4);
            writer.WriteUInt16(xfIndexAndFlags);
            writer.WriteByte(builtInStyle);
            writer.WriteByte(outlineLevel);
        }
    }


    internal StyleRecord ()
    {
        xfIndexAndFlags = 32768;
        builtInStyle = 0;
        outlineLevel = 255;
    }

    internal StyleRecord (ushort xfIndex, FontSource style)
    {
        // Expects xfIndex below 32768, since the top bit is the built-in flag.
        xfIndexAndFlags = (ushort)(32768 + xfIndex);
        builtInStyle = 0;
        outlineLevel = 255;
    }

  }
}
