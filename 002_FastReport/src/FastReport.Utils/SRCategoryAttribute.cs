using System;
using System.ComponentModel;

namespace FastReport.Utils
{
    /// <summary>
    /// A property category whose caption comes from the locale ("Properties,Categories,name").
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class SRCategoryAttribute : CategoryAttribute
    {
        /// <inheritdoc/>
        protected override string GetLocalizedString(string value)
        {
            string text = Res.TryGet("Properties,Categories," + value);
            return text.StartsWith("Properties,") ? value : text;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SRCategoryAttribute"/> class.
        /// </summary>
        public SRCategoryAttribute(string name) : base(name)
        {
        }
    }
}
