/*
 * Writes a report as a LaTeX document in which every text object, rich text object and table cell
 * becomes one macro call placing its text at absolute coordinates inside a picture environment.
 * Start writes the preamble and defines the placement macros, and Finish closes the document, so
 * they must bracket all page output. ExportPageBegin sets the FCurrLeft and FCurrTop origin that
 * AAsAligh adds to each object's position, and each page's picture is closed in ExportPageEnd.
 * AStr escapes LaTeX special characters in every piece of text it writes.
 */
#pragma warning disable 1591
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using FastReport.Table;
using FastReport.Matrix;
using FastReport.Utils;

namespace FastReport.Export.LaTeX
{
  public class LaTeXExport : ExportBase
  {
    /// <summary>
    /// Millimetres to PostScript points (72 / 25.4).
    /// </summary>
    private const float MillimetersToPoints = 2.8346457f;

    /// <summary>
    /// Page margins in points, recomputed for each page in ExportPageBegin.
    /// </summary>
    private float FLeftPosition;
    private float FTopPosition;
    /// <summary>
    /// Origin added to every object position: the margin plus 72 points (one inch).
    /// </summary>
    private float FCurrLeft;
    private float FCurrTop;

    public override bool ShowDialog()
    {
      using (Forms.LaTeXExportForm form = new Forms.LaTeXExportForm())
      {
        return form.ShowDialog(this);
      }
    }

    private void WriteString(Stream AStream, string s)
    {
      byte[] arr = Encoding.UTF8.GetBytes(s);
      AStream.Write(arr, 0, arr.Length);
    }

    /// <summary>
    /// Same as WriteString but ends the line with CR LF.
    /// </summary>
    private void WriteLn(Stream AStream, string s)
    {
      byte[] arr = Encoding.UTF8.GetBytes(s);
      AStream.Write(arr, 0, arr.Length);
      AStream.WriteByte(13);
      AStream.WriteByte(10);
    }

    protected override void Start()
    {
      base.Start();
      WriteLn(Stream, "% Latex export  filter for FastReport.NET 4.0");
      WriteLn(Stream, "\\documentclass[11pt]{article}");
      WriteLn(Stream, "\\usepackage{color}");
      WriteLn(Stream, "\\usepackage{multirow}");
      WriteLn(Stream, "\\usepackage{multicol}");
      WriteLn(Stream, "\\usepackage[landscape, top=0in, left=0in,nohead,nofoot]{geometry}");
      WriteLn(Stream, "\\usepackage{showframe}");
      // Report info is escaped so characters such as % or & cannot break the preamble.
      WriteLn(Stream, "\\title{" + AStr(this.Report.ReportInfo.Author).ToString() + "}");
      WriteLn(Stream, "\\author{" + AStr(this.Report.ReportInfo.Name).ToString() + "}");
      WriteLn(Stream, "\\date{}");
      WriteLn(Stream, "\\begin{document}");
      WriteLn(Stream, "\\fontsize{10}{12}\\selectfont");
      WriteLn(Stream, "\\def\\fbox#1{#1}");
      WriteLn(Stream, "%Text cell type (Left, Center, Right)");
      // The style argument #2 ("", "b", "i" or "bi") is joined to FRs through \csname, selecting
      // \FRsb, \FRsi or \FRsbi. The empty case gives an undefined name, which \csname treats as
      // \relax.
      WriteLn(Stream, "\\newcommand\\FRCch[7]{{\\fontsize{#6}{#7}\\selectfont\\csname FRs#2\\endcsname\\parbox[t]{#5pt}{\\begin{#1} #4 \\end{#1}}}}");
      // Picture y grows upward while report top grows downward, so the top offset is negated in
      // \put. The line spacing is always 12.
      WriteLn(Stream, "\\newcommand\\ce[7]{\\put(#3,-#4){\\FRCch{#1}{#6}{0pt}{#7}{#2}{#5}{12}}}\\def\\FRsb{\\bfseries}\\def\\FRsi{\\itshape}\\def\\FRsbi{\\bfseries\\itshape}");
      // Arguments follow AAsAligh's order: width, left, top, font name, size, style, text.
      // Argument #4, the font name, is never passed on.
      WriteLn(Stream, "\\newcommand\\FRctl[7]{\\ce{flushleft}{#1}{#2}{#3}{#5}{#6}{#7}}");
      WriteLn(Stream, "\\newcommand\\FRctb[7]{\\ce{flushleft}{#1}{#2}{#3}{#5}{#6}{\\textbf{#7}}}");
      WriteLn(Stream, "\\newcommand\\FRcti[7]{\\ce{flushleft}{#1}{#2}{#3}{#5}{#6}{\\textit{#7}}}");
      WriteLn(Stream, "\\newcommand\\FRctc[7]{\\ce{center}{#1}{#2}{#3}{#5}{#6}{#7}}");
      WriteLn(Stream, "\\newcommand\\FRctr[7]{\\ce{flushright}{#1}{#2}{#3}{#5}{#6}{#7}}");
      // Justified text is mapped to flushleft.
      WriteLn(Stream, "\\newcommand\\FRctj[7]{\\ce{flushleft}{#1}{#2}{#3}{#5}{#6}{#7}}");
      WriteLn(Stream, "%String Line Mode'");
      WriteLn(Stream, "\\newcommand\\sg[6]{\\textcolor{#5}{\\fontsize{#1}{12}\\selectfont\\parbox[c][#2cm]{#3cm}{#4}}\\\\} % Line Tag");
      WriteLn(Stream, "\\newcommand\\sga[6]{\\vspace{#3cm}\\textcolor{#5}{\\fontsize{#1}{12}\\selectfont\\raisebox{#4cm}{#6}}} % Line Tag");
    }

    protected override void Finish()
    {
      WriteLn(Stream, "\\end{document}");
    }

    protected override string GetFileFilter()
    {
      return Res.Get("ImportExport,Export,Latex,Latex");
    }

    protected override void ExportPageBegin(ReportPage page)
    {
      base.ExportPageBegin(page);
      // E.g. a 10 mm left margin gives 28.35 pt, so FCurrLeft becomes 100.35.
      FLeftPosition = page.LeftMargin * MillimetersToPoints;
      FTopPosition = page.TopMargin * MillimetersToPoints;
      FCurrLeft = FLeftPosition + 72;
      FCurrTop = FTopPosition + 72;

      WriteLn(Stream, "\\newgeometry{top=0in, left=0in,nohead,nofoot}");
      // Values are rounded to two decimals and use the invariant culture so the decimal separator
      // is always a dot.
      WriteLn(Stream, "\\begin{picture}(" +
        Math.Round(FLeftPosition, 2).ToString(NumberFormatInfo.InvariantInfo) + "," +
        Math.Round(FTopPosition, 2).ToString(NumberFormatInfo.InvariantInfo) + ")(" +
        Math.Round(page.RightMargin * MillimetersToPoints, 2).ToString(NumberFormatInfo.InvariantInfo) + "," +
        Math.Round(page.BottomMargin * MillimetersToPoints, 2).ToString(NumberFormatInfo.InvariantInfo) + ")%");
      WriteLn(Stream, "%Draw REPORTTITLE 'Latex export filter... Copyright 2006-2009, by John Doe 2009,  John Doe email: jdoe at mail dot example, Fastreports, support@reports.example'");
      WriteLn(Stream, "\\color{black}%");
    }

    protected override void ExportPageEnd(ReportPage page)
    {
      base.ExportPageEnd(page);
      WriteLn(Stream, "\\end{picture}");
    }

    protected override void ExportBand(BandBase band)
    {
      base.ExportBand(band);
      // Bands without a parent produce no output.
      if (band.Parent == null)
        return;

      // Tables are written cell by cell. Objects that are not tables, text or rich text are not
      // exported.
      foreach (var b in band.ForEachAllConvectedObjects(this))
      {
        if (b is TableBase)
          ExportTable(b as TableBase);
        else if (b is TextObject)
          ExportString(b as TextObject);
        else if (b is RichObject)
          ExportString((b as RichObject).ToTextObject());
      }
    }

    /// <summary>
    /// Escapes LaTeX special characters. CR is dropped and LF becomes a forced line break, so a CR
    /// LF pair gives one break. E.g. "50%_a" becomes "50\%\_a".
    /// </summary>
    private StringBuilder AStr(string text)
    {
      StringBuilder r = new StringBuilder(text.Length);
      foreach (char c in text)
      {
        switch (c)
        {
          case '%':
            r.Append("\\%");
            break;
          case '$':
            r.Append("\\$");
            break;
          case '&':
            r.Append("\\&");
            break;
          case '_':
            r.Append("\\_");
            break;
          case '{':
            r.Append("\\{");
            break;
          case '}':
            r.Append("\\}");
            break;
          case '#':
            r.Append("\\#");
            break;
          case '^':
            r.Append("\\^{}");
            break;
          case '~':
            r.Append("\\~{}");
            break;
          case '\\':
            r.Append("\\textbackslash{}");
            break;
          case '\r':
            break;
          case '\n':
            r.Append("\\hfill\\\\");
            break;
          default:
            r.Append(c);
            break;
        }
      }
      return r;
    }

    private void ExportTable(TableBase table)
    {
      // A table with no rows or columns writes nothing.
      if (table.ColumnCount > 0 && table.RowCount > 0)
      {
        float cellTop = 0;
        for (int ir = 0; ir < table.RowCount; ir++)
        {
          float cellLeft = 0;
          for (int jc = 0; jc < table.ColumnCount; jc++)
          {
            // Cells covered by another cell's span are skipped, but their column width is still
            // added, so later columns keep their offsets.
            if (!table.IsInsideSpan(table[jc, ir]))
            {
              TableCell cell = table[jc, ir];
              // The running offsets are assigned as the cell's position before ExportString reads
              // its coordinates.
              cell.Left = cellLeft;
              cell.Top = cellTop;
              if (cell != null)
                this.ExportString(cell);
            }

            // E.g. with column widths 100 and 50, the third column starts at 150.
            cellLeft = cellLeft + table.Columns[jc].Width;
          }
          cellTop = cellTop + table.Rows[ir].Height;
        }
      }
    }

    private void ExportString(TextObject TextCell)
    {
      StringBuilder command = new StringBuilder();

      AAsAligh(command, TextCell.Text, TextCell.Font, TextCell.AbsLeft, TextCell.AbsTop, TextCell.Width, TextCell.HorzAlign);

      WriteString(Stream, command.ToString());
    }

    /// <summary>
    /// Pixels are converted to points by multiplying by 0.75 (96 px to 72 pt per inch). E.g. a
    /// width of 200 px becomes 150, and Left 40 with FCurrLeft 100.35 becomes 130.35.
    /// </summary>
    private void AAsAligh(StringBuilder str, string FinalText, Font F, float ALeft, float ATop, float WidthInPixels, HorzAlign ahorz)
    {
      str.Append("\\FR").Append(aAlingName(ahorz)).Append("{");
      str.Append(Math.Round(WidthInPixels * 0.75f, 2).ToString(NumberFormatInfo.InvariantInfo)).Append("}{");
      str.Append(Math.Round(FCurrLeft + ALeft * 0.75f, 2).ToString(NumberFormatInfo.InvariantInfo)).Append("}{");
      str.Append(Math.Round(FCurrTop + ATop * 0.75f, 2).ToString(NumberFormatInfo.InvariantInfo)).Append("}{");
      str.Append(F.Name).Append("}{");
      str.Append(F.Size.ToString(NumberFormatInfo.InvariantInfo)).Append("}{");
      str.Append(fFont(F)).Append("}{");
      str.Append(AStr(FinalText));
      // AppendLine ends each macro call with the platform's newline, unlike WriteLn's fixed CR LF.
      str.AppendLine("}");
    }

    /// <summary>
    /// Any alignment other than Left, Right or Center selects the justified macro.
    /// </summary>
    private string aAlingName(HorzAlign align)
    {
      if (align == HorzAlign.Left)
        return "ctl";
      else if (align == HorzAlign.Right)
        return "ctr";
      else if (align == HorzAlign.Center)
        return "ctc";
      else
        return "ctj";
    }

    /// <summary>
    /// Produces the style suffix "", "b", "i" or "bi" that the macros turn into bold or italic
    /// selectors.
    /// </summary>
    private StringBuilder fFont(Font F)
    {
      StringBuilder f = new StringBuilder();
      if (F.Bold) f.Append("b");
      if (F.Italic) f.Append("i");
      return f;
    }
  }
}
