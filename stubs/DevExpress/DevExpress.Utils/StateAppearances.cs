// Stands in for DevExpress.Utils.StateAppearances (DevExpress.Utils).
namespace DevExpress.Utils {
	public class StateAppearances : IAppearanceOwner {
		AppearanceObject normal, hovered, pressed;
		public StateAppearances(IAppearanceOwner owner) {
		}
		public AppearanceObject Normal { get { return normal ?? (normal = CreateAppearanceCore()); } }
		public AppearanceObject Hovered { get { return hovered ?? (hovered = CreateAppearanceCore()); } }
		public AppearanceObject Pressed { get { return pressed ?? (pressed = CreateAppearanceCore()); } }
		protected virtual AppearanceObject CreateAppearanceCore() {
			return new AppearanceObject(this, true);
		}
	}
}
