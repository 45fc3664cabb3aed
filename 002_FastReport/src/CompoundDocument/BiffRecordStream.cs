using FastReport.Export.BIFF8;
using SheetRecords;

namespace CompoundDocument
{
    /// <summary>
    /// A stream of a compound file held in memory: read from the file's sectors when the entry has data,
    /// written back to new sectors by <see cref="WriteToFile"/>.
    /// </summary>
    internal class BiffRecordStream : StreamHelper
    {
        private CompoundFile file;

        /// <summary>
        /// Gets the directory entry of the stream.
        /// </summary>
        internal DirectoryEntry WriterState { get; private set; }

        /// <summary>
        /// Writes the stream to sectors of the file (at least a cutoff's length, so it stays out of the mini stream)
        /// and records its first sector and size in the entry.
        /// </summary>
        internal void WriteToFile()
        {
            // Padding to the cutoff keeps StreamSize at or above it, so the constructor reads this
            // entry back from regular sectors and not from the mini stream.
            if (Length < file.miniStreamCutoff)
                SetLength(file.miniStreamCutoff);
            int size = file.SectorSize();
            int sector = file.AllocateFatSector();
            WriterState.StartSector = (uint)sector;
            WriterState.StreamSize = (uint)Length;
            byte[] data = ToArray();
            // The data goes out in sector-sized chunks. For example, 4096 bytes with 512-byte
            // sectors fill 8 sectors, and a final partial chunk writes only what is left.
            for (int offset = 0; offset < data.Length; offset += size)
            {
                // The first sector is allocated before the loop. Each later chunk chains a new
                // sector after the previous one.
                if (offset > 0)
                    sector = file.AppendFatSector(sector);
                file.SeekToSector(sector);
                file.WriteBytesRange(data, offset, System.Math.Min(size, data.Length - offset));
            }
            Position = 0;
        }

        /// <summary>
        /// Initializes the stream of the entry, reading its data from the file.
        /// </summary>
        public BiffRecordStream(CompoundFile file, DirectoryEntry entry)
        {
            this.file = file;
            WriterState = entry;
            // A size below the cutoff means the data lives in the mini stream and follows the mini
            // FAT chain instead of the FAT.
            bool mini = entry.StreamSize < file.miniStreamCutoff;
            // Stops at a negative sector number, which ends the chain, or once StreamSize bytes
            // are read, whichever comes first.
            for (int sector = (int)entry.StartSector; sector >= 0 && Length < entry.StreamSize;
                sector = mini ? file.GetNextMiniFatSector(sector) : file.GetNextFatSector(sector))
            {
                int size = mini ? file.MiniSectorSize() : file.SectorSize();
                // The last sector is read only in part. For example, 1000 bytes with 512-byte
                // sectors reads 512, then 488.
                int count = (int)System.Math.Min(size, entry.StreamSize - Length);
                if (mini)
                {
                    file.miniStream.Position = file.GetMiniSectorOffset(sector);
                    WriteBytes(new System.IO.BinaryReader(file.miniStream).ReadBytes(count));
                }
                else
                {
                    file.SeekToSector(sector);
                    WriteBytes(file.ReadBytes(count));
                }
            }
            Position = 0;
        }
    }
}
