using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using FastReport.Export;
using FastReport.Export.PS;
using FastReport.Utils;
using Localization4;

namespace PostScriptExport
{
  internal class PostScriptWriter
  {
    protected float pageHeight;
    protected float pageWidth;
    protected StringBuilder output;
    protected bool textInCurves;

    internal bool TextInCurves
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.textInCurves;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.textInCurves = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WritePageSetup()
    {
      if (Math.Round((double) this.pageWidth) != 595.0 || Math.Round((double) this.pageHeight) != 842.0)
        return;
      this.output.Append(StringTable.J1xn0ktl0sW(307910));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool IsRotatedVertically(float width, float height, float angle)
    {
      float num1 = (float) Math.Sqrt(Math.Pow((double) width, 2.0) + Math.Pow((double) height, 2.0));
      float num2 = (float) (Math.Asin((double) (height / num1)) / Math.PI * 180.0 * 2.0);
      float num3 = (360f - num2 * 2f) / 2f;
      float num4 = angle % 360f;
      return (double) num4 > (double) num2 / 2.0 && (double) num4 < (double) num2 / 2.0 + (double) num3 || (double) num4 > (double) num2 * 1.5 + (double) num3 && (double) num4 < 360.0 - (double) num2 / 2.0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected List<float> ComputeTextPositions(
      float x,
      ref float y,
      string HorzAlign,
      string VertAlign,
      float w,
      float h,
      Font font,
      List<string> brokenText,
      float o1in,
      float o1out,
      float o2in,
      float o2out,
      float angle)
    {
      Graphics graphics = Graphics.FromImage((Image) new Bitmap(1, 1));
      float num1 = x;
      float num2 = y;
      int count = brokenText.Count;
      List<float> floatList = new List<float>();
      using (Font font1 = new Font(font.FontFamily, font.Size * DrawUtils.ScreenDpiFX, font.Style))
      {
        foreach (string s in brokenText)
        {
          if (HorzAlign == StringTable.J1xn0ktl0sW(145042))
            floatList.Add(x + w / 2f - graphics.MeasureString(s, font1).Width / 2f * 0.75f);
          else if (HorzAlign == StringTable.J1xn0ktl0sW(144028))
            floatList.Add(x + w - graphics.MeasureString(s, font1).Width * 0.75f);
          else if (HorzAlign == StringTable.J1xn0ktl0sW(21796))
            floatList.Add(x);
          else if (HorzAlign == StringTable.J1xn0ktl0sW(145058))
            floatList.Add(x);
        }
      }
      if (VertAlign == StringTable.J1xn0ktl0sW(145042))
      {
        y = y - h / 2f + (float) font.Size / 2f;
        if (count > 1)
          y -= (float) font.Size / 2f * (float) count;
      }
      if (VertAlign == StringTable.J1xn0ktl0sW(21808))
        y = y - h + (float) font.Size;
      if (VertAlign == StringTable.J1xn0ktl0sW(144042) && count > 1)
        y -= (float) font.Size * (float) count;
      if ((double) num2 - (double) h + (double) font.Size + (double) o2in > (double) y)
        y = num2 - h + (float) font.Size + o2in;
      if ((double) num2 - (double) o2out < (double) y)
        y = num2 - o2out;
      for (int index = 0; index < floatList.Count; ++index)
      {
        if ((double) num1 + (double) o1in > (double) floatList[index])
          floatList[index] = num1 + o1in;
        if ((double) num1 + (double) w - (double) o1out < (double) floatList[index])
          floatList[index] = num1 + w - o1out;
      }
      return floatList;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool ParseBorderLines(
      string lines,
      out bool none,
      out bool left,
      out bool right,
      out bool top,
      out bool bottom)
    {
      string[] strArray = lines.Split(',', ' ');
      bool flag = false;
      none = false;
      left = false;
      right = false;
      top = false;
      bottom = false;
      for (int index = 0; index < strArray.Length; ++index)
      {
        if (strArray[index] == StringTable.J1xn0ktl0sW(127684))
          flag = true;
        if (strArray[index] == StringTable.J1xn0ktl0sW(75170))
          none = true;
        if (strArray[index] == StringTable.J1xn0ktl0sW(21796))
          left = true;
        if (strArray[index] == StringTable.J1xn0ktl0sW(144028))
          right = true;
        if (strArray[index] == StringTable.J1xn0ktl0sW(21808))
          top = true;
        if (strArray[index] == StringTable.J1xn0ktl0sW(144042))
          bottom = true;
      }
      return flag;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void WriteRotatedTextCurves(
      float x,
      float y,
      string HorzAlign,
      string VertAlign,
      float w,
      float h,
      Font font,
      string text,
      float o1in,
      float o1out,
      float o2in,
      float o2out,
      float angle,
      string textColor,
      string fillColor,
      float specialRotate)
    {
      List<float> floatList1 = new List<float>();
      List<float> floatList2 = new List<float>();
      bool flag = this.IsRotatedVertically(w, h, specialRotate);
      Graphics graphics = Graphics.FromImage((Image) new Bitmap(1, 1));
      double num1 = (double) (360f - specialRotate % 360f) * Math.PI / 180.0;
      float num2 = (float) Math.Sin(num1);
      double num3 = Math.Cos(num1);
      List<string> stringList = new List<string>();
      string str2 = "";
      foreach (string str1 in text.Split(' '))
      {
        string str3 = str2;
        using (Font font1 = new Font(font.FontFamily, font.Size * DrawUtils.ScreenDpiFX, font.Style))
        {
          float limit = flag ? h : w;
          if (graphics.MeasureString(str3 + str1, font1).Width * 0.93f > limit)
          {
            if (str2 != "")
              stringList.Add(str2);
            str2 = str1 + StringTable.J1xn0ktl0sW(5690);
            continue;
          }
          str3 += str1;
          if (str1.Contains(StringTable.J1xn0ktl0sW(17990)) || str1.Contains(StringTable.J1xn0ktl0sW(17984)))
          {
            int num4 = str3.IndexOf('\r') != -1 ? str3.IndexOf('\r') : str3.IndexOf('\n');
            str2 = str3.Remove(num4);
            stringList.Add(str2);
            str2 = str3.Remove(0, num4).Replace(StringTable.J1xn0ktl0sW(17984), "").Replace(StringTable.J1xn0ktl0sW(17990), "") + StringTable.J1xn0ktl0sW(5690);
            continue;
          }
          str2 = str3 + StringTable.J1xn0ktl0sW(5690);
        }
      }
      if (stringList.Count == 0)
        stringList.Add(str2);
      else if (stringList[stringList.Count - 1] != str2)
        stringList.Add(str2);
      float y1 = y;
      int count = stringList.Count;
      using (Font font2 = new Font(font.FontFamily, font.Size * DrawUtils.ScreenDpiFX, font.Style))
      {
        foreach (string str in stringList)
        {
          SizeF sizeF = graphics.MeasureString(str, font2);
          y = y1;
          if (!flag)
          {
            if (HorzAlign == StringTable.J1xn0ktl0sW(145042))
            {
              int num5 = 1;
              if ((double) specialRotate > 180.0)
                num5 = -1;
              floatList1.Add(x + (w - sizeF.Width * (float) num3 + sizeF.Height * num2 * (float) num5) / 2f);
            }
            else if (HorzAlign == StringTable.J1xn0ktl0sW(144028) || VertAlign == StringTable.J1xn0ktl0sW(21808) & flag)
              floatList1.Add(x + w - graphics.MeasureString(str, font2).Width * 0.75f);
            else if (HorzAlign == StringTable.J1xn0ktl0sW(21796))
              floatList1.Add(x);
            else if (HorzAlign == StringTable.J1xn0ktl0sW(145058))
              floatList1.Add(x);
          }
          else if (VertAlign == StringTable.J1xn0ktl0sW(145042))
          {
            int num6 = 1;
            if ((double) specialRotate > 180.0)
              num6 = -1;
            floatList1.Add(x + (w - sizeF.Width * (float) num3 + sizeF.Height * num2 * (float) num6) / 2f);
          }
          else if (VertAlign == StringTable.J1xn0ktl0sW(21808) & flag)
            floatList1.Add(x + w - graphics.MeasureString(str, font2).Height * 0.75f);
          else if (VertAlign == StringTable.J1xn0ktl0sW(144042) & flag)
            floatList1.Add(x);
          if (VertAlign == StringTable.J1xn0ktl0sW(145042))
          {
            y = y + (float) font.Size / 2f + (h - sizeF.Height * 0.75f * (float) num3 - sizeF.Width * 0.75f * -num2) / 2f;
            if (count > 1)
              y -= (float) font.Size / 2f * (float) count;
          }
          if (VertAlign == StringTable.J1xn0ktl0sW(21808))
          {
            y += (float) font.Size;
            if (flag && (double) specialRotate % 360.0 >= 180.0)
              y += h;
          }
          if (VertAlign == StringTable.J1xn0ktl0sW(144042))
          {
            y -= (float) font.Size / 2f * (float) count;
            if (flag && (double) specialRotate % 360.0 >= 180.0)
              y += h;
          }
          floatList2.Add(y);
        }
      }
      GlyphOutlines glyphOutlines = new GlyphOutlines(font);
      for (int index1 = 0; index1 < stringList.Count; ++index1)
      {
        foreach (GlyphOutlines.TableRecord record in glyphOutlines.ShapeText(stringList[index1], false, font))
        {
          var glyphs = glyphOutlines.GetGlyphs(record);
          float num7 = floatList2[index1];
          if (this.IsRotatedVertically(w, h, specialRotate))
            num7 += (float) index1 * ((float) num3 * font.GetHeight() * DrawUtils.ScreenDpiFX * 0.75f);
          float num8 = floatList1[index1] + (float) index1 * (num2 * font.GetHeight() * DrawUtils.ScreenDpiFX * 0.75f) + record.Offset;
          foreach (var glyph in glyphs)
          {
            if (glyph.Path.PointCount == 0)
            {
              num8 += (float) num3 * glyph.Width * 0.75f;
              num7 += -num2 * glyph.Width * 0.75f;
            }
            else
            {
              Matrix matrix = new Matrix();
              matrix.Rotate(specialRotate);
              glyph.Path.Transform(matrix);
              glyph.Path.GetBounds(matrix);
              PointF[] pathPoints = glyph.Path.PathPoints;
              byte[] pathTypes = glyph.Path.PathTypes;
              int i = 0;
              while (i < glyph.Path.PointCount)
              {
                switch (pathTypes[i] & 7)
                {
                  case 0:
                    if (i > 0)
                      this.ClosePath();
                    this.MoveTo(num8 + pathPoints[i].X * 0.75f, num7 + pathPoints[i].Y * 0.75f);
                    ++i;
                    continue;
                  case 1:
                    this.LineTo(num8 + pathPoints[i].X * 0.75f, num7 + pathPoints[i].Y * 0.75f);
                    ++i;
                    continue;
                  case 3:
                    this.CurveTo(num8, num7, pathPoints[i], pathPoints[i + 1], pathPoints[i + 2]);
                    i += 3;
                    continue;
                  default:
                    ++index1;
                    continue;
                }
              }
              this.ClosePath();
              this.FillPath(textColor, fillColor);
              num8 += (float) num3 * glyph.Width * 0.75f;
              num7 += -num2 * glyph.Width * 0.75f;
            }
          }
        }
      }
      this.output.Append(StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void WriteText(
      float x,
      float y,
      string HorzAlign,
      string VertAlign,
      float w,
      float h,
      Font font,
      string text,
      float o1in,
      float o1out,
      float o2in,
      float o2out,
      float angle,
      string textColor,
      string fillColor,
      float specialRotate)
    {
      float y1 = y;
      Graphics graphics = Graphics.FromImage((Image) new Bitmap(1, 1));
      List<string> stringList = new List<string>();
      string str2 = "";
      foreach (string str1 in text.Split(' '))
      {
        string str3 = str2 + str1;
        using (Font font1 = new Font(font.FontFamily, font.Size * DrawUtils.ScreenDpiFX, font.Style))
        {
          if (graphics.MeasureString(str3, font1).Width * 0.75f > w)
          {
            stringList.Add(str2);
            str2 = str1 + StringTable.J1xn0ktl0sW(5690);
          }
          else if (!str1.Contains(StringTable.J1xn0ktl0sW(17990)) && !str1.Contains(StringTable.J1xn0ktl0sW(17984)))
          {
            str2 = str3 + StringTable.J1xn0ktl0sW(5690);
          }
          else
          {
            int num = str3.IndexOf('\r') != -1 ? str3.IndexOf('\r') : str3.IndexOf('\n');
            str2 = str3.Remove(num);
            stringList.Add(str2);
            str2 = str3.Remove(0, num).Replace(StringTable.J1xn0ktl0sW(17984), "").Replace(StringTable.J1xn0ktl0sW(17990), "") + StringTable.J1xn0ktl0sW(5690);
          }
        }
      }
      if (stringList.Count == 0)
        stringList.Add(str2);
      else if (stringList[stringList.Count - 1] != str2)
        stringList.Add(str2);
      List<float> positions = this.ComputeTextPositions(x, ref y1, HorzAlign, VertAlign, w, h, font, stringList, o1in, o1out, o2in, o2out, angle);
      if (this.textInCurves)
        this.WriteTextAsCurves(positions, y1, textColor, fillColor, font, w, h, stringList, specialRotate);
      else
        this.WriteTextAsString(positions, y1, textColor, font, w, h, stringList, specialRotate);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void WriteTextAsString(
      List<float> positions,
      float y,
      string color,
      Font font,
      float width,
      float height,
      List<string> lines,
      float rotation)
    {
      bool flag = true;
      string str1 = "";
      string str3;
      string str4;
      float num1 = 0.0f;
      for (int index = 0; index < lines.Count; ++index)
      {
        string str2 = this.ColorToRgb(color);
        if ((double) rotation == 0.0)
        {
          str1 = StringTable.J1xn0ktl0sW(7108) + this.EscapeFontName(font.Name) + StringTable.J1xn0ktl0sW(307920) + this.FormatNumber((double) font.Size) + StringTable.J1xn0ktl0sW(307944) + this.FormatNumber((double) positions[index]) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) height) + StringTable.J1xn0ktl0sW(307986) + str2 + StringTable.J1xn0ktl0sW(308006) + this.EscapeText(lines[index]) + StringTable.J1xn0ktl0sW(308038);
        }
        else
        {
          if ((double) rotation <= 90.0)
          {
            positions[index] += width / 2f;
            y -= height / 2f;
          }
          if (flag)
          {
            str3 = StringTable.J1xn0ktl0sW(308056);
            flag = false;
            str4 = this.FormatNumber((double) positions[index]) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) height) + StringTable.J1xn0ktl0sW(308074) + (-rotation).ToString(CultureInfo.InvariantCulture) + StringTable.J1xn0ktl0sW(308122);
          }
          else
          {
            str3 = "";
            str4 = this.FormatNumber((double) positions[index] - (double) positions[0]) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) num1) + StringTable.J1xn0ktl0sW(307986);
          }
          num1 -= font.GetHeight() * DrawUtils.ScreenDpiFX * 0.75f;
          str1 = str3 + StringTable.J1xn0ktl0sW(7108) + this.EscapeFontName(font.Name) + StringTable.J1xn0ktl0sW(307920) + this.FormatNumber((double) font.Size) + StringTable.J1xn0ktl0sW(307944) + str4 + str2 + StringTable.J1xn0ktl0sW(308006) + this.EscapeText(lines[index]) + StringTable.J1xn0ktl0sW(308038);
          if (index == lines.Count - 1)
            str1 += StringTable.J1xn0ktl0sW(308142);
        }
        this.output.Append(str1 + StringTable.J1xn0ktl0sW(17990));
        y += font.GetHeight() * DrawUtils.ScreenDpiFX * 0.75f;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void WriteTextAsCurves(
      List<float> positions,
      float y,
      string color,
      string backColor,
      Font font,
      float width,
      float height,
      List<string> lines,
      float rotation)
    {
      GlyphOutlines glyphOutlines = new GlyphOutlines(font);
      float num1 = y + height;
      for (int index1 = 0; index1 < lines.Count; ++index1)
      {
        foreach (GlyphOutlines.TableRecord record in glyphOutlines.ShapeText(lines[index1], false, font))
        {
          var glyphs = glyphOutlines.GetGlyphs(record);
          float num2 = positions[index1] + record.Offset;
          if ((double) rotation == 0.0)
          {
            foreach (var glyph in glyphs)
            {
              if (glyph.Path.PointCount == 0)
              {
                num2 += glyph.Width * 0.75f;
              }
              else
              {
                PointF[] pathPoints = glyph.Path.PathPoints;
                byte[] pathTypes = glyph.Path.PathTypes;
                int i = 0;
                while (i < glyph.Path.PointCount)
                {
                  switch (pathTypes[i] & 7)
                  {
                    case 0:
                      if (i > 0)
                        this.ClosePath();
                      this.MoveTo(num2 + pathPoints[i].X * 0.75f, num1 + pathPoints[i].Y * 0.75f);
                      ++i;
                      continue;
                    case 1:
                      this.LineTo(num2 + pathPoints[i].X * 0.75f, num1 + pathPoints[i].Y * 0.75f);
                      ++i;
                      continue;
                    case 3:
                      this.CurveTo(num2, num1, pathPoints[i], pathPoints[i + 1], pathPoints[i + 2]);
                      i += 3;
                      continue;
                    default:
                      ++index1;
                      continue;
                  }
                }
                this.ClosePath();
                this.FillPath(color, backColor);
                num2 += glyph.Width * 0.75f;
              }
            }
            num1 += font.GetHeight() * DrawUtils.ScreenDpiFX * 0.75f;
          }
        }
      }
      this.output.Append(StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteCellBorders(
      float x,
      float y,
      float width,
      float height,
      string HorzAlign,
      string VertAlign,
      string borderColor,
      float borderWidth,
      float leftWidth,
      float topWidth,
      float rightWidth,
      float bottomWidth,
      string leftStyle,
      string topStyle,
      string rightStyle,
      string bottomStyle,
      string leftColor,
      string topColor,
      string rightColor,
      string bottomColor,
      bool shadowVisible,
      string shadowColor,
      float shadowWidth,
      string fillColor,
      string borderLines,
      string text,
      string textColor,
      float o1in,
      float o2in,
      float o1out,
      float o2out,
      bool textOutline,
      float specialRotate,
      bool splitFill,
      string secondFillColor,
      Font font,
      bool preferTextOutline)
    {
      bool none = false;
      bool left = false;
      bool right = false;
      bool top = false;
      bool bottom = false;
      bool flag1 = this.ParseBorderLines(borderLines, out none, out left, out right, out top, out bottom);
      if (flag1 && (double) leftWidth == (double) topWidth && (double) topWidth == (double) rightWidth && (double) rightWidth == (double) bottomWidth && leftStyle == topStyle && topStyle == rightStyle && rightStyle == bottomStyle && bottomStyle == StringTable.J1xn0ktl0sW(46678) && leftColor == topColor && topColor == rightColor && rightColor == bottomColor)
      {
        this.WriteRectangle(x, y, width, height, borderColor, borderWidth, fillColor, false);
      }
      else
      {
        if (fillColor != StringTable.J1xn0ktl0sW(12268))
          this.WriteRectangle(x, y, width, height, borderColor, 0.0f, fillColor, false);
        if (left | flag1)
        {
          if (leftStyle == StringTable.J1xn0ktl0sW(46678))
            this.WriteLine(x, y, x, y + height, leftColor, leftWidth);
          if (leftStyle == StringTable.J1xn0ktl0sW(130780))
            this.WriteDashedLine(x, y, x, y + height, leftColor, leftWidth, Dashes.Dash);
          if (leftStyle == StringTable.J1xn0ktl0sW(130770))
            this.WriteDashedLine(x, y, x, y + height, leftColor, leftWidth, Dashes.Dot);
          if (leftStyle == StringTable.J1xn0ktl0sW(130792))
            this.WriteDashedLine(x, y, x, y + height, leftColor, leftWidth, Dashes.DashDot);
          if (leftStyle == StringTable.J1xn0ktl0sW(130810))
            this.WriteDashedLine(x, y, x, y + height, leftColor, leftWidth, Dashes.DashDotDot);
          if (leftStyle == StringTable.J1xn0ktl0sW(26386))
          {
            this.WriteLine(x, y, x, y + height, leftColor, leftWidth);
            this.WriteLine(x - borderWidth * 2f, y - borderWidth * 2f, x - borderWidth * 2f, y + height + borderWidth * 2f, leftColor, leftWidth);
          }
        }
        if (right | flag1)
        {
          if (rightStyle == StringTable.J1xn0ktl0sW(46678))
            this.WriteLine(x + width, y, x + width, y + height, rightColor, rightWidth);
          if (rightStyle == StringTable.J1xn0ktl0sW(130780))
            this.WriteDashedLine(x + width, y, x + width, y + height, rightColor, rightWidth, Dashes.Dash);
          if (rightStyle == StringTable.J1xn0ktl0sW(130770))
            this.WriteDashedLine(x + width, y, x + width, y + height, rightColor, rightWidth, Dashes.Dot);
          if (rightStyle == StringTable.J1xn0ktl0sW(130792))
            this.WriteDashedLine(x + width, y, x + width, y + height, rightColor, rightWidth, Dashes.DashDot);
          if (rightStyle == StringTable.J1xn0ktl0sW(130810))
            this.WriteDashedLine(x + width, y, x + width, y + height, rightColor, rightWidth, Dashes.DashDotDot);
          if (rightStyle == StringTable.J1xn0ktl0sW(26386))
          {
            this.WriteLine(x + width, y, x + width, y + height, rightColor, rightWidth);
            this.WriteLine(x + width + borderWidth * 2f, y - borderWidth * 2f, x + width + borderWidth * 2f, y + height + borderWidth * 2f, rightColor, rightWidth);
          }
        }
        if (top | flag1)
        {
          if (topStyle == StringTable.J1xn0ktl0sW(46678))
            this.WriteLine(x, y, x + width, y, topColor, topWidth);
          if (topStyle == StringTable.J1xn0ktl0sW(130780))
            this.WriteDashedLine(x, y, x + width, y, topColor, topWidth, Dashes.Dash);
          if (topStyle == StringTable.J1xn0ktl0sW(130770))
            this.WriteDashedLine(x, y, x + width, y, topColor, topWidth, Dashes.Dot);
          if (topStyle == StringTable.J1xn0ktl0sW(130792))
            this.WriteDashedLine(x, y, x + width, y, topColor, topWidth, Dashes.DashDot);
          if (topStyle == StringTable.J1xn0ktl0sW(130810))
            this.WriteDashedLine(x, y, x + width, y, topColor, topWidth, Dashes.DashDotDot);
          if (topStyle == StringTable.J1xn0ktl0sW(26386))
          {
            this.WriteLine(x, y, x + width, y, topColor, topWidth);
            this.WriteLine(x - borderWidth * 2f, y - borderWidth * 2f, x + width + borderWidth * 2f, y - borderWidth * 2f, topColor, topWidth);
          }
        }
        if (bottom | flag1)
        {
          if (bottomStyle == StringTable.J1xn0ktl0sW(46678))
            this.WriteLine(x, y + height, x + width, y + height, bottomColor, bottomWidth);
          if (bottomStyle == StringTable.J1xn0ktl0sW(130780))
            this.WriteDashedLine(x, y + height, x + width, y + height, bottomColor, bottomWidth, Dashes.Dash);
          if (bottomStyle == StringTable.J1xn0ktl0sW(130770))
            this.WriteDashedLine(x, y + height, x + width, y + height, bottomColor, bottomWidth, Dashes.Dot);
          if (bottomStyle == StringTable.J1xn0ktl0sW(130792))
            this.WriteDashedLine(x, y + height, x + width, y + height, bottomColor, bottomWidth, Dashes.DashDot);
          if (bottomStyle == StringTable.J1xn0ktl0sW(130810))
            this.WriteDashedLine(x, y + height, x + width, y + height, bottomColor, bottomWidth, Dashes.DashDotDot);
          if (bottomStyle == StringTable.J1xn0ktl0sW(26386))
          {
            this.WriteLine(x, y + height, x + width, y + height, bottomColor, bottomWidth);
            this.WriteLine(x - borderWidth * 2f, y + height + borderWidth * 2f, x + width + borderWidth * 2f, y + height + borderWidth * 2f, bottomColor, bottomWidth);
          }
        }
      }
      if (splitFill)
      {
        this.WriteRectangle(x, y, width, height / 2f, borderColor, 0.0f, secondFillColor, false);
        this.WriteRectangle(x, y + height / 2f, width, height / 2f, borderColor, 0.0f, fillColor, false);
      }
      if (shadowVisible)
      {
        this.WriteLine(x + shadowWidth, y + height + shadowWidth / 2f, x + width + shadowWidth, y + height + shadowWidth / 2f, shadowColor, shadowWidth);
        this.WriteLine(x + width + shadowWidth / 2f, y + shadowWidth, x + width + shadowWidth / 2f, y + height + shadowWidth, shadowColor, shadowWidth);
      }
      if (text == null)
        return;
      if (preferTextOutline && this.textInCurves)
      {
        this.WriteRotatedTextCurves(x, y, HorzAlign, VertAlign, width, height, font, text, o1in, o1out, o2in, o2out, borderWidth, textColor, fillColor, specialRotate);
      }
      else
      {
        this.WriteText(x, y, HorzAlign, VertAlign, width, height, font, text, o1in, o1out, o2in, o2out, borderWidth, textColor, fillColor, specialRotate);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteRectangle(
      float x,
      float y,
      float width,
      float height,
      string boxColor,
      float curve,
      string textColor,
      bool tmpclip)
    {
      if ((double) curve == 0.0 && textColor == StringTable.J1xn0ktl0sW(12268))
        return;
      string str1;
      string fillText = "";
      string str2 = "";
      string str3 = StringTable.J1xn0ktl0sW(308164);
      string str4 = StringTable.J1xn0ktl0sW(308142);
      if ((double) curve == 0.0)
      {
        str3 = "";
        str4 = "";
      }
      else
        str2 = this.ColorToRgb(boxColor) + StringTable.J1xn0ktl0sW(308180);
      if (textColor != StringTable.J1xn0ktl0sW(12268))
      {
        str1 = this.ColorToRgb(textColor);
        string str5 = str3;
        string str6 = str1;
        string str7 = StringTable.J1xn0ktl0sW(308210);
        string str8 = str4;
        fillText = str5 + str6 + str7 + str8;
      }
      string str10;
      if (tmpclip)
      {
        string str11 = this.FormatNumber((double) x);
        string str12 = this.FormatNumber((double) this.pageHeight - (double) y - (double) height);
        string str13 = this.FormatNumber((double) x);
        string str14 = this.FormatNumber((double) this.pageHeight - (double) y);
        string str15 = this.FormatNumber((double) x + (double) width);
        string str16 = this.FormatNumber((double) this.pageHeight - (double) y);
        string str17 = this.FormatNumber((double) x + (double) width);
        string str18 = this.FormatNumber((double) this.pageHeight - (double) y - (double) height);
        str10 = this.FormatNumber((double) curve) + StringTable.J1xn0ktl0sW(308250) + this.FormatNumber((double) x + (double) width / 2.0) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) height) + StringTable.J1xn0ktl0sW(307986) + str11 + StringTable.J1xn0ktl0sW(5690) + str12 + StringTable.J1xn0ktl0sW(5690) + str13 + StringTable.J1xn0ktl0sW(5690) + str14 + StringTable.J1xn0ktl0sW(308282) + str13 + StringTable.J1xn0ktl0sW(5690) + str14 + StringTable.J1xn0ktl0sW(5690) + str15 + StringTable.J1xn0ktl0sW(5690) + str16 + StringTable.J1xn0ktl0sW(308282) + str15 + StringTable.J1xn0ktl0sW(5690) + str16 + StringTable.J1xn0ktl0sW(5690) + str17 + StringTable.J1xn0ktl0sW(5690) + str18 + StringTable.J1xn0ktl0sW(308282) + str17 + StringTable.J1xn0ktl0sW(5690) + str18 + StringTable.J1xn0ktl0sW(5690) + str11 + StringTable.J1xn0ktl0sW(5690) + str12 + StringTable.J1xn0ktl0sW(308302) + fillText + str2 + StringTable.J1xn0ktl0sW(14758);
      }
      else
        str10 = this.FormatNumber((double) curve) + StringTable.J1xn0ktl0sW(308250) + this.FormatNumber((double) x) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) height) + StringTable.J1xn0ktl0sW(308342) + this.FormatNumber((double) x) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y) + StringTable.J1xn0ktl0sW(308378) + this.FormatNumber((double) x + (double) width) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y) + StringTable.J1xn0ktl0sW(308378) + this.FormatNumber((double) x + (double) width) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) height) + StringTable.J1xn0ktl0sW(308400) + fillText + str2 + StringTable.J1xn0ktl0sW(14758);
      this.output.Append(str10 + StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteCenteredText(
      float x,
      float y,
      float width,
      float height,
      string boxColor,
      float curve,
      string textColor)
    {
      if ((double) curve == 0.0 && textColor == StringTable.J1xn0ktl0sW(12268))
        return;
      string str1;
      string str2 = "";
      string str3 = "";
      string str4 = StringTable.J1xn0ktl0sW(308164);
      string str5 = StringTable.J1xn0ktl0sW(308142);
      if ((double) curve == 0.0)
      {
        str4 = "";
        str5 = "";
      }
      else
        str3 = this.ColorToRgb(boxColor) + StringTable.J1xn0ktl0sW(308180);
      if (textColor != StringTable.J1xn0ktl0sW(12268))
      {
        str1 = this.ColorToRgb(textColor);
        string str6 = str4;
        string str7 = str1;
        string str8 = StringTable.J1xn0ktl0sW(308210);
        string str9 = str5;
        str2 = str6 + str7 + str8 + str9;
      }
      // a new path: the unit circle scaled to the half width and height, the matrix restored before the path is painted
      string str12 = this.FormatNumber((double) curve) + StringTable.J1xn0ktl0sW(308250) + "newpath matrix currentmatrix " + this.FormatNumber((double) x + (double) width / 2.0) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) height / 2.0) + " translate " + this.FormatNumber((double) width / 2.0) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) height / 2.0) + " scale 0 0 1" + StringTable.J1xn0ktl0sW(308442) + "setmatrix " + str2 + str3 + StringTable.J1xn0ktl0sW(14758);
      this.output.Append(str12 + StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteRectangleShape(
      float x,
      float y,
      float width,
      float height,
      string boxColor,
      float curve,
      string textColor)
    {
      if ((double) curve == 0.0 && textColor == StringTable.J1xn0ktl0sW(12268))
        return;
      float num1 = width + x;
      float num2 = y;
      float num3 = x + width / 2f;
      float num4 = y;
      string str1;
      string str2 = "";
      string str3 = "";
      string str4 = StringTable.J1xn0ktl0sW(308164);
      string str5 = StringTable.J1xn0ktl0sW(308142);
      if ((double) curve == 0.0)
      {
        str4 = "";
        str5 = "";
      }
      else
        str3 = this.ColorToRgb(boxColor) + StringTable.J1xn0ktl0sW(308180);
      if (textColor != StringTable.J1xn0ktl0sW(12268))
      {
        str1 = this.ColorToRgb(textColor);
        string str6 = str4;
        string str7 = str1;
        string str8 = StringTable.J1xn0ktl0sW(308210);
        string str9 = str5;
        str2 = str6 + str7 + str8 + str9;
      }
      string str10 = this.FormatNumber((double) curve) + StringTable.J1xn0ktl0sW(308250) + this.FormatNumber((double) x) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) height) + StringTable.J1xn0ktl0sW(308342) + this.FormatNumber((double) num1) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) height - (double) num2) + StringTable.J1xn0ktl0sW(308378) + this.FormatNumber((double) num3) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) num4) + StringTable.J1xn0ktl0sW(308400) + str2 + str3 + StringTable.J1xn0ktl0sW(14758);
      this.output.Append(str10 + StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteDiamondShape(
      float x,
      float y,
      float width,
      float height,
      string boxColor,
      float curve,
      string textColor)
    {
      float num1 = width / 2f + x;
      float num2 = y;
      float num3 = width + x;
      float num4 = height / 2f + y;
      float num5 = width / 2f + x;
      float num6 = y;
      float num7 = x;
      float num8 = height / 2f + y;
      string str1;
      string str2 = "";
      string str3 = "";
      string str4 = StringTable.J1xn0ktl0sW(308164);
      string str5 = StringTable.J1xn0ktl0sW(308142);
      if ((double) curve == 0.0)
      {
        str4 = "";
        str5 = "";
      }
      else
        str3 = this.ColorToRgb(boxColor) + StringTable.J1xn0ktl0sW(308180);
      if (textColor != StringTable.J1xn0ktl0sW(12268))
      {
        str1 = this.ColorToRgb(textColor);
        string str6 = str4;
        string str7 = str1;
        string str8 = StringTable.J1xn0ktl0sW(308210);
        string str9 = str5;
        str2 = str6 + str7 + str8 + str9;
      }
      string str10 = this.FormatNumber((double) curve) + StringTable.J1xn0ktl0sW(308250) + this.FormatNumber((double) num1) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) num2 - (double) height) + StringTable.J1xn0ktl0sW(308342) + this.FormatNumber((double) num3) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) num4) + StringTable.J1xn0ktl0sW(308378) + this.FormatNumber((double) num5) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) num6) + StringTable.J1xn0ktl0sW(308378) + this.FormatNumber((double) num7) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) num8) + StringTable.J1xn0ktl0sW(308400) + str2 + str3 + StringTable.J1xn0ktl0sW(14758);
      this.output.Append(str10 + StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteLine(float x1, float y1, float x2, float y2, string color, float lc)
    {
      this.SetLineWidth(lc);
      this.MoveTo(x1, y1);
      this.LineTo(x2, y2);
      this.StrokeWithColor(color);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteDashedLine(
      float x1,
      float y1,
      float x2,
      float y2,
      string color,
      float lc,
      Dashes dash)
    {
      string str1 = "";
      string str2 = "";
      string str3 = this.ColorToRgb(color);
      string str4 = "";
      switch (dash)
      {
        case Dashes.Dash:
          str4 = StringTable.J1xn0ktl0sW(308488);
          break;
        case Dashes.Dot:
          str4 = StringTable.J1xn0ktl0sW(308522);
          break;
        case Dashes.DashDot:
          str4 = StringTable.J1xn0ktl0sW(308556);
          break;
        case Dashes.DashDotDot:
          str4 = StringTable.J1xn0ktl0sW(308598);
          break;
        case Dashes.Double:
          str4 = "";
          this.WriteLine(x1 + 10f, y1 + 10f, x2 + 10f, y2 + 10f, color, lc);
          break;
      }
      str1 = str3 + StringTable.J1xn0ktl0sW(308180);
      str2 = this.FormatNumber((double) lc) + StringTable.J1xn0ktl0sW(308250) + str4 + StringTable.J1xn0ktl0sW(5690);
      string str5 = str2 + this.FormatNumber((double) x1) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y1) + StringTable.J1xn0ktl0sW(308342) + this.FormatNumber((double) x2) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y2) + StringTable.J1xn0ktl0sW(308378) + str1 + StringTable.J1xn0ktl0sW(308648);
      this.output.Append(str5 + StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WritePolygon(
      float x,
      float y,
      PointF p1,
      PointF p2,
      PointF p3,
      PointF p4,
      string color,
      float lc)
    {
      string str1 = "";
      string str3 = this.ColorToRgb(color);
      string str4 = str1 + str3 + StringTable.J1xn0ktl0sW(308180);
      string str5 = this.FormatNumber((double) lc) + StringTable.J1xn0ktl0sW(308250) + this.FormatNumber((double) x + (double) p1.X) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) p1.Y) + StringTable.J1xn0ktl0sW(308342) + this.FormatNumber((double) x + (double) p2.X) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) p2.Y) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) x + (double) p3.X) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) p3.Y) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) x + (double) p4.X) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) p4.Y) + StringTable.J1xn0ktl0sW(308692) + str4 + StringTable.J1xn0ktl0sW(14758);
      this.output.Append(str5 + StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CurveTo(float x, float y, PointF p1, PointF p2, PointF p3)
    {
      string str = this.FormatNumber((double) x + (double) p1.X * 0.75) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) p1.Y * 0.75) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) x + (double) p2.X * 0.75) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) p2.Y * 0.75) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) x + (double) p3.X * 0.75) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y - (double) p3.Y * 0.75) + StringTable.J1xn0ktl0sW(308692);
      this.output.Append(str + StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LineTo(float x, float y)
    {
      string str = this.FormatNumber((double) x) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y) + StringTable.J1xn0ktl0sW(308716);
      this.output.Append(str);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetLineWidth(float line)
    {
      string str2 = this.FormatNumber((double) line) + StringTable.J1xn0ktl0sW(308250);
      this.output.Append(str2 + StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MoveTo(float x, float y)
    {
      this.output.Append(StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) x) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - (double) y) + StringTable.J1xn0ktl0sW(307986));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ClosePath() => this.output.Append(StringTable.J1xn0ktl0sW(308736));

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void FillPath(string color, string backColor)
    {
      string str1 = this.ColorToRgb(color);
      string str2 = "";
      string str3 = this.ColorToRgb(color);
      string str4 = str2 + str3 + StringTable.J1xn0ktl0sW(308210);
      this.output.Append(str4 + str1 + StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void StrokeWithColor(string color)
    {
      string str = this.ColorToRgb(color);
      this.output.Append(StringTable.J1xn0ktl0sW(308056) + str + StringTable.J1xn0ktl0sW(308762));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteNamedValue(string what, string where) => this.output.Append(StringTable.J1xn0ktl0sW(7108) + what + StringTable.J1xn0ktl0sW(73578) + where + StringTable.J1xn0ktl0sW(308826));

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteImage(string imageData, string imageSuffix, float base_x, float base_y, float w, float h)
    {
      if (string.IsNullOrEmpty(imageData))
        return;
      string str1 = this.FormatNumber((double) (int) w);
      string str2 = this.FormatNumber((double) (int) h);
      w *= 0.75f;
      h *= 0.75f;
      string str3 = this.FormatNumber((double) base_x);
      string str4 = this.FormatNumber((double) (this.pageHeight - h - base_y));
      string str5 = StringTable.J1xn0ktl0sW(308056) + str3 + StringTable.J1xn0ktl0sW(5690) + str4 + StringTable.J1xn0ktl0sW(308844) + this.FormatNumber(Math.Round((double) w)) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber(Math.Round((double) h)) + StringTable.J1xn0ktl0sW(308870) + str1 + StringTable.J1xn0ktl0sW(5690) + str2 + StringTable.J1xn0ktl0sW(308888) + str1 + StringTable.J1xn0ktl0sW(308900) + str2 + StringTable.J1xn0ktl0sW(308916) + str2 + StringTable.J1xn0ktl0sW(308926) + imageData + StringTable.J1xn0ktl0sW(6184) + imageSuffix + StringTable.J1xn0ktl0sW(308936);
      this.output.Append(str5 + StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteAnchor(string text, float base_x, float base_y, float w, float h)
    {
      string str1 = this.FormatNumber((double) (int) w);
      string str2 = this.FormatNumber((double) (int) h);
      w *= 0.75f;
      h *= 0.75f;
      string str3 = this.FormatNumber((double) base_x);
      string str4 = this.FormatNumber((double) (this.pageHeight - h - base_y));
      string str5 = StringTable.J1xn0ktl0sW(308056) + str3 + StringTable.J1xn0ktl0sW(5690) + str4 + StringTable.J1xn0ktl0sW(308844) + this.FormatNumber(Math.Round((double) w)) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber(Math.Round((double) h)) + StringTable.J1xn0ktl0sW(308870) + str1 + StringTable.J1xn0ktl0sW(5690) + str2 + StringTable.J1xn0ktl0sW(308888) + str1 + StringTable.J1xn0ktl0sW(308900) + str2 + StringTable.J1xn0ktl0sW(308916) + str2 + StringTable.J1xn0ktl0sW(309054) + text + StringTable.J1xn0ktl0sW(309062);
      this.output.Append(str5 + StringTable.J1xn0ktl0sW(17990));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteTrailer() => this.output.Append(StringTable.J1xn0ktl0sW(309220));

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SaveToFile(string file) => File.WriteAllText(file, this.output.ToString());

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SaveToStream(Stream stream) => stream.Write(Encoding.UTF8.GetBytes(this.output.ToString()), 0, Encoding.UTF8.GetBytes(this.output.ToString()).Length);

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string ColorToRgb(string color) => this.FormatNumber((double) ColorTranslator.FromHtml(color).R / (double) byte.MaxValue) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) ColorTranslator.FromHtml(color).G / (double) byte.MaxValue) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) ColorTranslator.FromHtml(color).B / (double) byte.MaxValue);

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string FormatNumber(double value) => ExportUtils.FloatToString(value, 2);

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string EscapeFontName(string name) => name.Replace(StringTable.J1xn0ktl0sW(5690), StringTable.J1xn0ktl0sW(35020));

    private string EscapeText(string text) => text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PostScriptWriter(float pw, float ph)
    {
      this.output = new StringBuilder("%!PS-Adobe-3.0\r\n");
      this.pageHeight = ph;
      this.pageWidth = pw;
      this.WritePageSetup();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PostScriptWriter()
    {
      this.output = new StringBuilder("%!PS-Adobe-3.0\r\n");
      this.pageHeight = 842f;
      this.pageWidth = 595f;
    }
  }
}
