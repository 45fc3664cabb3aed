// Stands in for DevExpress.Data.Filtering.Helpers.DisplayCriteriaGeneratorPathed (DevExpress.Data): a filter with its fields named by their captions.
namespace DevExpress.Data.Filtering.Helpers {
	public static class DisplayCriteriaGeneratorPathed {
		public static CriteriaOperator Process(IDisplayCriteriaGeneratorNamesSourcePathed namesSource, CriteriaOperator criteria) {
			if(ReferenceEquals(criteria, null))
				return null;
			return criteria.Rename(x => new OperandProperty(namesSource.GetDisplayPropertyName(x, x.PropertyName) ?? x.PropertyName));
		}
	}
}
