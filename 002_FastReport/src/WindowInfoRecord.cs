/*
 * Reads the nine 16-bit fields of a workbook window record, and writes such a record with fixed
 * values in the same field order.
 */
using FastReport.Export.BIFF8;

namespace WorkbookWindow
{
  internal class WindowInfoRecord
  {
    private ushort horizontalPosition;
    private ushort verticalPosition;
    private ushort width;
    private ushort height;
    private ushort options;
    private ushort activeSheet;
    private ushort firstVisibleSheet;
    private ushort selectedSheetCount;
    private ushort tabRatio;

    internal void ReadWindow(StreamHelper stream)
    {
      this.horizontalPosition = stream.ReadUInt16();
      this.verticalPosition = stream.ReadUInt16();
      this.width = stream.ReadUInt16();
      this.height = stream.ReadUInt16();
      this.options = stream.ReadUInt16();
      this.activeSheet = stream.ReadUInt16();
      this.firstVisibleSheet = stream.ReadUInt16();
      this.selectedSheetCount = stream.ReadUInt16();
      this.tabRatio = stream.ReadUInt16();
    }

    internal void WriteWindow(StreamHelper stream)
    {
      stream.WriteUInt16(61);
      // Length 18 covers the nine 16-bit fields. Only width and height come from fields, and both
      // are overwritten first, so values read by ReadWindow are not written back.
      stream.WriteUInt16(18);
      stream.WriteUInt16(360);
      stream.WriteUInt16(105);
      this.width = 15600;
      this.height = 8190;
      stream.WriteUInt16(this.width);
      stream.WriteUInt16(this.height);
      stream.WriteUInt16(56);
      stream.WriteUInt16(0);
      stream.WriteUInt16(0);
      // Writes one selected sheet, with sheet 0 as both the active and the first visible sheet.
      stream.WriteUInt16(1);
      stream.WriteUInt16(600);
    }
  }
}
