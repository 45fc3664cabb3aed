namespace FastReport.Design.Toolbars
{
    /// <summary>
    /// The Tools toolbar: options and report validation.
    /// </summary>
    public class ToolsToolbar : DesignerToolbarBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolsToolbar"/> class.
        /// </summary>
        public ToolsToolbar(Designer designer) : base(designer)
        {
            Name = "ToolsToolbar";
            Text = FastReport.Utils.Res.Get("Designer,Toolbar,Tools");
            AddButton(70, "Designer,Menu,Report,Validate", designer.cmdReportValidation);
            AddButton(-1, "Designer,Menu,Tools,Options", designer.cmdOptions);
            Localize();
        }
    }
}
