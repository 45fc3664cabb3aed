using System.Windows.Forms;
using FastReport;
using FastReport.Forms;
using FastReport.Utils;

/// <summary>
/// Edits the hyperlink of a report object.
/// </summary>
internal class HyperlinkDialog : BaseDialogForm
{
    private readonly PropertyGrid grid = new PropertyGrid();
    private readonly CheckBox cbModifyAppearance = new CheckBox();

    /// <summary>
    /// Gets the edited hyperlink.
    /// </summary>
    public Hyperlink Hyperlink { get; } = new Hyperlink();

    /// <summary>
    /// Gets a value indicating that the objects get the look of a link.
    /// </summary>
    public bool ModifyAppearance
    {
        get { return cbModifyAppearance.Checked; }
    }

    /// <summary>
    /// Edits a copy of the object's hyperlink.
    /// </summary>
    public void SetReportComponent(ReportComponentBase component)
    {
        Hyperlink h = component.Hyperlink;
        Hyperlink.Kind = h.Kind;
        Hyperlink.Expression = h.Expression;
        Hyperlink.Value = h.Value;
        Hyperlink.ValuesSeparator = h.ValuesSeparator;
        Hyperlink.DetailPageName = h.DetailPageName;
        grid.SelectedObject = Hyperlink;
    }

    /// <summary>
    /// Shows or hides the "modify appearance" check box.
    /// </summary>
    public void SetModifyAppearanceAllowed(bool allowed)
    {
        cbModifyAppearance.Visible = allowed;
    }

    /// <inheritdoc/>
    public override void Localize()
    {
        base.Localize();
        Text = Res.Get("ComponentMenu,ReportComponent,Hyperlink");
        cbModifyAppearance.Text = Res.Get("Forms,Hyperlink,ModifyAppearance");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="HyperlinkDialog"/> class.
    /// </summary>
    public HyperlinkDialog()
    {
        ClientSize = new System.Drawing.Size(360, 300);
        grid.SetBounds(8, 8, 344, 220);
        cbModifyAppearance.SetBounds(8, 236, 344, 20);
        cbModifyAppearance.Visible = false;
        btnOk.Location = new System.Drawing.Point(196, 266);
        btnCancel.Location = new System.Drawing.Point(277, 266);
        Controls.AddRange(new Control[] { grid, cbModifyAppearance });
    }
}
