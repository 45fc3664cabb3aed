/*
 * Builds and parses the drawing records for one anchored picture shape on a BIFF8 sheet.
 * ConfigureLayout fills the shape ids, anchor cells, object fields and option property list.
 * WriteDrawing then emits an MSODRAWING record holding either a drawing container with a shape
 * group or a single shape container, and WriteStyleRecords emits the matching OBJ record. The Read
 * methods parse the same nested records back into the same fields and property list. Lengths are
 * written as zero placeholders and patched after their contents by seeking back, except the
 * drawing container and shape group lengths, whose positions are only exposed through two offset
 * fields.
 */
using System;
using System.Collections;
using System.Text;
using ExportComponents;
using Biff8Drawing;

class DrawingWriter
{
    private uint shapeId;
    private uint shapeFlags;

    private ushort anchorFlags;
    private ushort anchorColumnLeft;
    private ushort anchorOffsetLeft;
    private ushort anchorRowTop;
    private ushort anchorOffsetTop;
    private ushort anchorColumnRight;
    private ushort anchorOffsetRight;
    private ushort anchorRowBottom;
    private ushort anchorOffsetBottom;

    private ushort objectType;
    private ushort objectId;
    private ushort objectFlags;
    private ushort clipboardFormat;
    private ushort pictureFlags;

    /// <summary>
    /// WriteOptions writes these in list order. ConfigureLayout appends eleven, and
    /// ReadShapeContainer appends whatever it parses; nothing in this class clears the list.
    /// </summary>
    private ArrayList properties;

    private uint baseShapeId;

    private uint shapeCount;
    private uint lastShapeId;

    /// <summary>
    /// Stream positions of the zero length fields of the shape group and the drawing container.
    /// WriteShapeGroup and WriteDrawing record them, and this class leaves them unpatched.
    /// </summary>
    internal long ShapeGroupOffset;
    internal long DrawingContainerOffset;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ReadShapeGroupContainer(FastReport.Export.BIFF8.StreamHelper a, uint b)
    {
      // b is the remaining byte budget. Each child costs its length plus the 8-byte record header,
      // and any record other than a shape container throws.
      while (b > 0)
      {
        a.ReadUInt16();
        ushort opcode = a.ReadUInt16();
        uint len = a.ReadUInt32();

        if (opcode == 0xF004)
        {
          ReadShapeContainer(a, len);
        }
        else
          throw new Exception(Localization4.StringTable.GetString(446342));

        b -= (len + 8);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ReadDrawingContainer(FastReport.Export.BIFF8.StreamHelper a, uint b)
    {
      while (b > 0)
      {
        a.ReadUInt16();
        ushort opcode = a.ReadUInt16();
        uint len = a.ReadUInt32();

        if (opcode == 0xF003)
        {
          // A shape group container is taken to fill the rest of the budget. With b at 100, len
          // becomes 92, so b drops to 0 and the loop ends after it.
          len = b - 8;
          ReadShapeGroupContainer(a, len);
        }
        else if (opcode == 0xF008)
        {
          // WriteDrawing later writes shapeCount + 1 into the MsoDg record, not the value read
          // here.
          shapeCount = a.ReadUInt32();
          lastShapeId = a.ReadUInt32();
        }

        b -= (len + 8);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ReadShapeContainer(FastReport.Export.BIFF8.StreamHelper a, uint b)
    {
      while (b > 0)
      {
        a.ReadUInt16();
        ushort opcode = a.ReadUInt16();
        uint len = a.ReadUInt32();

        switch (opcode)
        {
          case 0xF009:
            // The 16 bytes of group bounds are read and discarded; WriteShapeGroup writes them as
            // zeros.
            a.ReadUInt32();
            a.ReadUInt32();
            a.ReadUInt32();
            a.ReadUInt32();
            break;
          case 0xF00A:
            shapeId = a.ReadUInt32();
            shapeFlags = a.ReadUInt32();
            break;
          case 0xF00B:
            uint e = len;
            // Property headers are read until their returned sizes use up exactly len. Complex
            // data follows all the headers, so it is read in a second pass over the list in header
            // order.
            while (e > 0)
            {
              OptionProperty p = new OptionProperty();
              uint size = p.ReadFrom(a);
              properties.Add(p);
              e -= size;
            }

            foreach (OptionProperty p in properties)
              p.ReadComplexData(a);
            break;
          case 0xF010:
            anchorFlags = a.ReadUInt16();
            anchorColumnLeft = a.ReadUInt16();
            anchorOffsetLeft = a.ReadUInt16();
            anchorRowTop = a.ReadUInt16();
            anchorOffsetTop = a.ReadUInt16();
            anchorColumnRight = a.ReadUInt16();
            anchorOffsetRight = a.ReadUInt16();
            anchorRowBottom = a.ReadUInt16();
            anchorOffsetBottom = a.ReadUInt16();
            break;
          case 0xF011:
            // Client data is not kept; it is skipped by its length.
            a.SkipBytes((int)len);
            break;
          default:
            throw new Exception(Localization4.StringTable.GetString(446402));
        }

        b -= (len + 8);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal void ReadDrawingData(FastReport.Export.BIFF8.StreamHelper a, uint b)
    {
      // The budget for the inner container is the caller's b minus this 8-byte header; the
      // header's own length field is not consulted.
      a.ReadUInt16();
      ushort opcode = a.ReadUInt16();
      uint size = a.ReadUInt32();

      b -= 8;
      if (opcode == 0xF002)
        ReadDrawingContainer(a, b);
      else if (opcode == 0xF004)
        ReadShapeContainer(a, b);
      else
        throw new Exception(Localization4.StringTable.GetString(446456));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal void ReadStyleRecords(FastReport.Export.BIFF8.StreamHelper a, uint b)
    {
      // Each sub-record is a 2-byte id, a 2-byte length and a body, and each step subtracts length
      // + 4. The budget excludes the OBJ record header, so the caller must already have read it.
      // With the 38 bytes WriteStyleRecords produces, 22 + 6 + 6 + 4 reaches 0 after the End
      // sub-record.
      ushort pos = (ushort)b;

      while (pos > 0)
      {
        ushort opcode = a.ReadUInt16();
        ushort len = a.ReadUInt16();

        switch (opcode)
        {
          case 0x15:
            // Reads 6 kept bytes and skips 12, 18 in all, which matches the length
            // WriteStyleRecords gives FtCmo.
            objectType = a.ReadUInt16();
            objectId = a.ReadUInt16();
            objectFlags = a.ReadUInt16();
            a.SkipBytes(12);
            break;
          case 0x07:
            clipboardFormat = a.ReadUInt16();
            break;
          case 0x08:
            pictureFlags = a.ReadUInt16();
            break;
          case 0x00:
            // The End sub-record must have an empty body; any unknown id throws.
            if (len != 0)
              throw new Exception(Localization4.StringTable.GetString(446506));
            break;
          default:
            throw new Exception(Localization4.StringTable.GetString(446564));
        }

        pos -= (ushort)(len + 2 + 2);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal void WriteStyleRecords(FastReport.Export.BIFF8.StreamHelper a)
    {
      a.WriteUInt16(0x5D);   // opcode = OBJ
      // 38 = FtCmo 4 + 18, FtCf 4 + 2, FtPioGrbit 4 + 2 and End 4 + 0.
      a.WriteUInt16(38);     // size
      a.WriteUInt16(0x15);   // opcode = FtCmo
      a.WriteUInt16(18);     // size

      a.WriteUInt16(objectType);
      a.WriteUInt16(objectId);
      a.WriteUInt16(objectFlags);
      a.SkipBytes(12);
      
      a.WriteUInt16(0x07);  // opcode = FtCf
      a.WriteUInt16(2);     // size
      a.WriteUInt16(clipboardFormat);
      a.WriteUInt16(0x08);  // opcode = FtPioGrbit
      a.WriteUInt16(2);     // size
      a.WriteUInt16(pictureFlags);
      a.WriteUInt16(0x00);  // opcode = End
      a.WriteUInt16(0);     // size
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void WriteOptions(FastReport.Export.BIFF8.StreamHelper a)
    {
      // The fixed count of 11 matches the record only when properties holds exactly the eleven
      // entries ConfigureLayout adds.
      a.WriteUInt16(0xB3);    // version 3, 11 properties
      a.WriteUInt16(0xF00B);  // opcode = MsoOPT
      long pos1 = a.Position;
      a.WriteUInt32(0);    // size, write it later

      // All headers come first and all complex data after them, the same order ReadShapeContainer
      // expects.
      foreach (OptionProperty p in properties)
        p.WriteHeader(a);

      foreach (OptionProperty p in properties)
        p.WriteComplexData(a);

      long pos2 = a.Position;

      a.Position = pos1;
      // pos1 points at the length field itself, so the body length is the distance from there
      // minus the field's 4 bytes.
      pos1 = pos2 - pos1 - 4;
      a.WriteUInt32((ushort)pos1);
      a.Position = pos2;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private uint WriteShapeContainer(FastReport.Export.BIFF8.StreamHelper a)
    {
      a.WriteUInt16(0x0F);
      a.WriteUInt16(0xF004);  // opcode = MsoSpContainer
      long pos1 = a.Position;
      a.WriteUInt32(0);    // size, write it later

      // shape
      a.WriteUInt16(0x04B2);
      a.WriteUInt16(0xF00A);  // opcode = MsoSp
      a.WriteUInt32(0x08);    // size
      a.WriteUInt32(shapeId);
      a.WriteUInt32(shapeFlags);

      WriteOptions(a);

      a.WriteUInt16(0x00);
      a.WriteUInt16(0xF010);  // opcode = MsoClientAnchor
      a.WriteUInt32(0x12);    // size
      a.WriteUInt16(anchorFlags);
      a.WriteUInt16(anchorColumnLeft);
      a.WriteUInt16(anchorOffsetLeft);
      a.WriteUInt16(anchorRowTop);
      a.WriteUInt16(anchorOffsetTop);
      a.WriteUInt16(anchorColumnRight);
      a.WriteUInt16(anchorOffsetRight);
      a.WriteUInt16(anchorRowBottom);
      a.WriteUInt16(anchorOffsetBottom);

      a.WriteUInt16(0x00);
      a.WriteUInt16(0xF011);  // opcode = MsoClientData
      a.WriteUInt32(0x00);    // size

      // The body runs from after the length field to here. The return adds the 8-byte header, so
      // callers get the whole record size.
      long pos2 = a.Position;
      a.Position = pos1;
      pos1 = pos2 - pos1 - 4;
      a.WriteUInt32((ushort)pos1);
      a.Position = pos2;

      return (uint)(pos1 + 8);      
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private uint WriteShapeGroup(FastReport.Export.BIFF8.StreamHelper a)
    {
      // shape group
      a.WriteUInt16(0x0F);
      a.WriteUInt16(0xF003);  // opcode = MsoSpgrContainer
      ShapeGroupOffset = a.Position;
      a.WriteUInt32(0);    // size, write it later

      // group shape container, fixed size 40
      a.WriteUInt16(0x0F);
      a.WriteUInt16(0xF004);  // opcode = MsoSpContainer
      a.WriteUInt32(0x28);    // size

      // group bounds, fixed size 16
      a.WriteUInt16(0x0001);
      a.WriteUInt16(0xF009);  // opcode = MsoSpgr
      a.WriteUInt32(0x10);    // size
      a.WriteUInt32(0);       // all fields are unneeded
      a.WriteUInt32(0);
      a.WriteUInt32(0);
      a.WriteUInt32(0);

      // group shape, fixed size 8
      a.WriteUInt16(0x0002);
      a.WriteUInt16(0xF00A);  // opcode = MsoSp
      a.WriteUInt32(0x08);    // size
      // The group shape takes baseShapeId (1024), while the picture shape inside it gets
      // lastShapeId from ConfigureLayout.
      a.WriteUInt32(baseShapeId);    // shape id
      a.WriteUInt32(5);       // shape flags
      // The group shape container body is (8 + 16 bounds) + (8 + 8 shape) = 40, so with its own
      // header it adds 48 to the picture shape container's size.
      return WriteShapeContainer(a) + 48;   // 8 + size of the group shape container
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal uint WriteDrawing(FastReport.Export.BIFF8.StreamHelper a, bool hasDrawingGroup)
    {
      // The result counts only the shape group or the single shape container, not the drawing
      // container header or the MsoDg record.
      uint result = 0;
      a.WriteUInt16(0x00EC);  // opcode = MSODRAWING
      long pos1 = a.Position;
      a.WriteUInt16(0);    // size, write it later

      if (hasDrawingGroup)
      {
        // create drawing container
        a.WriteUInt16(0x0F);
        a.WriteUInt16(0xF002);  // opcode = MsoDgContainer
        DrawingContainerOffset = a.Position;
        a.WriteUInt32(0);    // size, write it later

        // MsoDg
        a.WriteUInt16(0x10);
        a.WriteUInt16(0xF008);  // opcode = MsoDg
        a.WriteUInt32(0x08);    // size
        a.WriteUInt32(shapeCount + 1);
        a.WriteUInt32(lastShapeId);

        // add shape group
        result = WriteShapeGroup(a);
      }
      else
      {
        // create single shape
        result = WriteShapeContainer(a);
      }
      
      long pos2 = a.Position;
      a.Position = pos1;
      // MSODRAWING is a BIFF record with a 16-bit length, so the patch subtracts 2 bytes for that
      // field instead of 4.
      pos1 = pos2 - pos1 - 2;
      a.WriteUInt16((ushort)pos1);
      a.Position = pos2;

      return result;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal void ConfigureLayout(ExportComponent report, 
      int objCount, int col1, int row1, int width, int height)
    {
      // Worked example: objCount 2 gives shapeCount 3 and lastShapeId 3 + 1024 = 1027, which
      // becomes the shape id. The object id is 3, and MsoDg later stores 4.
      shapeCount = (uint)objCount + 1;
      lastShapeId = shapeCount + baseShapeId;

      // create group shape
      anchorFlags = 0x02;
      anchorColumnLeft = (ushort)col1;
      anchorOffsetLeft = 0;
      anchorRowTop = (ushort)row1;
      anchorOffsetTop = 0;
      // The anchor spans from (col1, row1) to (col1 + width, row1 + height). For example, col1 2
      // and width 3 give right column 5; the casts keep only the low 16 bits.
      anchorColumnRight = (ushort)(col1 + width);
      anchorOffsetRight = 0;
      anchorRowBottom = (ushort)(row1 + height);
      anchorOffsetBottom = 0;

      // The right and bottom offsets end as 3, replacing the zeros set just above.
      anchorOffsetRight = 0x03;
      anchorOffsetBottom = 0x03;

      shapeId = lastShapeId;
      shapeFlags = 0x0A00;

      objectType = 0x08;
      objectId = (ushort)shapeCount;
      objectFlags = 0x6011;
      clipboardFormat = 0xFFFF;
      pictureFlags = 0x01;

      // WriteOptions keeps this append order. Two entries hold strings built from string-table
      // entries and shapeCount, so ConfigureLayout must run before any write.
      properties.Add(new OptionProperty(0x007F, 0x01FB0080));
      properties.Add(new OptionProperty(0x00BF, 0x00040004));
      properties.Add(new OptionProperty(0x4104, shapeCount));
      properties.Add(new OptionProperty(0x0105, Localization4.StringTable.GetString(446644) + shapeCount.ToString() + Localization4.StringTable.GetString(70724)));
      properties.Add(new OptionProperty(0x013F, 0x00060000));
      properties.Add(new OptionProperty(0x01BF, 0x00110000));
      properties.Add(new OptionProperty(0x01FF, 0x00180010));
      properties.Add(new OptionProperty(0x033F, 0x00180010));
      properties.Add(new OptionProperty(0x0380, Localization4.StringTable.GetString(446654) + shapeCount.ToString()));
      properties.Add(new OptionProperty(0x0381, ""));
      properties.Add(new OptionProperty(0x03BF, 0x00020000));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal DrawingWriter()
    {
      properties = new ArrayList();
      // Base for all shape ids: the group shape uses it directly, and ConfigureLayout adds
      // shapeCount to it for the picture shape.
      baseShapeId = 1024;
    }
}
