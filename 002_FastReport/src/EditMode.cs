/// <summary>Whether a cloud browser opens a file or saves one.</summary>
internal enum EditMode
{
    /// <summary>Open a file</summary>
    Open,

    /// <summary>Save a file</summary>
    Save
}
