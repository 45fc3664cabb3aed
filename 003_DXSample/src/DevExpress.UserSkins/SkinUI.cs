/*
 * Supplies a skin name and description as a two-element string array.
 */
namespace DevExpress.UserSkins {
	public class SkinUI {
		public SkinUI() {
		}
		public string[] SkinInfo1 {
            get {
				// Each read builds a new array, so changing it does not affect later reads.
				return new string[2] {
					"My DevExpress Style", // Skin name
					"my devexpress style." // Skin description
				};
			}
		}
	}
}
