// Stands in for DevExpress.Utils.About.UAlgo (DevExpress.Utils): DevExpress's usage telemetry; here it records nothing outside the process.
namespace DevExpress.Utils.About {
	public class UAlgo {
		public static readonly UAlgo Default = new UAlgo();
		public void DoEvent(byte product, byte module, string message) {
		}
	}
}
