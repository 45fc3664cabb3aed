/*
 * Wraps an existing PropertyDescriptor and passes every member through to it, except Category and
 * Description. Category is read from the wrapped descriptor under the culture held in
 * Config.EngCultureInfo. That text then forms part of a resource key, so Res can supply a
 * translated name. Description is fetched through a description helper by reflection and falls
 * back to the wrapped text. Getting, setting, resetting and serializing values go unchanged to the
 * wrapped descriptor.
 */
using System;
using System.ComponentModel;
using System.Threading;
using FastReport.Utils;
using System.Globalization;
using System.Reflection;
using System.CodeDom;

namespace LocalizedProperties
{
    internal class LocalizedPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Wrapped descriptor; set once in the constructor and read by every override.
        /// </summary>
        private PropertyDescriptor original;

        public override string Category {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return GetCategory();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetCategory()
        {
            // The UI culture is swapped only for the read of the wrapped category, so the key text
            // is the same whatever the user's language. It is then restored so later code on this
            // thread sees the user's culture again.
            CultureInfo tempset = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = Config.EngCultureInfo;
            string s = original.Category;
            Thread.CurrentThread.CurrentUICulture = tempset;

            // The category is looked up under a fixed prefix; when Res has no such entry, the
            // untranslated category is shown as it is.
            if (Res.StringExists(Localization4.StringTable.J1xn0ktl0sW(499046) + s))
                return Res.Get(Localization4.StringTable.J1xn0ktl0sW(499046) + s);
            else
                return s;
        }

        public override string DisplayName { 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return original.DisplayName; }
        }

        public override string Description {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                try
                {
                    // Passes the PropertyInfo found by this property's name on the component type.
                    // Any exception from the lookup or the helper is swallowed, and the wrapped
                    // description is used instead.
                    return FastReport.Editor.Syntax.Parsers.ReflectionRepository.DescriptionHelper.GetDescription(ComponentType.GetProperty(Name));
                }
                catch { }
                return original.Description; 
            }
        }

        public override Type ComponentType { 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return original.ComponentType; }
        }

        public override bool IsReadOnly { 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return original.IsReadOnly; }
        }

        public override Type PropertyType { 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return original.PropertyType; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool CanResetValue(object component)
        {
            return original.CanResetValue(component);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object GetValue(object component)
        {
            return original.GetValue(component);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ResetValue(object component)
        {
            original.ResetValue(component);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetValue(object component, object value)
        {
            original.SetValue(component, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool ShouldSerializeValue(object component)
        {
            return original.ShouldSerializeValue(component);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LocalizedPropertyDescriptor(PropertyDescriptor orig) : base(orig)
        {
            this.original = orig;
        }
    }
}
