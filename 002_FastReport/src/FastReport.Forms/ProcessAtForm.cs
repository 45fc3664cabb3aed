using System.Windows.Forms;
using FastReport.Design;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// The Group Expert: groups the page's first data band by an expression.
    /// </summary>
    public class ProcessAtForm : Form
    {
        private readonly Designer designer;
        private readonly TextBox condition = new TextBox();

        /// <inheritdoc/>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult != DialogResult.OK || condition.Text == "")
                return;
            ReportPage page = designer.ActivePage as ReportPage;
            DataBand data = null;
            if (page != null)
                foreach (Base obj in page.ChildObjects)
                    if (obj is DataBand)
                    {
                        data = obj as DataBand;
                        break;
                    }
            if (data == null)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            GroupHeaderBand group = new GroupHeaderBand();
            group.Condition = condition.Text;
            group.Height = Units.Centimeters;
            data.Parent = null;
            group.Parent = page;
            group.Data = data;
            group.CreateUniqueName();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessAtForm"/> class.
        /// </summary>
        public ProcessAtForm(Designer designer)
        {
            this.designer = designer;
            Text = Res.Get("Designer,Menu,Report,GroupExpert");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 80);
            Label label = new Label();
            label.Text = Res.Get("Forms,GroupExpert,GroupCondition");
            label.Dock = DockStyle.Top;
            condition.Dock = DockStyle.Top;
            Button ok = new Button();
            ok.Text = Res.Get("Buttons,OK");
            ok.DialogResult = DialogResult.OK;
            ok.Dock = DockStyle.Bottom;
            AcceptButton = ok;
            Controls.AddRange(new Control[] { condition, label, ok });
        }
    }
}
