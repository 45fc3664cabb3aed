namespace FastReport.Export.Odf
{
    /// <summary>
    /// The kind of OpenDocument file written.
    /// </summary>
    public enum OpenOfficeFormat
    {
        /// <summary>A spreadsheet (.ods).</summary>
        Spreadsheet,

        /// <summary>A text document (.odt).</summary>
        Writer
    }
}
