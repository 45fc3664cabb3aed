namespace FastReport.Controls
{
    /// <summary>
    /// An item that a toolbar or a drop-down button can hold.
    /// </summary>
    public interface IToolbarItem
    {
    }
}
