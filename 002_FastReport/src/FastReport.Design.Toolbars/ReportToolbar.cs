namespace FastReport.Design.Toolbars
{
    /// <summary>
    /// The Report toolbar: page commands.
    /// </summary>
    public class ReportToolbar : DesignerToolbarBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportToolbar"/> class.
        /// </summary>
        public ReportToolbar(Designer designer) : base(designer)
        {
            Name = "ReportToolbar";
            Text = FastReport.Utils.Res.Get("Designer,Toolbar,Report");
            AddButton(10, "Designer,Menu,File,NewPage", designer.cmdNewPage);
            AddButton(11, "Designer,Menu,File,NewDialog", designer.cmdNewDialog);
            AddButton(12, "Designer,Menu,Edit,DeletePage", designer.cmdDeletePage);
            AddButton(13, "Designer,Menu,File,PageSetup", designer.cmdPageSetup);
            Localize();
        }
    }
}
