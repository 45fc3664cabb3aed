using FastReport.Dialog;

namespace FastReport.Import
{
    /// <summary>
    /// Creates the pages, bands, objects and styles of an imported report.
    /// </summary>
    public static class ComponentsFactory
    {
        private static T Create<T>(string name, Base parent) where T : Base, new()
        {
            T obj = new T();
            obj.Parent = parent;
            Report report = parent is Report ? (Report)parent : parent.Report;
            if (report == null || report.FindObject(name) == null)
                obj.Name = name;
            else
                obj.CreateUniqueName();
            return obj;
        }

        private static T CreateBand<T>(Base parent) where T : BandBase, new()
        {
            T band = new T();
            band.Parent = parent;
            band.CreateUniqueName();
            return band;
        }

        /// <summary>
        /// Creates a TextObject with the given name in the parent.
        /// </summary>
        public static FastReport.TextObject CreateTextObject(string name, Base parent)
        {
            return Create<FastReport.TextObject>(name, parent);
        }

        /// <summary>
        /// Creates a PictureObject with the given name in the parent.
        /// </summary>
        public static FastReport.PictureObject CreatePictureObject(string name, Base parent)
        {
            return Create<FastReport.PictureObject>(name, parent);
        }

        /// <summary>
        /// Creates a LineObject with the given name in the parent.
        /// </summary>
        public static FastReport.LineObject CreateLineObject(string name, Base parent)
        {
            return Create<FastReport.LineObject>(name, parent);
        }

        /// <summary>
        /// Creates a ShapeObject with the given name in the parent.
        /// </summary>
        public static FastReport.ShapeObject CreateShapeObject(string name, Base parent)
        {
            return Create<FastReport.ShapeObject>(name, parent);
        }

        /// <summary>
        /// Creates a RichObject with the given name in the parent.
        /// </summary>
        public static FastReport.RichObject CreateRichObject(string name, Base parent)
        {
            return Create<FastReport.RichObject>(name, parent);
        }

        /// <summary>
        /// Creates a CheckBoxObject with the given name in the parent.
        /// </summary>
        public static FastReport.CheckBoxObject CreateCheckBoxObject(string name, Base parent)
        {
            return Create<FastReport.CheckBoxObject>(name, parent);
        }

        /// <summary>
        /// Creates a SubreportObject with the given name in the parent.
        /// </summary>
        public static FastReport.SubreportObject CreateSubreportObject(string name, Base parent)
        {
            return Create<FastReport.SubreportObject>(name, parent);
        }

        /// <summary>
        /// Creates a ZipCodeObject with the given name in the parent.
        /// </summary>
        public static FastReport.ZipCodeObject CreateZipCodeObject(string name, Base parent)
        {
            return Create<FastReport.ZipCodeObject>(name, parent);
        }

        /// <summary>
        /// Creates a CellularTextObject with the given name in the parent.
        /// </summary>
        public static FastReport.CellularTextObject CreateCellularTextObject(string name, Base parent)
        {
            return Create<FastReport.CellularTextObject>(name, parent);
        }

        /// <summary>
        /// Creates a TableObject with the given name in the parent.
        /// </summary>
        public static FastReport.Table.TableObject CreateTableObject(string name, Base parent)
        {
            return Create<FastReport.Table.TableObject>(name, parent);
        }

        /// <summary>
        /// Creates a BarcodeObject with the given name in the parent.
        /// </summary>
        public static FastReport.Barcode.BarcodeObject CreateBarcodeObject(string name, Base parent)
        {
            return Create<FastReport.Barcode.BarcodeObject>(name, parent);
        }

        /// <summary>
        /// Creates a MatrixObject with the given name in the parent.
        /// </summary>
        public static FastReport.Matrix.MatrixObject CreateMatrixObject(string name, Base parent)
        {
            return Create<FastReport.Matrix.MatrixObject>(name, parent);
        }

        /// <summary>
        /// Creates a MSChartObject with the given name in the parent.
        /// </summary>
        public static FastReport.MSChart.MSChartObject CreateMSChartObject(string name, Base parent)
        {
            return Create<FastReport.MSChart.MSChartObject>(name, parent);
        }

        /// <summary>
        /// Creates a SparklineObject with the given name in the parent.
        /// </summary>
        public static FastReport.MSChart.SparklineObject CreateSparklineObject(string name, Base parent)
        {
            return Create<FastReport.MSChart.SparklineObject>(name, parent);
        }

        /// <summary>
        /// Creates a MapObject with the given name in the parent.
        /// </summary>
        public static FastReport.Map.MapObject CreateMapObject(string name, Base parent)
        {
            return Create<FastReport.Map.MapObject>(name, parent);
        }

        /// <summary>
        /// Creates a SVGObject with the given name in the parent.
        /// </summary>
        public static FastReport.SVG.SVGObject CreateSVGObject(string name, Base parent)
        {
            return Create<FastReport.SVG.SVGObject>(name, parent);
        }

        /// <summary>
        /// Creates a RadialGauge with the given name in the parent.
        /// </summary>
        public static FastReport.Gauge.Radial.RadialGauge CreateRadialGauge(string name, Base parent)
        {
            return Create<FastReport.Gauge.Radial.RadialGauge>(name, parent);
        }

        /// <summary>
        /// Creates a SimpleGauge with the given name in the parent.
        /// </summary>
        public static FastReport.Gauge.Simple.SimpleGauge CreateSimpleGauge(string name, Base parent)
        {
            return Create<FastReport.Gauge.Simple.SimpleGauge>(name, parent);
        }

        /// <summary>
        /// Creates a SimpleProgressGauge with the given name in the parent.
        /// </summary>
        public static FastReport.Gauge.Simple.Progress.SimpleProgressGauge CreateSimpleProgressGauge(string name, Base parent)
        {
            return Create<FastReport.Gauge.Simple.Progress.SimpleProgressGauge>(name, parent);
        }

        /// <summary>
        /// Creates a TextBoxControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.TextBoxControl CreateTextBoxControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.TextBoxControl>(name, parent);
        }

        /// <summary>
        /// Creates a LabelControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.LabelControl CreateLabelControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.LabelControl>(name, parent);
        }

        /// <summary>
        /// Creates a RadioButtonControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.RadioButtonControl CreateRadioButtonControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.RadioButtonControl>(name, parent);
        }

        /// <summary>
        /// Creates a DateTimePickerControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.DateTimePickerControl CreateDateTimePickerControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.DateTimePickerControl>(name, parent);
        }

        /// <summary>
        /// Creates a GridControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.GridControl CreateGridControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.GridControl>(name, parent);
        }

        /// <summary>
        /// Creates a GroupBoxControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.GroupBoxControl CreateGroupBoxControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.GroupBoxControl>(name, parent);
        }

        /// <summary>
        /// Creates a ButtonControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.ButtonControl CreateButtonControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.ButtonControl>(name, parent);
        }

        /// <summary>
        /// Creates a CheckBoxControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.CheckBoxControl CreateCheckBoxControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.CheckBoxControl>(name, parent);
        }

        /// <summary>
        /// Creates a ListBoxControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.ListBoxControl CreateListBoxControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.ListBoxControl>(name, parent);
        }

        /// <summary>
        /// Creates a CheckedListBoxControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.CheckedListBoxControl CreateCheckedListBoxControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.CheckedListBoxControl>(name, parent);
        }

        /// <summary>
        /// Creates a PanelControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.PanelControl CreatePanelControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.PanelControl>(name, parent);
        }

        /// <summary>
        /// Creates a ComboBoxControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.ComboBoxControl CreateComboBoxControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.ComboBoxControl>(name, parent);
        }

        /// <summary>
        /// Creates a NumericUpDownControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.NumericUpDownControl CreateNumericUpDownControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.NumericUpDownControl>(name, parent);
        }

        /// <summary>
        /// Creates a PictureBoxControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.PictureBoxControl CreatePictureBoxControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.PictureBoxControl>(name, parent);
        }

        /// <summary>
        /// Creates a ListViewControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.ListViewControl CreateListViewControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.ListViewControl>(name, parent);
        }

        /// <summary>
        /// Creates a RichTextBoxControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.RichTextBoxControl CreateRichTextBoxControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.RichTextBoxControl>(name, parent);
        }

        /// <summary>
        /// Creates a TreeViewControl with the given name in the parent.
        /// </summary>
        public static FastReport.Dialog.TreeViewControl CreateTreeViewControl(string name, Base parent)
        {
            return Create<FastReport.Dialog.TreeViewControl>(name, parent);
        }

        /// <summary>
        /// Creates a ReportTitleBand in the parent.
        /// </summary>
        public static ReportTitleBand CreateReportTitleBand(ReportPage parent)
        {
            return CreateBand<ReportTitleBand>(parent);
        }

        /// <summary>
        /// Creates a ReportSummaryBand in the parent.
        /// </summary>
        public static ReportSummaryBand CreateReportSummaryBand(ReportPage parent)
        {
            return CreateBand<ReportSummaryBand>(parent);
        }

        /// <summary>
        /// Creates a PageHeaderBand in the parent.
        /// </summary>
        public static PageHeaderBand CreatePageHeaderBand(ReportPage parent)
        {
            return CreateBand<PageHeaderBand>(parent);
        }

        /// <summary>
        /// Creates a PageFooterBand in the parent.
        /// </summary>
        public static PageFooterBand CreatePageFooterBand(ReportPage parent)
        {
            return CreateBand<PageFooterBand>(parent);
        }

        /// <summary>
        /// Creates a ColumnHeaderBand in the parent.
        /// </summary>
        public static ColumnHeaderBand CreateColumnHeaderBand(ReportPage parent)
        {
            return CreateBand<ColumnHeaderBand>(parent);
        }

        /// <summary>
        /// Creates a ColumnFooterBand in the parent.
        /// </summary>
        public static ColumnFooterBand CreateColumnFooterBand(ReportPage parent)
        {
            return CreateBand<ColumnFooterBand>(parent);
        }

        /// <summary>
        /// Creates a OverlayBand in the parent.
        /// </summary>
        public static OverlayBand CreateOverlayBand(ReportPage parent)
        {
            return CreateBand<OverlayBand>(parent);
        }

        /// <summary>
        /// Creates a DataBand in the parent.
        /// </summary>
        public static DataBand CreateDataBand(Base parent)
        {
            return CreateBand<DataBand>(parent);
        }

        /// <summary>
        /// Creates a GroupHeaderBand in the parent.
        /// </summary>
        public static GroupHeaderBand CreateGroupHeaderBand(ReportPage parent)
        {
            return CreateBand<GroupHeaderBand>(parent);
        }

        /// <summary>
        /// Creates a child band of the band.
        /// </summary>
        public static ChildBand CreateChildBand(BandBase parent)
        {
            ChildBand band = new ChildBand();
            parent.Child = band;
            band.CreateUniqueName();
            return band;
        }

        /// <summary>
        /// Creates the header of a data band.
        /// </summary>
        public static DataHeaderBand CreateDataHeaderBand(DataBand parent)
        {
            DataHeaderBand band = new DataHeaderBand();
            parent.Header = band;
            band.CreateUniqueName();
            return band;
        }

        /// <summary>
        /// Creates the footer of a data band.
        /// </summary>
        public static DataFooterBand CreateDataFooterBand(DataBand parent)
        {
            DataFooterBand band = new DataFooterBand();
            parent.Footer = band;
            band.CreateUniqueName();
            return band;
        }

        /// <summary>
        /// Creates the footer of a group.
        /// </summary>
        public static GroupFooterBand CreateGroupFooterBand(GroupHeaderBand parent)
        {
            GroupFooterBand band = new GroupFooterBand();
            parent.GroupFooter = band;
            band.CreateUniqueName();
            return band;
        }

        /// <summary>
        /// Creates a report page with a unique name.
        /// </summary>
        public static ReportPage CreateReportPage(Report report)
        {
            ReportPage page = new ReportPage();
            page.Parent = report;
            page.CreateUniqueName();
            return page;
        }

        /// <summary>
        /// Creates a report page with the given name.
        /// </summary>
        public static ReportPage CreateReportPage(string name, Report report)
        {
            return Create<ReportPage>(name, report);
        }

        /// <summary>
        /// Creates a dialog page.
        /// </summary>
        public static DialogPage CreateDialogPage(Report report)
        {
            DialogPage page = new DialogPage();
            page.Parent = report;
            page.CreateUniqueName();
            return page;
        }

        /// <summary>
        /// Creates a style with the given name in the report's styles.
        /// </summary>
        public static Style CreateStyle(string name, Report report)
        {
            Style style = new Style();
            style.Name = name;
            report.Styles.Add(style);
            return style;
        }
    }
}
