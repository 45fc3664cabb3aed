// Stands in for DevExpress.Utils.AppearanceObject (DevExpress.Utils).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Serializing;

namespace DevExpress.Utils {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AppearanceObject {
		AppearanceOptions options;
		TextOptions textOptions;
		Font font;
		Color foreColor = Color.Empty;
		Color backColor = Color.Empty;
		int lockUpdate;
		public AppearanceObject()
			: this(null, false) {
		}
		public AppearanceObject(IAppearanceOwner owner, bool reserved) {
		}
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public AppearanceOptions Options {
			get {
				if(options == null) {
					options = CreateOptions();
					options.Changed += (s, e) => OnChanged();
				}
				return options;
			}
		}
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public TextOptions TextOptions {
			get {
				if(textOptions == null) {
					textOptions = new TextOptions();
					textOptions.Changed += (s, e) => OnChanged();
				}
				return textOptions;
			}
		}
		[XtraSerializableProperty]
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
		[XtraSerializableProperty]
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
		[XtraSerializableProperty]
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
		public virtual void Reset() {
			lockUpdate++;
			font = null;
			foreColor = backColor = Color.Empty;
			Options.UseFont = Options.UseForeColor = Options.UseBackColor = Options.UseTextOptions = false;
			TextOptions.VAlignment = VertAlignment.Default;
			lockUpdate--;
			OnChanged();
		}
		public virtual void Assign(AppearanceObject source) {
			if(source == null)
				return;
			lockUpdate++;
			font = source.font;
			foreColor = source.foreColor;
			backColor = source.backColor;
			Options.UseFont = source.Options.UseFont;
			Options.UseForeColor = source.Options.UseForeColor;
			Options.UseBackColor = source.Options.UseBackColor;
			Options.UseTextOptions = source.Options.UseTextOptions;
			TextOptions.VAlignment = source.TextOptions.VAlignment;
			lockUpdate--;
			OnChanged();
		}
		public override string ToString() {
			return (foreColor.IsEmpty ? string.Empty : foreColor.Name) + (backColor.IsEmpty ? string.Empty : " on " + backColor.Name) + (font == null ? string.Empty : " " + font.Name);
		}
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
			if(lockUpdate == 0 && Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}
}
