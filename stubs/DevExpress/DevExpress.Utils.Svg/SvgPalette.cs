// Stands in for DevExpress.Utils.Svg.SvgPalette (DevExpress.Data): a set of colors a vector skin paints with.
namespace DevExpress.Utils.Svg {
	/// <summary>
	/// This stub holds no colors, unlike the DevExpress palette.
	/// </summary>
	public class SvgPalette {
	}
}
