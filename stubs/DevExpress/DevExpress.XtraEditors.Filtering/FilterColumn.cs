// Stands in for DevExpress.XtraEditors.Filtering.FilterColumn (DevExpress.XtraEditors): a field that a filter can use and its caption.
namespace DevExpress.XtraEditors.Filtering {
	public class FilterColumn {
		public FilterColumn(string fieldName, string columnCaption) {
			FieldName = fieldName;
			ColumnCaption = columnCaption;
		}
		public string FieldName { get; private set; }
		public string ColumnCaption { get; private set; }
	}
}
