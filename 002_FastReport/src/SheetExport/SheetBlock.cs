/*
 * Models one worksheet of a BIFF8 workbook export and writes its records to a stream. The instance
 * itself is a list of RowBlockList groups, filled by AddRow in groups of at most 32 rows,
 * alongside lists of column infos, merged ranges, hyperlinks and drawings. Write0x85 writes the
 * bound-sheet entry and remembers where its offset field sits. Write later goes back to that spot
 * and stores the sheet's real start position, so Write0x85 must run first on the same stream.
 * Write then emits the sheet's records in a fixed order ending with EOF. The Read methods read the
 * same field layouts as the matching writers, without the record id and length header.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using FastReport;
using FastReport.Utils;
using FastReport.Export.BIFF8;
using Export.Excel.Biff8;
using System.Collections.Generic;
using ExportPages;

namespace SheetExport
{
  /// <summary>
  /// Each element of this list is a RowBlockList; AddRow is the only code here that adds to it, and
  /// Write casts every element to RowBlockList.
  /// </summary>
  internal class SheetBlock : ArrayList
  {
    #region Records

    /// <summary>
    /// Written into the bound-sheet entry by Write0x85, but Write overwrites that slot in the
    /// stream with the actual offset, so this field's value does not survive in the output.
    /// </summary>
    private uint sheetPosition;
    private byte sheetState;
    private byte sheetType;
    private string sheetName;
    /// <summary>
    /// FirstRow and LastRow feed the index record; WriteIndex treats equal values as a sheet with
    /// no row blocks.
    /// </summary>
    internal uint FirstRow;
    internal uint LastRow;
    private uint defColWidthPosition;
    private uint[] dbCellPositions;
    private uint dimFirstRow;
    private uint dimLastRow;
    private ushort dimFirstColumn;
    private ushort dimLastColumn;
    private ushort windowOptions;
    private ushort topRow;
    private ushort leftColumn;
    private ushort gridlineColor;
    private ushort pageBreakZoom;
    private ushort normalZoom;
    private ushort paperSize;
    private ushort scale;
    private ushort pageStart;
    private ushort fitWidth;
    private ushort fitHeight;
    private ushort setupOptions;
    private ushort horizontalResolution;
    private ushort verticalResolution;
    private double headerMargin;
    private double footerMargin;
    private ushort copies;
    internal ushort FirstColumn;
    internal ushort LastColumn;
    internal double LeftMargin;
    internal double RightMargin;
    internal double TopMargin;
    internal double BottomMargin;
    /// <summary>
    /// Stream offset of the 32-bit position field inside this sheet's bound-sheet entry, set by
    /// Write0x85 and consumed by Write.
    /// </summary>
    internal long BoundSheetPosition;
    internal ushort HorizontalCenter;
    internal ushort VerticalCenter;

    /// <summary>
    /// All four lists are created by the parameterless constructor, so the Read and Write methods
    /// can use them without null checks.
    /// </summary>
    internal ArrayList ColumnInfos;
    internal ArrayList MergedCells;
    internal ArrayList Hyperlinks;
    internal ArrayList Drawings;

    /// <summary>
    /// Reads the object from the stream.
    /// </summary>
    /// <param name="reader">Reader object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void Read0x85(StreamHelper reader)
    {
      // Reads the fields in the same order Write0x85 writes them, starting after the record
      // header.
      sheetPosition = reader.ReadUInt32();
      sheetState = (byte)reader.ReadByte();
      sheetType = (byte)reader.ReadByte();
      sheetName = reader.ReadString(true);
    }

    /// <summary>
    /// Writes the object to the stream.
    /// </summary>
    /// <param name="writer">Writer object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void Write0x85(StreamHelper writer)
    {
      writer.WriteUInt16(0x85);
      // Length is 4 bytes of position, 1 state byte, 1 type byte and 2 bytes of string header,
      // plus 2 bytes per character; for a 6-character name that gives 8 + 12 = 20.
      ushort len = (ushort)(8 + sheetName.Length * 2);
      writer.WriteUInt16(len);
      // Captured before the position is written so that Write can later seek back here and replace
      // it.
      BoundSheetPosition = writer.Position;
      writer.WriteUInt32(sheetPosition);
      writer.WriteByte(sheetState);
      writer.WriteByte(sheetType);
      writer.WriteString(sheetName, true);
    }

    /// <summary>
    /// Reads the object from the stream.
    /// </summary>
    /// <param name="reader">Reader object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void ReadIndex(StreamHelper reader)
    {
      // Skips the same 4 bytes that WriteIndex leaves after the header.
      reader.SkipBytes(4);
      FirstRow = reader.ReadUInt32();
      LastRow = reader.ReadUInt32();
      defColWidthPosition = reader.ReadUInt32();
      if (LastRow == FirstRow)
        return;
      // One entry per 32-row block, rounded up; FirstRow 0 and LastRow 65 give (64 / 32) + 1 = 3
      // entries.
      uint count = (LastRow - FirstRow - 1) / 32 + 1;
      dbCellPositions = new uint[count];
      for (int i = 0; i < count; i++)
      {
        dbCellPositions[i] = reader.ReadUInt32();
      }
    }

    /// <summary>
    /// Writes the object to the stream.
    /// </summary>
    /// <param name="writer">Writer object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteIndex(StreamHelper writer)
    {
      writer.WriteUInt16(0x20B);
      // Equal rows mean no row blocks, so the record is the 16-byte fixed part with no offset
      // array.
      if (LastRow == FirstRow)
      {
        // no dbcells
        writer.WriteUInt16(16);
        writer.SkipBytes(4);
        writer.WriteUInt32(FirstRow);
        writer.WriteUInt32(LastRow);
        writer.WriteUInt32(defColWidthPosition);
        return;
      }

      // Same block count as ReadIndex and as the 32-row grouping in AddRow; with 3 blocks the
      // length is 16 + 3 * 4 = 28.
      uint count = (LastRow - FirstRow - 1) / 32 + 1;
      writer.WriteUInt16((ushort)(16 + count * 4));
      writer.SkipBytes(4);
      writer.WriteUInt32(FirstRow);
      writer.WriteUInt32(LastRow);
      writer.WriteUInt32(defColWidthPosition);
      // A freshly allocated array is written, so each block offset in this record is zero
      // regardless of what ReadIndex loaded.
      dbCellPositions = new uint[count];
      for (int i = 0; i < count; i++)
        writer.WriteUInt32(dbCellPositions[i]);
    }

    /// <summary>
    /// Writes the object to the stream.
    /// </summary>
    /// <param name="writer">Writer object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteMargins(StreamHelper writer)
    {
      // Four records in a row, ids 0x26 to 0x29, each with an 8-byte double payload for the left,
      // right, top and bottom margin.
      writer.WriteUInt16(0x26);
      writer.WriteUInt16(8);
      writer.WriteDouble(LeftMargin);
      writer.WriteUInt16(0x27);
      writer.WriteUInt16(8);
      writer.WriteDouble(RightMargin);
      writer.WriteUInt16(0x28);
      writer.WriteUInt16(8);
      writer.WriteDouble(TopMargin);
      writer.WriteUInt16(0x29);
      writer.WriteUInt16(8);
      writer.WriteDouble(BottomMargin);
    }

    /// <summary>
    /// Writes the object to the stream.
    /// </summary>
    /// <param name="writer">Writer object.</param>
    /// <param name="page">Exporting page.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WritePageBreaks(StreamHelper writer, ExportPage page)
    {
      List<int> splitRows = new List<int>();
      // splitRows.Count doubles as the index of the next break to look for; each row whose Y
      // reaches that break position is recorded and moves the search on to the following break.
      for (int i = 0; i <= page.Height - 1; i++)
        if (page.GetRowY(i) >= page.GetPageBreakPosition(splitRows.Count))
          splitRows.Add(i);
      // No record is written when the page has no breaks.
      if (splitRows.Count == 0)
        return;
      writer.WriteUInt16(0x1b);
      // Each break entry is three 16-bit values (6 bytes) after the 2-byte count, so 3 breaks give
      // 2 + 18 = 20.
      writer.WriteUInt16((ushort)(2 + 6 * splitRows.Count));
      writer.WriteUInt16((ushort)splitRows.Count);
      for (int i = 0; i < splitRows.Count; i++)
      {
        // The row index is truncated to 16 bits.
        writer.WriteUInt16((ushort)splitRows[i]);
        writer.WriteUInt16(0);
        writer.WriteUInt16(0x4000);
      }
    }

    /// <summary>
    /// Reads the object from the stream.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void ReadPageSetup(StreamHelper reader)
    {
      // Fields are read in the same order WritePageSetup writes them.
      paperSize = reader.ReadUInt16();
      scale = reader.ReadUInt16();
      pageStart = reader.ReadUInt16();
      fitWidth = reader.ReadUInt16();
      fitHeight = reader.ReadUInt16();
      setupOptions = reader.ReadUInt16();
      horizontalResolution = reader.ReadUInt16();
      verticalResolution = reader.ReadUInt16();
      headerMargin = reader.ReadDouble();
      footerMargin = reader.ReadDouble();
      copies = reader.ReadUInt16();
    }

    /// <summary>
    /// Writes the object to the stream.
    /// </summary>
    /// <param name="writer">Writer object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WritePageSetup(StreamHelper writer)
    {
      writer.WriteUInt16(0xA1);
      // Fixed payload of 34 bytes: eight 16-bit values, two doubles and the 16-bit copy count.
      writer.WriteUInt16(0x0022);
      writer.WriteUInt16(paperSize);
      writer.WriteUInt16(scale);
      writer.WriteUInt16(pageStart);
      writer.WriteUInt16(fitWidth);
      writer.WriteUInt16(fitHeight);
      writer.WriteUInt16(setupOptions);
      writer.WriteUInt16(horizontalResolution);
      writer.WriteUInt16(verticalResolution);
      writer.WriteDouble(headerMargin);
      writer.WriteDouble(footerMargin);
      writer.WriteUInt16(copies);
    }

    /// <summary>
    /// Reads the object from the stream.
    /// </summary>
    /// <param name="reader">Reader object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void ReadDimensions(StreamHelper reader)
    {
      // Reads the same 14-byte payload WriteDimensions writes, including the 2 trailing bytes that
      // are skipped.
      dimFirstRow = reader.ReadUInt32();
      dimLastRow = reader.ReadUInt32();
      dimFirstColumn = reader.ReadUInt16();
      dimLastColumn = reader.ReadUInt16();
      reader.SkipBytes(2);
    }

    /// <summary>
    /// Writes the object to the stream.
    /// </summary>
    /// <param name="writer">Writer object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteDimensions(StreamHelper writer)
    {
      writer.WriteUInt16(0x0200);
      // Payload is two 32-bit rows, two 16-bit columns and 2 skipped bytes, 14 bytes in all.
      writer.WriteUInt16(0x000E);
      writer.WriteUInt32(dimFirstRow);
      writer.WriteUInt32(dimLastRow);
      writer.WriteUInt16(dimFirstColumn);
      writer.WriteUInt16(dimLastColumn);
      writer.SkipBytes(2);
    }

    /// <summary>
    /// Reads the object from the stream.
    /// </summary>
    /// <param name="reader">Reader object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void ReadWindow2(StreamHelper reader)
    {
      // Mirrors WriteWindow2, skipping the same 2 and 4 bytes.
      windowOptions = reader.ReadUInt16();
      topRow = reader.ReadUInt16();
      leftColumn = reader.ReadUInt16();
      gridlineColor = reader.ReadUInt16();
      reader.SkipBytes(2);
      pageBreakZoom = reader.ReadUInt16();
      normalZoom = reader.ReadUInt16();
      reader.SkipBytes(4);
    }

    /// <summary>
    /// Writes the object to the stream.
    /// </summary>
    /// <param name="writer">Writer object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteWindow2(StreamHelper writer)
    {
      writer.WriteUInt16(0x23E);
      // Payload length 18 covers the seven 16-bit fields plus the 2 and 4 skipped bytes.
      writer.WriteUInt16(0x0012);
      writer.WriteUInt16(windowOptions);
      writer.WriteUInt16(topRow);
      writer.WriteUInt16(leftColumn);
      writer.WriteUInt16(gridlineColor);
      writer.SkipBytes(2);
      writer.WriteUInt16(pageBreakZoom);
      writer.WriteUInt16(normalZoom);
      writer.SkipBytes(4);
    }

    /// <summary>
    /// Reads the object from the stream.
    /// </summary>
    /// <param name="reader">Reader object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void ReadMergedCells(StreamHelper reader)
    {
      // Appends to MergedCells instead of replacing it, so calling this twice keeps both sets.
      ushort count = reader.ReadUInt16();
      for (int i = 0; i < count; i++)
      {
        CellRangeRecord rec = new CellRangeRecord();
        rec.Read(reader);
        MergedCells.Add(rec);
      }
    }

    /// <summary>
    /// Writes the object to the stream.
    /// </summary>
    /// <param name="writer">Writer object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteMergedCells(StreamHelper writer)
    {
      // divide into recs by 1027 items
      int mergedCount = MergedCells.Count;
      // Ranges are split into records of at most 1027; for 2100 ranges this gives 2 full records
      // plus 1 for the remainder, 3 in all.
      int recs = mergedCount / 1027;
      if ((mergedCount % 1027) != 0)
        recs++;
      int count = 0;
      // write recs
      for (int i = 0; i < recs; i++)
      {
        // mergedCount is decremented per written range, so it holds what is left; with 2100 ranges
        // the counts are 1027, 1027 and then 46.
        count = mergedCount <= 1027 ? mergedCount : 1027; // items in one subrec
        // 2 bytes for the count plus 8 bytes per range; a full record of 1027 ranges is 2 + 8216 =
        // 8218 bytes.
        ushort len = (ushort)(2 * (1 + count * 4));
        writer.WriteUInt16(0x00E5);
        writer.WriteUInt16(len);
        writer.WriteUInt16((ushort)count);
        for (int j = 0; j < count; j++)
        {
          (MergedCells[j + 1027 * i] as CellRangeRecord).Write(writer);
          mergedCount--;
        }
      }
    }

    /// <summary>
    /// Writes the object to the stream.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteHyperlinks(StreamHelper writer)
    {
      // Each element must be a HyperlinkRecord, or the foreach cast fails.
      foreach (HyperlinkRecords.HyperlinkRecord hyperlink in Hyperlinks)
      {
        hyperlink.WriteHyperlink(writer);
      }
    }

    /// <summary>
    /// Writes the object to the stream.
    /// </summary>
    /// <param name="writer">Writer object.</param>
    /// <param name="altIndex">Determines whether page breaks are written.</param>
    /// <param name="page">Exporting page.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void Write(BiffExportStream writer, bool altIndex, ExportPage page)
    {
      // Patches this sheet's bound-sheet entry with the current offset, then returns to the end to
      // continue writing; this depends on Write0x85 having set BoundSheetPosition earlier in the
      // same stream.
      long rowPos = writer.Position;
      writer.Position = BoundSheetPosition;
      writer.WriteUInt32((uint)rowPos);
      writer.Position = rowPos;
      writer.WriteCellFormat(16);
      // Page breaks are written only when altIndex is true.
      if (altIndex)
        WritePageBreaks(writer, page);
      WriteMargins(writer);  // Margins
      WritePageSetup(writer);
      foreach (ColInfoRecord colInfo in ColumnInfos)
        colInfo.Write(writer);
      WriteDimensions(writer);
      // Each row block group writes its own rows in the order AddRow created them.
      if (Count != 0)
      {
        foreach (RowBlockList rec in this)
          rec.Write(writer);
      }
      // Drawings come after the cell data and before the window settings; merged cells, hyperlinks
      // and the EOF record follow.
      WriteDrawings(writer);
      WriteWindow2(writer);
      WriteMergedCells(writer);
      WriteHyperlinks(writer);
      writer.WriteEofRecord();
    }

    /// <summary>
    /// Writes the drawings to the stream.
    /// </summary>
    /// <param name="writer">Writer object.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void WriteDrawings(StreamHelper writer)
    {
      // Only the first drawing is written with first set to true; the byte counts returned by all
      // drawings are summed into size.
      bool first = true;
      uint size = 0;
      long pos;
      DrawingWriter firstDrawing = null;
      foreach (DrawingWriter drawing in Drawings)
      {
        size += drawing.WriteDrawing(writer, first);
        if (first)
        {
          firstDrawing = drawing;
          first = false;
        }
        drawing.WriteStyleRecords(writer);
      }
      // After every drawing is written, the total size is stored back at two offsets the first
      // drawing recorded: the size itself at the shape group and size + 24 at the drawing
      // container; the stream then returns to where it was.
      if (firstDrawing != null)
      {
        pos = writer.Position;
        writer.Position = firstDrawing.ShapeGroupOffset;
        writer.WriteUInt32(size);
        writer.Position = firstDrawing.DrawingContainerOffset;
        writer.WriteUInt32(size + 24);
        writer.Position = pos;
      }
    }
    #endregion // Records

    /// <summary>
    /// Initializes a new instance of the <see cref="SheetBlock"/> class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal SheetBlock()
    {
      // Creating the lists here lets the other methods add to and iterate them without null
      // checks.
      ColumnInfos = new ArrayList();
      MergedCells = new ArrayList();
      Hyperlinks = new ArrayList();
      Drawings = new ArrayList();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SheetBlock"/> class.
    /// </summary>
    /// <param name="name">The name of the instance</param>
    /// <param name="rtl">Determines whether RTL is used.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal SheetBlock(string name, bool rtl): this()
    {
        // Default page setup and window values for a new sheet; the name is required by Write0x85,
        // which reads its Length.
        sheetName = name;
        sheetPosition = 935;
        scale = 100;
        pageStart = 0;
        fitWidth = 1;
        fitHeight = 1;
        setupOptions = 0x482;
        horizontalResolution = 300;
        verticalResolution = 300;
        headerMargin = 0;
        footerMargin = 0;
        copies = 1;
        windowOptions = 0x6b6;
        topRow = 0;
        leftColumn = 0;
        gridlineColor = 0x40;
        pageBreakZoom = 0;
        normalZoom = 0;
        // Right-to-left sheets set an extra bit in the window options on top of the default value.
        if (rtl)
            windowOptions |= 0x40;
    }

    /// <summary>
    /// Adds the row to the last row block list.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal RowBlockList AddRow(RowBlock rec)
    {
      RowBlockList block = null;
      // Only the last group is checked for room, so earlier groups are never refilled.
      if (Count > 0)
          block = this[Count - 1] as RowBlockList;
      // A new group starts when there is none yet or the last one already holds 32 rows; the 33rd
      // row added starts a second group.
      if (block == null || block.Count >= 32)
      {
        block = new RowBlockList();
        Add(block);
      } 
      block.Add(rec);
      return block;
    }
  }
}
