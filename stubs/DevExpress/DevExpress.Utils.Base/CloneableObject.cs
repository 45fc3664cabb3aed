// Stands in for DevExpress.Utils.Base.CloneableObject<T> (DevExpress.Utils).
using System;

namespace DevExpress.Utils.Base {
	public abstract class CloneableObject<T> : ICloneable where T : class {
		public T Clone() {
			return CloneCore();
		}
		object ICloneable.Clone() {
			return Clone();
		}
		public override bool Equals(object obj) {
			var other = obj as T;
			return other != null && (object.ReferenceEquals(this, other) || EqualsTo(other));
		}
		protected abstract T CloneCore();
		protected abstract bool EqualsTo(T other);
	}
}
