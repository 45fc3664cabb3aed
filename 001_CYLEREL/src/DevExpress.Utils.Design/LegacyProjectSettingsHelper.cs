/*
 * Offers to switch from legacy project settings to a newer settings designer. Check reads a flag
 * kept under a registry key. If the flag is set, it shows an ask form through the designer's UI
 * service and stores both the chosen designer and the don't-ask-again answer. When the newer
 * designer is chosen, it is started through BeginInvoke, and the component that triggered the
 * check can be disposed.
 */
namespace DevExpress.Utils.Design {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using DevExpress.Utils.Extensions;

    internal sealed class LegacyProjectSettingsHelper {
        readonly IComponent component;
        readonly RegistrySettings settings;
        readonly IServiceProvider serviceProvider;

        public LegacyProjectSettingsHelper(IComponent component) {
            this.component = component;
            // Services are resolved from the component's Site, captured once here.
            this.serviceProvider = component.Site;
            this.settings = new RegistrySettings();
        }

        /// <summary>
        /// Does nothing when the stored flag says not to propose; the flag defaults to true, so a
        /// fresh setup proposes the designer.
        /// </summary>
        public void Check(bool destroyComponentIfCustomerIsOk) {
            if(!settings.ShouldProposeNewSettingsDesigner)
                return;
            ProposeNewSettingsDesigner(destroyComponentIfCustomerIsOk);
        }

        void ProposeNewSettingsDesigner(bool destroyComponentIfCustomerIsOk) {
            var service = serviceProvider.GetService<IUIService>();
            if(service == null)
                return;
            using(var askFrm = new PreferableSettingsDesignerAskForm(serviceProvider)) {
                askFrm.Designer = settings.PreferableDesigner;
                // Any result other than OK leaves the stored settings untouched, so the question
                // returns on the next Check.
                if(!DialogResult.OK.Equals(service.ShowDialog(askFrm)))
                    return;
                settings.ApplySettings(askFrm);
                if(settings.ShouldRunNewDesigner) {
                    RunDXProjectSettingsDesigner();
                    // The component is disposed only when the newer designer is started and the
                    // caller asked for disposal.
                    if(destroyComponentIfCustomerIsOk)
                        component.Dispose();
                }
            }
        }

        void RunDXProjectSettingsDesigner() {
            // The service provider is passed as the callback argument x and handed on to the
            // settings designer.
            serviceProvider.BeginInvoke((x) => {
                WinFormsSettingsDesigner.Show(x);
            }, serviceProvider);
        }

        #region sub-classes
        /// <summary>
        /// Wraps a PropertyStore under a fixed registry key and restores it once in the
        /// constructor; getters fall back to defaults of proposing enabled and DXSettingsDesigner
        /// preferred.
        /// </summary>
        internal sealed class RegistrySettings {
            const string RegistryKey = @"Software\Developer Express\Designer\LegacyProjectSettingsHelper";
            const string ShouldProposeNewSettingsDesignerKey = "ShouldProposeNewSettingsDesigner";
            const string PreferableDesignerKey = "PreferableDesigner";
            readonly PropertyStore pStore;

            public RegistrySettings() {
                pStore = new PropertyStore(RegistryKey);
                pStore.Restore();
            }

            public bool ShouldProposeNewSettingsDesigner {
                get {
                    return pStore.RestoreProperty(ShouldProposeNewSettingsDesignerKey, true);
                }
                set {
                    pStore.AddProperty(ShouldProposeNewSettingsDesignerKey, value);
                }
            }

            public PreferableProjectSettingsDesigner PreferableDesigner {
                get {
                    return (PreferableProjectSettingsDesigner)pStore.RestoreProperty(PreferableDesignerKey, PreferableProjectSettingsDesigner.DXSettingsDesigner);
                }
                set {
                    pStore.AddProperty(PreferableDesignerKey, value);
                }
            }

            public bool ShouldRunNewDesigner {
                get {
                    return PreferableDesigner == PreferableProjectSettingsDesigner.DXSettingsDesigner;
                }
            }

            public void Save() {
                pStore.Store();
            }
        }
        #endregion
    }

    static class LegacyProjectSettingsHelperExtensions {
        public static void ApplySettings(this LegacyProjectSettingsHelper.RegistrySettings @this, PreferableSettingsDesignerAskForm askFrm) {
            @this.PreferableDesigner = askFrm.Designer;
            // Stores the inverse of DontAskAgain, so ticking it turns proposals off, then calls
            // Save after both values are set.
            @this.ShouldProposeNewSettingsDesigner = !askFrm.DontAskAgain;
            @this.Save();
        }
    }
}
