// Stands in for DevExpress.Utils.AppearanceObject (DevExpress.Utils).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils {
	public class AppearanceObject {
		AppearanceOptions options;
		Font font;
		Color foreColor = Color.Empty;
		Color backColor = Color.Empty;
		public AppearanceObject()
			: this(null, false) {
		}
		public AppearanceObject(IAppearanceOwner owner, bool reserved) {
		}
		public AppearanceOptions Options {
			get {
				if(options == null)
					options = CreateOptions();
				return options;
			}
		}
		public Font Font {
			get { return font ?? Control.DefaultFont; }
			set {
				if(object.Equals(font, value))
					return;
				font = value == null ? null : CheckFont(value);
				Options.UseFont = font != null;
				OnSizeChanged();
				OnChanged();
			}
		}
		public Color ForeColor {
			get { return foreColor; }
			set {
				if(foreColor == value)
					return;
				foreColor = value;
				Options.UseForeColor = !value.IsEmpty;
				OnPaintChanged();
				OnChanged();
			}
		}
		public Color BackColor {
			get { return backColor; }
			set {
				if(backColor == value)
					return;
				backColor = value;
				Options.UseBackColor = !value.IsEmpty;
				OnPaintChanged();
				OnChanged();
			}
		}
		public event EventHandler Changed;
		protected virtual AppearanceOptions CreateOptions() {
			return new AppearanceOptions();
		}
		protected virtual Font CheckFont(Font font) {
			return font;
		}
		protected virtual void OnPaintChanged() {
		}
		protected virtual void OnSizeChanged() {
		}
		protected virtual void OnChanged() {
			if(Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}
}
