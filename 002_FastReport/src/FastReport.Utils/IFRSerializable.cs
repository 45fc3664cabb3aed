namespace FastReport.Utils
{
    /// <summary>
    /// An object that writes itself to the report file and reads itself back.
    /// </summary>
    public interface IFRSerializable
    {
        /// <summary>
        /// Writes the object's properties.
        /// </summary>
        void Serialize(FRWriter writer);

        /// <summary>
        /// Reads the object's properties.
        /// </summary>
        void Deserialize(FRReader reader);
    }
}
