/*
 * Builds a workbook record stream from an exported page grid and can also parse such a stream back
 * into the same in-memory lists. Every record is a 16-bit id and a 16-bit body length followed by
 * the body, and ParseRecordStream depends on that framing to check each record. WriteSheet fills
 * the font, number-format, XF, style, sheet, shared-string, picture and palette lists, then
 * empties the stream and writes the workbook-level records before the sheet bodies. Colour lookups
 * from the style code all go through LookupPaletteIndex, which fills a fixed-size palette array
 * that WritePalette later emits.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Biff8Blanks;
using Biff8CellFormats;
using Biff8Drawing;
using Biff8Records;
using Biff8SharedStrings;
using CompoundDocument;
using Biff8Styles;
using ExportComponents;
using ExportPages;
using ExportStyles;
using SheetExport;
using SheetRecords;

namespace Export.Excel.Biff8
{
    internal class BiffExportStream : BiffRecordStream
    {
        /// <summary>
        /// Capacity of the colour palette; the static constructor sets it to 64 and the constructor
        /// sizes m_ColorKeyArr from it.
        /// </summary>
        private static uint PALETTE_SIZE;
        private ArrayList m_Fonts;
        private ArrayList m_Codes;
        private ArrayList m_CellStyles;
        private ArrayList m_Styles;
        private ArrayList m_Sheets;
        /// <summary>
        /// Collects label strings; a LabelSstRecord stores the table's Count taken just before its
        /// string is added, so that count is the string's index.
        /// </summary>
        private SharedStringTable m_SharedStrings;
        private WorkbookWindow.WindowInfoRecord m_Window;
        /// <summary>
        /// Row list that cell records are appended to while parsing; it is set by the row and
        /// index-block records, so cell records must come after one of them.
        /// </summary>
        private RowBlockList m_CurrentRows;
        /// <summary>
        /// Maps a component's image hash to its blip-store index so identical pictures share one
        /// entry.
        /// </summary>
        private Hashtable m_ImageIndexer;
        /// <summary>
        /// Passed to every SheetBlock created in WriteSheet.
        /// </summary>
        internal bool SheetNamesEnabled;
        /// <summary>
        /// Most recent drawing; parsing record 93 appends style data to it, so 93 must follow a 236
        /// record.
        /// </summary>
        private DrawingWriter m_Drawing;
        /// <summary>
        /// Number of palette slots in use, and the next free slot; it starts at 0 and never exceeds
        /// PALETTE_SIZE.
        /// </summary>
        private int MaxColors;
        /// <summary>
        /// Palette colours as 24-bit values with red in the low byte, matching the packing in
        /// GetColorIndex.
        /// </summary>
        private int[] m_ColorKeyArr;
        /// <summary>
        /// Picture entries for the workbook; created on demand and released at the end of
        /// WriteSheet.
        /// </summary>
        private Biff8RecordList m_BlipStore;

        /// <summary>
        /// Measures colour difference as the sum of the four bytes of the XOR, not an arithmetic
        /// distance. For example, 0xFF against 0xFE gives 1, black against 0xFFFFFF gives 765, and
        /// 0x80 against 0x7F gives 255.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int GetColorDistance(int color1, int color2)
        {
            color1 ^= color2;
            int sum = 0;
            // Four iterations cover all bytes, including alpha, although LookupPaletteIndex has
            // already cleared alpha from the requested colour.
            for (int i = 0; i < 4; i++)
            {
                sum += color1 & 0xFF;
                color1 >>= 8;
            }

            return sum;
        }

        /// <summary>
        /// Linear search for the nearest palette entry from start up to MaxColors - 1; the strict
        /// comparison keeps the lowest index when distances tie. It always reads vetor[start], so
        /// start must be inside the array; callers pass 7 only once MaxColors is at least 8.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int indexOfMinimumColor(int[] vetor, int start, int color)
        {
            int index = start;
            int distance = GetColorDistance(vetor[index], color);

            for (int i = start + 1; i < MaxColors; i++)
            {
                int newDistance = GetColorDistance(vetor[i], color);

                if (newDistance < distance)
                {
                    index = i;
                    distance = newDistance;
                }
            }

            return index;
        }

        /// <summary>
        /// Packs the colour with blue in bits 16-23 and red in the low byte; when best is true a
        /// fresh slot is taken unless the palette is full.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ushort GetColorIndex(Color color, bool best)
        {
            return LookupPaletteIndex(color.A << 24 | color.B << 16 | color.G << 8 | color.R, best);
        }

        /// <summary>
        /// Same packing as GetColorIndex, but reuses an exact or, when full, nearest existing
        /// entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ushort FindColorIndex(Color color)
        {
            return LookupPaletteIndex(color.A << 24 | color.B << 16 | color.G << 8 | color.R, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ushort FindColorValueIndex(int color)
        {
            return LookupPaletteIndex(color, false);
        }

        // Get index of color.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ushort LookupPaletteIndex(int color, bool best)
        {
            // Calculating color key.
            color &= 0xFFFFFF;

            // Alpha has just been masked off, so colours differing only in transparency get the
            // same slot.
            int index;

            // While fewer than 8 slots exist there is no search, so the first eight requests
            // always take new slots, as WriteSheet's eight seed colours do.
            if (MaxColors < 1 << 3)
            {
                index = -1;
            }
            else
            {
                // With best set, index is MaxColors, a slot not yet filled, so no match is
                // possible and the code falls through to appending. Otherwise the search starts at
                // slot 7, so slots 0-6 are never returned here.
                index = best ? MaxColors : indexOfMinimumColor(m_ColorKeyArr, 7, color);
            }

            // Example: with 20 slots used and 0x123456 already at slot 12, the exact match returns
            // 12; a colour not present gets slot 20 and MaxColors becomes 21.
            if (!best)
            {
                // Found right color index.
                if ((index >= 0) && (m_ColorKeyArr[index] == color)) return (ushort)index;

                // Found a "bearable" color that already exists in the array (we don't want to raise its limit! Save memory!)
                if ((index >= 0) && (MaxColors == PALETTE_SIZE)) return (ushort)index;
            }

            // The maximum limit of buffered colors has been reached.
            if (MaxColors == PALETTE_SIZE) return (ushort)indexOfMinimumColor(m_ColorKeyArr, 7, color);

            // Append path, reached only while MaxColors is below PALETTE_SIZE, so the write stays
            // inside the 64-entry array.
            m_ColorKeyArr[MaxColors] = color;
            // Always a new index.
            return (ushort)MaxColors++;
        }

        /// <summary>
        /// Writes a record with id 146; the length 226 equals 2 for the count word plus 56
        /// four-byte colours, and 56 is PALETTE_SIZE minus 8.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void WritePalette()
        {
            this.WriteUInt16(146);
            this.WriteUInt16(226);
            this.WriteUInt16(56);
            // The offset 8 lines up with the eight seed colours in slots 0-7 and the count of 56.
            this.WriteInt32ArrayFrom(m_ColorKeyArr, 8);
        }

        /// <summary>
        /// Writes a record with id 2057 and a 16-byte body: four words and two doublewords. The
        /// second body word is res; ParseRecordStream treats the value 16 in that position as the
        /// start of a sheet, and WriteSheet passes 5 for the workbook header.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void WriteCellFormat(ushort res)
        {
            this.WriteUInt16(2057);
            this.WriteUInt16(16);
            this.WriteUInt16(1536);
            this.WriteUInt16(res);
            this.WriteUInt16(8106);
            this.WriteUInt16(1997);
            this.WriteUInt32(0x000100C1);
            this.WriteUInt32(0x00000406);
        }

        /// <summary>
        /// Writes a record with id resv1 and a two-byte body holding resv2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void WriteIndexPair(ushort resv1, ushort resv2)
        {
            this.WriteUInt16(resv1);
            this.WriteUInt16(2);
            this.WriteUInt16(resv2);
        }

        /// <summary>
        /// Record 34 with a two-byte zero body; the parser's case 34 reads exactly that one word.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void WriteDateMode()
        {
            this.WriteUInt16(34);
            this.WriteUInt16(2);
            this.WriteUInt16(0);
        }

        /// <summary>
        /// Record 10 with an empty body; the parser accepts it without reading anything.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void WriteEofRecord()
        {
            this.WriteUInt16(10);
            this.WriteUInt16(0);
        }

        /// <summary>
        /// Reads records until the entry's declared stream size is used up, filling the same lists
        /// WriteSheet fills. Sheet-level records refer to the current sheet, so they must follow a
        /// 2057 record of kind 16, and m_Sheets must already hold one SheetBlock per such record
        /// (from records 133) in order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ParseRecordStream(DirectoryEntry entry)
        {
            // Only stream entries have record data; storages and other kinds are rejected with an
            // exception.
            if (entry.ObjectType != DirectoryEntry.ObjectKind.Stream)
            {
                throw new Exception(Localization4.StringTable.GetString(447450));
            }

            // Bytes left to read; each pass subtracts 4 for the header and then the body length.
            int length_token = (int)entry.StreamSize;
            int pos;
            int sheet_index = -1;
            SheetBlock sheet = null;
            do
            {
                ushort token = ReadUInt16();
                int length = ReadUInt16();
                length_token -= 4;
                // Body start, used after the switch to check that the case consumed exactly the
                // declared length.
                pos = (int)Position;
                switch (token)
                {
                    // Kind 16 moves to the next sheet: the first such record selects m_Sheets[0],
                    // the second m_Sheets[1], and so on.
                    case 2057:
                        ReadUInt16();
                        ushort kind = ReadUInt16();
                        ReadUInt16();
                        ReadUInt16();
                        ReadUInt32();
                        ReadUInt32();

                        if (kind == 16)
                        {
                            sheet_index++;
                            sheet = m_Sheets[sheet_index] as SheetBlock;
                        }

                        break;

                    // Records whose body is a single word: the word is read and ignored.
                    case 225:
                    case 193:
                    case 66:
                    case 353:
                    case 25:
                    case 18:
                    case 19:
                    case 431:
                    case 444:
                    case 64:
                    case 141:
                    case 34:
                    case 14:
                    case 439:
                    case 218:
                    case 352:
                    case 13:
                    case 12:
                    case 15:
                    case 17:
                    case 95:
                    case 42:
                    case 43:
                    case 130:
                    case 129:
                    case 85:
                        ReadUInt16();
                        break;

                    // Variable-length records that are skipped whole using the header length.
                    case 92:
                    case 448:
                    case 317:
                    case 156:
                    case 2172:
                    case 2173:
                    case 2194:
                    case 2190:
                    case 2202:
                    case 2211:
                    case 449:
                    case 2147:
                    case 2188:
                    case 2198:
                    case 2203:
                    case 16:
                    case 2204:
                    case 77:
                    case 29:
                    case 2187:
                    case 2151:
                        SkipBytes(length);
                        break;

                    case 61:
                        m_Window.ReadWindow(this);
                        break;

                    case 49:
                        FontRecords.FontRecord fd = new FontRecords.FontRecord("", (ushort)0, (ushort)0);
                        fd.ReadFont(this);
                        m_Fonts.Add(fd);
                        break;

                    case 1054:
                        ushort resId = ReadUInt16();
                        string name = ReadString(false);
                        FormatRecords.FormatRecord fn = new FormatRecords.FormatRecord(resId, name);
                        m_Codes.Add(fn);
                        break;

                    case 224:
                        XfRecord xf = new XfRecord();
                        xf.ReadXfRecord(this);
                        m_CellStyles.Add(xf);
                        break;

                    case 659:
                        StyleRecord style = new StyleRecord();
                        style.ReadStyleRecord(this);
                        m_Styles.Add(style);
                        break;

                    case 133:
                        SheetBlock newSheet = new SheetBlock();
                        newSheet.Read0x85(this);
                        m_Sheets.Add(newSheet);
                        break;

                    case 140:
                        ReadUInt16();
                        ReadUInt16();
                        break;

                    // The blip store reader may consume more than the header length and returns
                    // the length it actually read, so the size check below compares against that.
                    case 235:
                        m_BlipStore = new Biff8RecordList();
                        length = m_BlipStore.ReadRecords(this, length);
                        break;

                    // As with 235, the string reader returns the byte count it consumed, which can
                    // extend past the first record.
                    case 252:
                        length = m_SharedStrings.ReadStringChunk(this, length);
                        break;

                    // After one word, the rest is read in 8-byte groups (4 + 2 + 2): a body of 2 +
                    // 3 × 8 = 26 bytes gives three groups.
                    case 255:
                        ReadUInt16();
                        for (int rest = length - 2; rest > 0; rest -= 8)
                        {
                            ReadUInt32();
                            ReadUInt16();
                            SkipBytes(2);
                        }
                        break;

                    // Uses the current sheet; a null sheet here means no sheet BOF was read yet.
                    case 523:
                        sheet.ReadIndex(this);
                        break;

                    case 128:
                        ReadUInt16();
                        ReadUInt16();
                        ReadUInt16();
                        ReadUInt16();
                        break;

                    case 549:
                        ReadUInt16();
                        ReadUInt16();
                        break;

                    // A count word then six bytes per entry, so a count of 2 needs an 8-byte body.
                    case 27:
                        ushort breakCount = ReadUInt16();
                        for (int k = 0; k < breakCount; k++)
                        {
                            ReadUInt16();
                            ReadUInt16();
                            ReadUInt16();
                        }
                        break;

                    // An empty body carries no string, so nothing is read when length is 0.
                    case 20:
                    case 21:
                        if (length != 0)
                            ReadString(false);
                        break;

                    case 131:
                        sheet.HorizontalCenter = ReadUInt16();
                        break;

                    case 132:
                        sheet.VerticalCenter = ReadUInt16();
                        break;

                    case 38:
                        sheet.LeftMargin = ReadDouble();
                        break;

                    case 39:
                        sheet.RightMargin = ReadDouble();
                        break;

                    case 40:
                        sheet.TopMargin = ReadDouble();
                        break;

                    case 41:
                        sheet.BottomMargin = ReadDouble();
                        break;

                    case 161:
                        sheet.ReadPageSetup(this);
                        break;

                    // Column widths go straight into the current sheet's column list in file
                    // order.
                    case 125:
                        ColInfoRecord col = new ColInfoRecord();
                        col.Read(this);
                        sheet.ColumnInfos.Add(col);
                        break;

                    case 512:
                        sheet.ReadDimensions(this);
                        break;

                    // AddRow returns the row list that following cell records are added to.
                    case 520:
                        RowBlock row = new RowBlock();
                        row.Read(this);
                        m_CurrentRows = sheet.AddRow(row);
                        break;

                    // Cell records append to whatever row list was current, not to a row chosen by
                    // their own row number.
                    case 253:
                        LabelSstRecord label = new LabelSstRecord();
                        label.Read(this);
                        m_CurrentRows.Rows.Add(label);
                        break;

                    case 515:
                        NumberRecord number = new NumberRecord();
                        number.Read(this);
                        m_CurrentRows.Rows.Add(number);
                        break;

                    case 513:
                        BlankRecord blank = new BlankRecord();
                        blank.Read(this);
                        m_CurrentRows.Rows.Add(blank);
                        break;

                    case 638:
                        RkRecord rk = new RkRecord();
                        rk.Read(this);
                        m_CurrentRows.Rows.Add(rk);
                        break;

                    // The blank-run record has no fixed size, so its reader is given the body
                    // length.
                    case 190:
                        MulBlankRecord mulBlank = new MulBlankRecord((ushort)length);
                        mulBlank.Read(this);
                        m_CurrentRows.Rows.Add(mulBlank);
                        break;

                    // Takes the sheet's last row block and lets it read this record, making it the
                    // current row list.
                    case 215:
                        m_CurrentRows = sheet[sheet.Count - 1] as RowBlockList;
                        m_CurrentRows.Read(this);
                        break;

                    case 236:
                        m_Drawing = new DrawingWriter();
                        m_Drawing.ReadDrawingData(this, (uint)length);
                        sheet.Drawings.Add(m_Drawing);
                        break;

                    case 93:
                        m_Drawing.ReadStyleRecords(this, (uint)length);
                        break;

                    case 574:
                        sheet.ReadWindow2(this);
                        break;

                    case 229:
                        sheet.ReadMergedCells(this);
                        break;

                    case 10:
                    case 226:
                        break;

                    // Unknown ids are logged with their id and length and then skipped, so parsing
                    // can go on.
                    default:
                        Console.WriteLine(String.Format(Localization4.StringTable.GetString(447502), token, length));
                        SkipBytes(length);
                        break;
                }

                int size = (int)Position - pos;

                // A reader that consumes more or less than the declared length would misalign
                // every following header, so the mismatch stops parsing.
                if (size != length)
                {
                    throw new Exception(Localization4.StringTable.GetString(447616));
                }

                length_token -= length;

            } while (length_token > 0);
        }

        /// <summary>
        /// Converts one exported page into a complete workbook stream. It first builds the font,
        /// XF, style, format and sheet lists and the cell records in memory, then empties the
        /// stream and writes the records in a fixed order. On return the stream is rewound and
        /// WriterState holds its size. Only the blip store is reset afterwards; the other lists
        /// stay on the instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void WriteSheet(ExportPage page, bool option, string sheetNameSuffix)
        {
            // Seeds palette slots 0-7 in red-low packing: black, white, red, green, blue, yellow,
            // magenta, cyan. Each takes a new slot because MaxColors is still below 8.
            FindColorValueIndex(0x0);
            FindColorValueIndex(0xFFFFFF);
            FindColorValueIndex(0xFF);
            FindColorValueIndex(0xFF00);
            FindColorValueIndex(0xFF0000);
            FindColorValueIndex(0xFFFF);
            FindColorValueIndex(0xFF00FF);
            FindColorValueIndex(0xFFFF00);

            XfRecord xfTemplate = new XfRecord();
            // Adds the same XfRecord instance 15 times as placeholder entries ahead of the real
            // styles.
            for (int i = 0; i < 15; i++) m_CellStyles.Add(xfTemplate);

            // With an empty list this is 15, the XF that column records use as their default.
            ushort defaultStyle = (ushort)m_CellStyles.Count;

            xfTemplate = new XfRecord();
            xfTemplate.StyleFlags = 1;
            m_CellStyles.Add(xfTemplate);

            StyleRecord styleRecord = new StyleRecord();
            m_Styles.Add(styleRecord);

            FontRecords.FontRecord font;
            // Twenty-one placeholder fonts of size 220 and weight 400 precede the page's own
            // fonts.
            for (int k = 0; k < 21; k++)
            {
                font = new FontRecords.FontRecord(Localization4.StringTable.GetString(30310), (ushort)220, (ushort)400);
                m_Fonts.Add(font);
            }

            // Font references are offset by one past the list count: with 21 fonts listed, page
            // style 0's font sits at list position 21 but is referenced as 22.
            int firstFont = m_Fonts.Count + 1;
            // With empty lists this is 16 (15 placeholders plus the default), so page style i maps
            // to XF 16 + i.
            ushort firstStyle = (ushort)m_CellStyles.Count;

            for (ushort i = 0; i < page.GetStyleCount(); i++)
            {
                FontSource style = page.GetStyle(i);
                // best is true, so each style's text colour takes a new palette slot until all 64
                // are used; after that the nearest existing colour from slot 7 onward is returned.
                font = new FontRecords.FontRecord(style, GetColorIndex(style.TextColor, true));
                m_Fonts.Add(font);

                ushort count = (ushort)(i + firstStyle);
                // The last argument proposes a custom format number of 164 + count, unique per
                // style.
                XfRecord xf = new XfRecord(false, (ushort)(i + firstFont), style, this, 164 + count);
                m_CellStyles.Add(xf);

                // Format numbers above 163 are custom, so a format record holding the converted
                // format string is written for them.
                if (xf.FormatIndex > 163)
                {
                    m_Codes.Add(new FormatRecords.FormatRecord(xf.FormatIndex, global::FastReport.Export.ExportUtils.ConvertFormat(style.Format, false, false)));
                }

                styleRecord = new StyleRecord(count, style);
                m_Styles.Add(styleRecord);
            }

            // The sheet is named after the first prepared page plus the suffix.
            SheetBlock sheet = new SheetBlock(page.Report.PreparedPages.GetPage(0).Name + sheetNameSuffix, SheetNamesEnabled);
            m_Sheets.Add(sheet);

            for (ushort i = 0; i < page.Width - 1; i++)
            {
                // Width is 34 times the gap between column edges, so a 10-unit column becomes 340;
                // Width - 1 columns exist because each needs its right edge.
                ushort w = (ushort)(34f * (page.GetColumnX(i + 1) - page.GetColumnX(i)));
                sheet.ColumnInfos.Add(new ColInfoRecord(i, w, defaultStyle));
            }

            for (ushort j = 0; j < page.Height - 1; j++)
            {
                // Height is 14 times the gap between row edges; an 18-unit row becomes 252.
                ushort h = (ushort)(14f * (page.GetRowY(j + 1) - page.GetRowY(j)));

                RowBlock row = new RowBlock(j, (ushort)0, (ushort)page.Width, h, 320u);
                sheet.AddRow(row);

                ushort position = 0;
                for (ushort i = 0; i < page.Width - 1; i++)
                {
                    // Empty grid positions keep style 0, since position is reset for every column.
                    position = 0;

                    int cell_index = page.GetCellIndex(i, j);
                    if (cell_index != -1)
                    {
                        int cellX;
                        int cellY;
                        int colspan;
                        int rowspan;

                        page.GetCellBounds(cell_index, out cellX, out cellY, out colspan, out rowspan);
                        ExportComponent component = page.GetComponent(cell_index);
                        // Maps the component's page style to its XF index using the offset
                        // computed above.
                        position = (ushort)(component.GetStyleIndex() + firstStyle);

                        // The span counter counts how many grid rows of this component have been
                        // written. A component spanning 3 rows gets records on 3 rows and is
                        // ignored if reached again.
                        if (component.GetSpanCounter() < rowspan)
                        {
                            MulBlankRecord mulBlank;

                            // Only the component's first row gets the value record; later rows get
                            // blanks.
                            if (component.GetSpanCounter() == 0)
                            {
                                RecordBase record;

                                if (component.IsDateTime())
                                {
                                    DateTime date = (DateTime)component.Value;
                                    record = new RkRecord(j, i, position, date);
                                }
                                else if (component.IsNumeric() && component.Value != null)
                                {
                                    // The unboxing cast requires Value to be a decimal; other
                                    // boxed numeric types would throw an InvalidCastException.
                                    decimal d = (decimal)component.Value;
                                    record = new NumberRecord(j, i, position, d);
                                }
                                else
                                {
                                    // Carriage returns are removed so "A\r\nB" is stored as
                                    // "A\nB".
                                    string place = "";
                                    string txt = component.Text;
                                    for (int t = 0; t < txt.Length; t++)
                                    {
                                        char c = txt[t];
                                        if (c != '\r')
                                            place += c;
                                    }
                                    // The index is the table count before AddString, which is the
                                    // position the new string takes.
                                    record = new LabelSstRecord(j, i, position, m_SharedStrings.Count);
                                    m_SharedStrings.AddString(place);
                                }

                                row.Add(record);

                                // The hyperlink covers only the top-left cell, not the whole
                                // merged area.
                                if (component.URL != null && component.URL.Length != 0)
                                {
                                    HyperlinkRecords.HyperlinkRecord link = new HyperlinkRecords.HyperlinkRecord(component.URL);
                                    link.FirstRow = link.LastRow = j; link.FirstColumn = link.LastColumn = i;
                                    sheet.Hyperlinks.Add(link);
                                }
                            }
                            else if (colspan == 1)
                            {
                                // Later rows of a one-column component get a single blank; wider
                                // components get a blank run below.
                                BlankRecord blank = new BlankRecord(j, i, position);
                                row.Add(blank);
                            }

                            // Pictures are anchored once, on the first row, for components that
                            // hold no value and have a positive width.
                            if (!component.IsValueCell() && component.Width > 0f && component.GetSpanCounter() == 0)
                            {
                                if (m_BlipStore == null) m_BlipStore = new Biff8RecordList();
                                Biff8Drawing.BlipStoreEntry blip;
                                int blip_index;

                                // The first use of an image creates a blip at the store's current
                                // count; repeats reuse that index and bump its reference count.
                                if (!m_ImageIndexer.ContainsKey(component.GetImageHash()))
                                {
                                    blip = new Biff8Drawing.BlipStoreEntry();
                                    blip_index = m_BlipStore.Count;

                                    blip.InitializeFromPicture(component, blip_index);
                                    m_BlipStore.Add(blip);
                                    m_ImageIndexer.Add(component.GetImageHash(), blip_index);
                                }
                                else
                                {
                                    blip_index = (int)m_ImageIndexer[component.GetImageHash()];
                                    blip = m_BlipStore[blip_index] as Biff8Drawing.BlipStoreEntry;

                                    blip.IncrementReferenceCount();
                                }

                                m_Drawing = new DrawingWriter();
                                // The drawing is anchored to the component's full cell rectangle,
                                // not just the current row.
                                m_Drawing.ConfigureLayout(component, blip_index, cellX, cellY, colspan, rowspan);

                                sheet.Drawings.Add(m_Drawing);
                            }

                            // On the first row the value cell already holds column i, so the run
                            // starts at i + 1. Example: i = 2 and colspan 3 give blanks at 3-4 on
                            // the first row and 2-4 on later rows.
                            if (colspan > 1)
                            {
                                if (component.GetSpanCounter() == 0)
                                {
                                    mulBlank = new MulBlankRecord(j, (ushort)(i + 1), (ushort)(i + colspan - 1), position);
                                }
                                else
                                {
                                    mulBlank = new MulBlankRecord(j, i, (ushort)(i + colspan - 1), position);
                                }

                                row.Add(mulBlank);
                                // Jumps i to the last spanned column so the loop's increment moves
                                // past the span and the component is not visited twice in one row.
                                i += (ushort)(colspan - 1);
                            }

                            ExportComponent spanned = component;
                            int counter = spanned.GetSpanCounter();
                            // Advancing the counter once per row is what moves the component from
                            // its value row to its blank rows.
                            spanned.SetSpanCounter(counter + 1);

                            // The merge range is added once, after the last row: for rowspan 2 the
                            // counter goes 0→1 on the first row and 1→2 on the second, which
                            // triggers it.
                            if (component.GetSpanCounter() == rowspan && (colspan > 1 || rowspan > 1))
                            {
                                CellRangeRecord range = new CellRangeRecord((ushort)cellY, (ushort)(cellY + rowspan - 1), (ushort)cellX, (ushort)(cellX + colspan - 1));
                                sheet.MergedCells.Add(range);
                            }
                        }
                    }
                    else
                    {
                        // A position with no cell gets a blank with style 0.
                        RecordBase blank = new BlankRecord(j, i, position);
                        row.Add(blank);
                    }
                }
            }

            // Empties the stream so only the records written below remain, whatever was parsed or
            // written before.
            SetLength(0);

            // Kind 5 marks the workbook header, unlike the kind 16 that ParseRecordStream treats
            // as a sheet start.
            WriteCellFormat(5);
            m_Window.WriteWindow(this);
            WriteDateMode();

            // Fonts, formats, XFs and styles are written in that order, each in list order, so
            // list positions and the indices stored in records line up.
            foreach (FontRecords.FontRecord fd in m_Fonts) fd.WriteFont(this);
            foreach (FormatRecords.FormatRecord fn in m_Codes) fn.WriteFormat(this);
            foreach (XfRecord xf in m_CellStyles) xf.WriteXfRecord(this);
            foreach (StyleRecord sr in m_Styles) sr.WriteStyleRecord(this);

            WritePalette();

            // The sheet entries come before the sheet bodies, which the parser needs in order to
            // find each SheetBlock by its position.
            foreach (SheetBlock sb in m_Sheets) sb.Write0x85(this);

            // The blip store exists only if some component produced a picture.
            if (m_BlipStore != null) m_BlipStore.WriteRecords(this);

            m_SharedStrings.WriteStringChunks(this);
            WriteEofRecord();

            foreach (SheetBlock sb in m_Sheets)
            {
                // Margins are set after the sheet entries are written and divided by 25.4, so 25.4
                // becomes 1.0. Every sheet takes the margins of page index 0.
                sb.LeftMargin = page.GetLeftMargin(0) / 25.4f;
                sb.RightMargin = page.GetRightMargin(0) / 25.4f;
                sb.TopMargin = page.GetTopMargin(0) / 25.4f;
                sb.BottomMargin = page.GetBottomMargin(0) / 25.4f;

                sb.Write(this, option, page);
            }

            int indexeOfDemInteger = -1;
            // Casting -1 to uint stores 0xFFFFFFFF as the start sector.
            WriterState.StartSector = (uint)indexeOfDemInteger;

            WriterState.StreamSize = (uint)this.Length;
            // Rewinds so the written bytes can be read from the start.
            Position = 0;
            // Clearing the store lets the next call build its pictures from an empty list.
            if (m_BlipStore != null)
            {
                m_BlipStore.Clear();
                m_BlipStore = null;
            }
        }

        /// <summary>
        /// Creates empty lists and a palette array sized by PALETTE_SIZE; MaxColors starts at 0, so
        /// the first WriteSheet seeding fills slots 0-7.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BiffExportStream(CompoundFile file, DirectoryEntry entry) : base(file, entry)
        {
            m_Fonts = new ArrayList();
            m_Codes = new ArrayList();
            m_CellStyles = new ArrayList();
            m_Styles = new ArrayList();
            m_Sheets = new ArrayList();
            m_SharedStrings = new SharedStringTable();
            m_Window = new WorkbookWindow.WindowInfoRecord();
            m_ImageIndexer = new Hashtable();
            m_ColorKeyArr = new int[(int)PALETTE_SIZE];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void FinalizeFileStream(FileStream fs)
        {
            DirectoryEntry entry = WriterState;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static BiffExportStream()
        {
            PALETTE_SIZE = 64;
        }
    }
}
