using System;
using System.Linq;
using Biff8Records;
using Biff8SharedStrings;
using FastReport.Export.BIFF8;
using Xunit;

namespace Enterprise.Tests
{
    public class Biff8RecordsTests
    {
        [Fact]
        public void StreamHelperWritesLittleEndianNumbersAndBiffStrings()
        {
            StreamHelper s = new StreamHelper();
            s.WriteUInt16(0x1234);
            s.WriteUInt32(0xA1B2C3D4);
            s.WriteInt32(-2);
            s.WriteDouble(2.5);
            s.WriteString("Ab\u0416", false);
            Assert.Equal(new byte[] { 0x34, 0x12, 0xD4, 0xC3, 0xB2, 0xA1, 0xFE, 0xFF, 0xFF, 0xFF }, s.ToArray().Take(10).ToArray());
            Assert.Equal(s.GetStringSize("Ab\u0416", false), s.Length - 18);
            s.Position = 0;
            Assert.Equal(0x1234, s.ReadUInt16());
            Assert.Equal(0xA1B2C3D4, s.ReadUInt32());
            Assert.Equal(-2, s.ReadInt32());
            Assert.Equal(2.5, s.ReadDouble());
            Assert.Equal("Ab\u0416", s.ReadString(false));
        }

        [Fact]
        public void RkRecordEncodesIntegersDecimalsAndDates()
        {
            Assert.Equal((7u << 2) | 2u, RkValue(new RkRecord(0, 0, 0, new DateTime(1900, 1, 6))));
            Assert.Equal((1234u << 2) | 3u, RkValue(new RkRecord(0, 0, 0, 12.34m)));
            Assert.Equal((150u << 2) | 3u, RkValue(new RkRecord(0, 0, 0, 1.5f)));
            Assert.Equal(unchecked((uint) (-250 << 2) | 3u), RkValue(new RkRecord(0, 0, 0, -2.5m)));
        }

        private static uint RkValue(RkRecord record)
        {
            StreamHelper s = new StreamHelper();
            record.Write(s);
            Assert.Equal(14, record.RecordSize);
            s.Position = 10;
            return s.ReadUInt32();
        }

        [Fact]
        public void SharedStringTableSpillsIntoContinueRecordsAndReadsBack()
        {
            SharedStringTable sst = new SharedStringTable();
            for (int i = 0; i < 700; i++)
                sst.AddString("string number " + i);
            string longText = new string('x', 5000);
            sst.AddString(longText);
            StreamHelper s = new StreamHelper();
            sst.WriteStringChunks(s);

            // every record fits BIFF8's limit, and the table needs CONTINUE records
            int continues = 0;
            s.Position = 0;
            while (s.Position < s.Length)
            {
                ushort type = s.ReadUInt16();
                ushort size = s.ReadUInt16();
                Assert.True(size <= 8224);
                if (type == 60)
                    continues++;
                s.Position += size;
            }
            Assert.True(continues >= 2);

            s.Position = 2;
            SharedStringTable read = new SharedStringTable();
            read.ReadStringChunk(s, s.ReadUInt16());
            Assert.Equal(701u, read.Count);
            Assert.Equal(s.Length, s.Position);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RowBlockListWritesDbCellOffsetsThatLeadToEachRowsCells(bool middleRowEmpty)
        {
            RowBlockList list = new RowBlockList();
            for (ushort row = 0; row < 3; row++)
            {
                RowBlock block = new RowBlock(row, 0, 2, 300, 0);
                list.Add(block);
                if (row == 1 && middleRowEmpty)
                    continue;
                block.Add(new LabelSstRecord(row, 0, 15, row));
                block.Add(new NumberRecord(row, 1, 15, 1.25m + row));
                if (row != 1)
                    block.Add(new RkRecord(row, 2, 15, 3m));
            }
            StreamHelper s = new StreamHelper();
            list.Write(s);

            RowBlockList read = new RowBlockList();
            s.Position = 0;
            while (s.Position < s.Length)
            {
                ushort type = s.ReadUInt16();
                ushort size = s.ReadUInt16();
                long next = s.Position + size;
                RecordBase record = null;
                switch (type)
                {
                    case 520:
                        RowBlock block = new RowBlock();
                        block.Read(s);
                        read.Add(block);
                        break;
                    case 253: record = new LabelSstRecord(); break;
                    case 515: record = new NumberRecord(); break;
                    case 638: record = new RkRecord(); break;
                    case 215: read.Read(s); break;
                }
                if (record != null)
                {
                    record.Read(s);
                    read.Rows.Add(record);
                }
                s.Position = next;
            }
            Assert.Equal(new[] { 3, middleRowEmpty ? 0 : 2, 3 }, new[] { ((RowBlock) read[0]).Count, ((RowBlock) read[1]).Count, ((RowBlock) read[2]).Count });
            for (int row = 0; row < 3; row += middleRowEmpty ? 2 : 1)
                Assert.Equal((uint) row, ((LabelSstRecord) ((RowBlock) read[row])[0]).SstIndex);
        }
    }
}
