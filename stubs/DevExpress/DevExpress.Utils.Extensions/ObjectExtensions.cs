// Stands in for DevExpress.Utils.Extensions' object helpers (DevExpress.Utils).
using System;
using System.Collections.Generic;

namespace DevExpress.Utils.Extensions {
	public static class ObjectExtensions {
		public static TResult GetValueSafe<T, TResult>(this T @this, Func<T, TResult> getValue, TResult defaultValue) {
			try {
				return getValue(@this);
			} catch(ArgumentException) {
				return defaultValue;
			} catch(FormatException) {
				return defaultValue;
			} catch(OverflowException) {
				return defaultValue;
			}
		}
		public static IEnumerable<T> Yield<T>(this T @this) {
			yield return @this;
		}
	}
}
