/*
 * Writes a format record holding an index and a format string; its length is 2 bytes for the index
 * plus the string's encoded size.
 */
using FastReport.Export.BIFF8;

namespace FormatRecords
{
  internal class FormatRecord
  {
    private ushort index;
    private string formatString;

    internal FormatRecord(ushort index, string format)
    {
      this.index = index;
      this.formatString = format;
    }

    internal void WriteFormat(StreamHelper stream)
    {
      stream.WriteUInt16(1054);
      ushort recordLength = (ushort) (2 + (ushort) stream.GetStringSize(this.formatString, false));
      stream.WriteUInt16(recordLength);
      stream.WriteUInt16(this.index);
      stream.WriteString(this.formatString, false);
    }
  }
}
