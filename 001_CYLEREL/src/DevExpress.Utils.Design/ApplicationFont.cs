/*
 * Holds a font choice as a family name plus a point size and builds a System.Drawing.Font from it
 * on demand. IsFontValid builds a real font to check the family. EqualsTo, cloning and the
 * parameter string all read the same two read-only fields.
 */
using DevExpress.Utils.Design.Extensions;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;

namespace DevExpress.Utils.Design {
	[DebuggerDisplay("ApplicationFont(Family={Family},Size={Size})")]
	public class ApplicationFont : ConfigurationObjectBase<ApplicationFont> {
		readonly string family;
		readonly float size;
		public ApplicationFont(string family, float size) {
			this.family = family;
			this.size = size;
		}
		public Font CreateNativeFont() {
			return new Font(family, size);
		}
		public bool IsFontValid() {
			bool result = false;
			Font font = null;
			try {
				font = CreateNativeFont();
				// The Font constructor may substitute another family for an unknown name instead
				// of failing, so the name comparison catches that. For example, "NoSuchFont" gives
				// a font whose FontFamily.Name differs, and the result is false.
				result = font != null && string.Equals(font.FontFamily.Name, family, StringComparison.InvariantCultureIgnoreCase);
			} catch {
			} finally {
				// Disposing in finally releases the font even when the name check throws. Any
				// exception leaves the result false.
				if(font != null)
					font.Dispose();
			}
			return result;
		}
		public static ApplicationFont Create(Font font) {
			return new ApplicationFont(font.Name, font.Size);
		}
		protected override bool EqualsTo(ApplicationFont other) {
			return string.Equals(family, other.family, StringComparison.OrdinalIgnoreCase) && MathHelper.AreEqual(size, other.size);
		}
		protected override ApplicationFont CloneCore() {
			return new ApplicationFont(family, size);
		}
		protected override string BuildParams() {
			// The parameter string joins the two values with ';' through ConvertToString, while
			// ToString uses '~' and the invariant culture, so the two formats differ.
			return Family + ";" + Size.ConvertToString();
		}
		public override string ToString() {
			return family + "~" + size.ToString(CultureInfo.InvariantCulture);
		}
		public float Size { get { return size; } }
		public string Family { get { return family; } }
	}
}
