namespace DevExpress.Utils.Design {
	internal static class FontBehaviorTypeHelper {
		public static bool AreEqual(FontBehaviorType x, FontBehaviorType y) {
			if(object.ReferenceEquals(x, y))
				return true;
			return x != null && y != null && x.GetType() == y.GetType() && x.Behavior == y.Behavior;
		}
	}
}
