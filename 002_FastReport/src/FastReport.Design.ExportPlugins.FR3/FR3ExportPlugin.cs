/*
 * Writes a report's design to a FastReport 3 (fr3) XML file. SaveReport stores the report and
 * switches the thread to the invariant culture. It then opens the writer that all the private
 * write methods append to. WriteReport walks the model top-down: an Info block with report
 * settings, then each page, that page's bands in a fixed order, and each band's objects. Every
 * object type has its own writer that maps colors, fonts, borders and enums through
 * UnitsConverter. Elements are built by concatenating attribute strings, so a method that opens a
 * tag often leaves its caller to close it.
 */
using System;
using FastReport.Utils;
using FastReport.Code;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using FastReport.Table;
using FastReport.Barcode;
using FastReport.Map;
using FastReport.MSChart;

namespace FastReport.Design.ExportPlugins.FR3
{
  /// <summary>
  /// Represents export plug-in. Exports report to FastReport 3 report format (fr3).
  /// </summary>
  public class FR3ExportPlugin : ExportPlugin
  {
    #region Private Fields

    /// <summary>
    /// Output writer shared by every write method. It is assigned and disposed only inside
    /// SaveReport's using block, so the write methods work only while a save is in progress.
    /// </summary>
    private StreamWriter swFR3;

    #endregion // Private Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="FR3ExportPlugin"/> class.
    /// </summary>
    public FR3ExportPlugin() : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FR3ExportPlugin"/> class with a specified designer.
    /// </summary>
    /// <param name="designer">The report designer.</param>
    public FR3ExportPlugin(Designer designer) : base(designer)
    {
    }

    #endregion // Constructors

    #region Private Methods
    /// <summary>
    /// Escapes text for use inside a double-quoted XML attribute. The input must not be null,
    /// because calling Replace on a null string throws NullReferenceException.
    /// </summary>
    private string ConvertText(string a)
    {
      // The ampersand must be replaced first. If it came later, the entities produced below would
      // be escaped again: "a<b" would become "a&amp;lt;b" instead of "a&lt;b".
      a = a.Replace("&", "&amp;");
      a = a.Replace("<", "&lt;");
      a = a.Replace(">", "&gt;");
      a = a.Replace("\"", "&quot;");
      a = a.Replace("'", "&apos;");
      // Line breaks become character references, so multi-line text stays inside a single
      // attribute value and its breaks are kept.
      a = a.Replace("\r", "&#13;").Replace("\n", "&#10;");
      return a;
    }

    /// <summary>
    /// Opens the Report element inside Info but leaves it unclosed. WriteReportInfo appends further
    /// attributes, and WriteReport writes the closing "/&gt;". Boolean values are written as "True"
    /// or "False".
    /// </summary>
    private void WriteReportSettings()
    {
      swFR3.Write("  <Report DoublePass=\"" + Report.DoublePass.ToString() + "\"");
      swFR3.Write(" UseFileCache=\"" + Report.UseFileCache.ToString() + "\"");
    }

    private void WriteReportInfo()
    {
      // Author and Description are free text, so they pass through ConvertText. Both must be
      // non-null.
      swFR3.Write(" Author=\"" + ConvertText(Report.ReportInfo.Author) + "\"");
      swFR3.Write(" Description=\"" + ConvertText(Report.ReportInfo.Description) + "\"");
    }

    /// <summary>
    /// Writes only the closing Info tag. It must run after the Report element has been closed by
    /// "/&gt;".
    /// </summary>
    private void OpenReport()
    {
      swFR3.WriteLine("  </Info>");
    }

    /// <summary>
    /// The left line's color and style go out as the unqualified Color and Style attributes. The
    /// top, right and bottom lines get prefixed attributes.
    /// </summary>
    private void WriteBorder(Border a)
    {
      swFR3.Write(" Lines=\"" + UnitsConverter.ConvertBorderLines(a.Lines) + "\"");
      swFR3.Write(" Color=\"" + UnitsConverter.ColorToTColor(a.LeftLine.Color) + "\"");
      swFR3.Write(" TopLine.Color=\"" + UnitsConverter.ColorToTColor(a.TopLine.Color) + "\"");
      swFR3.Write(" RightLine.Color=\"" + UnitsConverter.ColorToTColor(a.RightLine.Color) + "\"");
      swFR3.Write(" BottomLine.Color=\"" + UnitsConverter.ColorToTColor(a.BottomLine.Color) + "\"");
      swFR3.Write(" Style=\"" + UnitsConverter.ConvertLineStyle(a.LeftLine.Style) + "\"");
      swFR3.Write(" TopLine.Style=\"" + UnitsConverter.ConvertLineStyle(a.TopLine.Style) + "\"");
      swFR3.Write(" RightLine.Style=\"" + UnitsConverter.ConvertLineStyle(a.RightLine.Style) + "\"");
      swFR3.Write(" BottomLine.Style=\"" + UnitsConverter.ConvertLineStyle(a.BottomLine.Style) + "\"");
    }

    /// <summary>
    /// Opens the element and writes the shared geometry and visibility attributes, but leaves the
    /// tag open. Each caller adds its own attributes and then writes "/&gt;". Numbers use the
    /// thread's current culture, which SaveReport sets to invariant, so decimals are written with a
    /// dot.
    /// </summary>
    private void WriteComponentBase(ReportComponentBase a, string type)
    {
      swFR3.Write("  <" + type + " Name=\"" + a.Name + "\"");

      swFR3.Write(" Height=\"" + a.Height.ToString() + "\"");
      swFR3.Write(" Left=\"" + a.Left.ToString() + "\"");
      swFR3.Write(" Top=\"" + a.Top.ToString() + "\"");
      swFR3.Write(" Width=\"" + a.Width.ToString() + "\"");
      swFR3.Write(" Visible=\"" + a.Visible.ToString() + "\"");
    }

    /// <summary>
    /// The text object's Text is escaped, unlike its font name. The attributes stay on one
    /// self-closed element.
    /// </summary>
    private void WriteTextObject(TextObject a)
    {
      WriteComponentBase(a, "TfrTextObject");

      swFR3.Write(" FillColor=\"" + UnitsConverter.ColorToTColor(a.FillColor) + "\"");
      swFR3.Write("					");

      swFR3.Write(" Font.Color=\"" + UnitsConverter.ColorToTColor(a.TextColor) + "\"");
      swFR3.Write(" Font.Height=\"" + UnitsConverter.ConvertFontSize(a.Font.Size) + "\"");
      swFR3.Write(" Font.Name=\"" + a.Font.Name + "\"");
      swFR3.Write(" Font.Style=\"" + UnitsConverter.ConvertFontStyle(a.Font.Style) + "\"");
      WriteBorder(a.Border);
      swFR3.Write(" frAlign=\"" + UnitsConverter.ConvertHorzAlign(a.HorzAlign) + "\"");
      swFR3.Write(" ");
      swFR3.Write(" Layout=\"" + UnitsConverter.ConvertVertAlign(a.VertAlign) + "\"");

      swFR3.Write(" Text=\"" + ConvertText(a.Text) + "\"");

      swFR3.WriteLine("/>");
    }

    private void WritePictureObject(PictureObject a)
    {
      WriteComponentBase(a, "TfrPictureObject");

      WriteBorder(a.Border);

      swFR3.WriteLine("/>");
    }

    private void WriteLineObject(LineObject a)
    {
      WriteComponentBase(a, "TfrLineObject");

      WriteBorder(a.Border);
      swFR3.Write(" Diagonal=\"" + a.Diagonal.ToString() + "\"");

      swFR3.WriteLine("/>");
    }

    private void WriteShapeObject(ShapeObject a)
    {
      WriteComponentBase(a, "TfrShapeObject");

      swFR3.Write(" FillColor=\"" + UnitsConverter.ColorToTColor(a.FillColor) + "\"");
      WriteBorder(a.Border);
      swFR3.Write(" Shape=\"" + UnitsConverter.ConvertShapeKind(a.Shape) + "\"");
      swFR3.WriteLine("/>");
    }

    /// <summary>
    /// The geometry attributes are written inline rather than through WriteComponentBase. The tag
    /// is closed with "&gt;" instead of "/&gt;" so that column and row elements can nest inside it.
    /// </summary>
    private void WriteTableObject(TableObject a)
    {
      swFR3.Write("  <TfrTableObject Name=\"" + a.Name + "\"");

      swFR3.Write(" Height=\"" + a.Height.ToString() + "\"");
      swFR3.Write(" Left=\"" + a.Left.ToString() + "\"");
      swFR3.Write(" Top=\"" + a.Top.ToString() + "\"");
      swFR3.Write(" Width=\"" + a.Width.ToString() + "\"");
      swFR3.Write(" Visible=\"" + a.Visible.ToString() + "\"");

      swFR3.WriteLine(">");
      // All column elements are written before any rows, each one as a self-closed element
      // carrying its sizing limits.
      foreach (TableColumn i in a.Columns)
      {
        swFR3.Write("        <TfrTableColumn Name=\"" + i.Name + "\"");

        swFR3.Write(" Width=\"" + i.Width.ToString() + "\"");
        swFR3.Write(" MinWidth=\"" + i.MinWidth.ToString() + "\"");
        swFR3.Write(" MaxWidth=\"" + i.MaxWidth.ToString() + "\"");
        swFR3.Write(" AutoSize=\"" + i.AutoSize.ToString() + "\"");

        swFR3.WriteLine("/>");
      }

      // Each row is written as an open element that contains its cells. A table with 2 columns and
      // 3 rows yields 2 column elements, then 3 row elements holding 2 cell elements each.
      foreach (TableRow i in a.Rows)
      {
        swFR3.Write("        <TfrTableRow Name=\"" + i.Name + "\"");

        swFR3.Write(" Height=\"" + i.Height.ToString() + "\"");
        swFR3.Write(" MinHeight=\"" + i.MinHeight.ToString() + "\"");
        swFR3.Write(" MaxHeight=\"" + i.MaxHeight.ToString() + "\"");
        swFR3.Write(" AutoSize=\"" + i.AutoSize.ToString() + "\"");

        swFR3.WriteLine(">");
        // Cells are fetched by column index through the row indexer, so each row produces exactly
        // Columns.Count cells. Cell borders are not written.
        for (int j = 0; j < a.Columns.Count; j++)
        {
          swFR3.Write("        <TfrTableCell Name=\"" + i[j].Name + "\"");
          swFR3.Write(" FillColor=\"" + UnitsConverter.ColorToTColor(i[j].FillColor) + "\"");
          swFR3.Write("					");

          swFR3.Write(" Font.Color=\"" + UnitsConverter.ColorToTColor(i[j].TextColor) + "\"");
          swFR3.Write(" Font.Height=\"" + UnitsConverter.ConvertFontSize(i[j].Font.Size) + "\"");
          swFR3.Write(" Font.Name=\"" + i[j].Font.Name + "\"");
          swFR3.Write(" Font.Style=\"" + UnitsConverter.ConvertFontStyle(i[j].Font.Style) + "\"");
          swFR3.Write(" frAlign=\"" + UnitsConverter.ConvertHorzAlign(i[j].HorzAlign) + "\"");
          swFR3.Write(" ");
          swFR3.Write(" Layout=\"" + UnitsConverter.ConvertVertAlign(i[j].VertAlign) + "\"");

          swFR3.Write(" Text=\"" + ConvertText(i[j].Text) + "\"");

          swFR3.WriteLine("/>");
        }

        swFR3.WriteLine("			</TfrTableRow>");
      }

      swFR3.WriteLine("  </TfrTableObject>");
    }

    /// <summary>
    /// Writes a linear barcode. The converted barcode type goes into BarType, followed by the
    /// border.
    /// </summary>
    private void WriteBarcodeObject(BarcodeObject a)
    {
      WriteComponentBase(a, "TfrBarCodeObject");

      swFR3.Write(" BarType=\"" + UnitsConverter.ConvertBarcodeType(a.Barcode) + "\"");
      WriteBorder(a.Border);
      swFR3.WriteLine("/>");
    }

    /// <summary>
    /// Used for 2D barcodes. It emits the same TfrBarCodeObject element and attributes as
    /// WriteBarcodeObject, so the two kinds differ only by the BarType value from UnitsConverter.
    /// </summary>
    private void WriteBarCode2DObject(BarcodeObject a)
    {
      WriteComponentBase(a, "TfrBarCodeObject");
      
      swFR3.Write(" BarType=\"" + UnitsConverter.ConvertBarcodeType(a.Barcode) + "\"");
      WriteBorder(a.Border);
      swFR3.WriteLine("/>");
    }

    private void WriteRichObject(RichObject a)
    {
      WriteComponentBase(a, "TfrRichObject");

      WriteBorder(a.Border);
      swFR3.WriteLine("/>");
    }

    private void WriteCheckBoxObject(CheckBoxObject a)
    {
      WriteComponentBase(a, "TfrCheckBoxObject");

      WriteBorder(a.Border);
      swFR3.Write(" Checked=\"" + a.Checked.ToString() + "\"");
      swFR3.Write(" CheckedSymbol=\"" + UnitsConverter.ConvertCheckedSymbol(a.CheckedSymbol) + "\"");
      swFR3.Write(" CheckColor=\"" + UnitsConverter.ColorToTColor(a.CheckColor) + "\"");
      swFR3.WriteLine("/>");
    }

    /// <summary>
    /// Cellular text is written under the TfrCrossObject tag. It carries the same font and
    /// alignment attributes as plain text, plus WordWrap, with the border written before the fill.
    /// </summary>
    private void WriteCellularTextObject(CellularTextObject a)
    {
      WriteComponentBase(a, "TfrCrossObject");
      
      WriteBorder(a.Border);
      swFR3.Write(" FillColor=\"" + UnitsConverter.ColorToTColor(a.FillColor) + "\"");
      swFR3.Write("					");

      swFR3.Write(" Font.Color=\"" + UnitsConverter.ColorToTColor(a.TextColor) + "\"");
      swFR3.Write(" Font.Height=\"" + UnitsConverter.ConvertFontSize(a.Font.Size) + "\"");
      swFR3.Write(" Font.Name=\"" + a.Font.Name + "\"");
      swFR3.Write(" Font.Style=\"" + UnitsConverter.ConvertFontStyle(a.Font.Style) + "\"");
      swFR3.Write(" frAlign=\"" + UnitsConverter.ConvertHorzAlign(a.HorzAlign) + "\"");
      swFR3.Write(" ");
      swFR3.Write(" Layout=\"" + UnitsConverter.ConvertVertAlign(a.VertAlign) + "\"");
      swFR3.Write(" WordWrap=\"" + a.WordWrap.ToString() + "\"");

      swFR3.Write(" Text=\"" + ConvertText(a.Text) + "\"");

      swFR3.WriteLine("/>");
    }

    /// <summary>
    /// Zip code settings are mapped onto fr3 attribute names: ShowMarkers goes to CheckSum and
    /// ShowGrid to EnableGrid. The three segment lengths go to Height1 through Height3.
    /// </summary>
    private void WriteZipCodeObject(ZipCodeObject a)
    {
      WriteComponentBase(a, "TfrZipCodeObject");

      swFR3.Write(" SegmentsCount=\"" + a.SegmentCount.ToString() + "\"");
      swFR3.Write(" CheckSum=\"" + a.ShowMarkers.ToString() + "\"");
      swFR3.Write(" EnableGrid=\"" + a.ShowGrid.ToString() + "\"");
      swFR3.Write(" FillColor=\"" + UnitsConverter.ColorToTColor(a.FillColor) + "\"");
      // The segment lengths are divided by Units.Millimeters before they are written, unlike the
      // component geometry, which is written as stored.
      swFR3.Write(" Height1=\"" + (a.SegmentHeight / Units.Millimeters).ToString() + "\"");
      swFR3.Write(" Height2=\"" + (a.SegmentWidth / Units.Millimeters).ToString() + "\"");
      swFR3.Write(" Height3=\"" + (a.Spacing / Units.Millimeters).ToString() + "\"");

      swFR3.Write(" Text=\"" + ConvertText(a.Text) + "\"");

      swFR3.WriteLine("/>");
    }

    /// <summary>
    /// Like the table writer, this writes the geometry inline and ends the opening tag with "&gt;"
    /// so that layer elements can nest. The color scale's font and title font are flattened into
    /// dotted attribute names.
    /// </summary>
    private void WriteMapObject(MapObject a)
    {
      swFR3.Write("  <TfrMapObject Name=\"" + a.Name + "\"");

      swFR3.Write(" Height=\"" + a.Height.ToString() + "\"");
      swFR3.Write(" Left=\"" + a.Left.ToString() + "\"");
      swFR3.Write(" Top=\"" + a.Top.ToString() + "\"");
      swFR3.Write(" Width=\"" + a.Width.ToString() + "\"");
      swFR3.Write(" Visible=\"" + a.Visible.ToString() + "\"");

      WriteBorder(a.Border);
      swFR3.Write(" FillColor=\"" + UnitsConverter.ColorToTColor(a.FillColor) + "\"");
      swFR3.Write(" Zoom=\"" + a.Zoom.ToString() + "\"");
      swFR3.Write(" MinZoom=\"" + a.MinZoom.ToString() + "\"");
      swFR3.Write(" MaxZoom=\"" + a.MaxZoom.ToString() + "\"");
      swFR3.Write(" Offset.X=\"" + a.OffsetX.ToString() + "\"");
      swFR3.Write(" Offset.Y=\"" + a.OffsetY.ToString() + "\"");
      swFR3.Write(" Preview=\"" + a.MercatorProjection.ToString() + "\"");
      swFR3.Write(" ColorScale.Visible=\"" + a.ColorScale.Visible.ToString() + "\"");
      swFR3.Write(" ColorScale.BorderColor=\"" + UnitsConverter.ColorToTColor(a.ColorScale.BorderColor) + "\"");
      swFR3.Write(" ColorScale.Border.Width=\"" + a.ColorScale.Border.Width.ToString() + "\"");
      swFR3.Write(" ColorScale.Dock=\"" + UnitsConverter.ConvertScaleDock(a.ColorScale.Dock) + "\"");
      swFR3.Write(" ");
      swFR3.Write(" ColorScale.Font.Color=\"" + UnitsConverter.ColorToTColor(a.ColorScale.TextColor) + "\"");
      swFR3.Write(" ColorScale.Font.Height=\"" + UnitsConverter.ConvertFontSize(a.ColorScale.Font.Size) + "\"");
      swFR3.Write(" ColorScale.Font.Name=\"" + a.ColorScale.Font.Name + "\"");
      swFR3.Write(" ColorScale.Font.Style=\"" + UnitsConverter.ConvertFontStyle(a.ColorScale.Font.Style) + "\"");
      swFR3.Write(" ");
      swFR3.Write(" ColorScale.TitleFont.Color=\"" + UnitsConverter.ColorToTColor(a.ColorScale.TitleColor) + "\"");
      swFR3.Write(" ColorScale.TitleFont.Height=\"" + UnitsConverter.ConvertFontSize(a.ColorScale.TitleFont.Size) + "\"");
      swFR3.Write(" ColorScale.TitleFont.Name=\"" + a.ColorScale.TitleFont.Name + "\"");
      swFR3.Write(" ColorScale.TitleFont.Style=\"" + UnitsConverter.ConvertFontStyle(a.ColorScale.TitleFont.Style) + "\"");
      swFR3.WriteLine(">");

      // Each layer becomes one self-closed element inside the map element. The layer's Name is
      // written as its Description, and the text fields are escaped.
      foreach (MapLayer i in a.Layers)
      {
        swFR3.Write("				<TfrMapLayers Description=\"" + ConvertText(i.Name) + "\"");
        swFR3.Write(" ColorRanges.ColorRangeCount=\"" + i.ColorRanges.RangeCount.ToString() + "\"");
        swFR3.Write(" ColorRanges.StartColor=\"" + UnitsConverter.ColorToTColor(i.ColorRanges.StartColor) + "\"");
        swFR3.Write(" ColorRanges.MiddleColor=\"" + UnitsConverter.ColorToTColor(i.ColorRanges.MiddleColor) + "\"");
        swFR3.Write(" ColorRanges.EndColor=\"" + UnitsConverter.ColorToTColor(i.ColorRanges.EndColor) + "\"");
        swFR3.Write(" DefaultShapeStyle.BorderColor=\"" + UnitsConverter.ColorToTColor(i.DefaultShapeStyle.BorderColor) + "\"");
        swFR3.Write(" DefaultShapeStyle.BorderStyle=\"" + UnitsConverter.ConvertDashStyle(i.DefaultShapeStyle.BorderStyle) + "\"");
        swFR3.Write(" DefaultShapeStyle.BorderWidth=\"" + i.DefaultShapeStyle.BorderWidth.ToString() + "\"");
        swFR3.Write(" DefaultShapeStyle.FillColor=\"" + UnitsConverter.ColorToTColor(i.DefaultShapeStyle.FillColor) + "\"");
        swFR3.Write(" DefaultShapeStyle.PointSize=\"" + i.DefaultShapeStyle.PointSize.ToString() + "\"");
        swFR3.Write(" FunctionTotal=\"" + UnitsConverter.ConvertTotalType(i.Function) + "\"");
        swFR3.Write(" LabelKind=\"" + UnitsConverter.ConvertMapLabelKind(i.LabelKind) + "\"");
        swFR3.Write(" Palette=\"" + UnitsConverter.ConvertMapPalette(i.Palette) + "\"");
        swFR3.Write(" SizeRanges.SizeRangeCount=\"" + i.SizeRanges.RangeCount.ToString() + "\"");
        swFR3.Write(" ");
        swFR3.Write(" SizeRanges.StartSize=\"" + i.SizeRanges.StartSize.ToString() + "\"");
        swFR3.Write(" SizeRanges.EndSize=\"" + i.SizeRanges.EndSize.ToString() + "\"");
        swFR3.Write(" SpatialColumn=\"" + ConvertText(i.SpatialColumn) + "\"");
        swFR3.Write(" ");
        swFR3.Write(" Tolerance=\"" + i.Accuracy.ToString() + "\"");
        swFR3.Write(" Shapefile=\"" + ConvertText(i.Shapefile) + "\"");
        swFR3.Write(" ");

        swFR3.WriteLine("/>");
      }
      swFR3.WriteLine("  </TfrMapObject>");
    }

    /// <summary>
    /// Sends each object on a band to the writer for its type, in band order. An object that
    /// matches no branch, including any MSChartObject, produces no output.
    /// </summary>
    private void WriteBand(BandBase a)
    {
      foreach (ReportComponentBase i in a.Objects)
      {
        // CellularTextObject is tested before TextObject, so a cellular object that also matches
        // TextObject still takes its own branch.
        if (i is CellularTextObject)
        {
          WriteCellularTextObject(i as CellularTextObject);
        }
        else if (i is TextObject)
        {
          WriteTextObject(i as TextObject);
        }
        else if (i is PictureObject)
        {
          WritePictureObject(i as PictureObject);
        }
        else if (i is LineObject)
        {
          WriteLineObject(i as LineObject);
        }
        else if (i is ShapeObject)
        {
          WriteShapeObject(i as ShapeObject);
        }
        else if (i is TableObject)
        {
          WriteTableObject(i as TableObject);
        }
        else if (i is BarcodeObject)
        {
          // A barcode is sent to the 2D writer when its Barcode is a Barcode2DBase, and to the
          // linear writer otherwise.
          if (((i as BarcodeObject).Barcode is Barcode2DBase))
          {
            WriteBarCode2DObject(i as BarcodeObject);
          }
          else
          {
            WriteBarcodeObject(i as BarcodeObject);
          }
        }
        else if (i is RichObject)
        {
          WriteRichObject(i as RichObject);
        }
        else if (i is CheckBoxObject)
        {
          WriteCheckBoxObject(i as CheckBoxObject);
        }
        else if (!(i is MSChartObject))
        {
          if (i is ZipCodeObject)
          {
            WriteZipCodeObject(i as ZipCodeObject);
          }
          else if (i is MapObject)
          {
            WriteMapObject(i as MapObject);
          }
        }
      }
    }

    /// <summary>
    /// Ignores a null child band and writes any other one as a TfrChildObject. This is how a chain
    /// of child bands comes to an end.
    /// </summary>
    private void WriteDataBand(ChildBand a)
    {
      if (a != null)
      {
        WriteChildBand(a, "TfrChildObject");
      }
    }

    /// <summary>
    /// Writes one band as an element holding its objects. The child band's name goes into ChildName
    /// when there is one.
    /// </summary>
    private void WriteChildBand(BandBase a, string name)
    {
      swFR3.Write("    <" + name + " Name=\"" + a.Name + "\"");

      swFR3.Write(" Height=\"" + a.Height.ToString() + "\"");
      swFR3.Write(" Left=\"" + a.Left.ToString() + "\"");
      swFR3.Write(" Top=\"" + a.Top.ToString() + "\"");
      swFR3.Write(" Width=\"" + a.Width.ToString() + "\"");
      if (a.Child != null)
        swFR3.Write(" ChildName=\"" + a.Child.Name + "\"");
      swFR3.WriteLine(">");

      WriteBand(a);

      swFR3.WriteLine("    </" + name + ">");

      // The child band is written after this band's closing tag, so chained child bands follow as
      // sibling elements rather than nested ones. For a data band with child C1, which in turn has
      // child C2, the output is Master, then ChildObject C1, then ChildObject C2.
      WriteDataBand(a.Child);
    }

    private void WriteTitleBand(ReportTitleBand a)
    {
      if (a != null)
      {
        WriteChildBand(a, "TfrTitleObject");
      }
    }

    private void WritePageHeaderBand(PageHeaderBand a)
    {
      if (a != null)
      {
        WriteChildBand(a, "TfrPageHeaderObject");
      }
    }

    private void WriteDataBand(BandCollection a)
    {
      foreach (BandBase i in a)
      {
        WriteDataBand(i);
      }
    }

    /// <summary>
    /// Maps band types to fr3 tags: DataBand becomes TfrMasterObject, GroupHeaderBand becomes
    /// TfrDetailObject and GroupFooterBand becomes TfrGroupObject. Any other band type writes no
    /// element of its own, but its child objects are still walked.
    /// </summary>
    private void WriteDataBand(BandBase a)
    {
      if (a is DataBand)
      {
        WriteChildBand(a, "TfrMasterObject");
      }
      else if (a is GroupHeaderBand)
      {
        WriteChildBand(a, "TfrDetailObject");
      }
      else if (a is GroupFooterBand)
      {
        WriteChildBand(a, "TfrGroupObject");
      }

      // Bands nested among this band's child objects are written recursively after it, so a group
      // header and the data band inside it come out as consecutive siblings.
      if (a.ChildObjects.Count > 0)
        foreach (object i in a.ChildObjects)
          if (i is BandBase)
            WriteDataBand(i as BandBase);
    }

    private void WritePageFooterBand(PageFooterBand a)
    {
      if (a != null)
      {
        WriteChildBand(a, "TfrPageFooterObject");
      }
    }

    private void WriteReportSummaryBand(ReportSummaryBand a)
    {
      if (a != null)
      {
        WriteChildBand(a, "TfrSummaryObject");
      }
    }

    /// <summary>
    /// Bands are written in a fixed order: title, page header, the page's band collection, page
    /// footer, then summary. Missing title, header, footer or summary bands are skipped by null
    /// checks.
    /// </summary>
    private void WriteBandInPage(ReportPage a)
    {
      WriteTitleBand(a.ReportTitle);
      WritePageHeaderBand(a.PageHeader);
      WriteDataBand(a.Bands);
      WritePageFooterBand(a.PageFooter);
      WriteReportSummaryBand(a.ReportSummary);
    }

    /// <summary>
    /// Writes a page element around its bands. PaperSize takes RawPaperSize, and Columns takes the
    /// count of the page's column collection.
    /// </summary>
    private void WritePage(ReportPage a)
    {
      swFR3.Write("  <" + "TfrPageObject Name=\"" + a.Name + "\"");
      swFR3.Write(" PaperWidth=\"" + a.PaperWidth.ToString() + "\"");
      swFR3.Write(" PaperHeight=\"" + a.PaperHeight.ToString() + "\"");
      swFR3.Write(" PaperSize=\"" + a.RawPaperSize.ToString() + "\"");
      swFR3.Write(" LeftMargin=\"" + a.LeftMargin.ToString() + "\"");
      swFR3.Write(" RightMargin=\"" + a.RightMargin.ToString() + "\"");
      swFR3.Write(" TopMargin=\"" + a.TopMargin.ToString() + "\"");
      swFR3.Write(" BottomMargin=\"" + a.BottomMargin.ToString() + "\"");
      swFR3.Write(" Columns=\"" + a.Columns.Count.ToString() + "\"");
      // ColumnWidth, ColumnPositions and Orientation are always written as "0", whatever the page
      // settings are.
      swFR3.Write(" ColumnWidth=\"" + "0" + "\"");
      swFR3.Write(" ColumnPositions=\"" + "0" + "\"");
      swFR3.Write(" Orientation=\"" + "0" + "\"");
      swFR3.WriteLine(">");

      WriteBandInPage(a);

      swFR3.WriteLine("  </" + "TfrPageObject" + ">");
    }

    /// <summary>
    /// Pages are written in the order of the report's Pages collection, each as a separate page
    /// element.
    /// </summary>
    private void WritePages()
    {
      foreach (ReportPage i in this.Report.Pages)
      {
        WritePage(i);
      }
    }

    /// <summary>
    /// Builds the whole document under a TfrReport root. The Info part is assembled across several
    /// calls, and they must run in this order.
    /// </summary>
    private void WriteReport()
    {
      swFR3.WriteLine("<TfrReport>");

      // After this line, WriteReportSettings and WriteReportInfo add the attributes of a Report
      // element, the "/>" that follows closes it, and OpenReport closes Info.
      swFR3.WriteLine("  <" + "Info>");
      WriteReportSettings();
      WriteReportInfo();
      swFR3.WriteLine("/>");
      OpenReport();

      WritePages();

      swFR3.WriteLine("</" + "TfrReport" + ">");
    }

    #endregion // Private Methods

    #region Public Methods

    /// <summary>
    /// Returns the localized file-filter text stored under the "FR3Files" key of the "Export"
    /// resources.
    /// </summary>
    protected override string GetFilter()
    {
      return new MyRes("Export").Get("FR3Files");
    }

    /// <summary>
    /// Saves report to a file.
    /// </summary>
    /// <param name="report">The report to save.</param>
    /// <param name="filename">Output file name.</param>
    public override void SaveReport(Report report, string filename)
    {
      // Must be set before writing, because every write method reads the report through
      // this.Report.
      this.Report = report;

      // Number formatting follows the current culture. Switching to the invariant culture keeps
      // decimal points as dots whatever the user's locale is; for example, 1.5 would otherwise
      // become "1,5" under some locales.
      CultureInfo saveCulture = Thread.CurrentThread.CurrentCulture;
      Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
      try
      {
        // FileMode.Create replaces any existing file. The using block disposes the writer after
        // WriteReport, which writes out the buffered text. If an exception is thrown, the file may
        // be left partly written.
        using (swFR3 = new StreamWriter(new FileStream(filename, FileMode.Create)))
        {
          WriteReport();
        }
      }
      finally
      {
        // The previous culture is restored in finally, so an export that fails does not leave the
        // thread in the invariant culture.
        Thread.CurrentThread.CurrentCulture = saveCulture;
      }
    }

    #endregion // Public Methods
  }
}
