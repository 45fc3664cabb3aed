using System.ComponentModel;
using System.Drawing;
using FastReport.Utils;

namespace PropertyGridTabs
{
    /// <summary>
    /// The Properties window's tab of an object's events: the script handler names.
    /// </summary>
    internal class EventsTab : PropertyGridTabs.PropertiesTab
    {
        /// <inheritdoc/>
        public override string TabName
        {
            get { return Res.Get("Designer,ToolWindow,Properties,EventsTab"); }
        }

        /// <inheritdoc/>
        public override Bitmap Bitmap
        {
            get { return Res.GetImage(79, 96); }
        }

        /// <inheritdoc/>
        protected override bool IsTabProperty(PropertyDescriptor prop)
        {
            // Only string properties whose names end in "Event" are shown here. A non-string
            // property with such a name is left out of both tabs.
            return prop.Name.EndsWith("Event") && prop.PropertyType == typeof(string);
        }
    }
}
