/*
 * Adds a parameter-string request on top of cloneable behavior for settings values. The extension
 * method returns an empty string for a null value instead of throwing.
 */
using DevExpress.Utils.Base;

namespace DevExpress.Utils.Design {
	public abstract class ConfigurationObjectBase<T>
		: CloneableObject<T>
		where T : class
	{
		protected abstract string BuildParams();
		public string RequestParams() {
			return BuildParams();
		}
	}
	public static class ConfigurationObjectExtensions {
		public static string GetParams<T>(this ConfigurationObjectBase<T> @this)
			where T : class {
			if(@this == null)
				return string.Empty;
			return @this.RequestParams();
		}
	}
}
