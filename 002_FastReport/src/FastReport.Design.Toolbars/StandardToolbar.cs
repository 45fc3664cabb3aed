namespace FastReport.Design.Toolbars
{
    /// <summary>
    /// The Standard toolbar: file, clipboard and undo commands.
    /// </summary>
    public class StandardToolbar : DesignerToolbarBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StandardToolbar"/> class.
        /// </summary>
        public StandardToolbar(Designer designer) : base(designer)
        {
            Name = "StandardToolbar";
            Text = FastReport.Utils.Res.Get("Designer,Toolbar,Standard");
            AddButton(4, "Designer,Menu,File,New", designer.cmdNew);
            AddItem(new RecentFilesMenus.RecentFilesButton(designer), 1, "Designer,Menu,File,Open");
            AddButton(2, "Designer,Menu,File,Save", designer.cmdSave);
            AddButton(3, "Designer,Menu,File,Preview", designer.cmdPreview);
            AddButton(8, "Designer,Menu,Edit,Undo", designer.cmdUndo);
            AddButton(9, "Designer,Menu,Edit,Redo", designer.cmdRedo);
            AddButton(5, "Designer,Menu,Edit,Cut", designer.cmdCut);
            AddButton(6, "Designer,Menu,Edit,Copy", designer.cmdCopy);
            AddButton(7, "Designer,Menu,Edit,Paste", designer.cmdPaste);
            AddButton(51, "Designer,Menu,Edit,Delete", designer.cmdDelete);
            Localize();
        }
    }
}
