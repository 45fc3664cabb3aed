/*
 * Holds one font record's fields and writes them back in the order they are read. The fields are
 * filled from a stream, from a name, height and weight, or from a FontSource's font and a colour
 * index.
 */
using System;
using System.Drawing;
using FastReport.Utils;
using FastReport.Export.BIFF8;
using ExportStyles;

namespace FontRecords
{
  internal class FontRecord
  {
    internal ushort Height;
    internal ushort Attributes;
    internal ushort ColorIndex;
    internal ushort Weight;
    internal ushort Escapement;
    internal byte Underline;
    internal byte CharSet;
    internal byte Family;
    internal string FontName;

    internal void ReadFont(StreamHelper stream)
    {
      this.Height = stream.ReadUInt16();
      this.Attributes = stream.ReadUInt16();
      this.ColorIndex = stream.ReadUInt16();
      this.Weight = stream.ReadUInt16();
      this.Escapement = stream.ReadUInt16();
      this.Underline = (byte) stream.ReadByte();
      this.CharSet = (byte) stream.ReadByte();
      this.Family = (byte) stream.ReadByte();
      // One reserved byte sits between the family byte and the name, and WriteFont passes over the
      // same position.
      stream.SkipBytes(1);
      this.FontName = stream.ReadString(true);
    }

    internal void WriteFont(StreamHelper stream)
    {
      stream.WriteUInt16(49);
      // 14 bytes of fixed fields, plus 2 bytes ahead of the name, plus 2 per character: a
      // five-character name gives 26.
      ushort recordLength = (ushort) (16 + this.FontName.Length * 2);
      stream.WriteUInt16(recordLength);
      stream.WriteUInt16(this.Height);
      stream.WriteUInt16(this.Attributes);
      stream.WriteUInt16(this.ColorIndex);
      stream.WriteUInt16(this.Weight);
      stream.WriteUInt16(this.Escapement);
      stream.WriteByte(this.Underline);
      stream.WriteByte(this.CharSet);
      stream.WriteByte(this.Family);
      stream.SkipBytes(1);
      stream.WriteString(this.FontName, true);
    }

    public FontRecord(string name, ushort height, ushort weight)
    {
      this.FontName = name;
      this.Height = height;
      this.Weight = weight;
    }

    public FontRecord(FontSource source, ushort colorIndex)
    {
      Font font = source.Font;
      this.FontName = font.Name;
      // Height is in twentieths of a point: 10.5 pt gives 210.
      this.Height = (ushort) Math.Round(font.SizeInPoints * 20.0);
      this.Weight = (ushort) (font.Bold ? 700 : 400);
      this.CharSet = 0;
      this.ColorIndex = colorIndex;
      this.Underline = (byte) (font.Underline ? 1 : 0);
      ushort italicFlag = font.Italic ? (ushort) 2 : (ushort) 0;
      ushort boldFlag = font.Bold ? (ushort) 1 : (ushort) 0;
      // Italic adds 2 and bold adds 1, so a bold italic font gets 3; Escapement and Family stay 0.
      this.Attributes = (ushort) ((uint) italicFlag | (uint) boldFlag);
    }
  }
}
