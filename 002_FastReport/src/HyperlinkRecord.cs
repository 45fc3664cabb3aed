/*
 * Writes a hyperlink record for a cell range. It holds the range, a fixed 16-byte identifier and
 * two 32-bit words, then a URL moniker. The moniker is another fixed identifier, a byte length,
 * and the URL as 16-bit characters ending in a zero.
 */
using FastReport.Export.BIFF8;

namespace HyperlinkRecords
{
  internal class HyperlinkRecord
  {
    private string url;
    internal ushort FirstRow;
    internal ushort LastRow;
    internal ushort FirstColumn;
    internal ushort LastColumn;
    internal uint Options;
    private bool containsMarker;

    private void WriteUrlMoniker(StreamHelper stream)
    {
      byte[] urlMonikerClassId = new byte[16 /*0x10*/]
      {
        224 /*0xE0*/,
        201,
        234,
        121,
        249,
        186,
        206,
        17,
        140,
        130,
        0,
        170,
        0,
        75,
        169,
        11
      };
      stream.WriteBytes(urlMonikerClassId);
      // The byte length counts the terminating zero: "abc" gives 8.
      uint urlLength = (uint) ((this.url.Length + 1) * 2);
      stream.WriteUInt32(urlLength);
      for (int index = 0; index < this.url.Length; ++index)
        stream.WriteUInt16(this.url[index]);
      stream.WriteUInt16(0);
    }

    internal HyperlinkRecord(string url)
    {
      this.url = url;
      this.containsMarker = url.Contains(Localization4.StringTable.J1xn0ktl0sW(446840));
    }

    internal void WriteHyperlink(StreamHelper stream)
    {
      byte[] hyperlinkClassId = new byte[16 /*0x10*/]
      {
        208 /*0xD0*/,
        201,
        234,
        121,
        249,
        186,
        206,
        17,
        140,
        130,
        0,
        170,
        0,
        75,
        169,
        11
      };
      // Options is reset to 3 on every write, whatever was set before.
      this.Options = 3U;
      // 32 bytes cover the range, the identifier and the two words, then 20 cover the moniker
      // identifier and length, plus the characters and terminator: a 10-character URL gives 74.
      ushort recordLength = (ushort) (32 /*0x20*/ + (20 + this.url.Length * 2 + 2));
      stream.WriteUInt16(440);
      stream.WriteUInt16(recordLength);
      stream.WriteUInt16(this.FirstRow);
      stream.WriteUInt16(this.LastRow);
      stream.WriteUInt16(this.FirstColumn);
      stream.WriteUInt16(this.LastColumn);
      stream.WriteBytes(hyperlinkClassId);
      stream.WriteUInt32(2U);
      stream.WriteUInt32(this.Options);
      this.WriteUrlMoniker(stream);
    }
  }
}
