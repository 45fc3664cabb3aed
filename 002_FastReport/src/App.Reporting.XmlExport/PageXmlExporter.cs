/*
 * Builds a PPML 3.0 XML document in memory and saves it to a file or stream. The constructor
 * writes the fixed header, which ends in a DOCUMENT element. Each BeginContent call then adds a
 * PAGE whose MARK holds a PostScript SOURCE with an empty INTERNAL_DATA. FlushText moves the
 * inherited output buffer into that INTERNAL_DATA. WriteTextObject adds plain-text objects to the
 * same MARK. BeginContent must run before either call, because both use elements that it creates.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using FastReport.Export;
using PostScriptExport;

namespace App.Reporting.XmlExport
{
  class PageXmlExporter : PostScriptWriter
  {
    private const string PpmlNamespace = "urn://www.podi.org/ppml/ppml3";

    #region Private Fields

    /// <summary>
    /// Scratch attribute reused for every attribute created; it holds nothing once appended.
    /// </summary>
    private XmlAttribute attrs;
    private XmlElement rootElement;
    private List<XmlElement> columnElements;
    private XmlElement exportOptionsElement;
    /// <summary>
    /// The MARK of the most recently begun page, which is where WriteTextObject adds its objects.
    /// </summary>
    private XmlElement rowElement;
    private XmlElement rowsElement;
    private XmlDocument document;

    #endregion Private Fields

    #region Public Methods

    /// <summary>
    /// The constructor already calls this, so a second call would append a second declaration and
    /// root element, which XmlDocument rejects.
    /// </summary>
    public void WriteDocumentHeader(string name, float width, float height)
    {
      pageHeight = height;
      pageWidth = width;

      // XML files are in UTF-8 by default
      System.Xml.XmlDeclaration xmldecl = document.CreateXmlDeclaration("1.0", "UTF-8", null);
      document.AppendChild(xmldecl);

      rootElement = document.CreateElement("PPML", PpmlNamespace);
      // The namespace is also written as an explicit xmlns attribute on the root.
      attrs = document.CreateAttribute("xmlns");
      attrs.Value = PpmlNamespace;
      rootElement.Attributes.Append(attrs);

      attrs = document.CreateAttribute("xmlns", "xsi", "http://www.w3.org/2000/xmlns/");
      attrs.Value = @"http://www.w3.org/2001/XMLSchema-instance";
      rootElement.Attributes.Append(attrs);

      attrs = document.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
      attrs.Value = @"urn://www.podi.org/ppml/ppml3 http://www.podi.org/ppml/ppml300.xsd";
      rootElement.Attributes.Append(attrs);

      attrs = document.CreateAttribute("Version");
      attrs.Value = @"3.0";
      rootElement.Attributes.Append(attrs);
      document.AppendChild(rootElement);

      XmlElement workSheetElement = document.CreateElement("PAGE_DESIGN", PpmlNamespace);
      attrs = document.CreateAttribute("TrimBox");
      // TrimBox spans from the origin to the page size, with values formatted to two decimals.
      attrs.Value = "0 0 " + FloatToString(width) + " " + FloatToString(height);
      workSheetElement.Attributes.Append(attrs);
      rootElement.AppendChild(workSheetElement);

      XmlElement worksheetOptionsElement = document.CreateElement("JOB", PpmlNamespace);
      rootElement.AppendChild(worksheetOptionsElement);

      // Pages are appended under JOB/DOCUMENT, and BeginContent reads this element.
      rowsElement = document.CreateElement("DOCUMENT", PpmlNamespace);
      worksheetOptionsElement.AppendChild(rowsElement);
    }

    /// <summary>
    /// Each call replaces rowElement and exportOptionsElement, so later text and flushes go only to
    /// the newest page.
    /// </summary>
    public void BeginContent()
    {
      XmlElement r = document.CreateElement("PAGE", PpmlNamespace);
      rowsElement.AppendChild(r);
      rowElement = document.CreateElement("MARK", PpmlNamespace);
      attrs = document.CreateAttribute("Position");
      attrs.Value = FloatToString(0) + " " + FloatToString(0);
      rowElement.Attributes.Append(attrs);
      r.AppendChild(rowElement);

      XmlElement pageRow = document.CreateElement("OBJECT", PpmlNamespace);
      attrs = document.CreateAttribute("Position");
      attrs.Value = "0 0";
      pageRow.Attributes.Append(attrs);
      rowElement.AppendChild(pageRow);

      XmlElement c = document.CreateElement("SOURCE", PpmlNamespace);
      attrs = document.CreateAttribute("Format");
      attrs.Value = "application/postscript";
      c.Attributes.Append(attrs);
      attrs = document.CreateAttribute("Dimensions");
      attrs.Value = FloatToString(pageWidth) + " " + FloatToString(pageHeight);
      c.Attributes.Append(attrs);
      pageRow.AppendChild(c);

      // Kept so that FlushText can fill this page's PostScript payload later.
      exportOptionsElement = document.CreateElement("INTERNAL_DATA", PpmlNamespace);
      c.AppendChild(exportOptionsElement);
    }

    /// <summary>
    /// Null or empty text adds nothing.
    /// </summary>
    public void WriteTextObject(string text, float left, float top, float right, float bottom)
    {
      if (!String.IsNullOrEmpty(text))
      {
        XmlElement r = document.CreateElement("OBJECT", PpmlNamespace);
        attrs = document.CreateAttribute("Position");
        // The vertical position is pageHeight - bottom - top; with pageHeight 842, top 100 and
        // bottom 20 it is 722.
        attrs.Value = FloatToString(left) + " " + FloatToString(pageHeight - bottom - top);
        r.Attributes.Append(attrs);
        rowElement.AppendChild(r);

        XmlElement c = document.CreateElement("SOURCE", PpmlNamespace);
        attrs = document.CreateAttribute("Format");
        attrs.Value = "text/plain";
        c.Attributes.Append(attrs);

        attrs = document.CreateAttribute("Dimensions");
        // The right and bottom arguments are written unchanged as the SOURCE dimensions.
        attrs.Value = FloatToString(right) + " " + FloatToString(bottom);
        c.Attributes.Append(attrs);

        r.AppendChild(c);
        XmlElement d = document.CreateElement("INTERNAL_DATA", PpmlNamespace);
        d.InnerText = text;
        c.AppendChild(d);
      }
    }

    public void SaveDocumentToFile(string filename)
    {
      document.Save(filename);
    }

    public void SaveDocumentToStream(Stream stream)
    {
      document.Save(stream);
    }

    /// <summary>
    /// Setting InnerText replaces any earlier content, so a second flush on the same page keeps
    /// only the text written since the last flush. Clearing the buffer afterwards stops text from
    /// carrying over to the next page.
    /// </summary>
    public void FlushText()
    {
      exportOptionsElement.InnerText = output.ToString();
      output.Length = 0;
    }

    #endregion Public Methods

    #region Public Constructors

    public PageXmlExporter(string name, float width, float height)
    {
      columnElements = new List<XmlElement>();
      document = new XmlDocument();
      WriteDocumentHeader(name, width, height);
    }

    #endregion Public Constructors

    #region Private Methods

    /// <summary>
    /// Every number in the document passes through here and is rounded to two decimals.
    /// </summary>
    private string FloatToString(double d)
    {
      return ExportUtils.FloatToString(d, 2);
    }

    #endregion Private Methods
  }
}
