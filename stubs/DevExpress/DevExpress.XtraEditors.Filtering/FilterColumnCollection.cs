// Stands in for DevExpress.XtraEditors.Filtering.FilterColumnCollection (DevExpress.XtraEditors): a component's filter columns; fields are shown by their captions.
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.XtraEditors.Filtering {
	public class FilterColumnCollection : Collection<FilterColumn>, IDisplayCriteriaGeneratorNamesSourcePathed {
		string IDisplayCriteriaGeneratorNamesSourcePathed.GetDisplayPropertyName(OperandProperty property, string fullPath) {
			FilterColumn column = this.FirstOrDefault(x => x.FieldName == fullPath);
			return column == null ? null : column.ColumnCaption;
		}
	}
}
