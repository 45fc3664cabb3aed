// Stands in for DevExpress.Utils.Svg.ISvgPaletteProvider (DevExpress.Data): the palette an SVG image is painted with.
namespace DevExpress.Utils.Svg {
	public interface ISvgPaletteProvider {
		SvgPalette Palette { get; }
	}
}
