/*
 * Walks the property-set stream of a compound-file entry. ReadPropertySets skips the stream header
 * and reads the number of sets. For each set it follows the set's offset and reads the id and
 * offset table. It then seeks to each property to read its type tag and value.
 */
using System;
using PropertySets;
using CompoundDocument;
using SheetRecords;

namespace PropertySetReader
{
  internal class PropertySetStreamReader : BiffRecordStream
  {
    private DirectoryEntry directoryEntry;

    public PropertySetStreamReader(CompoundFile file, DirectoryEntry entry)
      : base(file, entry)
    {
      this.directoryEntry = entry;
    }

    internal void ReadPropertySets()
    {
      this.ReadUInt16();
      this.ReadUInt16();
      this.ReadUInt32();
      this.ReadBytes(16);
      uint setCount = this.ReadUInt32();
      // headerPosition tracks the next set's header entry, so after jumping into a set the loop
      // can return to the header list.
      int headerPosition = (int) this.Position;
      for (int setIndex = 0; setIndex < setCount; ++setIndex)
      {
        this.Position = headerPosition;
        this.ReadBytes(16);
        uint setOffset = this.ReadUInt32();
        headerPosition = (int) this.Position;
        this.Position = (int) setOffset;
        int setStart = (int) this.Position;
        this.ReadUInt32();
        uint propertyCount = this.ReadUInt32();
        PropertySetEntry[] entries = new PropertySetEntry[(int) propertyCount];
        for (int index = 0; index < propertyCount; ++index)
        {
          entries[index] = new PropertySetEntry();
          entries[index].PropertyId = this.ReadUInt32();
          entries[index].Offset = this.ReadUInt32();
        }
        for (int index = 0; index < propertyCount; ++index)
        {
          // Property offsets are relative to the start of their set.
          this.Position = setStart + (int) entries[index].Offset;
          entries[index].ValueType = this.ReadUInt32();
          switch (entries[index].ValueType)
          {
            // Types 2, 3 and 11 keep a 32-bit value. The other known types are read past by a
            // fixed or length-prefixed byte count, and unknown ones are reported on the console.
            case 2:
              entries[index].Value = this.ReadUInt32();
              break;
            case 3:
              entries[index].Value = this.ReadUInt32();
              break;
            case 11:
              entries[index].Value = this.ReadUInt32();
              break;
            case 30:
              uint textLength = this.ReadUInt32();
              string text = "";
              for (int charIndex = 0; charIndex < textLength; ++charIndex)
                text = text + ((char) this.ReadByte()).ToString();
              break;
            case 64:
              this.ReadUInt32();
              this.ReadUInt32();
              break;
            case 4108:
              this.ReadBytes(31);
              break;
            case 4126:
              this.ReadBytes(37);
              break;
            default:
              Console.WriteLine(Localization4.StringTable.J1xn0ktl0sW(446778) + entries[index].ValueType.ToString());
              break;
          }
        }
      }
    }
  }
}
