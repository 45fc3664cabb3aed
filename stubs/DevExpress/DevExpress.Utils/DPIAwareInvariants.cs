// Stands in for DevExpress.Utils.DPIAwareInvariants (DevExpress.Utils): the DPI images are drawn for by default.
namespace DevExpress.Utils {
	public static class DPIAwareInvariants {
		public const int DefaultDPI = 96;
	}
}
