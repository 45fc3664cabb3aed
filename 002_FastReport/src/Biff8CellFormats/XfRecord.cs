/*
 * Builds and serializes a cell-format record: font and number-format indexes, flag words,
 * alignment, rotation, indent, border words and fill colors. A record is read from a payload,
 * built from raw values, or derived from a FontSource style, where helpers pack alignment, angle,
 * borders and fill into bits and look up colors in the BiffExportStream palette. WriteXfRecord
 * emits a header and then the same 20-byte payload in the order ReadXfRecord consumes it, so the
 * two must change together.
 */
using System.Drawing;
using FastReport;
using FastReport.Utils;
using FastReport.Format;
using FastReport.Export.BIFF8;
using Export.Excel.Biff8;
using ExportStyles;

namespace Biff8CellFormats
{
   class XfRecord // 0x0E0 (224)
  {
    internal ushort FontIndex;
    internal ushort FormatIndex;
    internal ushort StyleFlags;
    internal byte Alignment;
    internal byte Rotation;
    internal byte Indent;
    internal byte UsedAttributes;
    internal uint BorderStyles;
    internal uint BorderColorsAndFill;
    private ushort fillColors;


    /// <summary>
    /// Reads only the payload, so the caller must already have consumed the record header. The
    /// field order must match WriteXfRecord.
    /// </summary>
    internal void   ReadXfRecord(StreamHelper reader)
    {
        FontIndex = reader.ReadUInt16();
        FormatIndex = reader.ReadUInt16();
        StyleFlags = reader.ReadUInt16();
        Alignment = (byte)(reader.ReadByte());
        Rotation = (byte)(reader.ReadByte());
        Indent = (byte)(reader.ReadByte());
        UsedAttributes = (byte)(reader.ReadByte());
        BorderStyles = reader.ReadUInt32();
        BorderColorsAndFill = reader.ReadUInt32();
        fillColors = reader.ReadUInt16();
    }


    internal void   WriteXfRecord(StreamHelper writer)
    {
        writer.WriteUInt16(224);
        // The payload length is 20: three ushorts, four bytes, two uints and the trailing ushort
        // written below.
        writer.WriteUInt16(20);
        writer.WriteUInt16(FontIndex);
        writer.WriteUInt16(FormatIndex);
        writer.WriteUInt16(StyleFlags);
        writer.WriteByte(Alignment);
        writer.WriteByte(Rotation);
        writer.WriteByte(Indent);
        writer.WriteByte(UsedAttributes);
        writer.WriteUInt32(BorderStyles);
        writer.WriteUInt32(BorderColorsAndFill);
        writer.WriteUInt16(fillColors);
    }


    internal XfRecord ()
    {
        FontIndex = 0;
        StyleFlags = 65525;
        UsedAttributes = 247;
        Alignment = 9;
    }


    internal XfRecord (ushort fontIndex, ushort formatIndex, ushort styleFlags, byte usedAttributes, byte alignment)
    {
        this.FontIndex = fontIndex;
        this.FormatIndex = formatIndex;
        this.StyleFlags = styleFlags;
        this.UsedAttributes = usedAttributes;
        this.Alignment = alignment;
    }


    /// <summary>
    /// Derives the record from a report style. formatIndex is used only for number and currency
    /// formats, and formatDict supplies every color index.
    /// </summary>
    internal XfRecord (bool cell, ushort fontIndex, FontSource style, BiffExportStream formatDict, int formatIndex)
    {
        this.FontIndex = fontIndex;

        this.FormatIndex = 0;
        // The match is on the runtime type name, so any other format class, including a subclass
        // with its own name, keeps index 0.
        switch(style.Format.GetType().Name)
        {
            case "GeneralFormat":
                this.FormatIndex = 0;
                break;

            case "NumberFormat":
            case "CurrencyFormat":
                this.FormatIndex = (ushort)formatIndex;
                break;

            case "BooleanFormat":
                this.FormatIndex = 0;
                break;

        }

        this.Alignment = GetAlign(style);
        this.Rotation = GetAngle(style);
        this.Indent = 0;

        ushort color = 0;

        if (cell)
        {
            this.StyleFlags = 65527;
            this.UsedAttributes = 0;
        }
        else
        {
            this.StyleFlags = 0;
            this.UsedAttributes = 252;
        }

        // Both border words are filled first, so the fill branches below can OR their bit into
        // BorderColorsAndFill without losing the border colors.
        GetBorder(formatDict, style, out this.BorderStyles, out this.BorderColorsAndFill);

        // Every branch that picks a color ORs the same bit into BorderColorsAndFill. A solid fill
        // with alpha 0 does neither, which leaves color 0. Gradient and hatch fills are reduced to
        // the average of their two colors.
        if (style.Fill is SolidFill)
        {
            if ((style.FillColor.A != 0))
            {
                this.BorderColorsAndFill |= 67108864;
                color = formatDict.FindColorIndex(style.FillColor);
                this.fillColors = (ushort)(color | (color << 7));
            }
        }
        else if (style.Fill is LinearGradientFill)
        {
            this.BorderColorsAndFill |= 67108864;
            LinearGradientFill fill = style.Fill as LinearGradientFill;
            color = formatDict.FindColorIndex(this.AverageColor(fill.StartColor, fill.EndColor));
        }
        else if (style.Fill is PathGradientFill)
        {
            this.BorderColorsAndFill |= 67108864;
            PathGradientFill fill = style.Fill as PathGradientFill;
            color = formatDict.FindColorIndex(this.AverageColor(fill.CenterColor, fill.EdgeColor));
        }
        else if (style.Fill is HatchFill)
        {
            this.BorderColorsAndFill |= 67108864;
            HatchFill fill = style.Fill as HatchFill;
            color = formatDict.FindColorIndex(this.AverageColor(fill.ForeColor, fill.BackColor));
        }
        else if (style.Fill is GlassFill)
        {
            this.BorderColorsAndFill |= 67108864;
            GlassFill fill = style.Fill as GlassFill;
            color = formatDict.FindColorIndex(fill.Color);
        }
        else
        {
            this.BorderColorsAndFill |= 67108864;
            color = formatDict.FindColorIndex(Color.LightGray);
        }

        // Stores the palette index both in the low 7 bits and in the next 7 bits. For example,
        // index 10 gives 10 | 1280 = 1290.
        this.fillColors = (ushort)(color | (color << 7));
    }


    /// <summary>
    /// Maps the style angle as follows: 0 stays 0; up to 90 becomes 90 plus the angle (30 → 120,
    /// -10 → 80); 270 or more becomes 360 minus the angle (300 → 60); 91 to 269 falls back to 0.
    /// </summary>
    private byte GetAngle(FontSource style)
    {
        int angle = style.Angle;
        if (angle == 0)
        {
            angle = 0;
        }
        else if (angle <= 90)
        {
            angle = 90 + angle;
        }
        else if (angle >= 270)
        {
            angle = 360 - angle;
        }
        else angle = 0;
        return (byte)angle;
    }


    /// <summary>
    /// Packs wrap and alignment into one byte: wrap is 0x08, horizontal alignment sits in the low 3
    /// bits and vertical alignment in bits 4-5. For example, wrapped, right and bottom gives 0x08 |
    /// 0x03 | 0x20 = 0x2B. Values not listed add nothing.
    /// </summary>
    private byte GetAlign(FontSource style)
    {
        byte alignment = (byte)(style.WordWrap ? 8 : 0);

        switch (style.GetHorzAlign())
        {
            case HorzAlign.Center:
                alignment |= 0x02;
                break;
            case HorzAlign.Justify:
                alignment |= 0x05;
                break;
            case HorzAlign.Left:
                alignment |= 0x01;
                break;
            case HorzAlign.Right:
                alignment |= 0x03;
                break;
        }

        switch (style.GetVertAlign())
        {
            case VertAlign.Top:
                alignment |= 0x00;
                break;
            case VertAlign.Center:
                alignment |= 0x10;
                break;
            case VertAlign.Bottom:
                alignment |= 0x20;
                break;
        }

        return alignment;
    }

    /// <summary>
    /// Picks a code from the pattern and width: a solid line of width 1 gives 1, width 2 or 3 gives
    /// 2, and above 3 gives 5. Dash, dash-dot and dash-dot-dot change code above width 3, and
    /// unlisted styles give 0.
    /// </summary>
    private byte GetBorderLineStyle(BorderLine line)
    {
        int lineStyle = 0;

        switch (line.Style)
        {
            case LineStyle.Solid:
                lineStyle = (line.Width <= 1) ? 1 : (line.Width <= 3) ? 2 : 5;
                break;
            case LineStyle.Dash:
                lineStyle = (line.Width <= 3) ? 3 : 8;
                break;
            case LineStyle.Dot:
                lineStyle = 4;
                break;
            case LineStyle.DashDot:
                lineStyle = (line.Width <= 3) ? 9 : 10;
                break;
            case LineStyle.DashDotDot:
                lineStyle = (line.Width <= 3) ? 11 : 12;
                break;
            case LineStyle.Double:
                lineStyle = 6;
                break;
        }

        return (byte)lineStyle;
    }


    /// <summary>
    /// Packs the four sides into two words. In borderStyles, the left style takes bits 0-3 with its
    /// color masked to 7 bits at bit 16, and the right style takes bit 4 with its color at bit 23.
    /// The top and bottom styles go to bits 8 and 12, and their colors go to bits 0-6 and bits 7
    /// and up of borderColors. Sides missing from Border.Lines add nothing.
    /// </summary>
    private void GetBorder(BiffExportStream formatDict, FontSource style, out uint borderStyles, out uint borderColors)
    {
        borderStyles = 0;
        borderColors = 0;

        if ((style.Border.Lines & BorderLines.Left) == BorderLines.Left)
        {
            borderStyles |= ((uint)(this.GetBorderLineStyle(style.Border.LeftLine) | (127 & formatDict.FindColorIndex(style.Border.LeftLine.Color)) << 16));
        }
        if ((style.Border.Lines & BorderLines.Right) == BorderLines.Right)
        {
            borderStyles |= ((uint)this.GetBorderLineStyle(style.Border.RightLine) << 4) | ((uint)formatDict.FindColorIndex(style.Border.RightLine.Color) << 23);
        }
        if ((style.Border.Lines & BorderLines.Top) == BorderLines.Top)
        {
            borderStyles |= ((uint)this.GetBorderLineStyle(style.Border.TopLine) << 8);
            borderColors |= ((uint)(127 & formatDict.FindColorIndex(style.Border.TopLine.Color)));
        }
        if ((style.Border.Lines & BorderLines.Bottom) == BorderLines.Bottom)
        {
            borderStyles |= ((uint)this.GetBorderLineStyle(style.Border.BottomLine) << 12);
            borderColors |= ((uint)formatDict.FindColorIndex(style.Border.BottomLine.Color)) << 7;
        }
    }


    // Summarize two colors for fill pattern
    private System.Drawing.Color AverageColor( System.Drawing.Color a, System.Drawing.Color b )
    {
      // Averages each channel with integer division, so red values of 255 and 0 give 127.
      return System.Drawing.Color.FromArgb( ( a.A + b.A ) / 2,
                                            ( a.R + b.R ) / 2,
                                            ( a.G + b.G ) / 2,
                                            ( a.B + b.B ) / 2 );
    }
  }
}
