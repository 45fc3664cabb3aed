using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Design;
using DesignerControls;

namespace ScriptPageDesigner
{
    /// <summary>
    /// The script page of the designer: a text editor of the report's script.
    /// </summary>
    public class ReportPlugin : PageDesignerControl
    {
        private bool modified;
        private bool updating;

        /// <summary>
        /// Gets the text editor.
        /// </summary>
        public FastReport.Editor.SyntaxEdit Edit { get; private set; }

        /// <inheritdoc/>
        public override string PluginName
        {
            get { return "Code"; }
        }

        /// <summary>
        /// Gets or sets the script text.
        /// </summary>
        public string Script
        {
            get { return Edit.Text; }
            set
            {
                // Keeps a programmatic set from counting as a user edit in Edit_TextChanged.
                updating = true;
                Edit.Text = value;
                updating = false;
            }
        }

        /// <summary>
        /// Gives the script editor the font chosen in the editor font settings.
        /// </summary>
        public void CreateRibbonTabs()
        {
            FastReport.Utils.XmlItem xi = FastReport.Utils.Config.Root.FindItem("Designer").FindItem("Fnt").FindItem("Script").FindItem("Code");
            int size;
            // Applied only when a font name is set and Size parses as an integer; otherwise the
            // monospace default stays. Bold and Italic are on when set to "1".
            if (xi.GetProp("Font") != "" && int.TryParse(xi.GetProp("Size"), out size))
                Edit.Font = new Font(xi.GetProp("Font"), size, (xi.GetProp("Bold") == "1" ? FontStyle.Bold : FontStyle.Regular) | (xi.GetProp("Italic") == "1" ? FontStyle.Italic : FontStyle.Regular));
        }

        /// <summary>
        /// Forgets that the script was edited.
        /// </summary>
        public void ResetModified()
        {
            modified = false;
        }

        /// <summary>
        /// Passes the edited script to the report.
        /// </summary>
        public void CommitChanges()
        {
            // The script is always copied to the active report. SetModified is raised only when
            // the user edited since the last commit.
            if (Designer.ActiveReport != null)
                Designer.ActiveReport.ScriptText = Script;
            if (modified)
            {
                modified = false;
                Designer.SetModified(this, "Script");
            }
        }

        /// <inheritdoc/>
        public override void PageDeactivated()
        {
            // Leaving the page commits the script.
            CommitChanges();
        }

        /// <inheritdoc/>
        public override bool CanUndo()
        {
            return Edit.CanUndo;
        }

        /// <inheritdoc/>
        public override bool CanRedo()
        {
            // Redo is never offered.
            return false;
        }

        /// <inheritdoc/>
        public override void Undo()
        {
            Edit.Undo();
        }

        private void Edit_TextChanged(object sender, EventArgs e)
        {
            if (!updating)
                modified = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportPlugin"/> class.
        /// </summary>
        public ReportPlugin(Designer designer) : base(designer)
        {
            Edit = new FastReport.Editor.SyntaxEdit();
            Edit.Multiline = true;
            Edit.ScrollBars = ScrollBars.Both;
            Edit.WordWrap = false;
            Edit.AcceptsTab = true;
            Edit.Font = new Font(FontFamily.GenericMonospace, 10);
            // Runs after the default font is set, so the saved settings override it.
            CreateRibbonTabs();
            Edit.Dock = DockStyle.Fill;
            Edit.TextChanged += Edit_TextChanged;
            Controls.Add(Edit);
            // The ruler is added after the Fill-docked editor, so docking gives it the top strip
            // and the editor the rest.
            FastReport.Design.PageDesigners.Page.RulerWithGuides ruler = new FastReport.Design.PageDesigners.Page.RulerWithGuides();
            ruler.Dock = DockStyle.Top;
            Controls.Add(ruler);
        }
    }
}
