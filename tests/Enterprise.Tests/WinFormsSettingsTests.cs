using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DesignTimeHost;
using DevExpress.Utils.Design;
using DevExpress.Utils.DPI;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using Xunit;

namespace Enterprise.Tests {
	public class WinFormsSettingsTests {
		/// <summary>
		/// a fresh folder under the temp path for every test, holding only an App1.csproj; the
		/// random name keeps tests from sharing a config
		/// </summary>
		static string NewProjectFolder(bool devExpress) {
			string dir = Path.Combine(Path.GetTempPath(), "p1-" + Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			// without a DevExpress reference the page shows the empty view instead of the settings
			// view, as the conversion test relies on
			string reference = devExpress ? "<Reference Include=\"DevExpress.Utils.v18.1\" />" : "<Reference Include=\"System.Xml\" />";
			File.WriteAllText(Path.Combine(dir, "App1.csproj"), "<Project Sdk=\"Microsoft.NET.Sdk\"><ItemGroup>" + reference + "</ItemGroup></Project>");
			return dir;
		}
		static string AppConfig(string dir) {
			return Path.Combine(dir, "App.config");
		}
		static Dictionary<string, string> Settings(string dir) {
			// settings keyed by name: ToDictionary throws on a name written twice, and a setting
			// with no value element throws too
			return XDocument.Load(AppConfig(dir)).Descendants("setting").ToDictionary(x => (string)x.Attribute("name"), x => x.Element("value").Value);
		}
		/// <summary>
		/// takes name, value pairs; an odd last item is dropped, and values go in unescaped, so
		/// they must hold no markup characters
		/// </summary>
		static string Config(params string[] nameValues) {
			var settings = Enumerable.Range(0, nameValues.Length / 2)
				.Select(i => "<setting name=\"" + nameValues[2 * i] + "\" serializeAs=\"String\"><value>" + nameValues[2 * i + 1] + "</value></setting>");
			return "<configuration><applicationSettings><DevExpress.LookAndFeel.Design.AppSettings>" + string.Concat(settings) + "</DevExpress.LookAndFeel.Design.AppSettings></applicationSettings></configuration>";
		}
		static WinFormsProjectSettings Read(string dir) {
			// builds a fresh reader and owner on every call
			return ((IVsWinFormsProjectConfigurationReader)new DefaultWinFormsProjectConfigurationReader(new WinFormsConfigurationOwner(dir))).ReadSettings();
		}
		static void Write(string dir, WinFormsProjectSettings settings) {
			((IVsWinFormsProjectConfigurationWriter)new DefaultWinFormsProjectConfigurationWriter(new WinFormsConfigurationOwner(dir))).ApplySettings(settings);
		}
		/// <summary>
		/// every descendant at any depth, each parent before its children; the control itself is
		/// not included
		/// </summary>
		static IEnumerable<T> Find<T>(Control control) {
			return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Find<Control>(x))).OfType<T>();
		}
		static WinFormsSettingsViewHost ShowPage(Form form, string dir) {
			// the page finds the project folder through the EnvDTE.Project service
			var services = new ServiceContainer();
			services.AddService(typeof(EnvDTE.Project), new FolderProject(dir));
			var viewHost = new WinFormsSettingsViewHost(services) { Dock = DockStyle.Fill };
			form.Controls.Add(viewHost);
			// shown before the tests drive the controls; the caller owns and disposes the form
			form.Show();
			return viewHost;
		}

		[Fact]
		public void SettingsAreWrittenToAppConfigAndReadBack() {
			string dir = NewProjectFolder(true);
			// an existing config with a startup section, to see that the writer keeps it
			File.WriteAllText(AppConfig(dir), "<?xml version=\"1.0\"?><configuration><startup><supportedRuntime version=\"v4.0\" /></startup></configuration>");
			var settings = new WinFormsProjectSettings {
				Skin = new SkinItem("The Bezier"),
				Palette = new PaletteItem("Dragonfly"),
				RegisterUserSkins = true,
				Font = new ApplicationFont("DejaVu Serif", 10.5f),
				FontBehavior = new FontBehaviorType(WindowsFormsFontBehavior.ForceSegoeUI),
				UseDirectX = true,
				UseTouchUI = true,
				TouchScaleFactor = 1.5f,
				DpiAwarenessMode = new DpiAwarenessMode(DpiAwarenessKind.PerMonitorV2)
			};
			Write(dir, settings);
			var values = Settings(dir);
			// the skin is stored with a "Skin/" prefix
			Assert.Equal("Skin/The Bezier", values["DefaultAppSkin"]);
			Assert.Equal("Dragonfly", values["DefaultPalette"]);
			// the font is stored as "name;size"
			Assert.Equal("DejaVu Serif;10.5", values["DefaultAppFont"]);
			Assert.Equal("ForceSegoeUI", values["FontBehavior"]);
			Assert.Equal("1.5", values["TouchScaleFactor"]);
			Assert.Equal("PerMonitorV2", values["DPIAwarenessMode"]);
			var root = XDocument.Load(AppConfig(dir)).Root;
			// configSections has to be the first child of configuration, ahead of the startup kept
			// from before
			Assert.Equal("configSections", root.Elements().First().Name.LocalName);
			Assert.NotNull(root.Element("startup"));
			var read = Read(dir);
			// ToString first, so a mismatch shows which value differs
			Assert.Equal(settings.ToString(), read.ToString());
			Assert.True(settings.Equals(read));
		}

		[Fact]
		public void DefaultSettingsAreWrittenEmptyAndReadBack() {
			string dir = NewProjectFolder(true);
			Write(dir, WinFormsProjectSettings.CreateDefaultSettings());
			var values = Settings(dir);
			// all nine settings are written with empty values: a default is blank, not left out
			Assert.Equal(9, values.Count);
			Assert.All(values.Values, x => Assert.Equal(string.Empty, x));
			Assert.True(WinFormsProjectSettings.CreateDefaultSettings().Equals(Read(dir)));
		}

		[Fact]
		public void TouchScaleFactorIsWrittenOnlyWithTouchUI() {
			string dir = NewProjectFolder(true);
			// the factor is set while UseTouchUI stays off
			Write(dir, new WinFormsProjectSettings { TouchScaleFactor = 3f });
			// so it is written blank, and reads back as 2 rather than the 3 set here
			Assert.Equal(string.Empty, Settings(dir)["TouchScaleFactor"]);
			Assert.Equal(2f, Read(dir).TouchScaleFactor);
		}

		[Fact]
		public void SettingsPageDrivenInCodeChangesAppConfig() {
			string dir = NewProjectFolder(true);
			using(var form = new Form()) {
				var view = Assert.IsType<WinFormsSettingsView>(ShowPage(form, dir).View);
				var skinEdit = Find<WinSettingsViewSkinPopupGalleryEdit>(view).Single();
				// with no App.config yet the page starts on this skin
				Assert.Equal("DevExpress Style", skinEdit.EditValue);
				skinEdit.ShowPopup();
				// the skin gallery opens as its own form; Single requires exactly one such popup
				var popup = Application.OpenForms.OfType<PopupGalleryForm>().Single();
				popup.GalleryControl.SelectedItem = popup.GalleryControl.Items.Cast<GalleryItem>().Single(x => x.Caption == "Office 2019 Colorful");
				popup.OkButton.PerformClick();
				var paletteEdit = Find<WinSettingsViewPalettePopupGalleryEdit>(view).Single();
				// the palette edit must be enabled for the chosen skin before a palette is set
				Assert.True(paletteEdit.Enabled);
				paletteEdit.EditValue = "Forest";
				Find<WinSettingsViewTahomaFontBehaviorEdit>(view).Single().Toggle();
				Find<WinSettingsViewCheckEdit>(view).Single(x => x.Text == "Use DirectX").Toggle();
				Find<WinSettingsViewButton>(view).Single(x => x.Text == "Save").PerformClick();
			}
			// read after the form is disposed, so only what Save wrote counts
			var values = Settings(dir);
			Assert.Equal("Skin/Office 2019 Colorful", values["DefaultAppSkin"]);
			Assert.Equal("Forest", values["DefaultPalette"]);
			Assert.Equal("UseTahoma", values["FontBehavior"]);
			Assert.Equal("True", values["DirectX"]);
			// no font was chosen on the page, so the font setting stays blank
			Assert.Equal(string.Empty, values["DefaultAppFont"]);
		}

		[Fact]
		public void CustomFontOnThePageSelectsCustomBehavior() {
			string dir = NewProjectFolder(true);
			using(var form = new Form()) {
				var view = ShowPage(form, dir).View;
				var customEdit = Find<WinSettingsViewCustomFontBehaviorEdit>(view).Single();
				customEdit.Toggle();
				Find<WinSettingsViewFontEdit>(view).Single().SelectedItem = "DejaVu Serif";
				// choosing a font keeps the custom behavior checked and the default one unchecked
				Assert.True(customEdit.Checked);
				Assert.False(Find<WinSettingsViewDefaultFontBehaviorEdit>(view).Single().Checked);
				((WinFormsSettingsView)view).SaveSettings();
			}
			// only the name is checked, since the size comes from the page
			Assert.StartsWith("DejaVu Serif;", Settings(dir)["DefaultAppFont"]);
			Assert.True(DefaultWinFormsProjectSettings.IsCustomFontBehavior(Read(dir).FontBehavior));
		}

		[Fact]
		public void PageOfProjectWithoutDevExpressReferencesConvertsIt() {
			string dir = NewProjectFolder(false);
			using(var form = new Form()) {
				var viewHost = ShowPage(form, dir);
				Assert.IsType<WinFormsSettingsEmptyView>(viewHost.View);
				// the empty view has one button; clicking it converts the project and swaps the
				// view
				Find<WinSettingsViewButton>(viewHost.View).Single().PerformClick();
				Assert.IsType<WinFormsSettingsView>(viewHost.View);
			}
			var references = XDocument.Load(Path.Combine(dir, "App1.csproj")).Descendants("Reference").Select(x => (string)x.Attribute("Include")).ToList();
			// the comma keeps names like DevExpress.Utils from matching
			Assert.Single(references, x => x.StartsWith("DevExpress,"));
		}

		/// <summary>
		/// answers OK to every dialog and records which ones were shown
		/// </summary>
		class AnsweringUIService : DesignerUIService {
			public readonly List<Type> Dialogs = new List<Type>();
			public override DialogResult ShowDialog(Form form) {
				// a plain Form only wraps the real content, so that first control's type is
				// recorded instead
				Dialogs.Add(form.GetType() == typeof(Form) ? form.Controls[0].GetType() : form.GetType());
				return DialogResult.OK;
			}
		}

		[Fact]
		public void LegacySettingsQuestionIsAskedOnceAndOpensThePage() {
			const string key = @"Software\Developer Express\Designer\LegacyProjectSettingsHelper";
			// the helper remembers the answer under this key; clearing it before and after gives a
			// fresh start and leaves nothing behind
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key, false);
			try {
				var uiService = new AnsweringUIService();
				using(var surface = Program.CreateSurface(NewProjectFolder(true), uiService)) {
					var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
					new LegacyProjectSettingsHelper(host.CreateComponent(typeof(Component))).Check(false);
					// lets queued messages run so the dialogs show before the next check
					Application.DoEvents();
					new LegacyProjectSettingsHelper(host.CreateComponent(typeof(Component))).Check(false);
					Application.DoEvents();
				}
				// first check asks and then opens the page; the second asks nothing
				Assert.Equal(new[] { typeof(PreferableSettingsDesignerAskForm), typeof(WinFormsSettingsViewHost) }, uiService.Dialogs);
			} finally {
				Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key, false);
			}
		}

		[Fact]
		public void ReaderOnMalformedConfigGivesDefaultsAndWriterLeavesItAlone() {
			string dir = NewProjectFolder(true);
			// a truncated document that cannot be parsed
			File.WriteAllText(AppConfig(dir), "<configuration><applicationSettings>");
			Assert.True(WinFormsProjectSettings.CreateDefaultSettings().Equals(Read(dir)));
			// the writer throws instead of rewriting the file, and the file keeps its exact text
			Assert.Throws<ProjectConfigurationException>(() => Write(dir, new WinFormsProjectSettings()));
			Assert.Equal("<configuration><applicationSettings>", File.ReadAllText(AppConfig(dir)));
		}

		[Fact]
		public void ReaderOnMalformedValuesFallsBackToDefaults() {
			string dir = NewProjectFolder(true);
			// every value is unusable: unknown skin or font, bogus enums, a non-boolean and a
			// non-number
			File.WriteAllText(AppConfig(dir), Config("DefaultAppSkin", "Skin/No Such Skin", "DefaultAppFont", "No Such Font;9",
				"FontBehavior", "Bogus", "DPIAwarenessMode", "Bogus", "DirectX", "yes", "TouchScaleFactor", "big"));
			var read = Read(dir);
			// Same, not Equal: a bad value falls back to the shared default instance
			Assert.Same(DefaultWinFormsProjectSettings.Skin, read.Skin);
			Assert.Same(DefaultWinFormsProjectSettings.AppFont, read.Font);
			Assert.Same(DefaultWinFormsProjectSettings.FontBehavior, read.FontBehavior);
			Assert.Same(DefaultWinFormsProjectSettings.DpiAwarenessMode, read.DpiAwarenessMode);
			// "yes" does not count as true
			Assert.False(read.UseDirectX);
			// an unparsable factor reads back as 1
			Assert.Equal(1f, read.TouchScaleFactor);
		}
	}
}
