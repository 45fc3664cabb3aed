/*
 * Holds a whole compound file image in memory and manages its sector tables: the FAT, the mini FAT
 * and the DIFAT lists that record where the FAT sectors themselves lie. An image is either copied
 * in from a FileStream and parsed with Load, or built fresh by the parameterless constructor,
 * whose Reset sets default header values and allocates the first sectors. Callers then place data
 * through the allocation methods, which grow the tables and chain sectors together, and through
 * the mini stream helpers, which move a small-stream buffer to and from a sector chain. Save
 * writes the header and every table back into the image, and ExportTo copies the finished bytes to
 * another stream.
 */
using FastReport.Export.BIFF8;
using SheetRecords;
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;

namespace CompoundDocument
{
  /// <summary>
  /// Sector tables are ArrayLists of boxed ints in which each entry gives the next sector of a
  /// chain; the allocation and save code treats -1 as a free entry, -2 as the end of a chain, -3 as
  /// a sector holding FAT entries and -4 as a sector holding DIFAT entries.
  /// </summary>
  internal class CompoundFile : StreamHelper
  {
    private byte[] signature;
    private byte[] headerClassId;
    private ushort minorVersion;
    private ushort majorVersion;
    private ushort byteOrder;
    private ushort sectorShift;
    private ushort miniSectorShift;
    private uint fatSectorCount;
    /// <summary>
    /// Read from the header by Load, or set to sector 0 by Reset on a fresh image.
    /// </summary>
    public int directoryStartSector;
    public uint miniStreamCutoff;
    private int miniFatStartSector;
    private uint miniFatSectorCount;
    private int difatStartSector;
    private uint difatSectorCount;
    /// <summary>
    /// Up to 109 FAT sector numbers kept in the header; Reset sets unused slots to -1.
    /// </summary>
    private int[] headerDifat;
    private ArrayList fat;
    private ArrayList miniFat;
    /// <summary>
    /// FAT sector numbers from the 110th on, in order; Save writes them into the DIFAT sectors.
    /// </summary>
    private ArrayList extraDifat;
    private uint allocatedSectorCount;
    private uint allocatedMiniSectorCount;
    /// <summary>
    /// Contents of the mini stream; ReadMiniStream replaces it with a new buffer and
    /// WriteMiniStream copies it out to a new sector chain.
    /// </summary>
    internal CompoundDocument.ScratchStream miniStream;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public int SectorSize() => 1 << this.sectorShift;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public int MiniSectorSize() => 1 << this.miniSectorShift;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int GetSectorOffset(int sector) => 512 + sector * this.SectorSize();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int GetMiniSectorOffset(int sector) => sector * this.MiniSectorSize();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int GetNextFatSector(int sector) => (int) this.fat[sector];

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int GetNextMiniFatSector(int sector) => (int) this.miniFat[sector];

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void Load()
    {
      // Header fields add up to 512 bytes: 8 + 16, five 2-byte fields, 10 skipped bytes, seven
      // 4-byte fields plus 4 skipped bytes, and 109 four-byte DIFAT slots.
      this.signature = this.ReadBytes(this.signature.Length);
      this.headerClassId = this.ReadBytes(this.headerClassId.Length);
      this.minorVersion = this.ReadUInt16();
      this.majorVersion = this.ReadUInt16();
      this.byteOrder = this.ReadUInt16();
      this.sectorShift = this.ReadUInt16();
      this.miniSectorShift = this.ReadUInt16();
      // Skipped ranges are not kept in any field, and Save also skips them, so those bytes stay as
      // the image already holds them.
      this.SkipBytes(10);
      this.fatSectorCount = this.ReadUInt32();
      this.directoryStartSector = this.ReadInt32();
      this.SkipBytes(4);
      this.miniStreamCutoff = this.ReadUInt32();
      this.miniFatStartSector = this.ReadInt32();
      this.miniFatSectorCount = this.ReadUInt32();
      this.difatStartSector = this.ReadInt32();
      this.difatSectorCount = this.ReadUInt32();
      this.headerDifat = this.ReadInt32Array(this.headerDifat.Length);
      // Only the FAT sectors listed in the header are read, so a file with more than 109 FAT
      // sectors is rejected with an exception; each sector adds SectorSize()/4 entries, which is
      // 128 for 512-byte sectors.
      for (int index = 0; index < this.fatSectorCount; ++index)
      {
        if (index >= 109)
          throw new Exception(Localization4.StringTable.J1xn0ktl0sW(447650));
        int fatSector = this.headerDifat[index];
        this.Position = this.GetSectorOffset(fatSector);
        this.fat.AddRange(new ArrayList(this.ReadInt32Array(this.SectorSize() / 4)));
      }
      // The mini FAT must be read after the FAT, because its later sectors are found by following
      // the FAT chain from miniFatStartSector.
      int sector = this.miniFatStartSector;
      for (int index = 0; index < this.miniFatSectorCount; ++index)
      {
        this.Position = this.GetSectorOffset(sector);
        this.miniFat.AddRange(new ArrayList(this.ReadInt32Array(this.SectorSize() / 4)));
        sector = this.GetNextFatSector(sector);
      }
    }

    /// <summary>
    /// Rewrites the header at offset 0, then the mini FAT, FAT and DIFAT sectors. The mini FAT goes
    /// first because writing it can allocate FAT sectors, and those must already be in the table
    /// when the FAT itself is written.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void Save()
    {
      this.Position = 0L;
      this.WriteBytes(this.signature);
      this.WriteBytes(this.headerClassId);
      this.WriteUInt16(this.minorVersion);
      this.WriteUInt16(this.majorVersion);
      this.WriteUInt16(this.byteOrder);
      this.WriteUInt16(this.sectorShift);
      this.WriteUInt16(this.miniSectorShift);
      this.SkipBytes(10);
      this.WriteUInt32(this.fatSectorCount);
      this.WriteInt32(this.directoryStartSector);
      this.SkipBytes(4);
      this.WriteUInt32(this.miniStreamCutoff);
      // With no mini FAT sectors the start field is written as -2, the end-of-chain value, instead
      // of the sector that Reset reserved.
      this.WriteInt32(this.miniFatSectorCount == 0U ? -2 : this.miniFatStartSector);
      this.WriteUInt32(this.miniFatSectorCount);
      this.WriteInt32(this.difatStartSector);
      this.WriteUInt32(this.difatSectorCount);
      this.WriteInt32Array(this.headerDifat);
      int entriesPerSector = this.SectorSize() / 4;
      int miniFatSector = this.miniFatStartSector;
      int sectorsWritten = 0;
      // Each mini FAT sector takes the next SectorSize()/4 entries of miniFat; the first is
      // written to miniFatStartSector, and each later one to a sector appended to that chain just
      // before it is written.
      for (int index = 0; index < this.miniFatSectorCount; ++index)
      {
        this.Position = this.GetSectorOffset(miniFatSector);
        for (int entry = 0; entry < entriesPerSector; ++entry)
        {
          int value = (int) this.miniFat[sectorsWritten * entriesPerSector + entry];
          this.WriteInt32(value);
        }
        ++sectorsWritten;
        if (sectorsWritten != this.miniFatSectorCount)
          miniFatSector = this.AppendFatSector(miniFatSector);
      }
      // For 512-byte sectors, FAT sector k holds entries k*128 to k*128+127. Its location comes
      // from headerDifat for the first 109 and from extraDifat after that, and entries past the
      // end of fat are written as -1.
      for (int index = 0; index < this.fatSectorCount; ++index)
      {
        int fatSector = 0;
        if (index >= 109)
          fatSector = (int) this.extraDifat[index - 109];
        else
          fatSector = this.headerDifat[index];
        this.Position = this.GetSectorOffset(fatSector);
        for (int entry = 0; entry < this.SectorSize() / 4; ++entry)
        {
          int value = -1;
          int fatIndex = index * this.SectorSize() / 4 + entry;
          if (fatIndex < this.fat.Count)
            value = (int) this.fat[fatIndex];
          this.WriteInt32(value);
        }
      }
      // Each DIFAT sector holds SectorSize()/4 - 1 FAT sector numbers (127 at 512 bytes) and ends
      // with the number of the next DIFAT sector; slots beyond fatSectorCount are filled with -1.
      int difatEntriesPerSector = this.SectorSize() / 4 - 1;
      int difatSector = this.difatStartSector;
      for (int index = 0; index < this.difatSectorCount; ++index)
      {
        this.Position = this.GetSectorOffset(difatSector);
        for (int entry = 0; entry < difatEntriesPerSector; ++entry)
        {
          int difatIndex = 109 + index * difatEntriesPerSector + entry;
          int value = -1;
          if (difatIndex < this.fatSectorCount)
            value = (int) this.extraDifat[difatIndex - 109];
          this.WriteInt32(value);
        }
        // The next DIFAT sector is taken as the first -4 entry after the current one in the FAT,
        // so the chain follows the order in which those sectors lie; the last one ends with -2.
        int nextDifatSector = index + 1 != this.difatSectorCount ? this.fat.IndexOf(-4, difatSector + 1) : -2;
        this.WriteInt32(nextDifatSector);
        difatSector = nextDifatSector;
      }
    }

    /// <summary>
    /// Sets header values for a new file and empties all tables and the mini stream; it truncates
    /// miniStream, so that object must already exist.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void Reset()
    {
      this.signature = new byte[8]
      {
        208,
        207,
        17,
        224,
        161,
        177,
        26,
        225
      };
      this.minorVersion = 62;
      this.majorVersion = 3;
      this.byteOrder = 65534;
      // Shifts 9 and 6 give 512-byte sectors and 64-byte mini sectors.
      this.sectorShift = 9;
      this.miniSectorShift = 6;
      this.fatSectorCount = 0U;
      this.miniStreamCutoff = 4096U;
      this.difatStartSector = -2;
      this.difatSectorCount = 0U;
      this.fat.Clear();
      this.miniFatSectorCount = 0U;
      this.miniFat.Clear();
      for (int index = 0; index < this.headerDifat.Length; ++index)
        this.headerDifat[index] = -1;
      this.extraDifat.Clear();
      this.allocatedSectorCount = 0U;
      this.allocatedMiniSectorCount = 0U;
      this.miniStream.SetLength(0L);
      // On empty tables the first allocation grows the FAT and uses sector 0 for the caller and
      // sector 1 for the FAT itself, so the directory starts at sector 0 and the mini FAT at
      // sector 2.
      this.directoryStartSector = this.AllocateFatSector();
      this.miniFatStartSector = this.AllocateFatSector();
    }

    /// <summary>
    /// Copies source from its current position into this memory stream, then rewinds so that Load
    /// can read the header from offset 0; the tables stay empty until Load runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal CompoundFile(FileStream source)
    {
      this.signature = new byte[8];
      this.headerClassId = new byte[16];
      this.headerDifat = new int[109];
      this.fat = new ArrayList();
      this.miniFat = new ArrayList();
      this.extraDifat = new ArrayList();
      source.CopyTo(this, (int) source.Length);
      this.Position = 0L;
    }

    /// <summary>
    /// Builds an empty image; miniStream is created before Reset because Reset truncates it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal CompoundFile()
    {
      this.signature = new byte[8];
      this.headerClassId = new byte[16];
      this.headerDifat = new int[109];
      this.fat = new ArrayList();
      this.miniFat = new ArrayList();
      this.extraDifat = new ArrayList();
      this.miniStream = new CompoundDocument.ScratchStream();
      this.Reset();
      this.Position = 0L;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void ExportTo(Stream destination)
    {
      this.Position = 0L;
      this.CopyTo(destination, (int) this.Length);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SeekToSector(int sector) => this.Position = this.GetSectorOffset(sector);

    /// <summary>
    /// Rebuilds miniStream from the chain that starts at entry.StartSector, following the FAT until
    /// it reaches a negative entry. At most entry.StreamSize bytes are copied, so the padding in
    /// the last sector is dropped. Position is saved and restored around the copy.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void ReadMiniStream(DirectoryEntry entry)
    {
      int position = (int) this.Position;
      this.miniStream = new CompoundDocument.ScratchStream();
      int bytesRead = 0;
      int sector;
      for (sector = (int) entry.StartSector; sector >= 0; sector = this.GetNextFatSector(sector))
      {
        this.SeekToSector(sector);
        for (int index = 0; index < this.SectorSize() && bytesRead < entry.StreamSize; ++index, ++bytesRead)
          this.miniStream.WriteByte((byte) this.ReadByte());
      }
      this.Position = position;
    }

    /// <summary>
    /// Writes miniStream into a new FAT chain in whole sectors, pads the last sector with 0xFF
    /// bytes, restores Position and returns the first sector. With 512-byte sectors, 1000 bytes
    /// fill one sector and leave 488; a second sector is appended for those 488 bytes plus 24 bytes
    /// of padding, and the loop stops at -24. An empty mini stream still takes one sector and
    /// writes nothing to it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int WriteMiniStream()
    {
      int position = (int) this.Position;
      int firstSector = this.AllocateFatSector();
      int remaining = (int) this.miniStream.Length;
      this.miniStream.Position = 0L;
      int sector = firstSector;
      while (remaining > 0)
      {
        this.SeekToSector(sector);
        for (int index = 0; index < this.SectorSize(); ++index)
        {
          byte value = byte.MaxValue;
          if (this.miniStream.Position < this.miniStream.Length)
            value = (byte) this.miniStream.ReadByte();
          this.WriteByte(value);
        }
        remaining -= this.SectorSize();
        if (remaining <= 0)
          break;
        sector = this.AppendFatSector(sector);
      }
      this.Position = position;
      return firstSector;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int AllocateFatSector()
    {
      int index = this.fat.IndexOf(-1);
      if (index == -1)
      {
        this.GrowFat();
        index = this.fat.IndexOf(-1);
        if (index == -1)
          throw new Exception(Localization4.StringTable.J1xn0ktl0sW(447702));
        // Reserves the caller's entry first, so the search below does not give the FAT sector the
        // same index.
        this.fat[index] = -2;
        int fatSector = this.fat.IndexOf(-1);
        this.fat[fatSector] = -3;
        if (this.fatSectorCount >= 109U)
        {
          // Beyond the header slots, each run of SectorSize()/4 - 1 extra FAT sectors (127 at 512
          // bytes) needs one more DIFAT sector; one is taken here when the count reaches 109, 236,
          // 363 and so on, and marked -4.
          if ((this.fatSectorCount - 109U) % (uint) (this.SectorSize() / 4 - 1) == 0U)
          {
            int difatSector = this.fat.IndexOf(-1);
            this.fat[difatSector] = -4;
            if (this.difatSectorCount == 0U)
              this.difatStartSector = difatSector;
            ++this.difatSectorCount;
          }
          this.extraDifat.Add(fatSector);
        }
        else
          this.headerDifat[(int) this.fatSectorCount] = fatSector;
        ++this.fatSectorCount;
      }
      ++this.allocatedSectorCount;
      this.fat[index] = -2;
      return index;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int AppendFatSector(int previousSector)
    {
      int sector = this.AllocateFatSector();
      this.fat[previousSector] = sector;
      return sector;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int AllocateMiniFatSector()
    {
      int index = this.miniFat.IndexOf(-1);
      if (index == -1)
      {
        this.GrowMiniFat();
        index = this.miniFat.IndexOf(-1);
        if (index == -1)
          throw new Exception(Localization4.StringTable.J1xn0ktl0sW(447758));
      }
      ++this.allocatedMiniSectorCount;
      this.miniFat[index] = -2;
      return index;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int AppendMiniFatSector(int previousSector)
    {
      int sector = this.AllocateMiniFatSector();
      this.miniFat[previousSector] = sector;
      return sector;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void GrowFat()
    {
      int entriesPerSector = this.SectorSize() / 4;
      ArrayList entries = new ArrayList();
      for (int index = 0; index < entriesPerSector; ++index)
        entries.Add(-1);
      this.fat.AddRange(entries);
      ++this.allocatedSectorCount;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void GrowMiniFat()
    {
      int entriesPerSector = this.SectorSize() / 4;
      ArrayList entries = new ArrayList();
      for (int index = 0; index < entriesPerSector; ++index)
        entries.Add(-1);
      this.miniFat.AddRange(entries);
      ++this.miniFatSectorCount;
    }
  }
}
