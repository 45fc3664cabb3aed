// Stands in for DevExpress.Utils.Extensions' service provider helpers (DevExpress.Utils).
using System;
using System.Threading;

namespace DevExpress.Utils.Extensions {
	public static class ServiceProviderExtensions {
		public static T GetService<T>(this IServiceProvider @this) where T : class {
			return @this == null ? null : @this.GetService(typeof(T)) as T;
		}
		public static void BeginInvoke<T>(this IServiceProvider @this, Action<T> action, T state) {
			var context = SynchronizationContext.Current;
			if(context == null)
				action(state);
			else
				context.Post(x => action((T)x), state);
		}
	}
}
