using System.ComponentModel;
using System.Reflection;

namespace FastReport.Editor.Syntax.Parsers.ReflectionRepository
{
    /// <summary>
    /// Gets the descriptions of types, members and parameters from their Description attributes.
    /// </summary>
    public static class DescriptionHelper
    {
        /// <summary>
        /// Gets the description of a type, method or property.
        /// </summary>
        public static string GetDescription(MemberInfo member)
        {
            DescriptionAttribute attr = member == null ? null :
                (DescriptionAttribute)System.Attribute.GetCustomAttribute(member, typeof(DescriptionAttribute));
            return attr == null ? "" : attr.Description;
        }

        /// <summary>
        /// Gets the description of a method parameter.
        /// </summary>
        public static string GetDescription(ParameterInfo param)
        {
            DescriptionAttribute attr = (DescriptionAttribute)System.Attribute.GetCustomAttribute(param, typeof(DescriptionAttribute));
            return "<b>" + param.Name + "</b>: " + (attr == null ? "" : attr.Description);
        }
    }
}
