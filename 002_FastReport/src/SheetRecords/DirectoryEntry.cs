/*
 * Reads and writes one fixed 128-byte directory record of a compound file. The record holds a
 * 64-byte UTF-16 name field, its byte length, type and color bytes, left, right and child links, a
 * class id, state bits, two timestamps, the start sector and the stream size, and its last four
 * bytes are skipped. ReadFrom and WriteTo walk the fields in the same order from the stream's
 * current Position, so a record written by one can be read back by the other.
 */
using FastReport.Export.BIFF8;
using System.Runtime.CompilerServices;

namespace SheetRecords
{
  internal partial class DirectoryEntry
  {
    public string Name;
    internal DirectoryEntry.ObjectKind ObjectType;
    internal byte NodeColor;
    internal int LeftSiblingId;
    internal int RightSiblingId;
    internal int ChildId;
    private byte[] classId;
    private uint stateBits;
    private byte[] creationTime;
    private byte[] modifiedTime;
    /// <summary>
    /// ReadMiniStream starts following the FAT at StartSector and copies at most StreamSize bytes.
    /// </summary>
    public uint StartSector;
    public uint StreamSize;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReadFrom(StreamHelper stream)
    {
      this.Name = "";
      for (int index = 0; index < 32; ++index)
      {
        char ch = (char) stream.ReadUInt16();
        if (ch != 0)
          this.Name += ch.ToString();
      }
      stream.ReadUInt16();
      this.ObjectType = (DirectoryEntry.ObjectKind) stream.ReadByte();
      this.NodeColor = (byte) stream.ReadByte();
      this.LeftSiblingId = stream.ReadInt32();
      this.RightSiblingId = stream.ReadInt32();
      this.ChildId = stream.ReadInt32();
      this.classId = stream.ReadBytes(this.classId.Length);
      this.stateBits = stream.ReadUInt32();
      this.creationTime = stream.ReadBytes(this.creationTime.Length);
      this.modifiedTime = stream.ReadBytes(this.modifiedTime.Length);
      this.StartSector = stream.ReadUInt32();
      this.StreamSize = stream.ReadUInt32();
      stream.SkipBytes(4);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DirectoryEntry()
    {
      this.classId = new byte[16];
      this.creationTime = new byte[8];
      this.modifiedTime = new byte[8];
      this.NodeColor = 0;
      this.LeftSiblingId = -1;
      this.RightSiblingId = -1;
      this.ChildId = -1;
      this.classId = new byte[16];
      this.stateBits = 0U;
      this.creationTime = new byte[8];
      this.modifiedTime = new byte[8];
      this.StartSector = 0U;
      this.StreamSize = 0U;
      this.ObjectType = default(DirectoryEntry.ObjectKind);
      this.Name = "";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DirectoryEntry(string name, DirectoryEntry.ObjectKind objectType)
      : this()
    {
      this.ObjectType = objectType;
      this.Name = name;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteTo(StreamHelper stream)
    {
      int length = this.Name.Length;
      if (length > 32)
        length = 32;
      for (int index = 0; index < length; ++index)
      {
        char ch = this.Name[index];
        stream.WriteUInt16(ch);
      }
      for (int index = length; index < 32; ++index)
        stream.WriteUInt16(0);
      stream.WriteUInt16((ushort) (2 + length * 2));
      stream.WriteByte((byte) this.ObjectType);
      stream.WriteByte(this.NodeColor);
      stream.WriteInt32(this.LeftSiblingId);
      stream.WriteInt32(this.RightSiblingId);
      stream.WriteInt32(this.ChildId);
      stream.WriteBytes(this.classId);
      stream.WriteUInt32(this.stateBits);
      stream.WriteBytes(this.creationTime);
      stream.WriteBytes(this.modifiedTime);
      stream.WriteUInt32(this.StartSector);
      stream.WriteUInt32(this.StreamSize);
      stream.SkipBytes(4);
    }
  }
}
