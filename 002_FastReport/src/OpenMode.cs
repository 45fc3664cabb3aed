/// <summary>Kind of the cloud files a browser or session works on.</summary>
internal enum OpenMode
{
    /// <summary>Reports</summary>
    Reports,

    /// <summary>Templates</summary>
    Template
}
