// Stands in for DevExpress.Data.Filtering.Helpers.IDisplayCriteriaGeneratorNamesSourcePathed (DevExpress.Data): the captions a filter's fields are shown by.
namespace DevExpress.Data.Filtering.Helpers {
	public interface IDisplayCriteriaGeneratorNamesSourcePathed {
		string GetDisplayPropertyName(OperandProperty property, string fullPath);
	}
}
