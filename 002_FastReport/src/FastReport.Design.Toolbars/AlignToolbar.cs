namespace FastReport.Design.Toolbars
{
    /// <summary>
    /// The Align toolbar: aligning the selected objects.
    /// </summary>
    public class AlignToolbar : DesignerToolbarBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlignToolbar"/> class.
        /// </summary>
        public AlignToolbar(Designer designer) : base(designer)
        {
            Name = "AlignToolbar";
            Text = FastReport.Utils.Res.Get("Designer,Toolbar,Layout");
            AddButton(41, "Designer,Toolbar,Layout,Left", (s, e) => designer.SelectedComponents.AlignLeft());
            AddButton(42, "Designer,Toolbar,Layout,Center", (s, e) => designer.SelectedComponents.AlignCenter());
            AddButton(45, "Designer,Toolbar,Layout,Right", (s, e) => designer.SelectedComponents.AlignRight());
            AddButton(46, "Designer,Toolbar,Layout,Top", (s, e) => designer.SelectedComponents.AlignTop());
            AddButton(47, "Designer,Toolbar,Layout,Middle", (s, e) => designer.SelectedComponents.AlignMiddle());
            AddButton(50, "Designer,Toolbar,Layout,Bottom", (s, e) => designer.SelectedComponents.AlignBottom());
            Localize();
        }
    }
}
