// Stands in for DevExpress.Utils.CloneHelper (DevExpress.Utils).
using System;
using DevExpress.Utils.Base;

namespace DevExpress.Utils {
	public static class CloneHelper {
		public static TValue CloneValue<TOwner, TValue>(TOwner owner, Func<TOwner, TValue> selector) where TValue : CloneableObject<TValue> {
			var value = selector(owner);
			return value != null ? value.Clone() : null;
		}
	}
}
