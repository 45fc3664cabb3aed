using System.Text.RegularExpressions;

namespace DevExpress.Utils.Design {
	internal sealed class SkinNameRegex : Regex {
		public SkinNameRegex()
			: base(@"^Skin/(?<skin>.+)$") {
		}
		public string ParseSkin(string value) {
			var match = Match(value);
			return match.Success ? match.Groups["skin"].Value : null;
		}
	}
}
