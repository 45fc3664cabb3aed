namespace FastReport
{
    /// <summary>
    /// The languages of the report script.
    /// </summary>
    public enum Language
    {
        /// <summary>C#.</summary>
        CSharp,
        /// <summary>Visual Basic .NET.</summary>
        Vb
    }
}
