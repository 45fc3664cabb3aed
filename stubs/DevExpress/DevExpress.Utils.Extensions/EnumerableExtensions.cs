// Stands in for DevExpress.Utils.Extensions' sequence helpers (DevExpress.Utils).
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Utils.Extensions {
	public static class EnumerableExtensions {
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action) {
			foreach(T item in source.ToList())
				action(item);
		}
		public static IEnumerable<T> Flatten<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> getChildren) {
			foreach(T item in source) {
				yield return item;
				foreach(T child in getChildren(item).Flatten(getChildren))
					yield return child;
			}
		}
		public static void DoIfValueCreated<T>(this Lazy<T> lazy, Action<T> action) {
			if(lazy.IsValueCreated)
				action(lazy.Value);
		}
		public static System.Drawing.Size Scale(this System.Drawing.Size size, double factor) {
			return new System.Drawing.Size((int)Math.Round(size.Width * factor), (int)Math.Round(size.Height * factor));
		}
	}
}
