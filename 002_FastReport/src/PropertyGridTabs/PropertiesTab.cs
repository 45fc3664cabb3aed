using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms.Design;
using FastReport.Utils;
using LocalizedProperties;

namespace PropertyGridTabs
{
    /// <summary>
    /// The Properties window's tab of an object's properties (all but its events), with localized categories.
    /// </summary>
    internal class PropertiesTab : PropertyTab
    {
        /// <inheritdoc/>
        public override string TabName
        {
            get { return Res.Get("Designer,ToolWindow,Properties,PropertiesTab"); }
        }

        /// <inheritdoc/>
        public override Bitmap Bitmap
        {
            get { return Res.GetImage(78, 96); }
        }

        /// <summary>
        /// Determines whether the property belongs to this tab.
        /// </summary>
        protected virtual bool IsTabProperty(PropertyDescriptor prop)
        {
            // Every property whose name ends in "Event" is excluded, whatever its type. EventsTab
            // narrows this further to strings.
            return !prop.Name.EndsWith("Event");
        }

        /// <inheritdoc/>
        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            // Properties keep the order TypeDescriptor returns. Each kept property is wrapped so
            // its category and name are shown localized.
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(component, attributes))
                if (IsTabProperty(prop))
                    list.Add(new LocalizedPropertyDescriptor(prop));
            return new PropertyDescriptorCollection(list.ToArray());
        }
    }
}
