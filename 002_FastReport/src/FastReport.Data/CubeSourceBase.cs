namespace FastReport.Data
{
    /// <summary>
    /// The base class of the cube sources that a matrix reads.
    /// </summary>
    public abstract class CubeSourceBase : DataComponentBase
    {
    }
}
