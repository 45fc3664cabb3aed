namespace FastReport
{
    /// <summary>
    /// An object that can hold child objects.
    /// </summary>
    public interface IParent
    {
        /// <summary>
        /// Determines whether the object can hold the child.
        /// </summary>
        bool CanContain(Base child);
    }
}
