/*
 * Gathers all WinForms project options into one cloneable object: skin, palette, font, font
 * behavior, DPI mode, DirectX, touch UI, touch scale and user skins. Every field starts from the
 * shared values in DefaultWinFormsProjectSettings. EqualsTo compares all nine fields. ToString
 * lists every public instance property through reflection. The static defaults class keeps the
 * shared sentinel instances and answers, for each option, whether a given value is its default.
 */
using DevExpress.Utils.Base;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Text;

namespace DevExpress.Utils.Design {
	[DebuggerDisplay("WinFormsProjectSettings")]
	public class WinFormsProjectSettings : CloneableObject<WinFormsProjectSettings> {
		SkinItem skin;
		bool useTouchUI;
		PaletteItem palette;
		ApplicationFont font;
		bool useDirectX;	
		DpiAwarenessMode dpiAwareMode;
		bool registerUserSkins;
		/// <summary>
		/// Defaults to 2. It is compared with MathHelper.AreEqual rather than ==, and the default
		/// check allows a 0.0001 tolerance.
		/// </summary>
		float touchScaleFactor;
		FontBehaviorType fontBehavior;
		/// <summary>
		/// Reference-typed fields receive the shared sentinel instances themselves, not copies.
		/// This lets the identity-based EqualsTo of those sentinel classes recognize an option that
		/// was never changed.
		/// </summary>
		public WinFormsProjectSettings() {
			this.skin = DefaultWinFormsProjectSettings.Skin;
			this.palette = DefaultWinFormsProjectSettings.Palette;
			this.font = DefaultWinFormsProjectSettings.AppFont;
			this.registerUserSkins = DefaultWinFormsProjectSettings.RegisterUserSkins;
			this.fontBehavior = DefaultWinFormsProjectSettings.FontBehavior;
			this.useDirectX = DefaultWinFormsProjectSettings.UseDirectX;
			this.dpiAwareMode = DefaultWinFormsProjectSettings.DpiAwarenessMode;
			this.useTouchUI = DefaultWinFormsProjectSettings.UseTouchUI;
			this.touchScaleFactor = DefaultWinFormsProjectSettings.TouchScaleFactor;
		}
		/// <summary>
		/// None of the setters validate or raise a notification, so any value, including null, is
		/// stored as given.
		/// </summary>
		public SkinItem Skin {
			get { return skin; }
			set {
				this.skin = value;
			}
		}
		public PaletteItem Palette {
			get { return palette; }
			set {
				this.palette = value;
			}
		}
		public bool RegisterUserSkins {
			get { return registerUserSkins; }
			set {
				this.registerUserSkins = value;
			}
		}
		public ApplicationFont Font {
			get { return font; }
			set {
				this.font = value;
			}
		}
		public FontBehaviorType FontBehavior {
			get { return fontBehavior; }
			set {
				this.fontBehavior = value;
			}
		}
		public bool UseDirectX {
			get { return useDirectX; }
			set {
				this.useDirectX = value;
			}
		}
		public DpiAwarenessMode DpiAwarenessMode {
			get { return dpiAwareMode; }
			set {
				this.dpiAwareMode = value;
			}
		}
		public bool UseTouchUI {
			get { return useTouchUI; }
			set { this.useTouchUI = value; }
		}
		public float TouchScaleFactor {
			get { return touchScaleFactor; }
			set { this.touchScaleFactor = value; }
		}
		/// <summary>
		/// Every field takes part. Reference-typed options go through EqualityHelper.AreEqual and
		/// the float through MathHelper.AreEqual instead of plain ==.
		/// </summary>
		protected override bool EqualsTo(WinFormsProjectSettings other) {
			return EqualityHelper.AreEqual(this.skin, other.skin) &&
				EqualityHelper.AreEqual(this.palette, other.palette) &&
				this.registerUserSkins == other.registerUserSkins &&
				EqualityHelper.AreEqual(this.font, other.font) &&
				EqualityHelper.AreEqual(this.fontBehavior, other.fontBehavior) &&
				this.useDirectX == other.useDirectX &&
				this.useTouchUI == other.useTouchUI &&
				EqualityHelper.AreEqual(this.dpiAwareMode, other.dpiAwareMode) &&
				MathHelper.AreEqual(this.touchScaleFactor, other.touchScaleFactor);
		}
		/// <summary>
		/// Starts from a fresh default instance, then Assign overwrites every field from this one.
		/// </summary>
		protected override WinFormsProjectSettings CloneCore() {
			var result = new WinFormsProjectSettings();
			result.Assign(this);
			return result;
		}
		/// <summary>
		/// The booleans, the float and the DPI mode are copied directly, so the clone shares the
		/// same DPI mode object. Skin, font, font behavior and palette go through
		/// CloneHelper.CloneValue instead.
		/// </summary>
		void Assign(WinFormsProjectSettings other) {
			this.useDirectX = other.useDirectX;
			this.useTouchUI = other.useTouchUI;
			this.registerUserSkins = other.registerUserSkins;
			this.dpiAwareMode = other.dpiAwareMode;
			this.touchScaleFactor = other.touchScaleFactor;
			this.skin = CloneHelper.CloneValue(other, x => x.skin);
			this.font = CloneHelper.CloneValue(other, x => x.font);
			this.fontBehavior = CloneHelper.CloneValue(other, x => x.fontBehavior);
			this.palette = CloneHelper.CloneValue(other, x => x.palette);
		}
		public override string ToString() {
			var sb = new StringBuilder();
			// Reflection picks up every public instance property, so a new property appears in the
			// output without edits. GetProperties does not guarantee an order. Each entry looks
			// like "UseDirectX:False;", and a null value prints as "null".
			var pis = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			foreach(var pi in pis) {
				var value = pi.GetValue(this, null);
				sb.AppendFormat("{0}:{1};", pi.Name, value != null ? value.ToString() : "null");
			}
			return sb.ToString();
		}
		public static WinFormsProjectSettings CreateDefaultSettings() {
			return new WinFormsProjectSettings();
		}
	}
	/// <summary>
	/// Holds the shared default instances that fresh settings start with, plus checks telling
	/// whether a value equals the default for one option.
	/// </summary>
	internal static class DefaultWinFormsProjectSettings {
		public static readonly DefaultSkinItem Skin = new DefaultSkinItem();
		public static readonly DefaultPaletteItem Palette = new DefaultPaletteItem();
		public static readonly DefaultApplicationFont AppFont = new DefaultApplicationFont();
		public static readonly DefaultFontBehaviorType FontBehavior = new DefaultFontBehaviorType();
		public static readonly CustomFontBehaviorType CustomFontBehavior = new CustomFontBehaviorType();
		public static readonly DefaultDpiAwarenessMode DpiAwarenessMode = new DefaultDpiAwarenessMode();
		public static readonly bool UseDirectX = false;
		public static readonly bool UseTouchUI = false;
		public static readonly bool RegisterUserSkins = false;
		/// <summary>
		/// IsDefaultTouchScaleFactor accepts values within 0.0001 of this. For example, 2.00005
		/// counts as default, while 2.001 does not.
		/// </summary>
		public static readonly float TouchScaleFactor = 2f;
		/// <summary>
		/// Compares with the name of the default skin item's container, not with its "(Default)"
		/// display text.
		/// </summary>
		public static bool IsDefaultSkin(string skinName) {
			return EqualityHelper.AreEqual(skinName, Skin.Name);
		}
		public static bool IsDefaultPalette(string paletteName) {
			// Checks against the skin library's default palette name, not the "(Default)" name
			// used by DefaultPaletteItem.
			return EqualityHelper.AreEqual(paletteName, DevExpress.Skins.Skin.DefaultSkinPaletteName);
		}
		public static bool IsDefaultFont(ApplicationFont font) {
			return IsDefaultFont(font.Family, font.Size);
		}
		/// <summary>
		/// Both the family and the size must match the FontUtils defaults. The size uses
		/// MathHelper.AreEqual instead of exact float equality.
		/// </summary>
		public static bool IsDefaultFont(string family, float fontSz) {
			return EqualityHelper.AreEqual(family, FontUtils.GetDefaultFontFamily()) && MathHelper.AreEqual(fontSz, FontUtils.GetDefaultFontSize());
		}
		public static bool IsDefaultFont(Font font) {
			return IsDefaultFont(font.FontFamily.Name, font.Size);
		}
		public static bool IsDefaultFontBehavior(FontBehaviorType fontBehavior) {
			return FontBehavior.Equals(fontBehavior);
		}
		public static bool IsCustomFontBehavior(FontBehaviorType fontBehavior) {
			return CustomFontBehavior.Equals(fontBehavior);
		}
		/// <summary>
		/// A default font maps to the shared Default behavior sentinel, and any other font maps to
		/// the shared Custom sentinel.
		/// </summary>
		public static FontBehaviorType GetDefaultBehavior(ApplicationFont font) {
			if(IsDefaultFont(font)) {
				return FontBehavior;
			}
			return CustomFontBehavior;
		}
		/// <summary>
		/// Takes a flag rather than a mode: false counts as default and true does not.
		/// </summary>
		public static bool IsDefaultDpiAwarenessMode(bool value) {
			if(value == true)
				return false;
			return true;
		}
		public static bool IsDefaultUseDirectX(bool value) {
			return value == UseDirectX;
		}
		public static bool IsDefaultUseTouchUI(bool value) {
			return value == UseTouchUI;
		}
		public static bool IsDefaultRegisterUserSkins(bool value) {
			return value == RegisterUserSkins;
		}
		public static bool IsDefaultTouchScaleFactor(float value) {
			return Math.Abs(value - TouchScaleFactor) <= 0.0001;
		}
	}
}
