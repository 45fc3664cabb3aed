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


    internal XfRecord (bool cell, ushort xfIndex, FontSource style, BiffExportStream formatDict, int align)
    {
        this.FontIndex = xfIndex;

        this.FormatIndex = 0;
        switch(style.Format.GetType().Name)
        {
            case "GeneralFormat":
                this.FormatIndex = 0;
                break;

            case "NumberFormat":
            case "CurrencyFormat":
                this.FormatIndex = (ushort)align;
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

        GetBorder(formatDict, style, out this.BorderStyles, out this.BorderColorsAndFill);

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
            LinearGradientFill gradien = style.Fill as LinearGradientFill;
            color = formatDict.FindColorIndex(this.AverageColor(gradien.StartColor, gradien.EndColor));
        }
        else if (style.Fill is PathGradientFill)
        {
            this.BorderColorsAndFill |= 67108864;
            PathGradientFill gradien = style.Fill as PathGradientFill;
            color = formatDict.FindColorIndex(this.AverageColor(gradien.CenterColor, gradien.EdgeColor));
        }
        else if (style.Fill is HatchFill)
        {
            this.BorderColorsAndFill |= 67108864;
            HatchFill gradien = style.Fill as HatchFill;
            color = formatDict.FindColorIndex(this.AverageColor(gradien.ForeColor, gradien.BackColor));
        }
        else if (style.Fill is GlassFill)
        {
            this.BorderColorsAndFill |= 67108864;
            GlassFill gradien = style.Fill as GlassFill;
            color = formatDict.FindColorIndex(gradien.Color);
        }
        else
        {
            this.BorderColorsAndFill |= 67108864;
            color = formatDict.FindColorIndex(Color.LightGray);
        }

        this.fillColors = (ushort)(color | (color << 7));
    }


    private byte GetAngle(FontSource style)
    {
        int _angle = style.Angle;
        if (_angle == 0)
        {
            _angle = 0;
        }
        else if (_angle <= 90)
        {
            _angle = 90 + _angle;
        }
        else if (_angle >= 270)
        {
            _angle = 360 - _angle;
        }
        else _angle = 0;
        return (byte)_angle;
    }


    private byte GetAlign(FontSource style)
    {
        byte retVal = (byte)(style.WordWrap ? 8 : 0);

        switch (style.GetHorzAlign())
        {
            case HorzAlign.Center:
                retVal |= 0x02;
                break;
            case HorzAlign.Justify:
                retVal |= 0x05;
                break;
            case HorzAlign.Left:
                retVal |= 0x01;
                break;
            case HorzAlign.Right:
                retVal |= 0x03;
                break;
        }

        switch (style.GetVertAlign())
        {
            case VertAlign.Top:
                retVal |= 0x00;
                break;
            case VertAlign.Center:
                retVal |= 0x10;
                break;
            case VertAlign.Bottom:
                retVal |= 0x20;
                break;
        }

        return retVal;
    }

    private byte GetBorderLineStyle(BorderLine line_)
    {
        int retVal = 0;

        switch (line_.Style)
        {
            case LineStyle.Solid:
                retVal = (line_.Width <= 1) ? 1 : (line_.Width <= 3) ? 2 : 5;
                break;
            case LineStyle.Dash:
                retVal = (line_.Width <= 3) ? 3 : 8;
                break;
            case LineStyle.Dot:
                retVal = 4;
                break;
            case LineStyle.DashDot:
                retVal = (line_.Width <= 3) ? 9 : 10;
                break;
            case LineStyle.DashDotDot:
                retVal = (line_.Width <= 3) ? 11 : 12;
                break;
            case LineStyle.Double:
                retVal = 6;
                break;
        }

        return (byte)retVal;
    }


    private void GetBorder(BiffExportStream dict, FontSource style, out uint border1, out uint border2)
    {
        border1 = 0;
        border2 = 0;

        if ((style.Border.Lines & BorderLines.Left) == BorderLines.Left)
        {
            border1 |= ((uint)(this.GetBorderLineStyle(style.Border.LeftLine) | (127 & dict.FindColorIndex(style.Border.LeftLine.Color)) << 16));
        }
        if ((style.Border.Lines & BorderLines.Right) == BorderLines.Right)
        {
            border1 |= ((uint)this.GetBorderLineStyle(style.Border.RightLine) << 4) | ((uint)dict.FindColorIndex(style.Border.RightLine.Color) << 23);
        }
        if ((style.Border.Lines & BorderLines.Top) == BorderLines.Top)
        {
            border1 |= ((uint)this.GetBorderLineStyle(style.Border.TopLine) << 8);
            border2 |= ((uint)(127 & dict.FindColorIndex(style.Border.TopLine.Color)));
        }
        if ((style.Border.Lines & BorderLines.Bottom) == BorderLines.Bottom)
        {
            border1 |= ((uint)this.GetBorderLineStyle(style.Border.BottomLine) << 12);
            border2 |= ((uint)dict.FindColorIndex(style.Border.BottomLine.Color)) << 7;
        }
    }


    // Summarize two colors for fill pattern
    private System.Drawing.Color AverageColor( System.Drawing.Color a, System.Drawing.Color b )
    {
      return System.Drawing.Color.FromArgb( ( a.A + b.A ) / 2,
                                            ( a.R + b.R ) / 2,
                                            ( a.G + b.G ) / 2,
                                            ( a.B + b.B ) / 2 );
    }
  }
}
