/*
 * Reads and writes a BIFF8 workbook's drawing-group data. The picture store entries are the list
 * items, and the group header, option properties and four colour values are kept in fields.
 * ReadRecords takes one record's payload, joins any continuation records into a single buffer and
 * hands each child record to its reader; ReadBlipStore fills the list. WriteRecords builds the
 * whole container in memory with placeholder lengths that are patched afterwards, then splits it
 * into records. The options list is shared by both directions and is only ever appended to.
 */
using System;
using FastReport.Export.BIFF8;
using System.Collections;

namespace Biff8Drawing
{
  internal class Biff8RecordList : ArrayList
  {
    private uint maxShapeId;
    private uint clusterCount;
    private uint savedShapeCount;
    private uint savedDrawingCount;
    private ArrayList options;
    private uint splitMenuColor1;
    private uint splitMenuColor2;
    private uint splitMenuColor3;
    private uint splitMenuColor4;

    /// <summary>
    /// Walks the child records of a picture store whose body is length bytes long. Each picture
    /// data record goes to the most recent entry record. One that comes before any entry goes to
    /// the initial entry, which is never added to the list.
    /// </summary>
    private void ReadBlipStore(StreamHelper stream, uint length)
    {
      Biff8Drawing.BlipStoreEntry entry = new Biff8Drawing.BlipStoreEntry();
      // Every child header takes 8 bytes of the budget, and the loop stops only when length
      // reaches exactly zero.
      for (; length > 0U; length -= 8U)
      {
        ushort instance = stream.ReadUInt16();
        ushort recordType = stream.ReadUInt16();
        uint recordLength = stream.ReadUInt32();
        if (recordType == 61447)
        {
          entry = new Biff8Drawing.BlipStoreEntry();
          entry.ReadFrom(stream, instance);
          this.Add(entry);
          length -= 36U;
        }
        else if (recordType == 61469 || recordType == 61470)
        {
          entry.ReadPictureData(stream, instance, recordType, (int) recordLength - 17);
          length -= recordLength;
        }
        else
          throw new Exception(Localization4.StringTable.J1xn0ktl0sW(446664));
      }
    }

    /// <summary>
    /// Parses one drawing-group record whose payload is size bytes and returns how many bytes it
    /// took from stream. Without continuation, size 100 and a container length of 92 returns 100.
    /// With continuation, it returns the span from the container header to the end of the last
    /// chunk read.
    /// </summary>
    internal int ReadRecords(StreamHelper stream, int size)
    {
      long startPosition = stream.Position;
      stream.ReadUInt16();
      stream.ReadUInt16();
      // The two 16-bit header words are skipped; remaining is the container body length, which
      // drives the child loop below.
      uint remaining = stream.ReadUInt32();
      int dataSize = size - 8;
      if (dataSize > remaining)
        throw new Exception(Localization4.StringTable.J1xn0ktl0sW(446706));
      // The body runs past this record, so it is gathered from this record and the continuation
      // records after it into one buffer.
      if (dataSize < remaining)
      {
        StreamHelper buffer = new StreamHelper();
        int left = (int) remaining;
        while (true)
        {
          byte[] data = stream.ReadBytes(dataSize);
          buffer.WriteBytes(data);
          left -= dataSize;
          if (left == 0)
            break;
          // Only records of type 60 or 235 are accepted as continuations; anything else throws.
          ushort continueType = stream.ReadUInt16();
          if (continueType != 60 && continueType != 235)
            throw new Exception(Localization4.StringTable.J1xn0ktl0sW(446706));
          dataSize = stream.ReadUInt16();
          if (left <= 0)
            break;
        }
        // The byte count is measured on the original stream before that stream is swapped for the
        // buffer, which is then read from its start.
        dataSize = (int) (stream.Position - startPosition);
        stream = buffer;
        stream.Position = 0L;
      }
      else
        dataSize += 8;
      // Each child record has an 8-byte header, so remaining drops by its length plus 8. Any type
      // not handled below is skipped by its length.
      while (remaining > 0U)
      {
        stream.ReadUInt16();
        ushort recordType = stream.ReadUInt16();
        uint recordLength = stream.ReadUInt32();
        switch (recordType)
        {
          case 61441:
            this.ReadBlipStore(stream, recordLength);
            break;
          case 61446:
            this.maxShapeId = stream.ReadUInt32();
            this.clusterCount = stream.ReadUInt32();
            this.savedShapeCount = stream.ReadUInt32();
            this.savedDrawingCount = stream.ReadUInt32();
            for (int index = 1; index < this.clusterCount; ++index)
            {
              stream.ReadUInt32();
              stream.ReadUInt32();
            }
            break;
          case 61451:
            uint propertyBytes = recordLength;
            // Properties are read until their header sizes add up to recordLength, then complex
            // data is read for every property in the list, in list order.
            while (propertyBytes > 0U)
            {
              Biff8Drawing.OptionProperty property = new Biff8Drawing.OptionProperty();
              uint readBytes = property.ReadFrom(stream);
              this.options.Add(property);
              propertyBytes -= readBytes;
            }
            foreach (Biff8Drawing.OptionProperty option in this.options)
              option.ReadComplexData(stream);
            break;
          case 61726:
            this.splitMenuColor1 = stream.ReadUInt32();
            this.splitMenuColor2 = stream.ReadUInt32();
            this.splitMenuColor3 = stream.ReadUInt32();
            this.splitMenuColor4 = stream.ReadUInt32();
            break;
          default:
            stream.SkipBytes((int) recordLength);
            break;
        }
        remaining -= recordLength + 8U;
      }
      return dataSize;
    }

    /// <summary>
    /// Builds the container in a scratch buffer, then copies it to stream as records. Group header
    /// values are fixed here, and each call appends three option properties.
    /// </summary>
    internal void WriteRecords(StreamHelper stream)
    {
      StreamHelper buffer = new StreamHelper();
      this.maxShapeId = 1026U;
      this.clusterCount = 2U;
      this.savedShapeCount = 2U;
      this.savedDrawingCount = (uint) this.Count;
      this.options.Add(new Biff8Drawing.OptionProperty(191, 524296U));
      this.options.Add(new Biff8Drawing.OptionProperty(385, 134217793U));
      this.options.Add(new Biff8Drawing.OptionProperty(448, 134217792U));
      buffer.WriteUInt16(15);
      buffer.WriteUInt16(61440);
      long groupPosition = buffer.Position;
      buffer.WriteUInt32(0U);
      buffer.WriteUInt16(0);
      buffer.WriteUInt16(61446);
      // 16 bytes of fixed fields plus 8 for each cluster after the first: a clusterCount of 2
      // gives 24.
      uint groupHeaderLength = 16U + (this.clusterCount - 1U) * 8U;
      buffer.WriteUInt32(groupHeaderLength);
      buffer.WriteUInt32(this.maxShapeId);
      buffer.WriteUInt32(this.clusterCount);
      buffer.WriteUInt32(this.savedShapeCount);
      buffer.WriteUInt32(this.savedDrawingCount);
      for (int index = 1; index < this.clusterCount; ++index)
      {
        uint drawingId = 1;
        uint shapeCount = 2;
        buffer.WriteUInt32(drawingId);
        buffer.WriteUInt32(shapeCount);
      }
      // The low 4 bits hold 15 and the entry count sits above them: 3 entries give 15 | 48 = 63.
      buffer.WriteUInt16((ushort) (15 | this.Count << 4));
      buffer.WriteUInt16(61441);
      long storePosition = buffer.Position;
      buffer.WriteUInt32(0U);
      foreach (Biff8Drawing.BlipStoreEntry entry in this)
        entry.WriteBlipStoreEntry(buffer);
      long storeEnd = buffer.Position;
      buffer.Position = storePosition;
      long storeLength = storeEnd - storePosition - 4L;
      buffer.WriteUInt32((uint) storeLength);
      buffer.Position = storeEnd;
      // 51 is 3 | 3 << 4, the same packing with 3 in the upper bits, which matches the three
      // properties appended above when the list started empty.
      buffer.WriteUInt16(51);
      buffer.WriteUInt16(61451);
      long optionsPosition = buffer.Position;
      buffer.WriteUInt32(0U);
      foreach (Biff8Drawing.OptionProperty option in this.options)
        option.WriteHeader(buffer);
      foreach (Biff8Drawing.OptionProperty option in this.options)
        option.WriteComplexData(buffer);
      long optionsEnd = buffer.Position;
      buffer.Position = optionsPosition;
      long optionsLength = optionsEnd - optionsPosition - 4L;
      buffer.WriteUInt32((ushort) optionsLength);
      buffer.Position = optionsEnd;
      buffer.WriteUInt16(64);
      buffer.WriteUInt16(61726);
      buffer.WriteUInt32(16U);
      buffer.WriteUInt32(this.splitMenuColor1);
      buffer.WriteUInt32(this.splitMenuColor2);
      buffer.WriteUInt32(this.splitMenuColor3);
      buffer.WriteUInt32(this.splitMenuColor4);
      long groupEnd = buffer.Position;
      buffer.Position = groupPosition;
      long groupLength = groupEnd - groupPosition - 4L;
      buffer.WriteUInt32((uint) groupLength);
      buffer.Position = 0L;
      int chunkIndex = 0;
      int left = (int) buffer.Length;
      // The buffer is cut into chunks of at most 8224 bytes; the first two are typed 235 and later
      // ones 60. A 20000-byte buffer gives chunks of 8224, 8224 and 3552.
      while (left > 0)
      {
        ushort recordType = (ushort) (chunkIndex < 2 ? 235 : 60);
        stream.WriteUInt16(recordType);
        ushort chunkSize = (ushort) (left <= 8224 ? left : 8224);
        stream.WriteUInt16(chunkSize);
        byte[] data = buffer.ReadBytes(chunkSize);
        stream.WriteBytes(data);
        left -= chunkSize;
        ++chunkIndex;
      }
      buffer.Dispose();
      buffer = null;
    }

    public Biff8RecordList()
    {
      this.options = new ArrayList();
    }
  }
}
