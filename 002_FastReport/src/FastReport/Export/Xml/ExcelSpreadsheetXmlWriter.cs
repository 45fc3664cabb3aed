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
    #region Private Fields

    private XmlAttribute attrs;
    private XmlElement rootElement;
    private List<XmlElement> columnElements;
    private XmlElement exportOptionsElement;
    private XmlElement rowElement;
    private XmlElement rowsElement;
    private XmlDocument document;

    #endregion Private Fields

    #region Public Methods

    public void WriteDocumentHeader(string name, float width, float height)
    {
      pageHeight = height;
      pageWidth = width;

      // XML files are in UTF-8 by default
      System.Xml.XmlDeclaration xmldecl = document.CreateXmlDeclaration("1.0", "UTF-8", null);
      document.AppendChild(xmldecl);

      rootElement = document.CreateElement("Workbook");
      attrs = document.CreateAttribute("xmlns");
      attrs.Value = @"urn:schemas-microsoft-com:office:spreadsheet";
      rootElement.Attributes.Append(attrs);

      attrs = document.CreateAttribute("xmlns", "x", "http://www.w3.org/2000/xmlns/");
      attrs.Value = @"urn:schemas-microsoft-com:office:excel";
      rootElement.Attributes.Append(attrs);

      attrs = document.CreateAttribute("x", "ss", "urn:schemas-microsoft-com:office:excel");
      attrs.Value = @"urn:schemas-microsoft-com:office:spreadsheet";
      rootElement.Attributes.Append(attrs);

      attrs = document.CreateAttribute("xmlns:html");
      attrs.Value = @"http://www.w3.org/TR/REC-html40";
      rootElement.Attributes.Append(attrs);
      document.AppendChild(rootElement);

      XmlElement workSheetElement = document.CreateElement("ss:Worksheet");
      attrs = document.CreateAttribute("ss:Name");
      attrs.Value = "" + FloatToString(width) + "," + FloatToString(height);
      workSheetElement.Attributes.Append(attrs);
      rootElement.AppendChild(workSheetElement);

      XmlElement worksheetOptionsElement = document.CreateElement("WorksheetOptions");
      rootElement.AppendChild(worksheetOptionsElement);

      rowsElement = document.CreateElement("Table");
      worksheetOptionsElement.AppendChild(rowsElement);
    }

    public void BeginContent()
    {
      XmlElement r = document.CreateElement("Row");
      rowsElement.AppendChild(r);
      rowElement = document.CreateElement("Row");
      attrs = document.CreateAttribute("ss:Height");
      attrs.Value = FloatToString(0) + "," + FloatToString(0);
      rowElement.Attributes.Append(attrs);
      r.AppendChild(rowElement);

      XmlElement pageRow = document.CreateElement("Row");
      attrs = document.CreateAttribute("ss:Height");
      attrs.Value = "";
      pageRow.Attributes.Append(attrs);
      rowElement.AppendChild(pageRow);

      XmlElement c = document.CreateElement("Cell");
      attrs = document.CreateAttribute("ss:StyleId");
      attrs.Value = "";
      c.Attributes.Append(attrs);
      attrs = document.CreateAttribute("ss:MergeAcross");
      attrs.Value = FloatToString(pageWidth) + "," + FloatToString(pageHeight);
      c.Attributes.Append(attrs);
      pageRow.AppendChild(c);

      exportOptionsElement = document.CreateElement("Table");
      c.AppendChild(exportOptionsElement);
    }

    public void WriteTextObject(string text, float left, float top, float right, float bottom)
    {
      if (!String.IsNullOrEmpty(text))
      {
        XmlElement r = document.CreateElement("Row");
        attrs = document.CreateAttribute("ss:Height");
        attrs.Value = FloatToString(left) + "," + FloatToString(pageHeight - bottom - top);
        r.Attributes.Append(attrs);
        rowElement.AppendChild(r);

        XmlElement c = document.CreateElement("Cell");
        attrs = document.CreateAttribute("ss:StyleId");
        attrs.Value = "";
        c.Attributes.Append(attrs);

        attrs = document.CreateAttribute("ss:MergeAcross");
        attrs.Value = FloatToString(right) + "," + FloatToString(bottom);
        c.Attributes.Append(attrs);

        r.AppendChild(c);
        XmlElement d = document.CreateElement("Data");
        attrs = document.CreateAttribute("ss:Type");
        attrs.Value = text;
        d.Attributes.Append(attrs);
        c.AppendChild(d);
      }
    }

    public void SaveToFile2(string filename)
    {
      document.Save(filename);
    }

    public void SaveToStream2(Stream stream)
    {
      document.Save(stream);
    }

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

    private string FloatToString(double d)
    {
      return ExportUtils.FloatToString(d, 2);
    }

    #endregion Private Methods
  }
}
