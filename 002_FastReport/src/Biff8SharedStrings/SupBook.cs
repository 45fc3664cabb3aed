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
    private uint totalCount;
    private uint uniqueCount;
    private ArrayList strings;

    private enum SstReadState
    {
        Header,
        Chars,
        Continue
    }


    internal int   ReadStringChunk(StreamHelper reader, int size)
    {
        // RecordHeader should be already read
        // time to read rest data
        int ds = (int)reader.Position;
        totalCount = reader.ReadUInt32();
        uniqueCount = reader.ReadUInt32();
        uint left = uniqueCount;

        string text = "";
        SstReadState state = SstReadState.Header;
        ushort charsLeft = 0;
        byte highByte = 0;
        size -= 8;
        while (left != 0)
        {
            switch (state)
            {
                // read Length of the string
                case SstReadState.Header:
                    long start = reader.Position;
                    charsLeft = reader.ReadUInt16();
                    byte options = (byte)(reader.ReadByte());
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
                        left--;
                    }
                    size -= (int)(reader.Position - start);
                    break;

                // test bit width and continue pos
                case SstReadState.Continue:
                    ushort recordType = (ushort)(reader.ReadUInt16());
                    size = (ushort)(reader.ReadUInt16());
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
                        left--;
                    }
                    break;
            }

            if (size == 0)
            {
                state = SstReadState.Continue;
            }
        }

        ds = (int)reader.Position - ds;
        return ds;
    }

    internal void   WriteStringChunks(StreamHelper writer)
    {
        ushort cnt = 8;
        uniqueCount = (uint)strings.Count;
        bool first = true;
        long ds;
        int ii = 0;
        while (ii < uniqueCount)
        {
            if (first)
            {
                writer.WriteUInt16(252);
                ds = writer.Position;
                writer.WriteUInt16(0);
                writer.WriteUInt32(totalCount);
                writer.WriteUInt32(uniqueCount);
                first = false;
            }
            else
            {
                writer.WriteUInt16(60);
                ds = writer.Position;
                writer.WriteUInt16(0);
            }

            while (cnt < 8224 && ii < strings.Count)
            {
                ushort len = (ushort)writer.GetStringSize((string)(strings[ii]), false);
                if (cnt + len < 8224)
                {
                    writer.WriteString((string)(strings[ii]), false);
                    cnt += len;
                    ii++;
                }
                else if (cnt > 8)
                    break;
                else
                {
                    // a string longer than a record goes on in CONTINUE records, each led by its option byte
                    string text = (string)strings[ii++];
                    writer.WriteUInt16((ushort)text.Length);
                    writer.WriteByte(1);
                    cnt += 3;
                    foreach (char c in text)
                    {
                        if (cnt + 2 > 8224)
                        {
                            long end = writer.Position;
                            writer.Position = ds;
                            writer.WriteUInt16(cnt);
                            writer.Position = end;
                            writer.WriteUInt16(60);
                            ds = writer.Position;
                            writer.WriteUInt16(0);
                            writer.WriteByte(1);
                            cnt = 1;
                        }
                        writer.WriteUInt16(c);
                        cnt += 2;
                    }
                }
            }
            long dv = writer.Position;
            writer.Position = ds;
            writer.WriteUInt16(cnt);
            cnt = 0;
            writer.Position = dv;
        }
    }


    internal void   AddString(string val1)
    {
        strings.Add(val1);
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
