/*
 * Turns a parsed Rich Text document into WordprocessingML body markup. The DocX property walks
 * every page, and each page's object sequence sends paragraphs and tables to their writers; table
 * cells recurse back into the sequence writer, and paragraphs write one w:r element per run. All
 * markup is appended to one StringBuilder passed down the call chain, and the result holds only
 * w:p and w:tbl fragments with no document or body wrapper. The Padding rectangle is shared state:
 * its top is added to the first paragraph that writes a spacing-before value and then zeroed,
 * while its bottom, left and right are applied to every paragraph.
 */
using System;
using System.Text;
using System.Drawing;

namespace FastReport.Export.OoXML
{
  /// <summary>
  /// Convert the contents of Rich Text objects in DocX format
  /// </summary>
  public class RTF_ToDocX:IDisposable
  {
    #region Private Fields

    /// <summary>
    /// Source tree read by every output method; set once by the constructor.
    /// </summary>
    private RichTextParser.RichDocument rtfDocument;

    /// <summary>
    /// Padding applied to paragraph spacing and indents; paragraph output changes its Y, so it is
    /// not constant across a conversion.
    /// </summary>
    private Rectangle pading;

    #endregion Private Fields

    #region Private Methods

    /// <summary>
    /// Writes the number as a decimal string with no scaling, so every caller's value goes into the
    /// attribute unchanged.
    /// </summary>
    private string Px2IntTwips(long value)
    {
      return value.ToString();
    }

    private string Out2XmlString(string value)
    {
      return Convert2wmlString(value);
    }

    // Convert RGB color into string
    private string RGB2Str (Color c)
    {
      // R, G and B encodings are joined in that order for w:color; the alpha channel is dropped.
      return ExportUtils.HexEncode (c.R) + ExportUtils.HexEncode (c.G) + ExportUtils.HexEncode (c.B);
    }
    
    /// <summary>
    /// Escapes only &amp;, &lt; and &gt;, copying the text between them as is; for example
    /// "a&lt;b&amp;c" becomes "a&amp;lt;b&amp;amp;c", and an empty input returns an empty string.
    /// </summary>
    private string Convert2wmlString(string input)
    {
      StringBuilder sb = new StringBuilder();
      int start = 0;
      int index;
      while ((index = input.IndexOfAny("&<>".ToCharArray(), start)) != -1)
      {
        sb.Append(input.Substring(start, index - start));
        switch (input[index])
        {
          case '&':
            sb.Append("&amp;");
            break;
          case '<':
            sb.Append("&lt;");
            break;
          case '>':
            sb.Append("&gt;");
            break;
        }
        // Resumes the search just past the escaped character so it is not found again.
        start = ++index;
      }
      // Appends whatever follows the last escaped character, or the whole input if none was found.
      sb.Append(input.Substring(start));
      return sb.ToString();
    }

    #endregion Private Methods

    #region Public Constructors

    /// <summary>
    ///  Initializes a new instance 
    /// </summary>
    /// <param name="doc">The Rich Text document for convert</param>
    public RTF_ToDocX(RichTextParser.RichDocument doc)
    {
      this.rtfDocument = doc;
    }

    #endregion Public Constructors

    #region Private Methods

    private void docxPagesOut(StringBuilder sb)
    {
      // Pages are written in list order into the same builder, with no separator between them.
      foreach (RichTextParser.Page page in rtfDocument.pages)
      {
        docxPageOut(sb, page, false);
      }
    }

    private void docxPageOut(StringBuilder sb, RichTextParser.Page page, bool in_cell)
    {
      // 1. Output body content
      docxSequenceOut(sb, page.sequence, false);
    }

    /// <summary>
    /// Returns the indexed entry of the document's font list, or Calibri when the index is past its
    /// end; for example font_idx 3 with two fonts gives Calibri.
    /// </summary>
    private string DocX_GetFontName(RichTextParser.RunFormat format)
    {
      string font_name = "Calibri";
      int fontIndex = (int)format.font_idx;
      if (fontIndex < rtfDocument.font_list.Count)
      {
        font_name = rtfDocument.font_list[fontIndex].FontName;        
      }
      return font_name;
    }

    private void docxRunOut(StringBuilder sb, RichTextParser.Run run)
    {
      sb.Append("<w:r>");
      var fontName = DocX_GetFontName(run.format);
      // The same font name is written for the ASCII, high-ANSI and complex-script slots.
      sb.Append("<w:rPr>" +
               "<w:rFonts w:ascii=\"" + Out2XmlString(fontName) + "\"" + 
               " w:hAnsi=\"" + Out2XmlString(fontName) + "\"" +
               " w:cs=\"" + Out2XmlString(fontName) + "\"/>");
      if (run.format.bold)
        sb.Append("<w:b/>");
      if (run.format.italic)
        sb.Append("<w:i/>");
      if (run.format.underline)
        sb.Append("<w:u w:val=\"" + Out2XmlString("single") + "\"/>");
      // Color is written for every run, even when it is black.
      sb.Append("<w:color w:val=\"" + RGB2Str(run.format.color) + "\"/>");  
      // The parsed font size goes into both w:sz and w:szCs without conversion.
      sb.Append("<w:sz w:val=\"" + Px2IntTwips(run.format.font_size) + "\"/>");            
      sb.Append("<w:szCs w:val=\"" + Px2IntTwips(run.format.font_size) + "\"/>");            
      sb.Append("</w:rPr>");

      // xml:space="preserve" keeps leading and trailing spaces of the run text.
      sb.Append("<w:t xml:space=\"preserve\">").Append(Convert2wmlString(run.text)).Append("</w:t>");
      sb.Append("</w:r>");
    }

    private void docxParagraphOut(StringBuilder sb, RichTextParser.Paragraph paragraph, bool in_cell)
    {
      sb.AppendLine("<w:p>");

      string align = "";
      switch (paragraph.format.align)
      {
        case RichTextParser.ParagraphFormat.HorizontalAlign.Left:
          align = "left";
          break;
        case RichTextParser.ParagraphFormat.HorizontalAlign.Right:
          align = "right";
          break;
        case RichTextParser.ParagraphFormat.HorizontalAlign.Centered:
          align = "center";
          break;
        // Every alignment other than Left, Right and Centered is written as justified ("both").
        default:
          align = "both";
          break;
      }
      
      sb.Append("<w:pPr><w:jc w:val=\"").Append(Out2XmlString(align)).Append("\"/>");

      // The padding's top and bottom are added to the paragraph's own spacing.
      var space_before = paragraph.format.space_before + pading.Top;
      var space_after = paragraph.format.space_after + pading.Bottom;

      // w:spacing is always written, even when it ends up with no attributes.
      sb.Append("<w:spacing");
      if (space_before != 0)
      {
        sb.Append(" w:before=\"").Append(Px2IntTwips(space_before)).Append("\"");
        // Clears the top padding once it has been written, so it applies only to this paragraph
        // and no later one. Because the DocX getter reruns the conversion, a second read sees the
        // cleared top.
        pading.Y = 0;
      }
      if (space_after != 0)
      {
        sb.Append(" w:after=\"").Append(Px2IntTwips(space_after)).Append("\"");
      }

      int line_space;
      // Scaled by ten; for example a line_spacing of 24 gives 240.
      if (paragraph.format.line_spacing != 0)
        line_space = paragraph.format.line_spacing * 10;
      else
        line_space = 0;

      // Only Exactly and Multiply write w:line. Any other rule leaves the line attribute out, so
      // line_space goes unused.
      switch (paragraph.format.lnspcmult)
      {
        case RichTextParser.ParagraphFormat.LnSpcMult.Exactly:
          sb.Append(" w:line=\"").Append(Px2IntTwips(line_space));
          sb.Append("\" w:lineRule=\"exact\"");
          break;
        case RichTextParser.ParagraphFormat.LnSpcMult.Multiply:
          sb.Append(" w:line=\"").Append(Px2IntTwips(line_space));
          sb.Append("\" w:lineRule=\"auto\"");
          break;
      }
      sb.Append("/>");
      // w:ind is written only when the padding's Left and Right sum to a nonzero value or the
      // first-line indent is positive; negative first-line indents are never written.
      if ((pading.Right + pading.Left) != 0 || paragraph.format.first_line_indent > 0)
      {
        sb.Append("<w:ind");
        if (paragraph.format.first_line_indent > 0)
        {
          sb.Append(" w:firstLine=\"").Append(Px2IntTwips(paragraph.format.first_line_indent)).Append("\"");
        }
        if (pading.Right != 0)
        {
          sb.Append(" w:right=\"" + Px2IntTwips(pading.Right) + "\"");
        }
        if (pading.Left != 0)
        {
          sb.Append(" w:left=\"" + Px2IntTwips(pading.Left) + "\"");
        }
        sb.Append("/>");
      }
      sb.Append("</w:pPr>");

      foreach (RichTextParser.Run run in paragraph.runs)
      {
        docxRunOut(sb, run);
      }
      sb.AppendLine("</w:p>");
    }

    private void docxTableOut(StringBuilder sb, RichTextParser.Table table, bool in_cell)
    {
      // Every table border is set to "no", so tables have no visible lines.
      sb.Append("<w:tbl>");
      sb.Append("<w:tblPr>");
      sb.Append("<w:tblStyle w:val=\"TableGrid\"/>");
      sb.Append("<w:tblLook w:val=\"04A0\"/>");
      sb.Append("<w:tblBorders>");
      sb.Append("<w:top w:val=\"no\"/>" +
	"<w:left w:val=\"no\"/>"+
	"<w:bottom w:val=\"no\"/>"+
	"<w:right w:val=\"no\"/>"+
	"<w:insideH w:val =\"no\"/>"+
	"<w:insideV w:val =\"no\"/>");
      sb.Append("</w:tblBorders>");
      sb.Append("</w:tblPr>");
      //Out columns set
      sb.Append("<w:tblGrid>");
      // One grid column per parsed column, in order, using its width unchanged.
      foreach (RichTextParser.Column column in table.columns)
      {
        sb.Append("<w:gridCol w:w=\"" + Px2IntTwips(column.Width) + "\"/>");
      }
      sb.Append("</w:tblGrid>");

      //Out rows
      foreach (RichTextParser.TableRow row in table.rows)
      {
        docxTableRow(sb, row);
      }
      sb.Append("</w:tbl>");
    }
    
    private void docxTableRow(StringBuilder sb, RichTextParser.TableRow row)
    {
      sb.Append("<w:tr>");
      // atLeast lets the row grow beyond the given height to fit its content.
      sb.Append("<w:trPr>").Append("<w:trHeight w:val=\"").Append(Px2IntTwips(row.height)).Append("\" w:hRule=\"atLeast\"/></w:trPr>");

      int cellIndex = 0;
      foreach (RichTextParser.RichObjectSequence cell in row.cells)
      {
        // the cell's width is the distance between its right edge and the previous one
        long width = cellIndex < row.cellx.Count ? row.cellx[cellIndex] - (cellIndex > 0 ? row.cellx[cellIndex - 1] : 0) : 9237;
        cellIndex++;
        sb.Append("<w:tc>");
        sb.Append("<w:tcPr>").Append("<w:tcW w:w=\"").Append(Px2IntTwips(width)).Append("\" w:type=\"dxa\"/>");
        sb.AppendLine("</w:tcPr>");

        // Cell content goes back through the sequence writer, so a cell can hold paragraphs and
        // nested tables.
        docxSequenceOut(sb, cell, true);

        sb.AppendLine("</w:tc>");
      }
      sb.AppendLine("</w:tr>");
    }

    private void docxSequenceOut(StringBuilder sb, RichTextParser.RichObjectSequence seq, bool in_cell)
    {
      foreach (RichTextParser.RichObject obj in seq.objects)
      {
        switch (obj.type)
        {
          case RichTextParser.RichObject.Type.Paragraph:
            docxParagraphOut(sb, obj.pargraph, in_cell);
            break;
          case RichTextParser.RichObject.Type.Table:
            docxTableOut(sb, obj.table, in_cell);
            break;
          // Pictures produce no output, and object types not listed are skipped in the same way.
          case RichTextParser.RichObject.Type.Picture:
            break;
        }
      }
    }

    #endregion Private Methods

    #region Properties

    /// <summary>
    /// Indent from borders for DocX object
    /// </summary>
    public Rectangle Padding
    {
      get { return pading; }
      set { pading = value; }
    }

    /// <summary>
    /// Converted DocX in a line
    /// </summary>
    public string DocX
    {
      // Builds a new string on each read rather than caching it.
      get
      {
        StringBuilder strDocX = new StringBuilder();
        docxPagesOut(strDocX);
        return strDocX.ToString();
      }
    }
    
    #endregion Properties

    #region IDisposable Members

    /// <summary>
    /// Releases resources
    /// </summary>
    public void Dispose()
    {
            
    }

    #endregion IDisposable Members
  }
}
