/*
 * Turns a filtered component's row criteria into text for design-time display, preferring
 * localized display names where the component provides them.
 */
namespace DevExpress.Utils.Design {
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using DevExpress.Data.Filtering;
	using DevExpress.Data.Filtering.Helpers;
	using DevExpress.Utils.Serializing;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Filtering;

	public class FilterTypeConverter : TypeConverter {
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if(context != null && destinationType == typeof(string)) {
				IFilteredComponentBase fcb = context.Instance as IFilteredComponentBase;
				if(fcb != null)
				{
					IFilteredComponent fc = fcb as IFilteredComponent;
					if(fc != null)
					{
						// Only a column collection that supports pathed display names allows the
						// friendlier form; otherwise, or when processing yields null, the raw
						// criteria string is returned.
						IDisplayCriteriaGeneratorNamesSourcePathed n = fc.CreateFilterColumnCollection() as IDisplayCriteriaGeneratorNamesSourcePathed;
						if(n != null)
						{
							CriteriaOperator o = DisplayCriteriaGeneratorPathed.Process(n, fcb.RowCriteria);
							if(!ReferenceEquals(o, null)) {
								return LocalaizableCriteriaToStringProcessor.Process(Localizer.Active, o);
							}
						}
					}
					return CriteriaOperator.ToString(fcb.RowCriteria);
				}
			}
			// Other destination types or instances use the default conversion.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
