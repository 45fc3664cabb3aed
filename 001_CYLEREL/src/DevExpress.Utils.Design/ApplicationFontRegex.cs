using System.Text.RegularExpressions;
using DevExpress.Utils.Design.Extensions;

namespace DevExpress.Utils.Design {
	internal sealed class ApplicationFontRegex : Regex {
		public ApplicationFontRegex()
			: base(@"^(?<family>[^;]+);(?<size>\d+(\.\d+)?)$") {
		}
		public ApplicationFont ParseFont(string value) {
			var match = Match(value);
			if(!match.Success)
				return null;
			return new ApplicationFont(match.Groups["family"].Value, match.Groups["size"].Value.ToSingle(0));
		}
	}
}
