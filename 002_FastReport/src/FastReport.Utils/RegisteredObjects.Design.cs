using FastReport.Dialog;

namespace FastReport.Utils
{
    public static partial class RegisteredObjects
    {
        static RegisteredObjects()
        {
            Objects.Add(new ObjectInfo(typeof(ReportPage), 135));
            Objects.Add(new ObjectInfo(typeof(DialogPage), 136));
            Objects.Add(new ObjectInfo(typeof(TextObject), 102));
            Objects.Add(new ObjectInfo(typeof(PictureObject), 103));
            Objects.Add(new ObjectInfo(typeof(LineObject), 105));
            Objects.Add(new ObjectInfo(typeof(ShapeObject), 108));
            Objects.Add(new ObjectInfo(typeof(CheckBoxObject), 124));
            Objects.Add(new ObjectInfo(typeof(Barcode.BarcodeObject), 123));
            Objects.Add(new ObjectInfo(typeof(Matrix.MatrixObject), 142));
            Objects.Add(new ObjectInfo(typeof(AdvMatrix.AdvMatrixObject), 143));
            Objects.Add(new ObjectInfo(typeof(MSChart.MSChartObject), 125));
            Objects.Add(new ObjectInfo(typeof(MSChart.SparklineObject), 130));
            Objects.Add(new ObjectInfo(typeof(Gauge.Linear.LinearGauge), 140));
            Objects.Add(new ObjectInfo(typeof(Gauge.Radial.RadialGauge), 141));
            Objects.Add(new ObjectInfo(typeof(Gauge.Simple.SimpleGauge), 146));
            Objects.Add(new ObjectInfo(typeof(Gauge.Simple.Progress.SimpleProgressGauge), 147));
            Objects.Add(new ObjectInfo(typeof(Map.MapObject), 153));
            Objects.Add(new ObjectInfo(typeof(SVG.SVGObject), 249));
            Objects.Add(new ObjectInfo(typeof(RichObject), 126));
            Objects.Add(new ObjectInfo(typeof(Table.TableObject), 127));
            Objects.Add(new ObjectInfo(typeof(SubreportObject), 104));
            Objects.Add(new ObjectInfo(typeof(ZipCodeObject), 129));
            Objects.Add(new ObjectInfo(typeof(CellularTextObject), 121));
            Objects.Add(new ObjectInfo(typeof(PolyLineObject), 253));
            Objects.Add(new ObjectInfo(typeof(PolygonObject), 254));
            Objects.Add(new ObjectInfo(typeof(ButtonControl), 115));
            Objects.Add(new ObjectInfo(typeof(TextBoxControl), 113));
            Objects.Add(new ObjectInfo(typeof(LabelControl), 112));
            Objects.Add(new ObjectInfo(typeof(CheckBoxControl), 116));
            Objects.Add(new ObjectInfo(typeof(RadioButtonControl), 117));
            Objects.Add(new ObjectInfo(typeof(ComboBoxControl), 119));
            Objects.Add(new ObjectInfo(typeof(ListBoxControl), 118));
            Objects.Add(new ObjectInfo(typeof(CheckedListBoxControl), 148));
            Objects.Add(new ObjectInfo(typeof(DateTimePickerControl), 120));
            Objects.Add(new ObjectInfo(typeof(NumericUpDownControl), 150));
            Objects.Add(new ObjectInfo(typeof(GroupBoxControl), 114));
            Objects.Add(new ObjectInfo(typeof(PanelControl), 144));
            Objects.Add(new ObjectInfo(typeof(PictureBoxControl), 103));
            Objects.Add(new ObjectInfo(typeof(RichTextBoxControl), 126));
            Objects.Add(new ObjectInfo(typeof(ListViewControl), 145));
            Objects.Add(new ObjectInfo(typeof(TreeViewControl), 146));
            Objects.Add(new ObjectInfo(typeof(GridControl), 122));
        }
    }
}
