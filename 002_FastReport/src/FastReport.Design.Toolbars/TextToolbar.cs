namespace FastReport.Design.Toolbars
{
    /// <summary>
    /// The Text toolbar: font style and alignment of the selected texts.
    /// </summary>
    public class TextToolbar : DesignerToolbarBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextToolbar"/> class.
        /// </summary>
        public TextToolbar(Designer designer) : base(designer)
        {
            Name = "TextToolbar";
            Text = FastReport.Utils.Res.Get("Designer,Toolbar,Text");
            AddButton(20, "Designer,Toolbar,Text,Bold", (s, e) => designer.SelectedTextObjects.ToggleFontStyle(System.Drawing.FontStyle.Bold, !designer.SelectedTextObjects.First.Font.Bold));
            AddButton(21, "Designer,Toolbar,Text,Italic", (s, e) => designer.SelectedTextObjects.ToggleFontStyle(System.Drawing.FontStyle.Italic, !designer.SelectedTextObjects.First.Font.Italic));
            AddButton(22, "Designer,Toolbar,Text,Underline", (s, e) => designer.SelectedTextObjects.ToggleFontStyle(System.Drawing.FontStyle.Underline, !designer.SelectedTextObjects.First.Font.Underline));
            AddButton(25, "Designer,Toolbar,Text,Left", (s, e) => designer.SelectedTextObjects.SetHAlign(HorzAlign.Left));
            AddButton(26, "Designer,Toolbar,Text,Center", (s, e) => designer.SelectedTextObjects.SetHAlign(HorzAlign.Center));
            AddButton(27, "Designer,Toolbar,Text,Right", (s, e) => designer.SelectedTextObjects.SetHAlign(HorzAlign.Right));
            TextAngleMenus.TextAngleButton angle = new TextAngleMenus.TextAngleButton(designer, this);
            angle.AddAngleChangedHandler((s, e) => designer.SelectedTextObjects.SetAngle(angle.Angle));
            AddItem(angle, 64, "Designer,Toolbar,Text,Angle");
            Localize();
        }
    }
}
