/*
 * Builds one PostScript document as text in memory from drawing calls, then writes it to a file or
 * a stream. Every drawing method appends commands to one shared StringBuilder. Each turns y values
 * measured down from the top of the page into PostScript's bottom-up values by subtracting them
 * from the stored page height, and turns colour strings into three 0–1 channel values. Text cells
 * go through WriteCellBorders, which paints the fill, borders and shadow, then wraps the text into
 * lines and draws them either as font strings or, when TextInCurves is set, as filled glyph
 * outlines. A caller constructs the writer, makes drawing calls in painting order, appends the
 * trailer and saves; output order is exactly call order.
 */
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
  /// <summary>
  /// Each instance accumulates one growing output; no member clears it, so reusing an instance
  /// keeps adding to the same document.
  /// </summary>
  internal class PostScriptWriter
  {
    /// <summary>
    /// Every y coordinate is subtracted from this, so a y measured down from the top of the page
    /// becomes one measured up from the bottom.
    /// </summary>
    protected float pageHeight;
    /// <summary>
    /// Read only by WritePageSetup, to decide whether the setup entry is written.
    /// </summary>
    protected float pageWidth;
    /// <summary>
    /// The PostScript built so far; it starts with the header line from the constructor and is only
    /// ever appended to.
    /// </summary>
    protected StringBuilder output;
    /// <summary>
    /// Chooses between string output and glyph outlines in WriteText; WriteCellBorders also
    /// requires it before it takes the rotated outline path.
    /// </summary>
    protected bool textInCurves;

    /// <summary>
    /// Changing the flag affects only text written afterwards, since earlier commands are already
    /// in the output.
    /// </summary>
    internal bool TextInCurves
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.textInCurves;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.textInCurves = value;
    }

    /// <summary>
    /// Appends a page setup entry only when the size rounds to 595 by 842; any other size, for
    /// example 612 by 792, appends nothing. Math.Round lets small float errors such as 594.96 still
    /// match.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WritePageSetup()
    {
      if (Math.Round((double) this.pageWidth) != 595.0 || Math.Round((double) this.pageHeight) != 842.0)
        return;
      this.output.Append(StringTable.J1xn0ktl0sW(307910));
    }

    /// <summary>
    /// Returns true for angles in two wedges centred on 90 and 270 degrees, whose width depends on
    /// the box's proportions. heightAngle is twice the angle between the diagonal and the width
    /// side. For a 100 by 100 box, heightAngle and widthAngle are both 90, so angles in (45, 135)
    /// or (225, 315) return true. For 200 by 100, heightAngle ≈ 53.13 and the wedges become (26.57,
    /// 153.43) and (206.57, 333.43). The % operator keeps the sign, so -90 stays -90 and returns
    /// false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool IsRotatedVertically(float width, float height, float angle)
    {
      float diagonal = (float) Math.Sqrt(Math.Pow(width, 2.0) + Math.Pow(height, 2.0));
      float heightAngle = (float) (Math.Asin(height / diagonal) / Math.PI * 180.0 * 2.0);
      float widthAngle = (360f - heightAngle * 2f) / 2f;
      float normalizedAngle = angle % 360f;
      return normalizedAngle > heightAngle / 2.0 && normalizedAngle < heightAngle / 2.0 + widthAngle || normalizedAngle > heightAngle * 1.5 + widthAngle && normalizedAngle < 360.0 - heightAngle / 2.0;
    }

    /// <summary>
    /// Finds a starting x for each wrapped line and moves y, passed by reference, for the first
    /// line; both are then kept inside the box minus its insets. Widths are measured with the font
    /// scaled by DrawUtils.ScreenDpiFX and then multiplied by 0.75. HorzAlign is matched against
    /// four entries, and the last two both use x unchanged. A HorzAlign matching none of them adds
    /// no position for that line.
    /// </summary>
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
      // The 1 by 1 bitmap only supplies a Graphics object for MeasureString; nothing is drawn on
      // it.
      Graphics graphics = Graphics.FromImage(new Bitmap(1, 1));
      float startX = x;
      float startY = y;
      int count = brokenText.Count;
      List<float> positions = new List<float>();
      using (Font screenFont = new Font(font.FontFamily, font.Size * DrawUtils.ScreenDpiFX, font.Style))
      {
        foreach (string line in brokenText)
        {
          // With x = 10, w = 200 and a measured width of 80, this branch gives 10 + 100 − 80 / 2 ×
          // 0.75 = 80. The next branch, with the same numbers, gives 10 + 200 − 60 = 150, so the
          // line ends at the box's right edge.
          if (HorzAlign == StringTable.J1xn0ktl0sW(145042))
            positions.Add(x + w / 2f - graphics.MeasureString(line, screenFont).Width / 2f * 0.75f);
          else if (HorzAlign == StringTable.J1xn0ktl0sW(144028))
            positions.Add(x + w - graphics.MeasureString(line, screenFont).Width * 0.75f);
          else if (HorzAlign == StringTable.J1xn0ktl0sW(21796))
            positions.Add(x);
          else if (HorzAlign == StringTable.J1xn0ktl0sW(145058))
            positions.Add(x);
        }
      }
      // The vertical branches are separate ifs applied to y in turn. When there is more than one
      // line, the first and third entries pull y back by half, or all, of font.Size for each line.
      if (VertAlign == StringTable.J1xn0ktl0sW(145042))
      {
        // Example: y = 100, h = 50, size 10 and three lines give 100 − 25 + 5 = 80, then 80 − 15 =
        // 65.
        y = y - h / 2f + font.Size / 2f;
        if (count > 1)
          y -= font.Size / 2f * count;
      }
      if (VertAlign == StringTable.J1xn0ktl0sW(21808))
        y = y - h + font.Size;
      if (VertAlign == StringTable.J1xn0ktl0sW(144042) && count > 1)
        y -= font.Size * count;
      // The clamps run after alignment: y may not fall below startY − h + font.Size + o2in or rise
      // above startY − o2out. With startY 100, h 50, size 10, o2in 2 and o2out 3, the allowed
      // range is 62 to 97. The upper limit is applied second, so it wins if the two limits cross.
      if ((double) startY - h + font.Size + o2in > y)
        y = startY - h + font.Size + o2in;
      if ((double) startY - o2out < y)
        y = startY - o2out;
      // Each x is kept between startX + o1in and startX + w − o1out. When the insets add up to
      // more than w, the right limit is applied last and wins.
      for (int index = 0; index < positions.Count; ++index)
      {
        if ((double) startX + o1in > positions[index])
          positions[index] = startX + o1in;
        if ((double) startX + w - o1out < positions[index])
          positions[index] = startX + w - o1out;
      }
      return positions;
    }

    /// <summary>
    /// Splits a side list on commas and spaces and sets one flag for each recognised token; the all
    /// token is returned instead of being passed out. Tokens are compared exactly, so different
    /// case or extra characters match nothing. Flags start false, and a repeated token just sets
    /// the same flag again. A null list throws NullReferenceException from Split.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool ParseBorderLines(
      string lines,
      out bool none,
      out bool left,
      out bool right,
      out bool top,
      out bool bottom)
    {
      string[] names = lines.Split(',', ' ');
      bool all = false;
      none = false;
      left = false;
      right = false;
      top = false;
      bottom = false;
      for (int index = 0; index < names.Length; ++index)
      {
        if (names[index] == StringTable.J1xn0ktl0sW(127684))
          all = true;
        if (names[index] == StringTable.J1xn0ktl0sW(75170))
          none = true;
        if (names[index] == StringTable.J1xn0ktl0sW(21796))
          left = true;
        if (names[index] == StringTable.J1xn0ktl0sW(144028))
          right = true;
        if (names[index] == StringTable.J1xn0ktl0sW(21808))
          top = true;
        if (names[index] == StringTable.J1xn0ktl0sW(144042))
          bottom = true;
      }
      return all;
    }

    /// <summary>
    /// Draws wrapped, rotated text as filled glyph outlines. Words wrap against h when
    /// IsRotatedVertically holds and against w otherwise. Each line then gets an x and a y from the
    /// alignments and the rotation's sine and cosine. Each glyph's path is rotated by
    /// specialRotate, offset to the pen, scaled by 0.75 and emitted through MoveTo, LineTo and
    /// CurveTo before FillPath. The pen advances along the rotated direction after every glyph.
    /// </summary>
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
      List<float> xPositions = new List<float>();
      List<float> yPositions = new List<float>();
      bool isVertical = this.IsRotatedVertically(w, h, specialRotate);
      Graphics graphics = Graphics.FromImage(new Bitmap(1, 1));
      // The angle is mirrored as 360 − rot % 360 before conversion. So rot = 0 gives sin ≈ 0 and
      // cos = 1, and rot = 90 gives 270 degrees, sin = −1 and cos ≈ 0.
      double radians = (360f - specialRotate % 360f) * Math.PI / 180.0;
      float sin = (float) Math.Sin(radians);
      double cos = Math.Cos(radians);
      List<string> lines = new List<string>();
      string currentLine = "";
      // currentLine carries a trailing separator entry after each accepted word. Each word is
      // tested as currentLine + word, and the measured width is multiplied by 0.93 before it is
      // compared with the limit.
      foreach (string word in text.Split(' '))
      {
        string candidate = currentLine;
        using (Font screenFont = new Font(font.FontFamily, font.Size * DrawUtils.ScreenDpiFX, font.Style))
        {
          float limit = isVertical ? h : w;
          // An overflowing word starts the next line on its own and skips the line-break split
          // below. An empty currentLine is not flushed, so a first word wider than the limit
          // leaves no blank line.
          if (graphics.MeasureString(candidate + word, screenFont).Width * 0.93f > limit)
          {
            if (currentLine != "")
              lines.Add(currentLine);
            currentLine = word + StringTable.J1xn0ktl0sW(5690);
            continue;
          }
          candidate += word;
          // When the word contains either of two line-break entries, candidate is cut at its first
          // '\r', or failing that its first '\n'. The part before the cut becomes a finished line,
          // and the rest, with both entries removed, starts the next one.
          if (word.Contains(StringTable.J1xn0ktl0sW(17990)) || word.Contains(StringTable.J1xn0ktl0sW(17984)))
          {
            int breakIndex = candidate.IndexOf('\r') != -1 ? candidate.IndexOf('\r') : candidate.IndexOf('\n');
            currentLine = candidate.Remove(breakIndex);
            lines.Add(currentLine);
            currentLine = candidate.Remove(0, breakIndex).Replace(StringTable.J1xn0ktl0sW(17984), "").Replace(StringTable.J1xn0ktl0sW(17990), "") + StringTable.J1xn0ktl0sW(5690);
            continue;
          }
          currentLine = candidate + StringTable.J1xn0ktl0sW(5690);
        }
      }
      // The last partial line is kept unless it equals the line already at the end of the list, so
      // a closing line identical to the one before it is dropped.
      if (lines.Count == 0)
        lines.Add(currentLine);
      else if (lines[lines.Count - 1] != currentLine)
        lines.Add(currentLine);
      float startY = y;
      int count = lines.Count;
      using (Font screenFont = new Font(font.FontFamily, font.Size * DrawUtils.ScreenDpiFX, font.Style))
      {
        foreach (string line in lines)
        {
          SizeF lineSize = graphics.MeasureString(line, screenFont);
          // y is reset to startY for each line; spacing between lines is added later from
          // lineIndex, when the glyphs are drawn.
          y = startY;
          if (!isVertical)
          {
            if (HorzAlign == StringTable.J1xn0ktl0sW(145042))
            {
              // For rot = 0 this reduces to x + (w − width) / 2. For rot = 90, cos ≈ 0 and sin =
              // −1, giving x + (w − height) / 2. Past 180 degrees, direction is −1 and the height
              // term changes sign.
              int direction = 1;
              if (specialRotate > 180.0)
                direction = -1;
              xPositions.Add(x + (w - lineSize.Width * (float) cos + lineSize.Height * sin * direction) / 2f);
            }
            else if (HorzAlign == StringTable.J1xn0ktl0sW(144028) || VertAlign == StringTable.J1xn0ktl0sW(21808) & isVertical)
              xPositions.Add(x + w - graphics.MeasureString(line, screenFont).Width * 0.75f);
            else if (HorzAlign == StringTable.J1xn0ktl0sW(21796))
              xPositions.Add(x);
            else if (HorzAlign == StringTable.J1xn0ktl0sW(145058))
              xPositions.Add(x);
          }
          else if (VertAlign == StringTable.J1xn0ktl0sW(145042))
          {
            // For vertical text the vertical alignment picks x. Centring uses the horizontal
            // formula, the next entry sets the line's 0.75-scaled height against the right edge,
            // and the one after uses x unchanged.
            int direction = 1;
            if (specialRotate > 180.0)
              direction = -1;
            xPositions.Add(x + (w - lineSize.Width * (float) cos + lineSize.Height * sin * direction) / 2f);
          }
          else if (VertAlign == StringTable.J1xn0ktl0sW(21808) & isVertical)
            xPositions.Add(x + w - graphics.MeasureString(line, screenFont).Height * 0.75f);
          else if (VertAlign == StringTable.J1xn0ktl0sW(144042) & isVertical)
            xPositions.Add(x);
          // For rot = 0 this becomes y + size / 2 + (h − 0.75 × line height) / 2. With y 100, size
          // 10, h 50 and a line height of 20, that is 100 + 5 + 17.5 = 122.5, before the
          // multi-line pull-back.
          if (VertAlign == StringTable.J1xn0ktl0sW(145042))
          {
            y = y + font.Size / 2f + (h - lineSize.Height * 0.75f * (float) cos - lineSize.Width * 0.75f * -sin) / 2f;
            if (count > 1)
              y -= font.Size / 2f * count;
          }
          // For vertical text at 180 degrees or more, the whole box height is added, so the start
          // moves to the opposite edge.
          if (VertAlign == StringTable.J1xn0ktl0sW(21808))
          {
            y += font.Size;
            if (isVertical && specialRotate % 360.0 >= 180.0)
              y += h;
          }
          if (VertAlign == StringTable.J1xn0ktl0sW(144042))
          {
            y -= font.Size / 2f * count;
            if (isVertical && specialRotate % 360.0 >= 180.0)
              y += h;
          }
          yPositions.Add(y);
        }
      }
      // GlyphOutlines shapes each line into records whose Offset shifts the pen; a glyph with an
      // empty path only advances the pen.
      GlyphOutlines glyphOutlines = new GlyphOutlines(font);
      for (int lineIndex = 0; lineIndex < lines.Count; ++lineIndex)
      {
        foreach (GlyphOutlines.TableRecord record in glyphOutlines.ShapeText(lines[lineIndex], false, font))
        {
          var glyphs = glyphOutlines.GetGlyphs(record);
          float penY = yPositions[lineIndex];
          if (this.IsRotatedVertically(w, h, specialRotate))
            penY += lineIndex * ((float) cos * font.GetHeight() * DrawUtils.ScreenDpiFX * 0.75f);
          float penX = xPositions[lineIndex] + lineIndex * (sin * font.GetHeight() * DrawUtils.ScreenDpiFX * 0.75f) + record.Offset;
          foreach (var glyph in glyphs)
          {
            if (glyph.Path.PointCount == 0)
            {
              penX += (float) cos * glyph.Width * 0.75f;
              penY += -sin * glyph.Width * 0.75f;
            }
            else
            {
              // The matrix rotates the glyph path in place about the glyph's own origin before the
              // pen offset is added, so each glyph turns about its pen position.
              Matrix matrix = new Matrix();
              matrix.Rotate(specialRotate);
              glyph.Path.Transform(matrix);
              glyph.Path.GetBounds(matrix);
              PointF[] pathPoints = glyph.Path.PathPoints;
              byte[] pathTypes = glyph.Path.PathTypes;
              int i = 0;
              while (i < glyph.Path.PointCount)
              {
                // PathTypeMask strips the flag bits GDI+ sets on point types, leaving Start, Line
                // or Bezier. A Start after the first point closes the previous contour, and a
                // Bezier uses three points at once.
                switch (pathTypes[i] & (int) PathPointType.PathTypeMask)
                {
                  case (int) PathPointType.Start:
                    if (i > 0)
                      this.ClosePath();
                    this.MoveTo(penX + pathPoints[i].X * 0.75f, penY + pathPoints[i].Y * 0.75f);
                    ++i;
                    continue;
                  case (int) PathPointType.Line:
                    this.LineTo(penX + pathPoints[i].X * 0.75f, penY + pathPoints[i].Y * 0.75f);
                    ++i;
                    continue;
                  case (int) PathPointType.Bezier:
                    this.CurveTo(penX, penY, pathPoints[i], pathPoints[i + 1], pathPoints[i + 2]);
                    i += 3;
                    continue;
                  default:
                    ++lineIndex;
                    continue;
                }
              }
              // Each glyph is closed and filled on its own. The pen then moves by the glyph's
              // 0.75-scaled width along (cos, −sin); at rot 90 that is straight down the page.
              this.ClosePath();
              this.FillPath(textColor, fillColor);
              penX += (float) cos * glyph.Width * 0.75f;
              penY += -sin * glyph.Width * 0.75f;
            }
          }
        }
      }
      // Ends the block with the same entry that follows every other command.
      this.output.Append(StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Wraps the text to the box width, positions it with ComputeTextPositions, then hands the
    /// lines to the string writer or the outline writer depending on textInCurves. Only
    /// WriteCellBorders calls it, and only when it did not take the rotated outline path. So
    /// whenever textInCurves is set here, specialRotate is 0.
    /// </summary>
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
      float textY = y;
      Graphics graphics = Graphics.FromImage(new Bitmap(1, 1));
      List<string> lines = new List<string>();
      string currentLine = "";
      foreach (string word in text.Split(' '))
      {
        // Unlike the rotated writer, the test is measured width × 0.75 against w, with no 0.93
        // factor. An overflow always flushes currentLine, so a first word wider than w produces an
        // empty first line.
        string candidate = currentLine + word;
        using (Font screenFont = new Font(font.FontFamily, font.Size * DrawUtils.ScreenDpiFX, font.Style))
        {
          if (graphics.MeasureString(candidate, screenFont).Width * 0.75f > w)
          {
            lines.Add(currentLine);
            currentLine = word + StringTable.J1xn0ktl0sW(5690);
          }
          else if (!word.Contains(StringTable.J1xn0ktl0sW(17990)) && !word.Contains(StringTable.J1xn0ktl0sW(17984)))
          {
            // A word with no line-break entry is appended to the line, followed by the separator
            // entry.
            currentLine = candidate + StringTable.J1xn0ktl0sW(5690);
          }
          else
          {
            // The text before the first '\r', or else the first '\n', ends a line; the remainder,
            // with both entries removed, starts the next line.
            int breakIndex = candidate.IndexOf('\r') != -1 ? candidate.IndexOf('\r') : candidate.IndexOf('\n');
            currentLine = candidate.Remove(breakIndex);
            lines.Add(currentLine);
            currentLine = candidate.Remove(0, breakIndex).Replace(StringTable.J1xn0ktl0sW(17984), "").Replace(StringTable.J1xn0ktl0sW(17990), "") + StringTable.J1xn0ktl0sW(5690);
          }
        }
      }
      // The final partial line is added only when it differs from the last line already listed.
      if (lines.Count == 0)
        lines.Add(currentLine);
      else if (lines[lines.Count - 1] != currentLine)
        lines.Add(currentLine);
      // textY comes back holding the aligned and clamped y of the first line. positions holds one
      // x for each line that matched a horizontal alignment.
      List<float> positions = this.ComputeTextPositions(x, ref textY, HorzAlign, VertAlign, w, h, font, lines, o1in, o1out, o2in, o2out, angle);
      if (this.textInCurves)
        this.WriteTextAsCurves(positions, textY, textColor, fillColor, font, w, h, lines, specialRotate);
      else
        this.WriteTextAsString(positions, textY, textColor, font, w, h, lines, specialRotate);
    }

    /// <summary>
    /// Writes each line as a font-and-show command built from entries: escaped font name, size, x,
    /// flipped y, colour and escaped text. Unrotated lines are placed absolutely, and y grows by
    /// one line height (font height × ScreenDpiFX × 0.75) after each line. Rotated lines are placed
    /// as a group. The first line carries the absolute position and the negated angle; later lines
    /// carry an offset from the first line's x and a falling lineOffset. The last line gets an
    /// extra closing entry.
    /// </summary>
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
      bool isFirst = true;
      string command = "";
      string prefix;
      string placement;
      float lineOffset = 0.0f;
      for (int index = 0; index < lines.Count; ++index)
      {
        string rgb = this.ColorToRgb(color);
        if (rotation == 0.0)
        {
          command = StringTable.J1xn0ktl0sW(7108) + this.EscapeFontName(font.Name) + StringTable.J1xn0ktl0sW(307920) + this.FormatNumber(font.Size) + StringTable.J1xn0ktl0sW(307944) + this.FormatNumber(positions[index]) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - height) + StringTable.J1xn0ktl0sW(307986) + rgb + StringTable.J1xn0ktl0sW(308006) + this.EscapeText(lines[index]) + StringTable.J1xn0ktl0sW(308038);
        }
        else
        {
          // For rotation up to 90, including any negative angle, each line's x in the shared
          // positions list is moved right by width / 2. The caller's list sees this change. y also
          // moves up by height / 2 for every line, on top of the line step.
          if (rotation <= 90.0)
          {
            positions[index] += width / 2f;
            y -= height / 2f;
          }
          if (isFirst)
          {
            prefix = StringTable.J1xn0ktl0sW(308056);
            isFirst = false;
            // The angle is written with the invariant culture rather than through FormatNumber.
            placement = this.FormatNumber(positions[index]) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - height) + StringTable.J1xn0ktl0sW(308074) + (-rotation).ToString(CultureInfo.InvariantCulture) + StringTable.J1xn0ktl0sW(308122);
          }
          else
          {
            prefix = "";
            // lineOffset has already dropped by one line height for each earlier line. With a
            // height of 12, the second line gets −12 and the third −24; x is positions[index] −
            // positions[0].
            placement = this.FormatNumber((double) positions[index] - positions[0]) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber(lineOffset) + StringTable.J1xn0ktl0sW(307986);
          }
          lineOffset -= font.GetHeight() * DrawUtils.ScreenDpiFX * 0.75f;
          command = prefix + StringTable.J1xn0ktl0sW(7108) + this.EscapeFontName(font.Name) + StringTable.J1xn0ktl0sW(307920) + this.FormatNumber(font.Size) + StringTable.J1xn0ktl0sW(307944) + placement + rgb + StringTable.J1xn0ktl0sW(308006) + this.EscapeText(lines[index]) + StringTable.J1xn0ktl0sW(308038);
          if (index == lines.Count - 1)
            command += StringTable.J1xn0ktl0sW(308142);
        }
        this.output.Append(command + StringTable.J1xn0ktl0sW(17990));
        y += font.GetHeight() * DrawUtils.ScreenDpiFX * 0.75f;
      }
    }

    /// <summary>
    /// Draws unrotated lines as glyph outlines, starting from y + height. Any non-zero rotation
    /// emits no glyphs but still appends the closing entry. Points are offset, scaled by 0.75 and
    /// flipped as in the rotated writer, without the rotation.
    /// </summary>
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
      float penY = y + height;
      for (int lineIndex = 0; lineIndex < lines.Count; ++lineIndex)
      {
        foreach (GlyphOutlines.TableRecord record in glyphOutlines.ShapeText(lines[lineIndex], false, font))
        {
          var glyphs = glyphOutlines.GetGlyphs(record);
          float penX = positions[lineIndex] + record.Offset;
          if (rotation == 0.0)
          {
            foreach (var glyph in glyphs)
            {
              if (glyph.Path.PointCount == 0)
              {
                penX += glyph.Width * 0.75f;
              }
              else
              {
                PointF[] pathPoints = glyph.Path.PathPoints;
                byte[] pathTypes = glyph.Path.PathTypes;
                int i = 0;
                while (i < glyph.Path.PointCount)
                {
                  switch (pathTypes[i] & (int) PathPointType.PathTypeMask)
                  {
                    case (int) PathPointType.Start:
                      if (i > 0)
                        this.ClosePath();
                      this.MoveTo(penX + pathPoints[i].X * 0.75f, penY + pathPoints[i].Y * 0.75f);
                      ++i;
                      continue;
                    case (int) PathPointType.Line:
                      this.LineTo(penX + pathPoints[i].X * 0.75f, penY + pathPoints[i].Y * 0.75f);
                      ++i;
                      continue;
                    case (int) PathPointType.Bezier:
                      this.CurveTo(penX, penY, pathPoints[i], pathPoints[i + 1], pathPoints[i + 2]);
                      i += 3;
                      continue;
                    default:
                      ++lineIndex;
                      continue;
                  }
                }
                this.ClosePath();
                this.FillPath(color, backColor);
                penX += glyph.Width * 0.75f;
              }
            }
            // penY moves down one line height after each shaped record, not after each line, so a
            // line shaped into two records advances it twice.
            penY += font.GetHeight() * DrawUtils.ScreenDpiFX * 0.75f;
          }
        }
      }
      this.output.Append(StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Paints one table cell in order: background or a single outlined rectangle, side lines,
    /// optional split fill, shadow, then text. Each side's style is matched against the same
    /// entries: one solid style, four dash styles passed to WriteDashedLine, and one that adds a
    /// second line outside the first. Text goes to WriteRotatedTextCurves when curves are on and
    /// either outlining is preferred or the cell is rotated, and to WriteText otherwise. Null text
    /// stops after the shadow.
    /// </summary>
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
      bool all = this.ParseBorderLines(borderLines, out none, out left, out right, out top, out bottom);
      // The single-rectangle shortcut needs every side listed, equal widths and colours, and all
      // four styles equal to the solid entry. It then draws with borderColor and borderWidth
      // instead of the per-side values, and the fill is part of the same rectangle.
      if (all && leftWidth == topWidth && topWidth == rightWidth && rightWidth == bottomWidth && leftStyle == topStyle && topStyle == rightStyle && rightStyle == bottomStyle && bottomStyle == StringTable.J1xn0ktl0sW(46678) && leftColor == topColor && topColor == rightColor && rightColor == bottomColor)
      {
        this.WriteRectangle(x, y, width, height, borderColor, borderWidth, fillColor, false);
      }
      else
      {
        // The fill is skipped for the entry that WriteRectangle also treats as no fill. It is
        // drawn with zero width, so it gets no stroke.
        if (fillColor != StringTable.J1xn0ktl0sW(12268))
          this.WriteRectangle(x, y, width, height, borderColor, 0.0f, fillColor, false);
        if (left | all)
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
          // This style draws the normal side line plus a parallel one offset outward by 2 ×
          // borderWidth, not by the side width, and extended by the same amount at both ends. With
          // x = 10 and borderWidth 1, the extra left line runs at x = 8 from y − 2 to y + height +
          // 2.
          if (leftStyle == StringTable.J1xn0ktl0sW(26386))
          {
            this.WriteLine(x, y, x, y + height, leftColor, leftWidth);
            this.WriteLine(x - borderWidth * 2f, y - borderWidth * 2f, x - borderWidth * 2f, y + height + borderWidth * 2f, leftColor, leftWidth);
          }
        }
        // The right, top and bottom sides repeat the same style checks with their own coordinates,
        // widths and colours. A style matching no entry draws nothing for that side.
        if (right | all)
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
        if (top | all)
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
        if (bottom | all)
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
      // The split fill paints the top half with secondFillColor and the bottom half with
      // fillColor. It comes after the borders, so it paints over them wherever they overlap.
      if (splitFill)
      {
        this.WriteRectangle(x, y, width, height / 2f, borderColor, 0.0f, secondFillColor, false);
        this.WriteRectangle(x, y + height / 2f, width, height / 2f, borderColor, 0.0f, fillColor, false);
      }
      // Each shadow line is shadowWidth thick and centred half a width outside the cell. With
      // shadowWidth 4, the bottom line runs from x + 4 to x + width + 4 at y + height + 2,
      // covering y + height to y + height + 4.
      if (shadowVisible)
      {
        this.WriteLine(x + shadowWidth, y + height + shadowWidth / 2f, x + width + shadowWidth, y + height + shadowWidth / 2f, shadowColor, shadowWidth);
        this.WriteLine(x + width + shadowWidth / 2f, y + shadowWidth, x + width + shadowWidth / 2f, y + height + shadowWidth, shadowColor, shadowWidth);
      }
      if (text == null)
        return;
      if ((preferTextOutline || specialRotate != 0.0) && this.textInCurves)
      {
        this.WriteRotatedTextCurves(x, y, HorzAlign, VertAlign, width, height, font, text, o1in, o1out, o2in, o2out, borderWidth, textColor, fillColor, specialRotate);
      }
      else
      {
        this.WriteText(x, y, HorzAlign, VertAlign, width, height, font, text, o1in, o1out, o2in, o2out, borderWidth, textColor, fillColor, specialRotate);
      }
    }

    /// <summary>
    /// Writes a rectangle, with square or rounded corners, as a width setting, a path, an optional
    /// fill and an optional stroke. curve is written where SetLineWidth writes a width, and only a
    /// non-zero curve strokes the outline in boxColor. textColor is the fill colour and is skipped
    /// when it equals the no-fill entry. With zero curve and no fill, nothing is appended.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteRectangle(
      float x,
      float y,
      float width,
      float height,
      string boxColor,
      float curve,
      string textColor,
      bool rounded)
    {
      if (curve == 0.0 && textColor == StringTable.J1xn0ktl0sW(12268))
        return;
      string fillText = "";
      string strokeText = "";
      string saveBeforeFill = StringTable.J1xn0ktl0sW(308164);
      string restoreAfterFill = StringTable.J1xn0ktl0sW(308142);
      // When a stroke follows, the fill is wrapped in two extra entries; with zero curve no stroke
      // follows, so they are left out.
      if (curve == 0.0)
      {
        saveBeforeFill = "";
        restoreAfterFill = "";
      }
      else
        strokeText = this.ColorToRgb(boxColor) + StringTable.J1xn0ktl0sW(308180);
      if (textColor != StringTable.J1xn0ktl0sW(12268))
      {
        fillText = saveBeforeFill + this.ColorToRgb(textColor) + StringTable.J1xn0ktl0sW(308210) + restoreAfterFill;
      }
      string command;
      // The rounded path starts at the middle of the bottom edge and passes the corners
      // bottom-left, top-left, top-right and bottom-right, then returns to bottom-left, with each
      // corner written as a pair of points. With x 0, y 0, width 100, height 50 and page height
      // 842, it starts at 50, 792, and the first pair is 0, 792 and 0, 842.
      if (rounded)
      {
        string bottomLeftX = this.FormatNumber(x);
        string bottomLeftY = this.FormatNumber((double) this.pageHeight - y - height);
        string topLeftX = this.FormatNumber(x);
        string topLeftY = this.FormatNumber((double) this.pageHeight - y);
        string topRightX = this.FormatNumber((double) x + width);
        string topRightY = this.FormatNumber((double) this.pageHeight - y);
        string bottomRightX = this.FormatNumber((double) x + width);
        string bottomRightY = this.FormatNumber((double) this.pageHeight - y - height);
        command = this.FormatNumber(curve) + StringTable.J1xn0ktl0sW(308250) + this.FormatNumber(x + width / 2.0) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - height) + StringTable.J1xn0ktl0sW(307986) + bottomLeftX + StringTable.J1xn0ktl0sW(5690) + bottomLeftY + StringTable.J1xn0ktl0sW(5690) + topLeftX + StringTable.J1xn0ktl0sW(5690) + topLeftY + StringTable.J1xn0ktl0sW(308282) + topLeftX + StringTable.J1xn0ktl0sW(5690) + topLeftY + StringTable.J1xn0ktl0sW(5690) + topRightX + StringTable.J1xn0ktl0sW(5690) + topRightY + StringTable.J1xn0ktl0sW(308282) + topRightX + StringTable.J1xn0ktl0sW(5690) + topRightY + StringTable.J1xn0ktl0sW(5690) + bottomRightX + StringTable.J1xn0ktl0sW(5690) + bottomRightY + StringTable.J1xn0ktl0sW(308282) + bottomRightX + StringTable.J1xn0ktl0sW(5690) + bottomRightY + StringTable.J1xn0ktl0sW(5690) + bottomLeftX + StringTable.J1xn0ktl0sW(5690) + bottomLeftY + StringTable.J1xn0ktl0sW(308302) + fillText + strokeText + StringTable.J1xn0ktl0sW(14758);
      }
      else
        command = this.FormatNumber(curve) + StringTable.J1xn0ktl0sW(308250) + this.FormatNumber(x) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - height) + StringTable.J1xn0ktl0sW(308342) + this.FormatNumber(x) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y) + StringTable.J1xn0ktl0sW(308378) + this.FormatNumber((double) x + width) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y) + StringTable.J1xn0ktl0sW(308378) + this.FormatNumber((double) x + width) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - height) + StringTable.J1xn0ktl0sW(308400) + fillText + strokeText + StringTable.J1xn0ktl0sW(14758);
      this.output.Append(command + StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Writes an ellipse filling the box, with the same width, fill and stroke rules as
    /// WriteRectangle. With x 0, y 0, width 100, height 50 on an 842 page, the centre is 50, 817
    /// and the scale factors are 50 and 25.
    /// </summary>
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
      if (curve == 0.0 && textColor == StringTable.J1xn0ktl0sW(12268))
        return;
      string fillText = "";
      string strokeText = "";
      string saveBeforeFill = StringTable.J1xn0ktl0sW(308164);
      string restoreAfterFill = StringTable.J1xn0ktl0sW(308142);
      if (curve == 0.0)
      {
        saveBeforeFill = "";
        restoreAfterFill = "";
      }
      else
        strokeText = this.ColorToRgb(boxColor) + StringTable.J1xn0ktl0sW(308180);
      if (textColor != StringTable.J1xn0ktl0sW(12268))
      {
        fillText = saveBeforeFill + this.ColorToRgb(textColor) + StringTable.J1xn0ktl0sW(308210) + restoreAfterFill;
      }
      // a new path: the unit circle scaled to the half width and height, the matrix restored before the path is painted
      string command = this.FormatNumber(curve) + StringTable.J1xn0ktl0sW(308250) + "newpath matrix currentmatrix " + this.FormatNumber(x + width / 2.0) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - height / 2.0) + " translate " + this.FormatNumber(width / 2.0) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber(height / 2.0) + " scale 0 0 1" + StringTable.J1xn0ktl0sW(308442) + "setmatrix " + fillText + strokeText + StringTable.J1xn0ktl0sW(14758);
      this.output.Append(command + StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Writes a triangle whose base is the box's bottom edge and whose apex is the middle of its
    /// top edge; fill and stroke follow WriteRectangle's rules. With x 0, y 0, width 100, height 50
    /// and page height 842, the points are 0,792; 100,792; 50,842.
    /// </summary>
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
      if (curve == 0.0 && textColor == StringTable.J1xn0ktl0sW(12268))
        return;
      float rightX = width + x;
      float boxTop = y;
      float apexX = x + width / 2f;
      float apexY = y;
      string fillText = "";
      string strokeText = "";
      string saveBeforeFill = StringTable.J1xn0ktl0sW(308164);
      string restoreAfterFill = StringTable.J1xn0ktl0sW(308142);
      if (curve == 0.0)
      {
        saveBeforeFill = "";
        restoreAfterFill = "";
      }
      else
        strokeText = this.ColorToRgb(boxColor) + StringTable.J1xn0ktl0sW(308180);
      if (textColor != StringTable.J1xn0ktl0sW(12268))
      {
        fillText = saveBeforeFill + this.ColorToRgb(textColor) + StringTable.J1xn0ktl0sW(308210) + restoreAfterFill;
      }
      string command = this.FormatNumber(curve) + StringTable.J1xn0ktl0sW(308250) + this.FormatNumber(x) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - height) + StringTable.J1xn0ktl0sW(308342) + this.FormatNumber(rightX) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - height - boxTop) + StringTable.J1xn0ktl0sW(308378) + this.FormatNumber(apexX) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - apexY) + StringTable.J1xn0ktl0sW(308400) + fillText + strokeText + StringTable.J1xn0ktl0sW(14758);
      this.output.Append(command + StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Writes a diamond through the midpoints of the box's four edges: bottom, then right, top and
    /// left. Unlike the two shapes before it, there is no early return, so a command is appended
    /// even with zero curve and no fill. With the same box, the points are 50,792; 100,817; 50,842;
    /// 0,817.
    /// </summary>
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
      float bottomX = width / 2f + x;
      float boxTop = y;
      float rightX = width + x;
      float rightY = height / 2f + y;
      float topX = width / 2f + x;
      float topY = y;
      float leftX = x;
      float leftY = height / 2f + y;
      string fillText = "";
      string strokeText = "";
      string saveBeforeFill = StringTable.J1xn0ktl0sW(308164);
      string restoreAfterFill = StringTable.J1xn0ktl0sW(308142);
      if (curve == 0.0)
      {
        saveBeforeFill = "";
        restoreAfterFill = "";
      }
      else
        strokeText = this.ColorToRgb(boxColor) + StringTable.J1xn0ktl0sW(308180);
      if (textColor != StringTable.J1xn0ktl0sW(12268))
      {
        fillText = saveBeforeFill + this.ColorToRgb(textColor) + StringTable.J1xn0ktl0sW(308210) + restoreAfterFill;
      }
      string command = this.FormatNumber(curve) + StringTable.J1xn0ktl0sW(308250) + this.FormatNumber(bottomX) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - boxTop - height) + StringTable.J1xn0ktl0sW(308342) + this.FormatNumber(rightX) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - rightY) + StringTable.J1xn0ktl0sW(308378) + this.FormatNumber(topX) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - topY) + StringTable.J1xn0ktl0sW(308378) + this.FormatNumber(leftX) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - leftY) + StringTable.J1xn0ktl0sW(308400) + fillText + strokeText + StringTable.J1xn0ktl0sW(14758);
      this.output.Append(command + StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Emits a solid segment as four separate appends: width, move, line and coloured stroke.
    /// MoveTo and LineTo flip both y values.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteLine(float x1, float y1, float x2, float y2, string color, float lineWidth)
    {
      this.SetLineWidth(lineWidth);
      this.MoveTo(x1, y1);
      this.LineTo(x2, y2);
      this.StrokeWithColor(color);
    }

    /// <summary>
    /// Writes a dashed segment as one command: width, the dash pattern entry chosen by dash, both
    /// flipped end points, colour and stroke. Dashes.Double leaves the pattern empty and first
    /// draws an extra solid line shifted by 10 in both x and y. Any other value not listed also
    /// leaves the pattern empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteDashedLine(
      float x1,
      float y1,
      float x2,
      float y2,
      string color,
      float lineWidth,
      Dashes dash)
    {
      string strokeText = "";
      string widthAndDash = "";
      string rgb = this.ColorToRgb(color);
      string dashPattern = "";
      switch (dash)
      {
        case Dashes.Dash:
          dashPattern = StringTable.J1xn0ktl0sW(308488);
          break;
        case Dashes.Dot:
          dashPattern = StringTable.J1xn0ktl0sW(308522);
          break;
        case Dashes.DashDot:
          dashPattern = StringTable.J1xn0ktl0sW(308556);
          break;
        case Dashes.DashDotDot:
          dashPattern = StringTable.J1xn0ktl0sW(308598);
          break;
        case Dashes.Double:
          dashPattern = "";
          this.WriteLine(x1 + 10f, y1 + 10f, x2 + 10f, y2 + 10f, color, lineWidth);
          break;
      }
      strokeText = rgb + StringTable.J1xn0ktl0sW(308180);
      widthAndDash = this.FormatNumber(lineWidth) + StringTable.J1xn0ktl0sW(308250) + dashPattern + StringTable.J1xn0ktl0sW(5690);
      string command = widthAndDash + this.FormatNumber(x1) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y1) + StringTable.J1xn0ktl0sW(308342) + this.FormatNumber(x2) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y2) + StringTable.J1xn0ktl0sW(308378) + strokeText + StringTable.J1xn0ktl0sW(308648);
      this.output.Append(command + StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Each point is an offset from (x, y): p1 = (5, 5) with x 10 and y 20 on an 842 page becomes
    /// 15, 817. The points p2 to p4 are followed by the same entry CurveTo writes after its three
    /// points.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WritePolygon(
      float x,
      float y,
      PointF p1,
      PointF p2,
      PointF p3,
      PointF p4,
      string color,
      float lineWidth)
    {
      string strokeText = this.ColorToRgb(color) + StringTable.J1xn0ktl0sW(308180);
      string command = this.FormatNumber(lineWidth) + StringTable.J1xn0ktl0sW(308250) + this.FormatNumber((double) x + p1.X) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - p1.Y) + StringTable.J1xn0ktl0sW(308342) + this.FormatNumber((double) x + p2.X) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - p2.Y) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) x + p3.X) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - p3.Y) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) x + p4.X) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - p4.Y) + StringTable.J1xn0ktl0sW(308692) + strokeText + StringTable.J1xn0ktl0sW(14758);
      this.output.Append(command + StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Turns three path points, given relative to the pen (x, y), into page positions, each scaled
    /// by 0.75 and flipped. With y 100 and p1.Y 20 on an 842 page, the first y is 842 − 100 − 15 =
    /// 727.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CurveTo(float x, float y, PointF p1, PointF p2, PointF p3)
    {
      string command = this.FormatNumber(x + p1.X * 0.75) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - p1.Y * 0.75) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber(x + p2.X * 0.75) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - p2.Y * 0.75) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber(x + p3.X * 0.75) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y - p3.Y * 0.75) + StringTable.J1xn0ktl0sW(308692);
      this.output.Append(command + StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Appends one flipped point and the line entry, but not the entry other commands end with, so
    /// it joins the command that follows.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LineTo(float x, float y)
    {
      this.output.Append(this.FormatNumber(x) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y) + StringTable.J1xn0ktl0sW(308716));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetLineWidth(float lineWidth)
    {
      string command = this.FormatNumber(lineWidth) + StringTable.J1xn0ktl0sW(308250);
      this.output.Append(command + StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Starts with the separator entry, which keeps the point apart from whatever text comes before
    /// it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MoveTo(float x, float y)
    {
      this.output.Append(StringTable.J1xn0ktl0sW(5690) + this.FormatNumber(x) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) this.pageHeight - y) + StringTable.J1xn0ktl0sW(307986));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ClosePath() => this.output.Append(StringTable.J1xn0ktl0sW(308736));

    /// <summary>
    /// Fills the current path in color, writing the colour once before the fill entry and once
    /// after it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void FillPath(string color, string backColor)
    {
      string rgb = this.ColorToRgb(color);
      string fillText = this.ColorToRgb(color) + StringTable.J1xn0ktl0sW(308210);
      this.output.Append(fillText + rgb + StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Strokes the current path: a prefix entry, the colour, then the stroke entry.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void StrokeWithColor(string color)
    {
      string rgb = this.ColorToRgb(color);
      this.output.Append(StringTable.J1xn0ktl0sW(308056) + rgb + StringTable.J1xn0ktl0sW(308762));
    }

    /// <summary>
    /// Appends what and where between entries with no escaping, so both have to be valid PostScript
    /// text already.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteNamedValue(string what, string where) => this.output.Append(StringTable.J1xn0ktl0sW(7108) + what + StringTable.J1xn0ktl0sW(73578) + where + StringTable.J1xn0ktl0sW(308826));

    /// <summary>
    /// Places image data scaled to the box. The pixel counts are w and h truncated, while the drawn
    /// size is 0.75 × w and 0.75 × h, rounded. With w 101.6 and h 50, that gives 101 by 50 pixels
    /// drawn at 76 by 38, because Math.Round takes 37.5 to the even 38. The bottom edge is
    /// pageHeight − 0.75h − base_y, with base_x and base_y left unscaled. Null or empty data
    /// appends nothing, and imageSuffix follows the data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteImage(string imageData, string imageSuffix, float base_x, float base_y, float w, float h)
    {
      if (string.IsNullOrEmpty(imageData))
        return;
      string pixelWidth = this.FormatNumber((int) w);
      string pixelHeight = this.FormatNumber((int) h);
      w *= 0.75f;
      h *= 0.75f;
      string left = this.FormatNumber(base_x);
      string bottom = this.FormatNumber(this.pageHeight - h - base_y);
      string command = StringTable.J1xn0ktl0sW(308056) + left + StringTable.J1xn0ktl0sW(5690) + bottom + StringTable.J1xn0ktl0sW(308844) + this.FormatNumber(Math.Round((double) w)) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber(Math.Round((double) h)) + StringTable.J1xn0ktl0sW(308870) + pixelWidth + StringTable.J1xn0ktl0sW(5690) + pixelHeight + StringTable.J1xn0ktl0sW(308888) + pixelWidth + StringTable.J1xn0ktl0sW(308900) + pixelHeight + StringTable.J1xn0ktl0sW(308916) + pixelHeight + StringTable.J1xn0ktl0sW(308926) + imageData + StringTable.J1xn0ktl0sW(6184) + imageSuffix + StringTable.J1xn0ktl0sW(308936);
      this.output.Append(command + StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Uses WriteImage's placement and size arithmetic but writes text where the image data would
    /// go, and has no empty check.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteAnchor(string text, float base_x, float base_y, float w, float h)
    {
      string pixelWidth = this.FormatNumber((int) w);
      string pixelHeight = this.FormatNumber((int) h);
      w *= 0.75f;
      h *= 0.75f;
      string left = this.FormatNumber(base_x);
      string bottom = this.FormatNumber(this.pageHeight - h - base_y);
      string command = StringTable.J1xn0ktl0sW(308056) + left + StringTable.J1xn0ktl0sW(5690) + bottom + StringTable.J1xn0ktl0sW(308844) + this.FormatNumber(Math.Round((double) w)) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber(Math.Round((double) h)) + StringTable.J1xn0ktl0sW(308870) + pixelWidth + StringTable.J1xn0ktl0sW(5690) + pixelHeight + StringTable.J1xn0ktl0sW(308888) + pixelWidth + StringTable.J1xn0ktl0sW(308900) + pixelHeight + StringTable.J1xn0ktl0sW(308916) + pixelHeight + StringTable.J1xn0ktl0sW(309054) + text + StringTable.J1xn0ktl0sW(309062);
      this.output.Append(command + StringTable.J1xn0ktl0sW(17990));
    }

    /// <summary>
    /// Calls made after this still append, so the trailer belongs last, just before saving.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteTrailer() => this.output.Append(StringTable.J1xn0ktl0sW(309220));

    /// <summary>
    /// File.WriteAllText without an encoding writes UTF-8 with no byte order mark, matching
    /// SaveToStream; the whole output is written in one call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SaveToFile(string file) => File.WriteAllText(file, this.output.ToString());

    /// <summary>
    /// Writes the UTF-8 bytes at the stream's current position (GetBytes adds no byte order mark)
    /// and leaves the stream open and unflushed for the caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SaveToStream(Stream stream) => stream.Write(Encoding.UTF8.GetBytes(this.output.ToString()), 0, Encoding.UTF8.GetBytes(this.output.ToString()).Length);

    /// <summary>
    /// Parses an HTML colour with ColorTranslator.FromHtml and writes R, G and B each divided by
    /// 255, dropping alpha. "#FF8000" gives 1, about 0.5, and 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private string ColorToRgb(string color) => this.FormatNumber((double) ColorTranslator.FromHtml(color).R / byte.MaxValue) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) ColorTranslator.FromHtml(color).G / byte.MaxValue) + StringTable.J1xn0ktl0sW(5690) + this.FormatNumber((double) ColorTranslator.FromHtml(color).B / byte.MaxValue);

    /// <summary>
    /// All coordinates and colour values pass through ExportUtils.FloatToString with 2 as the digit
    /// argument; float arguments widen to double.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private string FormatNumber(double value) => ExportUtils.FloatToString(value, 2);

    /// <summary>
    /// Replaces every occurrence of the entry written between numbers with another table entry
    /// before the font name is written.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private string EscapeFontName(string name) => name.Replace(StringTable.J1xn0ktl0sW(5690), StringTable.J1xn0ktl0sW(35020));

    /// <summary>
    /// Escapes backslashes first, then parentheses, which PostScript string literals treat as
    /// special. The order matters: escaping backslashes last would double the ones just added. So
    /// "a(b)\" becomes "a\(b\)\\".
    /// </summary>
    private string EscapeText(string text) => text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");

    /// <summary>
    /// Starts the output with the PostScript header line and then writes the page setup; pw and ph
    /// are the sizes WritePageSetup checks, and ph is used in every y flip.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public PostScriptWriter(float pw, float ph)
    {
      this.output = new StringBuilder("%!PS-Adobe-3.0\r\n");
      this.pageHeight = ph;
      this.pageWidth = pw;
      this.WritePageSetup();
    }

    /// <summary>
    /// Uses 595 by 842 but, unlike the other constructor, does not call WritePageSetup, so no setup
    /// entry is written.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public PostScriptWriter()
    {
      this.output = new StringBuilder("%!PS-Adobe-3.0\r\n");
      this.pageHeight = 842f;
      this.pageWidth = 595f;
    }
  }
}
