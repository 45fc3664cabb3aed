using System;

namespace FastReport.Utils.Json.Serialization
{
    /// <summary>
    /// Leaves a property out of the JSON of a cloud model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class JsonIgnoreAttribute : Attribute
    {
    }
}
