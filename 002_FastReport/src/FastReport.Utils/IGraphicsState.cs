namespace FastReport.Utils
{
    /// <summary>
    /// A saved state of an <see cref="IGraphics"/>.
    /// </summary>
    public interface IGraphicsState
    {
    }
}
