/*
 * Builds a family of DevExpress editor subclasses for a settings view in which every editor draws
 * with one shared font. Each editor overrides the library's factory hooks (repository item,
 * appearance, gallery, popup form, button) so that the chain editor → repository item → gallery →
 * state appearances always ends in WinSettingsViewAppearanceObject, which takes its font from
 * WinSettingsDesignerViewStyle and turns change notifications into no-ops. The font behavior check
 * edits carry a FontBehaviorType in Tag and can only be switched on by Toggle. WinSettingsViewBase
 * is the user control base: when given a service provider it applies fixed look-and-feel settings,
 * and it calls ScaleProperties on load outside design mode. WinSettingsDesignerViewStyle builds
 * the shared regular and bold fonts once, during static initialization.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Utils.Design
{
    /// <summary>
    /// A text editor that swaps in its own repository item type through the factory override.
    /// </summary>
    internal class WinSettingsViewTextEdit : TextEdit
    {
        public WinSettingsViewTextEdit()
            : base()
        {
        }

        /// <summary>
        /// The base editor builds its Properties object through this hook, so the returned subclass
        /// becomes the item that holds this editor's settings.
        /// </summary>
        protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateRepositoryItemCore()
        {
            return new WinSettingsViewRepositoryItemTextEdit();
        }
    }
    /// <summary>
    /// Lookup repository item whose named appearances are all built as
    /// WinSettingsViewAppearanceObject, so each one starts with the shared default font.
    /// </summary>
    internal class WinSettingsViewRepositoryItemLookUpEdit : DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit
    {
        public WinSettingsViewRepositoryItemLookUpEdit()
            : base()
        {
        }

        protected override DevExpress.Utils.AppearanceObject CreateAppearanceCore(string appearanceName)
        {
            // The name is passed on, but the constructor it reaches ignores it and only assigns
            // the default font.
            return new WinSettingsViewAppearanceObject(appearanceName);
        }
    }
    internal class WinSettingsViewLookUpEdit : DevExpress.XtraEditors.LookUpEdit
    {
        public WinSettingsViewLookUpEdit()
            : base()
        {
        }

        /// <summary>
        /// Forwards straight to Properties.DataSource; the attributes keep it out of the property
        /// grid and out of designer serialization.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public object DataSource
        {
            get
            {
                return Properties.DataSource;
            }
            set
            {
                Properties.DataSource = value;
            }
        }

        protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateRepositoryItemCore()
        {
            return new WinSettingsViewRepositoryItemLookUpEdit();
        }
    }
    internal class WinSettingsViewRepositoryItemPopupGalleryEdit : DevExpress.XtraEditors.Repository.RepositoryItemPopupGalleryEdit
    {
        public WinSettingsViewRepositoryItemPopupGalleryEdit()
            : base()
        {
        }

        /// <summary>
        /// When IsNullValue reports the edit value as null, the method returns before the base step
        /// runs, so no base display-text processing happens for null values.
        /// </summary>
        protected override void PreQueryDisplayText(QueryDisplayTextEventArgs e)
        {
            if(IsNullValue(e.EditValue))
                return;
            base.PreQueryDisplayText(e);
        }

        protected override DevExpress.Utils.AppearanceObject CreateAppearanceCore(string appearanceName)
        {
            return new WinSettingsViewAppearanceObject(appearanceName);
        }

        /// <summary>
        /// The gallery is tied to this repository item and builds its appearances through
        /// WinSettingsViewRibbonGalleryAppearances.
        /// </summary>
        protected override PopupGalleryEditGallery CreateGallery()
        {
            return new WinSettingsViewPopupGalleryEditGallery(this);
        }
    }
    internal class WinSettingsViewPopupGalleryEditGallery : DevExpress.XtraEditors.PopupGalleryEditGallery
    {
        public WinSettingsViewPopupGalleryEditGallery()
            : base()
        {
        }

        public WinSettingsViewPopupGalleryEditGallery(DevExpress.XtraEditors.Repository.RepositoryItemPopupGalleryEdit gallery)
            : base(gallery)
        {
        }

        protected override DevExpress.XtraBars.RibbonGalleryAppearances CreateRibbonGalleryAppearances()
        {
            return new WinSettingsViewRibbonGalleryAppearances(this);
        }
    }
    /// <summary>
    /// Abstract base for the popup gallery editors below. It pairs the custom repository item with
    /// a nested popup form whose buttons, gallery control and gallery all come from this file's
    /// types.
    /// </summary>
    internal abstract class WinSettingsViewPopupGalleryEditBase : DevExpress.XtraEditors.PopupGalleryEdit
    {
        public WinSettingsViewPopupGalleryEditBase()
            : base()
        {
        }

        protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateRepositoryItemCore()
        {
            return new WinSettingsViewRepositoryItemPopupGalleryEdit();
        }

        protected override DevExpress.XtraEditors.Popup.PopupBaseForm CreatePopupForm()
        {
            return new WinSettingsViewPopupGalleryForm(this);
        }

        sealed class WinSettingsViewPopupGalleryForm : DevExpress.XtraEditors.Popup.PopupGalleryForm
        {
            public WinSettingsViewPopupGalleryForm(PopupBaseEdit ownerEdit)
                : base(ownerEdit)
            {
            }

            /// <summary>
            /// The cast relies on the button having been created by CreateSimpleButton below; a
            /// button of any other type would throw InvalidCastException here.
            /// </summary>
            public new WinSettingsViewButton OkButton
            {
                get { return (WinSettingsViewButton)base.OkButton; }
            }
            public new WinSettingsViewButton CloseButton
            {
                get { return (WinSettingsViewButton)base.CloseButton; }
            }

            protected override SimpleButton CreateSimpleButton()
            {
                return new WinSettingsViewButton();
            }
            protected override GalleryControl CreateGalleryControl()
            {
                return new WinSettingsViewGalleryControl();
            }
            protected override PopupGalleryEditGallery CreatePopupGalleryEditGallery()
            {
                return new WinSettingsViewPopupGalleryEditGallery();
            }
            /// <summary>
            /// The base update runs first, and each button then reapplies its own appearances on
            /// top of the state the base has set.
            /// </summary>
            protected override void UpdateButtons()
            {
                base.UpdateButtons();
                OkButton.UpdateAppearances();
                CloseButton.UpdateAppearances();
            }
            /// <summary>
            /// In this file the form is created only by CreatePopupForm, which passes the owning
            /// editor, so the cast matches that path.
            /// </summary>
            public new WinSettingsViewPopupGalleryEditBase OwnerEdit
            {
                get { return (WinSettingsViewPopupGalleryEditBase)base.OwnerEdit; }
            }
        }

        /// <summary>
        /// Gallery control whose gallery, and through it the gallery appearances, use the shared
        /// default font.
        /// </summary>
        class WinSettingsViewGalleryControl : GalleryControl
        {
            public WinSettingsViewGalleryControl()
            {
            }

            protected override GalleryControlGallery CreateGallery()
            {
                return new WinSettingsViewGalleryControlGallery(this);
            }
        }
        class WinSettingsViewGalleryControlGallery : GalleryControlGallery
        {
            public WinSettingsViewGalleryControlGallery(GalleryControl galleryControl)
                : base(galleryControl)
            {
            }

            protected override DevExpress.XtraBars.RibbonGalleryAppearances CreateRibbonGalleryAppearances()
            {
                return new WinSettingsViewRibbonGalleryAppearances(this);
            }
        }
    }
    internal class WinSettingsViewSkinPopupGalleryEdit : WinSettingsViewPopupGalleryEditBase
    {
        public WinSettingsViewSkinPopupGalleryEdit()
            : base()
        {
        }

        /// <summary>
        /// Fills the gallery with skins through SkinHelper; it has to be called after construction
        /// before the editor lists anything.
        /// </summary>
        public void Initialize()
        {
            SkinHelper.InitSkinGallery(this, true, false, true);
        }
    }
    internal class WinSettingsViewPalettePopupGalleryEdit : WinSettingsViewPopupGalleryEditBase
    {
        public WinSettingsViewPalettePopupGalleryEdit()
            : base()
        {
        }

        /// <summary>
        /// Fills the gallery with the palettes of the given skin. The skin is wrapped in
        /// DefaultSkinProvider, which exposes only the skin's name.
        /// </summary>
        public void Initialize(SkinItem skinItem)
        {
            SkinHelper.InitSkinPaletteGallery(this, new DefaultSkinProvider(skinItem), true, false);
        }

        /// <summary>
        /// After the base handles the new value, the display text is refreshed so the shown text
        /// follows the chosen palette.
        /// </summary>
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            UpdateDisplayText();
        }

        /// <summary>
        /// Implements ISkinProvider explicitly, so SkinName is reachable only through the
        /// interface; a null skin throws NullReferenceException when the name is read.
        /// </summary>
        class DefaultSkinProvider : ISkinProvider
        {
            private readonly SkinItem skin;
            public DefaultSkinProvider(SkinItem skin)
            {
                this.skin = skin;
            }

            string ISkinProvider.SkinName
            {
                get { return skin.Name; }
            }
        }
    }
    internal class WinSettingsViewRepositoryItemFontEdit : DevExpress.XtraEditors.Repository.RepositoryItemFontEdit
    {
        public WinSettingsViewRepositoryItemFontEdit()
            : base()
        {
        }

        /// <summary>
        /// Prefers the owner's DisplayText whenever it is non-empty. For example, with an owner
        /// DisplayText of "Default", that string is returned whatever editValue holds; with no
        /// owner or an empty string, base formatting applies.
        /// </summary>
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if((OwnerEdit != null) && !string.IsNullOrEmpty(OwnerEdit.DisplayText))
                return OwnerEdit.DisplayText;
            return base.GetDisplayText(format, editValue);
        }

        protected override DevExpress.Utils.AppearanceObject CreateAppearanceCore(string appearanceName)
        {
            return new WinSettingsViewAppearanceObject(appearanceName);
        }

        /// <summary>
        /// The cast yields null when there is no owner and throws InvalidCastException if the owner
        /// is another FontEdit type.
        /// </summary>
        public new WinSettingsViewFontEdit OwnerEdit
        {
            get { return (WinSettingsViewFontEdit)base.OwnerEdit; }
        }
    }
    internal class WinSettingsViewFontEdit : DevExpress.XtraEditors.FontEdit
    {
        /// <summary>
        /// Starts as an empty string rather than null, which is the value
        /// ShouldSerializeDisplayText and ResetDisplayText treat as unset.
        /// </summary>
        string displayText;

        public WinSettingsViewFontEdit()
            : base()
        {
            displayText = string.Empty;
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public new object SelectedItem
        {
            get
            {
                return base.SelectedItem;
            }
            set
            {
                base.SelectedItem = value;
            }
        }
        public string DisplayText
        {
            get { return displayText; }
            // An equal value returns early. Otherwise the value is stored and OnPropertiesChanged
            // is raised so the editor refreshes the text that GetDisplayText reads.
            set
            {
                if(DisplayText == value)
                    return;
                displayText = value;
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// Under the ComponentModel ShouldSerialize/Reset naming pattern, the designer persists
        /// DisplayText only when it is non-empty, and Reset puts it back to empty.
        /// </summary>
        bool ShouldSerializeDisplayText()
        {
            if(string.IsNullOrEmpty(DisplayText))
                return false;
            return true;
        }
        void ResetDisplayText()
        {
            DisplayText = string.Empty;
        }

        protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateRepositoryItemCore()
        {
            return new WinSettingsViewRepositoryItemFontEdit();
        }

        /// <summary>
        /// The field is checked before the delegate is invoked, so raising with no subscribers does
        /// nothing.
        /// </summary>
        void RaiseSelectedItemChanged(EventArgs e)
        {
            if(selectedItemChanged != null)
                selectedItemChanged(this, e);
        }

        /// <summary>
        /// The event is raised after the base handling, so every edit value change is reported as a
        /// selected item change.
        /// </summary>
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            RaiseSelectedItemChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Backing delegate for the custom add/remove accessors below.
        /// </summary>
        EventHandler selectedItemChanged;
        public event EventHandler SelectedItemChanged
        {
            add { selectedItemChanged += value; }
            remove { selectedItemChanged -= value; }
        }
    }
    internal class WinSettingsViewFontBehaviorRepositoryItem : WinSettingsViewRepositoryItemCheckEdit
    {
        public WinSettingsViewFontBehaviorRepositoryItem()
            : base()
        {
        }
        
        /// <summary>
        /// Always reports false and discards assignments, so these check items never take focus.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public override bool AllowFocused
        {
            get { return false; }
            set { }
        }
    }
    internal class WinSettingsViewFontBehaviorEditBase : WinSettingsViewCheckEdit
    {
        /// <summary>
        /// The constructor stores the behavior in Tag, which the new Tag property below exposes as
        /// FontBehaviorType.
        /// </summary>
        public WinSettingsViewFontBehaviorEditBase(FontBehaviorType fontBehavior)
            : base()
        {
            Tag = fontBehavior;
        }

        /// <summary>
        /// A checked edit ignores Toggle, so a click can only check it and never uncheck it;
        /// unchecking has to go through Checked.
        /// </summary>
        public override void Toggle()
        {
            if(Checked)
                return;
            base.Toggle();
        }

        protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateRepositoryItemCore()
        {
            return new WinSettingsViewFontBehaviorRepositoryItem();
        }
        
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public FontBehaviorType Tag
        {
            get { return (FontBehaviorType)base.Tag; }
            set { base.Tag = value; }
        }
    }
    /// <summary>
    /// Each subclass below fixes the behavior it represents by passing one FontBehaviorType to the
    /// base constructor.
    /// </summary>
    internal class WinSettingsViewDefaultFontBehaviorEdit : WinSettingsViewFontBehaviorEditBase
    {
        public WinSettingsViewDefaultFontBehaviorEdit()
            : base(DefaultWinFormsProjectSettings.FontBehavior)
        {
        }
    }
    internal class WinSettingsViewSegoeUIFontBehaviorEdit : WinSettingsViewFontBehaviorEditBase
    {
        public WinSettingsViewSegoeUIFontBehaviorEdit()
            : base(new FontBehaviorType(DevExpress.XtraEditors.WindowsFormsFontBehavior.ForceSegoeUI))
        {
        }
    }
    internal class WinSettingsViewTahomaFontBehaviorEdit : WinSettingsViewFontBehaviorEditBase
    {
        public WinSettingsViewTahomaFontBehaviorEdit()
            : base(new FontBehaviorType(DevExpress.XtraEditors.WindowsFormsFontBehavior.UseTahoma))
        {
        }
    }
    internal class WinSettingsViewWindowsDefaultFontBehaviorEdit : WinSettingsViewFontBehaviorEditBase
    {
        public WinSettingsViewWindowsDefaultFontBehaviorEdit()
            : base(new FontBehaviorType(DevExpress.XtraEditors.WindowsFormsFontBehavior.UseWindowsFont))
        {
        }
    }
    internal class WinSettingsViewMessageBoxFontBehaviorEdit : WinSettingsViewFontBehaviorEditBase
    {
        public WinSettingsViewMessageBoxFontBehaviorEdit()
            : base(new FontBehaviorType(DevExpress.XtraEditors.WindowsFormsFontBehavior.ForceWindowsFont))
        {
        }
    }
    internal class WinSettingsViewCustomFontBehaviorEdit : WinSettingsViewFontBehaviorEditBase
    {
        public WinSettingsViewCustomFontBehaviorEdit()
            : base(DefaultWinFormsProjectSettings.CustomFontBehavior)
        {
        }
    }

    public class WinSettingsViewBase : XtraUserControl
    {
        readonly IServiceProvider host;

        /// <summary>
        /// This constructor leaves host null and applies none of the design settings.
        /// </summary>
        public WinSettingsViewBase()
            : base()
        {
        }

        public WinSettingsViewBase(IServiceProvider host)
            : base()
        {
            this.host = host;
            ApplyDesignSettings(host);
        }

        /// <summary>
        /// Touch scaling is pinned to 1 and touch UI is turned off, and the default font is set
        /// before WindowsFormsDesignTimeSettings.ApplyDesignSettings runs, so that call works on a
        /// control that already has these values.
        /// </summary>
        private void ApplyDesignSettings(IServiceProvider host)
        {
            LookAndFeel.TouchScaleFactor = 1f;
            LookAndFeel.TouchUIMode = DefaultBoolean.False;
            Appearance.Font = WinSettingsDesignerViewStyle.DefaultFont;
            WindowsFormsDesignTimeSettings.ApplyDesignSettings(this, host);
        }
        /// <summary>
        /// ScaleProperties runs only at run time, after base loading, and never inside the
        /// designer.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if(!DesignMode)
                ScaleProperties();
        }

        /// <summary>
        /// Empty hook for derived views to adjust sizes when loaded.
        /// </summary>
        protected virtual void ScaleProperties()
        {
        }
        protected IServiceProvider Host { get { return host; } }
    }

    /// <summary>
    /// Gallery appearance set in which both the plain appearances and the per-state appearances use
    /// the shared default font.
    /// </summary>
    internal class WinSettingsViewRibbonGalleryAppearances : RibbonGalleryAppearances
    {
        public WinSettingsViewRibbonGalleryAppearances(IAppearanceOwner owner)
            : base(owner)
        {
        }

        protected override AppearanceObject CreateAppearance()
        {
            return new WinSettingsViewAppearanceObject();
        }
        protected override StateAppearances CreateStateAppearance()
        {
            return new WinSettingsViewStateAppearances(this);
        }
    }
    internal class WinSettingsViewStateAppearances : StateAppearances
    {
        public WinSettingsViewStateAppearances(IAppearanceOwner owner)
            : base(owner)
        {
        }

        protected override AppearanceObject CreateAppearanceCore()
        {
            // Uses the owner-aware constructor, which still forces the default font after the base
            // setup.
            return new WinSettingsViewAppearanceObject(this, true);
        }
    }
    /// <summary>
    /// Appearance that always uses the shared default font and ignores change notifications.
    /// </summary>
    internal class WinSettingsViewAppearanceObject : AppearanceObject
    {
        /// <summary>
        /// Delegates with an empty name; the name is not used in either case.
        /// </summary>
        public WinSettingsViewAppearanceObject()
            : this(string.Empty)
        {
        }
        public WinSettingsViewAppearanceObject(string appearanceName)
        {
            Font = WinSettingsDesignerViewStyle.DefaultFont;
        }
        public WinSettingsViewAppearanceObject(IAppearanceOwner owner, bool reserved)
            : base(owner, reserved)
        {
            Font = WinSettingsDesignerViewStyle.DefaultFont;
        }
        protected override AppearanceOptions CreateOptions()
        {
            return new WinSettingsViewAppearanceOptions();
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public new WinSettingsViewAppearanceOptions Options
        {
            get { return (WinSettingsViewAppearanceOptions)base.Options; }
        }

        /// <summary>
        /// Returns the font unchanged, replacing whatever check the base would apply.
        /// </summary>
        protected override Font CheckFont(Font font)
        {
            return font;
        }

        /// <summary>
        /// The next three overrides replace the base paint, change and size hooks with no-ops, so
        /// changing this object runs no base behavior for them.
        /// </summary>
        protected override void OnPaintChanged()
        {
        }

        protected override void OnChanged()
        {
        }

        protected override void OnSizeChanged()
        {
        }

        /// <summary>
        /// Options in which UseFont always reads true, so the appearance font is always applied.
        /// Writes still reach the base but never show in the getter, and change events are dropped:
        /// handlers passed to the add/remove hooks are not attached.
        /// </summary>
        public class WinSettingsViewAppearanceOptions : AppearanceOptions
        {
            public override bool UseFont
            {
                get
                {
                    return true;
                }
                set
                {
                    base.UseFont = value;
                }
            }
            protected override void RaiseOnChanged(BaseOptionChangedEventArgs e)
            {
            }
            protected override void RaisePropertyChanged(string propertyName)
            {
            }
            protected override void AddChangedCoreHandler(BaseOptionChangedEventHandler handler)
            {
            }
            protected override void RemoveChangedCoreHandler(BaseOptionChangedEventHandler handler)
            {
            }
        }
    }
    /// <summary>
    /// Label appearance built the same way as WinSettingsViewAppearanceObject, except that the
    /// starting font comes from the virtual GetDefaultFont.
    /// </summary>
    internal class WinSettingsViewLabelAppearanceObject : LabelControlAppearanceObject
    {
        public WinSettingsViewLabelAppearanceObject()
        {
            // This virtual call runs a derived override before the derived constructor body; that
            // works here because the overrides only read a static field.
            Font = GetDefaultFont();
        }

        protected virtual Font GetDefaultFont()
        {
            return WinSettingsDesignerViewStyle.DefaultFont;
        }
        protected override AppearanceOptions CreateOptions()
        {
            return new WinSettingsViewLabelAppearanceOptions();
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public new WinSettingsViewLabelAppearanceOptions Options
        {
            get { return (WinSettingsViewLabelAppearanceOptions)base.Options; }
        }

        protected override Font CheckFont(Font font)
        {
            return font;
        }

        protected override void OnPaintChanged()
        {
        }

        protected override void OnChanged()
        {
        }

        protected override void OnSizeChanged()
        {
        }

        /// <summary>
        /// Same rules as WinSettingsViewAppearanceOptions: UseFont always reads true, and change
        /// events and handlers are dropped.
        /// </summary>
        public class WinSettingsViewLabelAppearanceOptions : LabelControlAppearanceOptions
        {
            public override bool UseFont
            {
                get
                {
                    return true;
                }
                set
                {
                    base.UseFont = value;
                }
            }
            protected override void RaiseOnChanged(BaseOptionChangedEventArgs e)
            {
            }
            protected override void RaisePropertyChanged(string propertyName)
            {
            }
            protected override void AddChangedCoreHandler(BaseOptionChangedEventHandler handler)
            {
            }
            protected override void RemoveChangedCoreHandler(BaseOptionChangedEventHandler handler)
            {
            }
        }
    }
    /// <summary>
    /// Caption variant that starts with the bold font instead of the regular one.
    /// </summary>
    internal class WinSettingsViewCaptionAppearanceObject : WinSettingsViewLabelAppearanceObject
    {
        protected override Font GetDefaultFont()
        {
            return WinSettingsDesignerViewStyle.FontBold;
        }
    }

    internal static class WinSettingsDesignerViewStyle
    {
        /// <summary>
        /// Static initializers run in textual order, so DefaultFont exists before FontBold is
        /// derived from it; putting FontBold first would hand a null prototype to the Font
        /// constructor.
        /// </summary>
        public static readonly Font DefaultFont = CreateDefaultFont();
        public static readonly Font FontBold = new Font(DefaultFont, FontStyle.Bold);

        /// <summary>
        /// Builds Tahoma at the system default size, so a 9pt system default gives Tahoma 9pt. Any
        /// exception falls through the empty catch to SystemFonts.DefaultFont itself.
        /// </summary>
        private static Font CreateDefaultFont()
        {
            try
            {
                return new Font(new FontFamily("Tahoma"), SystemFonts.DefaultFont.Size);
            }
            catch
            {
            }
            return SystemFonts.DefaultFont;
        }
    }
}
