using System;

namespace FastReport.Utils.Json.Serialization
{
    /// <summary>
    /// Gives the JSON name of a property of a cloud model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class JsonPropertyAttribute : Attribute
    {
        /// <summary>
        /// Gets the JSON name of the property.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets a value indicating whether a null value is left out when writing.
        /// </summary>
        public bool IgnoreNull { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonPropertyAttribute"/> class.
        /// </summary>
        public JsonPropertyAttribute(string name, bool ignoreNull)
        {
            Name = name;
            IgnoreNull = ignoreNull;
        }
    }
}
