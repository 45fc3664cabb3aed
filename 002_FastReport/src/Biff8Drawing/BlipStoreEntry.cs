/*
 * Holds one picture entry of a drawing blip store and writes it out. InitializeFromPicture fills
 * every field from the report's picture stream; alternatively, ReadFrom followed by
 * ReadPictureData fills them from an existing stream. WriteBlipStoreEntry then writes the fixed
 * entry header with a back-patched length and appends the picture record built by WriteBlipData.
 * The size field and WriteBlipData's return value both count the picture record including its
 * 8-byte header.
 */
using ExportComponents;

namespace Biff8Drawing;

class BlipStoreEntry
{
    /// <summary>
    /// These fields, through nameLength plus two skipped bytes, form the 36 fixed bytes that
    /// ReadFrom reads and WriteBlipStoreEntry writes in the same order.
    /// </summary>
    private byte blipTypeWin32;
    private byte blipTypeMac;
    private byte[] uid;
    private ushort tag;

    private uint size;            // 25 + picture length

    /// <summary>
    /// Written back unchanged by WriteBlipStoreEntry; InitializeFromPicture starts it at 1 and
    /// IncrementReferenceCount raises it by one per call.
    /// </summary>
    private uint referenceCount;
    private uint delayOffset;
    private byte usage;
    private byte nameLength;

    private ushort blipRecordType;
    private ushort blipVersionInstance;
    private byte[] pictureData;
    private byte blipTag;
    private ushort versionInstance;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal void IncrementReferenceCount()
    {
      referenceCount++;    // increment the reference count
    }

    /// <summary>
    /// Reads the 36 fixed bytes after the record header. The caller passes the record's first
    /// 16-bit word as opcode, which is kept as versionInstance and written back as the first word
    /// of the entry.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal void ReadFrom(FastReport.Export.BIFF8.StreamHelper a, ushort opcode)
    {
      blipTypeWin32 = (byte)a.ReadByte();
      blipTypeMac = (byte)a.ReadByte();
      uid = a.ReadBytes(16);
      tag = a.ReadUInt16();
      
      size = a.ReadUInt32();

      referenceCount = a.ReadUInt32();
      delayOffset = a.ReadUInt32();
      usage = (byte)a.ReadByte();
      nameLength = (byte)a.ReadByte();
      a.SkipBytes(2);

      versionInstance = opcode;
    }

    /// <summary>
    /// The 16 bytes skipped here fill the uid slot of the picture record, so the uid read by
    /// ReadFrom is what WriteBlipData writes back; len must be the picture byte count alone.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal void ReadPictureData(FastReport.Export.BIFF8.StreamHelper a, ushort opcode, ushort recId, int len)
    {
      a.ReadBytes(16);
      blipTag = (byte)a.ReadByte();
      pictureData = a.ReadBytes(len);

      blipRecordType = recId;
      blipVersionInstance = opcode;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal uint WriteBlipData(FastReport.Export.BIFF8.StreamHelper a)
    {
      // The body is 16 uid bytes, one tag byte and the picture. For a 1000-byte picture that is
      // 1017, and the returned 1025 adds the 8-byte record header, which equals size (25 + 1000).
      uint len = (uint)(uid.Length + 1 + pictureData.Length);
      a.WriteUInt16(blipVersionInstance);
      a.WriteUInt16(blipRecordType);
      a.WriteUInt32(len);

      a.WriteBytes(uid);
      a.WriteByte(blipTag);
      a.WriteBytes(pictureData);

      return len + 8;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal void WriteBlipStoreEntry(FastReport.Export.BIFF8.StreamHelper a)
    {
      a.WriteUInt16(versionInstance);
      a.WriteUInt16(0xF007);  // opcode = MsoBSE
      long pos1 = a.Position;
      a.WriteUInt32(0);    // length, write it later

      a.WriteByte(blipTypeWin32);
      a.WriteByte(blipTypeMac);
      a.WriteBytes(uid);
      a.WriteUInt16(tag);
      
      a.WriteUInt32(size);

      a.WriteUInt32(referenceCount);
      a.WriteUInt32(delayOffset);  // 0
      a.WriteByte(usage);
      a.WriteByte(nameLength);     // 0
      a.SkipBytes(2);              // 0

      // The picture record is written right after the fixed fields, inside this entry, so its size
      // is part of the patched length.
      uint len = WriteBlipData(a);

      long pos2 = a.Position;
      // Continuing the 1000-byte example, the patched length is 1025 + 36 = 1061.
      len += 36;                   // size of the fixed fields without the opcode and length fields

      a.Position = pos1;
      a.WriteUInt32(len);
      a.Position = pos2;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal void InitializeFromPicture(ExportComponent report, int imageNum)
    {
      blipTypeWin32 = 0x06;
      blipTypeMac = 0x06;

      uid = new byte[16];

      tag = 255;
      
      size = (uint)(25 + report.PictureStream.Length);

      referenceCount = 1;
      delayOffset = 0;
      usage = 0;
      nameLength = 0;

      // compute UID
      pictureData = new byte[report.PictureStream.Length];
      report.PictureStream.Position = 0;
      report.PictureStream.Read(pictureData, 0, (int)report.PictureStream.Length);
      // The uid is 16 bytes copied from the middle of the picture, so the picture needs at least
      // 31 bytes or the copy indexes past the array end. For imageNum 300, the first byte becomes
      // 44 and the last becomes 18.
      int len = pictureData.Length / 2;
      for (int i = 0; i < 16; i++)
        uid[i] = pictureData[i + len];
      uid[0] = (byte)imageNum;
      uid[15] = (byte)(imageNum >> 4);

      blipRecordType = 0xF01E;
      blipVersionInstance = 0x6E00;
      blipTag = 255;
      versionInstance = 98;
    }
}
