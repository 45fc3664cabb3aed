// Stands in for DevExpress.Skins.SkinContainer (DevExpress.Utils).
namespace DevExpress.Skins {
	public class SkinContainer {
		public SkinContainer(string skinName, Skin commonSkin) {
			SkinName = skinName;
			CommonSkin = commonSkin;
		}
		public string SkinName { get; private set; }
		public Skin CommonSkin { get; private set; }
	}
}
