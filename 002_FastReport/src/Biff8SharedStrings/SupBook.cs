/*
 * Keeps an ordered list of shared strings and converts it to and from the string-table record plus
 * the type-60 continuation records that carry what does not fit. Reading walks the payload with a
 * small state machine and counts the bytes left in the current record, so it knows when another
 * record header comes. Writing packs strings into records of under 8224 bytes and patches each
 * record's length once its content is written.
 */
using FastReport.Export.BIFF8;
using FastReport.Utils;
using System.Collections;

namespace Biff8SharedStrings
{
/// <summary>
/// Wraps the SST record.
/// </summary>
  class SharedStringTable // 0x0FC (252)
  {
    /// <summary>
    /// These counts come from the record header. Writing recomputes uniqueCount from the list but
    /// writes totalCount as held.
    /// </summary>
    private uint totalCount;
    private uint uniqueCount;
    private ArrayList strings;

    private enum SstReadState
    {
        Header,
        Chars,
        Continue
    }


    /// <summary>
    /// size is the payload length of the current record. The return value is the number of bytes
    /// consumed, continuation headers included, and strings is appended to without being cleared.
    /// </summary>
    internal int   ReadStringChunk(StreamHelper reader, int size)
    {
        // RecordHeader should be already read
        // time to read rest data
        int startPosition = (int)reader.Position;
        totalCount = reader.ReadUInt32();
        uniqueCount = reader.ReadUInt32();
        uint stringsLeft = uniqueCount;

        string text = "";
        SstReadState state = SstReadState.Header;
        ushort charsLeft = 0;
        byte highByte = 0;
        // Accounts for the two 4-byte counts just read.
        size -= 8;
        while (stringsLeft != 0)
        {
            switch (state)
            {
                // read Length of the string
                case SstReadState.Header:
                    long headerStart = reader.Position;
                    charsLeft = reader.ReadUInt16();
                    byte options = (byte)(reader.ReadByte());
                    // Option bit 8 means a 2-byte field follows, and it is skipped here. Bit 1
                    // selects 16-bit characters.
                    if ((options & 8) != 0)
                    {
                        reader.ReadUInt16();
                    }
                    highByte = (byte)((options & 1));
                    if (charsLeft != 0)
                    {
                        state = SstReadState.Chars;
                    }
                    else
                    {
                        strings.Add("");
                        stringsLeft--;
                    }
                    size -= (int)(reader.Position - headerStart);
                    break;

                // test bit width and continue pos
                case SstReadState.Continue:
                    ushort recordType = reader.ReadUInt16();
                    size = reader.ReadUInt16();
                    // At a record boundary with no characters pending, a string header follows. In
                    // the middle of a string, the continuation starts with a new option byte, and
                    // any nonzero value there means 16-bit characters.
                    if (recordType == 60 && charsLeft == 0)
                    {
                        state = SstReadState.Header;
                    }
                    else if (recordType == 60)
                    {
                        highByte = (byte)(reader.ReadByte());
                        size--;
                        state = SstReadState.Chars;
                    }
                    else
                    {
                        reader.Position -= 8;
                    }
                    break;

                // read a glyph
                case SstReadState.Chars:
                    char glyph;
                    if (highByte == 0)
                    {
                        glyph = (char)(reader.ReadByte());
                        size--;
                    }
                    else
                    {
                        glyph = (char)(reader.ReadUInt16());
                        size -= 2;
                    }

                    text += glyph;
                    charsLeft--;

                    if (charsLeft == 0)
                    {
                        state = SstReadState.Header;
                        strings.Add(text);
                        text = "";
                        stringsLeft--;
                    }
                    break;
            }

            // Once the current record's bytes are used up, the next step reads a record header
            // instead of data.
            if (size == 0)
            {
                state = SstReadState.Continue;
            }
        }

        return (int)reader.Position - startPosition;
    }

    internal void   WriteStringChunks(StreamHelper writer)
    {
        // Starts at 8 because the first payload begins with the two counts.
        ushort recordSize = 8;
        uniqueCount = (uint)strings.Count;
        bool isFirst = true;
        long sizePosition;
        int stringIndex = 0;
        while (stringIndex < uniqueCount)
        {
            if (isFirst)
            {
                writer.WriteUInt16(252);
                // The length is written as 0 and patched here once the record is filled.
                sizePosition = writer.Position;
                writer.WriteUInt16(0);
                writer.WriteUInt32(totalCount);
                writer.WriteUInt32(uniqueCount);
                isFirst = false;
            }
            else
            {
                writer.WriteUInt16(60);
                sizePosition = writer.Position;
                writer.WriteUInt16(0);
            }

            while (recordSize < 8224 && stringIndex < strings.Count)
            {
                ushort stringSize = (ushort)writer.GetStringSize((string)(strings[stringIndex]), false);
                // Whole strings are packed while they fit. For example, at 8200 bytes a 100-byte
                // string breaks out and opens a continuation record. A string is split only when
                // it cannot fit into a record holding 8 bytes or fewer.
                if (recordSize + stringSize < 8224)
                {
                    writer.WriteString((string)(strings[stringIndex]), false);
                    recordSize += stringSize;
                    stringIndex++;
                }
                else if (recordSize > 8)
                    break;
                else
                {
                    // a string longer than a record goes on in CONTINUE records, each led by its option byte
                    string text = (string)strings[stringIndex++];
                    writer.WriteUInt16((ushort)text.Length);
                    // Split strings are always written as 16-bit characters, at 2 bytes each.
                    writer.WriteByte(1);
                    recordSize += 3;
                    foreach (char c in text)
                    {
                        // Closes the record before a character would pass 8224 bytes and patches
                        // its length. It then opens a continuation whose payload starts with the
                        // option byte, hence recordSize 1.
                        if (recordSize + 2 > 8224)
                        {
                            long end = writer.Position;
                            writer.Position = sizePosition;
                            writer.WriteUInt16(recordSize);
                            writer.Position = end;
                            writer.WriteUInt16(60);
                            sizePosition = writer.Position;
                            writer.WriteUInt16(0);
                            writer.WriteByte(1);
                            recordSize = 1;
                        }
                        writer.WriteUInt16(c);
                        recordSize += 2;
                    }
                }
            }
            long recordEnd = writer.Position;
            writer.Position = sizePosition;
            writer.WriteUInt16(recordSize);
            // Continuation records carry no counts, so their size starts at 0.
            recordSize = 0;
            writer.Position = recordEnd;
        }
    }


    internal void   AddString(string text)
    {
        strings.Add(text);
    }

    internal uint Count
    {
        get { return (uint)strings.Count; }
    }

    public SharedStringTable()
    {
        strings = new ArrayList();
    }
  }
}
