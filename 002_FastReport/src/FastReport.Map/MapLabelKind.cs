namespace FastReport.Map
{
    /// <summary>
    /// What a map layer's shapes are labeled with.
    /// </summary>
    public enum MapLabelKind
    {
        /// <summary>No label.</summary>
        None,
        /// <summary>The shape's name.</summary>
        Name,
        /// <summary>The shape's value.</summary>
        Value,
        /// <summary>Name and value.</summary>
        NameAndValue
    }
}
