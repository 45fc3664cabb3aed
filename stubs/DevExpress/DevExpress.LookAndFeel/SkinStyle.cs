// Stands in for DevExpress.LookAndFeel.SkinStyle (DevExpress.Utils): the names of the skins.
namespace DevExpress.LookAndFeel {
	public static class SkinStyle {
		public const string DevExpress = "DevExpress Style";
		public const string DevExpressDark = "DevExpress Dark Style";
		public const string Office2019Colorful = "Office 2019 Colorful";
		public const string Bezier = "The Bezier";
		public const string Basic = "Basic";
		public const string VisualStudio2013Blue = "Visual Studio 2013 Blue";
		public const string Seven = "Seven Classic";
	}
}
