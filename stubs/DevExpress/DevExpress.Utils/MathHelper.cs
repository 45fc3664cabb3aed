// Stands in for DevExpress.Utils.MathHelper (DevExpress.Utils).
using System;

namespace DevExpress.Utils {
	public static class MathHelper {
		const float Epsilon = 0.0001f;
		public static bool AreEqual(float x, float y) {
			return Math.Abs(x - y) < Epsilon;
		}
	}
}
