/*
 * Edits one matrix header descriptor in a tabbed modal dialog. The constructor builds and
 * localizes the controls, then Init copies the descriptor's values into them while the updating
 * flag is raised, so change handlers do not reset what is being loaded. When the form is shown,
 * two handlers are replayed to set which controls are enabled. On close, Done writes the controls
 * back into the descriptor only when the result is OK, and it always stores the active page in a
 * static field shared by every instance. Several combo boxes keep fixed entries at the start that
 * Localize adds before Init appends names, so their indexes carry meaning.
 */
#pragma warning disable CS1591
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.AdvMatrix;
using FastReport.Utils;
using FastReport.Forms;
using FastReport.Code;
using FastReport.Data;
using FastReport.Controls;
using ExpressionEditors;
using FastReport.Table;
using HeaderDescriptorTools;

namespace AdvMatrixDialogs
{
  class HeaderDescriptorDialog : BaseDialogForm
  {
    /// <summary>
    /// The header being edited. Controls change it only inside Done, so cancelling leaves it
    /// untouched.
    /// </summary>
    private HeaderDescriptor descriptor;
    /// <summary>
    /// True while Init or Form_Shown set controls from code. Handlers check it so loading values
    /// does not clear the display text or reselect the sort-by-total item.
    /// </summary>
    private bool updating;
    /// <summary>
    /// Static, so the next dialog of this type opens on whichever page was active when the previous
    /// one closed.
    /// </summary>
    private static int lastPageIndex;
    private System.ComponentModel.IContainer components;
    private FastReport.Controls.PageControl pageControl1;
    private FastReport.Controls.PageControlPage pgValue;
    private FastReport.Controls.PageControlPage pgSort;
    private FastReport.Controls.PageControlPage pgFilter;
    private FastReport.Controls.PageControlPage pgTopN;
    private FastReport.Controls.PageControlPage pgLayout;
    private System.Windows.Forms.RadioButton rbCustom;
    private System.Windows.Forms.RadioButton rbAuto;
    private FastReport.Controls.DataColumnComboBox cbxExpression;
    private System.Windows.Forms.ComboBox cbxSort;
    private System.Windows.Forms.RadioButton rbSortByTotal;
    private System.Windows.Forms.RadioButton rbSortBySelf;
    private FastReport.Controls.LabelLine lblByTotal;
    private System.Windows.Forms.Label lblDirection;
    private System.Windows.Forms.ComboBox cbxSortByTotal;
    private System.Windows.Forms.CheckBox cbMergeSingleItem;
    private System.Windows.Forms.CheckBox cbStepped;
    private System.Windows.Forms.Label lblValueType;
    private FastReport.Controls.LabelLine lblTotal;
    private System.Windows.Forms.TextBox tbOthersTotalText;
    private System.Windows.Forms.TextBox tbTotalText;
    private System.Windows.Forms.CheckBox cbOthersTotal;
    private System.Windows.Forms.CheckBox cbOthers;
    private System.Windows.Forms.CheckBox cbTotal;
    private System.Windows.Forms.NumericUpDown udTopNCount;
    private System.Windows.Forms.Label lblTopNCount;
    private FastReport.Controls.TextBoxButton tbDisplayText;
    private System.Windows.Forms.Label lblDisplayText;
    private System.Windows.Forms.CheckBox cbApplyToNextLevel;
    private System.Windows.Forms.CheckBox cbPageBreak;
    private System.Windows.Forms.Panel pnTopN;
    private System.Windows.Forms.Label lblInteractiveSort;
    private System.Windows.Forms.ComboBox cbxInteractiveSort;
    private FastReport.Controls.TextBoxButton tbFilter;
    private System.Windows.Forms.Label lblFilter;
    private System.Windows.Forms.ComboBox cbxSortToggledBy;
    private System.Windows.Forms.Label lblSortToggledBy;
    private System.Windows.Forms.NumericUpDown udRowSpan;
    private System.Windows.Forms.NumericUpDown udColSpan;
    private System.Windows.Forms.Label lblRowSpan;
    private System.Windows.Forms.Label lblColSpan;
    private FastReport.Controls.PageControlPage pgVisibility;
    private FastReport.Controls.TextBoxButton tbVisibleExpression;
    private System.Windows.Forms.Label lblVisibleExpression;
    private System.Windows.Forms.ComboBox cbxVisibleToggledBy;
    private System.Windows.Forms.Label lblVisibleToggledBy;
    private System.Windows.Forms.CheckBox cbVisible;

    /// <summary>
    /// Reached through the descriptor's matrix. The expression editors and the data column combo
    /// use it.
    /// </summary>
    private Report Report
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return descriptor.Matrix.Report; }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Init()
    {
      // Raised before the radio buttons are set below, because setting them fires
      // rbCustom_CheckedChanged and rbSortByTotal_CheckedChanged.
      updating = true;
      
      pageControl1.ActivePageIndex = lastPageIndex;
      // Auto or Custom follows whether the descriptor already has an expression. Custom is
      // disabled when the descriptor has a name.
      rbAuto.Checked = !descriptor.HasExpression();
      rbCustom.Checked = descriptor.HasExpression();
      rbCustom.Enabled = !descriptor.HasName();
      cbxExpression.Text = descriptor.Expression;
      cbxExpression.Report = Report;
      cbxExpression.DataSource = descriptor.Matrix.DataSource;
      tbDisplayText.Text = descriptor.DisplayText;

      // The combo index and the Sort enum value are treated as the same number here and in Done,
      // so the three items added in Localize must follow the enum's order.
      cbxSort.SelectedIndex = (int)descriptor.Sort;
      // An empty SortByTotal means sorting by the header's own value. When the stored name is not
      // in the list, FindStringExact gives -1 and no item is selected.
      rbSortBySelf.Checked = String.IsNullOrEmpty(descriptor.SortByTotal);
      rbSortByTotal.Checked = !rbSortBySelf.Checked;
      cbxSortByTotal.Items.AddRange(HeaderDescriptorExtensions.GetDataItemNames(descriptor));
      cbxSortByTotal.SelectedIndex = cbxSortByTotal.FindStringExact(descriptor.SortByTotal);

      // Names are appended after the two fixed entries from Localize. Index 0 means interactive
      // sort is off, index 1 means on with an empty InteractiveSortBy, and 2 or more is a named
      // data item. For example, InteractiveSort true with an empty InteractiveSortBy selects 1.
      cbxInteractiveSort.Items.AddRange(HeaderDescriptorExtensions.GetDataItemNames(descriptor));
      if (descriptor.InteractiveSort)
        cbxInteractiveSort.SelectedIndex = string.IsNullOrEmpty(descriptor.InteractiveSortBy) ? 1 : cbxInteractiveSort.FindStringExact(descriptor.InteractiveSortBy);
      else
        cbxInteractiveSort.SelectedIndex = 0;
      
      cbxSortToggledBy.Items.AddRange(HeaderDescriptorExtensions.GetSortButtonNames(descriptor));
      // Index 0 is the fixed entry that stands for an empty SortToggledBy.
      cbxSortToggledBy.SelectedIndex = string.IsNullOrEmpty(descriptor.SortToggledBy) ? 0 : cbxSortToggledBy.FindStringExact(descriptor.SortToggledBy);
      
      tbFilter.Text = descriptor.Filter;
      udTopNCount.Value = descriptor.TopN.Count;
      cbTotal.Checked = descriptor.TopN.Total.Visible; 
      tbTotalText.Text = descriptor.TopN.Total.Text; 
      cbOthers.Checked = descriptor.TopN.Others.Visible;
      cbOthersTotal.Checked = descriptor.TopN.OthersTotal.Visible;
      tbOthersTotalText.Text = descriptor.TopN.OthersTotal.Text; 
      
      // Shown as checked when next-level top-N descriptors already exist, not from a stored flag.
      cbApplyToNextLevel.Checked = HeaderDescriptorExtensions.HasTopNDescriptors(descriptor);
      
      cbVisible.Checked = descriptor.Visible;
      // Like rbCustom, visibility cannot be changed for a named descriptor.
      cbVisible.Enabled = !descriptor.HasName();
      tbVisibleExpression.Text = descriptor.VisibleExpression;
      cbxVisibleToggledBy.Items.AddRange(HeaderDescriptorExtensions.GetParentCollapseNames(descriptor));
      // Falls back to the fixed entry at index 0 when VisibleToggledBy is empty or not in the
      // list.
      cbxVisibleToggledBy.SelectedIndex = cbxVisibleToggledBy.FindStringExact(descriptor.VisibleToggledBy);
      if (cbxVisibleToggledBy.SelectedIndex == -1)
        cbxVisibleToggledBy.SelectedIndex = 0;
      
      cbStepped.Checked = descriptor.Stepped;
      cbMergeSingleItem.Checked = descriptor.MergeSingleItem;
      cbPageBreak.Checked = descriptor.PageBreak;
      udColSpan.Value = descriptor.ColSpan;
      udRowSpan.Value = descriptor.RowSpan;
      
      updating = false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Done()
    {
      // Saved whether the dialog was accepted or cancelled.
      lastPageIndex = pageControl1.ActivePageIndex;

      if (DialogResult == DialogResult.OK)
      {
        descriptor.Expression = cbxExpression.Text;
        descriptor.DisplayText = tbDisplayText.Text;

        descriptor.Sort = (FastReport.SortOrder)cbxSort.SelectedIndex;
        // Stays empty unless "by total" is chosen and an item is actually selected.
        descriptor.SortByTotal = rbSortByTotal.Checked && cbxSortByTotal.SelectedItem != null ? (string)cbxSortByTotal.SelectedItem : "";
        descriptor.InteractiveSort = cbxInteractiveSort.SelectedIndex != 0;
        // Index 1 stores an empty InteractiveSortBy. Higher indexes store the selected data item's
        // name.
        descriptor.InteractiveSortBy = cbxInteractiveSort.SelectedIndex == 1 ? "" : (string)cbxInteractiveSort.SelectedItem;
        descriptor.SortToggledBy = cbxSortToggledBy.SelectedIndex == 0 ? "" : ((string)cbxSortToggledBy.SelectedItem);
        
        descriptor.Filter = tbFilter.Text;

        // Top-N values are written only for descriptors without a name. For named ones, edits on
        // that page are dropped.
        if (!descriptor.HasName())
        {
          descriptor.TopN.Count = (int)udTopNCount.Value;
          descriptor.TopN.Total.Visible = cbTotal.Checked;
          descriptor.TopN.Total.Text = tbTotalText.Text;
          descriptor.TopN.Others.Visible = cbOthers.Checked;
          descriptor.TopN.OthersTotal.Visible = cbOthersTotal.Checked;
          descriptor.TopN.OthersTotal.Text = tbOthersTotalText.Text;
          
          // Next-level headers are created only when the box is checked and none exist yet, and
          // removed only when it is unchecked and they exist. Pressing OK again with no change
          // therefore neither duplicates nor clears them.
          if (cbApplyToNextLevel.Checked && !HeaderDescriptorExtensions.HasTopNDescriptors(descriptor))
            HeaderDescriptorExtensions.CreateTopNHeaders(descriptor);
          if (!cbApplyToNextLevel.Checked && HeaderDescriptorExtensions.HasTopNDescriptors(descriptor))
            HeaderDescriptorExtensions.ClearTopN(descriptor);
        }

        descriptor.Visible = cbVisible.Checked;
        descriptor.VisibleExpression = tbVisibleExpression.Text;
        descriptor.VisibleToggledBy = cbxVisibleToggledBy.SelectedIndex == 0 ? "" : ((string)cbxVisibleToggledBy.SelectedItem);

        // Measured before the assignment below, which would otherwise hide the change.
        var steppedChanged = descriptor.Stepped != cbStepped.Checked;
        descriptor.Stepped = cbStepped.Checked;
        descriptor.MergeSingleItem = cbMergeSingleItem.Checked;
        descriptor.PageBreak = cbPageBreak.Checked;
        descriptor.ColSpan = (int)udColSpan.Value;
        descriptor.RowSpan = (int)udRowSpan.Value;

        // Only the first child with an expression is adjusted. Its left padding becomes the parent
        // cell's left padding plus 20 when stepped, or equal to it otherwise. For example, a
        // parent padding of 4 gives 24 with stepped on and 4 with it off. Both cells are set to
        // left alignment.
        if (steppedChanged)
        {
          foreach (HeaderDescriptor item in descriptor.Items)
          {
            if (item.HasExpression())
            {
              var padding = item.GetTableCell().Padding;
              if (descriptor.Stepped)
                padding.Left = descriptor.GetTableCell().Padding.Left + 20;
              else
                padding.Left = descriptor.GetTableCell().Padding.Left;
              item.GetTableCell().Padding = padding;
              descriptor.GetTableCell().HorzAlign = HorzAlign.Left;
              item.GetTableCell().HorzAlign = HorzAlign.Left;
              break;
            }
          }
        }
      }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void Localize()
    {
      // Base texts first, then each page's texts from its own resource section.
      base.Localize();
      this.Text = Res.Get("MatrixEditors,Header");
      var res = new MyRes("MatrixEditors,Header,Value");
      pgValue.Text = res.Get("");
      lblValueType.Text = res.Get("ValueType");
      rbAuto.Text = res.Get("Auto");
      rbCustom.Text = res.Get("Expression");
      lblDisplayText.Text = res.Get("DisplayText");

      res = new MyRes("MatrixEditors,Header,Sorting");
      pgSort.Text = res.Get("");
      lblDirection.Text = res.Get("Direction");
      lblByTotal.Text = res.Get("ByTotal");
      rbSortBySelf.Text = res.Get("AlphaNumeric");
      rbSortByTotal.Text = res.Get("ByTotalValue");
      lblInteractiveSort.Text = res.Get("Interactive");
      // These fixed entries must exist before Init appends data item names, since Init and Done
      // read indexes 0 and 1 as special.
      cbxInteractiveSort.Items.Add(Res.Get("ByRows"));
      cbxInteractiveSort.Items.Add(res.Get("Columns"));
      lblSortToggledBy.Text = res.Get("SortToggledBy");
      // Fixed entry at index 0 for sort toggle, standing for an empty SortToggledBy.
      cbxSortToggledBy.Items.Add(Res.Get("ByRows"));
      // Sort direction captions are read from the chart series resource section.
      res = new MyRes("Chart,Gauge,Chart.Series");
      cbxSort.Items.Add(res.Get("None"));
      cbxSort.Items.Add(res.Get("Ascending"));
      cbxSort.Items.Add(res.Get("Descending"));

      res = new MyRes("MatrixEditors,Header,Filtering");
      pgFilter.Text = res.Get("");
      lblFilter.Text = res.Get("Filter");

      res = new MyRes("MatrixEditors,Header,TopN");
      pgTopN.Text = res.Get("");
      lblTopNCount.Text = res.Get("ItemsCount");
      lblTotal.Text = res.Get("TotalRow");
      cbTotal.Text = res.Get("Visible");
      cbOthers.Text = res.Get("Others");
      cbOthersTotal.Text = res.Get("OthersTotal");
      cbApplyToNextLevel.Text = res.Get("ApplyToNextLevel");

      res = new MyRes("MatrixEditors,Header,Visibility");
      pgVisibility.Text = res.Get("");
      cbVisible.Text = res.Get("Visible");
      lblVisibleExpression.Text = res.Get("VisibleExpression");
      lblVisibleToggledBy.Text = res.Get("Interactive");
      // Fixed entry at index 0, standing for an empty VisibleToggledBy.
      cbxVisibleToggledBy.Items.Add(Res.Get("ByRows"));

      res = new MyRes("MatrixEditors,Header,Layout");
      pgLayout.Text = res.Get("");
      cbStepped.Text = res.Get("Stepped");
      cbMergeSingleItem.Text = res.Get("MergeIdenticCells");
      cbPageBreak.Text = res.Get("PageBreak");
      lblColSpan.Text = res.Get("ColSpan");
      lblRowSpan.Text = res.Get("RowSpan");
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void UpdateDpiDependencies()
    {
      // Button images are set here, after the base DPI update, so they are reloaded whenever the
      // DPI changes.
      base.UpdateDpiDependencies();
      tbDisplayText.Image = GetImage(68);
      tbFilter.Image = GetImage(52);
      tbVisibleExpression.Image = GetImage(52);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public HeaderDescriptorDialog(HeaderDescriptor headerDescriptor)
    {
      // Stored first because Init reads it. The order InitializeComponent, Localize, Init ensures
      // the controls exist and the fixed combo entries come before the appended names.
      descriptor = headerDescriptor;

      InitializeComponent();
      Localize();
      Init();

      UIUtils.CheckRTL(this);
      UpdateDpiDependencies();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Form_Shown(object sender, EventArgs e)
    {
      // Replays the handlers with updating raised, so they only set enabled state and focus and do
      // not clear the loaded texts.
      updating = true;
      rbCustom_CheckedChanged(this, EventArgs.Empty);
      udTopNCount_ValueChanged(this, EventArgs.Empty);
      updating = false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Form_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Runs on every close. Done itself decides whether to write anything from DialogResult.
      Done();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void rbCustom_CheckedChanged(object sender, EventArgs e)
    {
      // Sorting, Top N and interactive sorting are only available with a custom expression.
      bool c = rbCustom.Checked;
      cbxExpression.Enabled = c;
      pgSort.Enabled = c;
      pgTopN.Enabled = c;
      cbxInteractiveSort.Enabled = c;
      
      // A user switch clears the display text. Switching to Auto also clears the expression, so
      // Done stores an empty one.
      if (!updating)
      {
        tbDisplayText.Text = "";
        if (rbAuto.Checked)
          cbxExpression.Text = "";
      }
      
      if (rbAuto.Checked)
        tbDisplayText.FocusTextBox();
      else
        cbxExpression.Focus();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void rbSortByTotal_CheckedChanged(object sender, EventArgs e)
    {
      cbxSortByTotal.Enabled = rbSortByTotal.Checked;

      // Choosing "by total" preselects the first item when the list has one. Returning to self
      // value clears the selection, which Done then stores as an empty SortByTotal.
      if (!updating)
      {
        if (rbSortByTotal.Checked && cbxSortByTotal.Items.Count > 0)
          cbxSortByTotal.SelectedIndex = 0;
        else
          cbxSortByTotal.SelectedIndex = -1;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void tbDisplayText_ButtonClick(object sender, EventArgs e)
    {
      // The editor is given the header cell's brackets setting together with the current text, and
      // its result is copied back only on OK.
      using (BracketExpressionEditor form = new BracketExpressionEditor(Report))
      {
        form.ExpressionText = tbDisplayText.Text;
        form.Brackets = descriptor.GetTableCell().Brackets;
        if (form.ShowDialog() == DialogResult.OK)
          tbDisplayText.Text = form.ExpressionText;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void tbFilter_ButtonClick(object sender, EventArgs e)
    {
      // The text box takes whatever the expression editor returns.
      tbFilter.Text = Editors.EditExpression(Report, tbFilter.Text);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void udTopNCount_ValueChanged(object sender, EventArgs e)
    {
      // A count of 0 disables the rest of the page and unchecks apply-to-next-level, so for an
      // unnamed descriptor Done removes existing next-level top-N headers.
      bool enabled = udTopNCount.Value > 0;
      pnTopN.Enabled = enabled;
      if (!enabled)
        cbApplyToNextLevel.Checked = false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void tbVisibleExpression_ButtonClick(object sender, EventArgs e)
    {
      tbVisibleExpression.Text = Editors.EditExpression(Report, tbVisibleExpression.Text);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      // Disposes designer components, if any were created, before the base form.
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Auto is checked and the expression combo is disabled by default, the top-N
    /// count allows 0 to 100000, and the Shown and FormClosed handlers that drive Form_Shown and
    /// Done are attached here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      this.pageControl1 = new FastReport.Controls.PageControl();
      this.pgValue = new FastReport.Controls.PageControlPage();
      this.tbDisplayText = new FastReport.Controls.TextBoxButton();
      this.lblDisplayText = new System.Windows.Forms.Label();
      this.lblValueType = new System.Windows.Forms.Label();
      this.rbCustom = new System.Windows.Forms.RadioButton();
      this.rbAuto = new System.Windows.Forms.RadioButton();
      this.cbxExpression = new FastReport.Controls.DataColumnComboBox();
      this.pgSort = new FastReport.Controls.PageControlPage();
      this.cbxSortToggledBy = new System.Windows.Forms.ComboBox();
      this.lblSortToggledBy = new System.Windows.Forms.Label();
      this.lblInteractiveSort = new System.Windows.Forms.Label();
      this.cbxInteractiveSort = new System.Windows.Forms.ComboBox();
      this.cbxSortByTotal = new System.Windows.Forms.ComboBox();
      this.cbxSort = new System.Windows.Forms.ComboBox();
      this.rbSortByTotal = new System.Windows.Forms.RadioButton();
      this.rbSortBySelf = new System.Windows.Forms.RadioButton();
      this.lblByTotal = new FastReport.Controls.LabelLine();
      this.lblDirection = new System.Windows.Forms.Label();
      this.pgFilter = new FastReport.Controls.PageControlPage();
      this.tbFilter = new FastReport.Controls.TextBoxButton();
      this.lblFilter = new System.Windows.Forms.Label();
      this.pgTopN = new FastReport.Controls.PageControlPage();
      this.udTopNCount = new System.Windows.Forms.NumericUpDown();
      this.lblTopNCount = new System.Windows.Forms.Label();
      this.pnTopN = new System.Windows.Forms.Panel();
      this.cbApplyToNextLevel = new System.Windows.Forms.CheckBox();
      this.lblTotal = new FastReport.Controls.LabelLine();
      this.cbTotal = new System.Windows.Forms.CheckBox();
      this.tbOthersTotalText = new System.Windows.Forms.TextBox();
      this.cbOthers = new System.Windows.Forms.CheckBox();
      this.tbTotalText = new System.Windows.Forms.TextBox();
      this.cbOthersTotal = new System.Windows.Forms.CheckBox();
      this.pgVisibility = new FastReport.Controls.PageControlPage();
      this.tbVisibleExpression = new FastReport.Controls.TextBoxButton();
      this.lblVisibleExpression = new System.Windows.Forms.Label();
      this.cbxVisibleToggledBy = new System.Windows.Forms.ComboBox();
      this.lblVisibleToggledBy = new System.Windows.Forms.Label();
      this.cbVisible = new System.Windows.Forms.CheckBox();
      this.pgLayout = new FastReport.Controls.PageControlPage();
      this.udRowSpan = new System.Windows.Forms.NumericUpDown();
      this.udColSpan = new System.Windows.Forms.NumericUpDown();
      this.lblRowSpan = new System.Windows.Forms.Label();
      this.lblColSpan = new System.Windows.Forms.Label();
      this.cbPageBreak = new System.Windows.Forms.CheckBox();
      this.cbMergeSingleItem = new System.Windows.Forms.CheckBox();
      this.cbStepped = new System.Windows.Forms.CheckBox();
      this.pageControl1.SuspendLayout();
      this.pgValue.SuspendLayout();
      this.pgSort.SuspendLayout();
      this.pgFilter.SuspendLayout();
      this.pgTopN.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.udTopNCount)).BeginInit();
      this.pnTopN.SuspendLayout();
      this.pgVisibility.SuspendLayout();
      this.pgLayout.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.udRowSpan)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.udColSpan)).BeginInit();
      this.SuspendLayout();
// 
// btnOk
// 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.btnOk.Location = new System.Drawing.Point(320, 296);
// 
// btnCancel
// 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.btnCancel.Location = new System.Drawing.Point(400, 296);
// 
// pageControl1
// 
      this.pageControl1.Controls.Add(this.pgValue);
      this.pageControl1.Controls.Add(this.pgSort);
      this.pageControl1.Controls.Add(this.pgFilter);
      this.pageControl1.Controls.Add(this.pgTopN);
      this.pageControl1.Controls.Add(this.pgVisibility);
      this.pageControl1.Controls.Add(this.pgLayout);
      this.pageControl1.HighlightPageIndex = -1;
      this.pageControl1.Location = new System.Drawing.Point(12, 12);
      this.pageControl1.Name = "pageControl1";
      this.pageControl1.SelectorWidth = 130;
      this.pageControl1.Size = new System.Drawing.Size(463, 272);
      this.pageControl1.TabIndex = 1;
      this.pageControl1.Text = "pageControl1";
// 
// pgValue
// 
      this.pgValue.BackColor = System.Drawing.SystemColors.Window;
      this.pgValue.Controls.Add(this.tbDisplayText);
      this.pgValue.Controls.Add(this.lblDisplayText);
      this.pgValue.Controls.Add(this.lblValueType);
      this.pgValue.Controls.Add(this.rbCustom);
      this.pgValue.Controls.Add(this.rbAuto);
      this.pgValue.Controls.Add(this.cbxExpression);
      this.pgValue.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pgValue.Image = null;
      this.pgValue.Location = new System.Drawing.Point(130, 1);
      this.pgValue.Name = "pgValue";
      this.pgValue.Size = new System.Drawing.Size(332, 270);
      this.pgValue.TabIndex = 0;
      this.pgValue.Text = "Value";
// 
// tbDisplayText
// 
      this.tbDisplayText.ButtonText = "";
      this.tbDisplayText.Image = null;
      this.tbDisplayText.Location = new System.Drawing.Point(23, 152);
      this.tbDisplayText.Name = "tbDisplayText";
      this.tbDisplayText.Size = new System.Drawing.Size(293, 21);
      this.tbDisplayText.TabIndex = 8;
      this.tbDisplayText.ButtonClick += new System.EventHandler(this.tbDisplayText_ButtonClick);
// 
// lblDisplayText
// 
      this.lblDisplayText.AutoSize = true;
      this.lblDisplayText.Location = new System.Drawing.Point(20, 134);
      this.lblDisplayText.Name = "lblDisplayText";
      this.lblDisplayText.Size = new System.Drawing.Size(68, 13);
      this.lblDisplayText.TabIndex = 7;
      this.lblDisplayText.Text = "Display text:";
// 
// lblValueType
// 
      this.lblValueType.AutoSize = true;
      this.lblValueType.Location = new System.Drawing.Point(20, 20);
      this.lblValueType.Name = "lblValueType";
      this.lblValueType.Size = new System.Drawing.Size(58, 13);
      this.lblValueType.TabIndex = 6;
      this.lblValueType.Text = "Value type";
// 
// rbCustom
// 
      this.rbCustom.AutoSize = true;
      this.rbCustom.Location = new System.Drawing.Point(23, 67);
      this.rbCustom.Name = "rbCustom";
      this.rbCustom.Size = new System.Drawing.Size(58, 17);
      this.rbCustom.TabIndex = 5;
      this.rbCustom.Text = "Custom:";
      this.rbCustom.UseVisualStyleBackColor = true;
      this.rbCustom.CheckedChanged += new System.EventHandler(this.rbCustom_CheckedChanged);
// 
// rbAuto
// 
      this.rbAuto.AutoSize = true;
      this.rbAuto.Checked = true;
      this.rbAuto.Location = new System.Drawing.Point(23, 44);
      this.rbAuto.Name = "rbAuto";
      this.rbAuto.Size = new System.Drawing.Size(55, 17);
      this.rbAuto.TabIndex = 4;
      this.rbAuto.TabStop = true;
      this.rbAuto.Text = "Auto:";
      this.rbAuto.UseVisualStyleBackColor = true;
// 
// cbxExpression
// 
      this.cbxExpression.Enabled = false;
      this.cbxExpression.Location = new System.Drawing.Point(23, 90);
      this.cbxExpression.Name = "cbxExpression";
      this.cbxExpression.Size = new System.Drawing.Size(293, 21);
      this.cbxExpression.TabIndex = 3;
// 
// pgSort
// 
      this.pgSort.BackColor = System.Drawing.SystemColors.Window;
      this.pgSort.Controls.Add(this.cbxSortToggledBy);
      this.pgSort.Controls.Add(this.lblSortToggledBy);
      this.pgSort.Controls.Add(this.lblInteractiveSort);
      this.pgSort.Controls.Add(this.cbxInteractiveSort);
      this.pgSort.Controls.Add(this.cbxSortByTotal);
      this.pgSort.Controls.Add(this.cbxSort);
      this.pgSort.Controls.Add(this.rbSortByTotal);
      this.pgSort.Controls.Add(this.rbSortBySelf);
      this.pgSort.Controls.Add(this.lblByTotal);
      this.pgSort.Controls.Add(this.lblDirection);
      this.pgSort.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pgSort.Image = null;
      this.pgSort.Location = new System.Drawing.Point(130, 1);
      this.pgSort.Name = "pgSort";
      this.pgSort.Size = new System.Drawing.Size(332, 270);
      this.pgSort.TabIndex = 1;
      this.pgSort.Text = "Sorting";
// 
// cbxSortToggledBy
// 
      this.cbxSortToggledBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxSortToggledBy.FormattingEnabled = true;
      this.cbxSortToggledBy.Location = new System.Drawing.Point(23, 229);
      this.cbxSortToggledBy.Name = "cbxSortToggledBy";
      this.cbxSortToggledBy.Size = new System.Drawing.Size(293, 21);
      this.cbxSortToggledBy.TabIndex = 16;
// 
// lblSortToggledBy
// 
      this.lblSortToggledBy.AutoSize = true;
      this.lblSortToggledBy.Location = new System.Drawing.Point(20, 213);
      this.lblSortToggledBy.Name = "lblSortToggledBy";
      this.lblSortToggledBy.Size = new System.Drawing.Size(114, 13);
      this.lblSortToggledBy.TabIndex = 15;
      this.lblSortToggledBy.Text = "Sort toggled expresion:";
// 
// lblInteractiveSort
// 
      this.lblInteractiveSort.AutoSize = true;
      this.lblInteractiveSort.Location = new System.Drawing.Point(20, 164);
      this.lblInteractiveSort.Name = "lblInteractiveSort";
      this.lblInteractiveSort.Size = new System.Drawing.Size(101, 13);
      this.lblInteractiveSort.TabIndex = 14;
      this.lblInteractiveSort.Text = "Interactive sorting:";
// 
// cbxInteractiveSort
// 
      this.cbxInteractiveSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxInteractiveSort.FormattingEnabled = true;
      this.cbxInteractiveSort.Location = new System.Drawing.Point(23, 180);
      this.cbxInteractiveSort.Name = "cbxInteractiveSort";
      this.cbxInteractiveSort.Size = new System.Drawing.Size(293, 21);
      this.cbxInteractiveSort.TabIndex = 13;
// 
// cbxSortByTotal
// 
      this.cbxSortByTotal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxSortByTotal.Enabled = false;
      this.cbxSortByTotal.FormattingEnabled = true;
      this.cbxSortByTotal.Location = new System.Drawing.Point(23, 124);
      this.cbxSortByTotal.Name = "cbxSortByTotal";
      this.cbxSortByTotal.Size = new System.Drawing.Size(293, 21);
      this.cbxSortByTotal.TabIndex = 9;
// 
// cbxSort
// 
      this.cbxSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxSort.FormattingEnabled = true;
      this.cbxSort.Location = new System.Drawing.Point(170, 17);
      this.cbxSort.Name = "cbxSort";
      this.cbxSort.Size = new System.Drawing.Size(146, 21);
      this.cbxSort.TabIndex = 7;
// 
// rbSortByTotal
// 
      this.rbSortByTotal.AutoSize = true;
      this.rbSortByTotal.Location = new System.Drawing.Point(23, 101);
      this.rbSortByTotal.Name = "rbSortByTotal";
      this.rbSortByTotal.Size = new System.Drawing.Size(82, 17);
      this.rbSortByTotal.TabIndex = 6;
      this.rbSortByTotal.Text = "By column:";
      this.rbSortByTotal.UseVisualStyleBackColor = true;
      this.rbSortByTotal.CheckedChanged += new System.EventHandler(this.rbSortByTotal_CheckedChanged);
// 
// rbSortBySelf
// 
      this.rbSortBySelf.AutoSize = true;
      this.rbSortBySelf.Checked = true;
      this.rbSortBySelf.Location = new System.Drawing.Point(23, 78);
      this.rbSortBySelf.Name = "rbSortBySelf";
      this.rbSortBySelf.Size = new System.Drawing.Size(76, 17);
      this.rbSortBySelf.TabIndex = 5;
      this.rbSortBySelf.TabStop = true;
      this.rbSortBySelf.Text = "Self value";
      this.rbSortBySelf.UseVisualStyleBackColor = true;
// 
// lblByTotal
// 
      this.lblByTotal.Location = new System.Drawing.Point(20, 53);
      this.lblByTotal.Name = "lblByTotal";
      this.lblByTotal.Size = new System.Drawing.Size(296, 13);
      this.lblByTotal.TabIndex = 4;
      this.lblByTotal.Text = "By total";
// 
// lblDirection
// 
      this.lblDirection.AutoSize = true;
      this.lblDirection.Location = new System.Drawing.Point(20, 20);
      this.lblDirection.Name = "lblDirection";
      this.lblDirection.Size = new System.Drawing.Size(60, 13);
      this.lblDirection.TabIndex = 0;
      this.lblDirection.Text = "Direction:";
// 
// pgFilter
// 
      this.pgFilter.BackColor = System.Drawing.SystemColors.Window;
      this.pgFilter.Controls.Add(this.tbFilter);
      this.pgFilter.Controls.Add(this.lblFilter);
      this.pgFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pgFilter.Image = null;
      this.pgFilter.Location = new System.Drawing.Point(130, 1);
      this.pgFilter.Name = "pgFilter";
      this.pgFilter.Size = new System.Drawing.Size(332, 270);
      this.pgFilter.TabIndex = 2;
      this.pgFilter.Text = "Filter";
// 
// tbFilter
// 
      this.tbFilter.ButtonText = "";
      this.tbFilter.Image = null;
      this.tbFilter.Location = new System.Drawing.Point(23, 36);
      this.tbFilter.Name = "tbFilter";
      this.tbFilter.Size = new System.Drawing.Size(293, 21);
      this.tbFilter.TabIndex = 14;
      this.tbFilter.ButtonClick += new System.EventHandler(this.tbFilter_ButtonClick);
// 
// lblFilter
// 
      this.lblFilter.AutoSize = true;
      this.lblFilter.Location = new System.Drawing.Point(20, 20);
      this.lblFilter.Name = "lblFilter";
      this.lblFilter.Size = new System.Drawing.Size(35, 13);
      this.lblFilter.TabIndex = 13;
      this.lblFilter.Text = "Filter:";
// 
// pgTopN
// 
      this.pgTopN.BackColor = System.Drawing.SystemColors.Window;
      this.pgTopN.Controls.Add(this.udTopNCount);
      this.pgTopN.Controls.Add(this.lblTopNCount);
      this.pgTopN.Controls.Add(this.pnTopN);
      this.pgTopN.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pgTopN.Image = null;
      this.pgTopN.Location = new System.Drawing.Point(130, 1);
      this.pgTopN.Name = "pgTopN";
      this.pgTopN.Size = new System.Drawing.Size(332, 270);
      this.pgTopN.TabIndex = 3;
      this.pgTopN.Text = "Top N";
// 
// udTopNCount
// 
      this.udTopNCount.Location = new System.Drawing.Point(262, 18);
      this.udTopNCount.Maximum = new decimal(new int[] {
      100000,
      0,
      0,
      0});
      this.udTopNCount.Name = "udTopNCount";
      this.udTopNCount.Size = new System.Drawing.Size(54, 20);
      this.udTopNCount.TabIndex = 1;
      this.udTopNCount.ValueChanged += new System.EventHandler(this.udTopNCount_ValueChanged);
// 
// lblTopNCount
// 
      this.lblTopNCount.AutoSize = true;
      this.lblTopNCount.Location = new System.Drawing.Point(20, 20);
      this.lblTopNCount.Name = "lblTopNCount";
      this.lblTopNCount.Size = new System.Drawing.Size(110, 13);
      this.lblTopNCount.TabIndex = 0;
      this.lblTopNCount.Text = "Number of top items:";
// 
// pnTopN
// 
      this.pnTopN.Controls.Add(this.cbApplyToNextLevel);
      this.pnTopN.Controls.Add(this.lblTotal);
      this.pnTopN.Controls.Add(this.cbTotal);
      this.pnTopN.Controls.Add(this.tbOthersTotalText);
      this.pnTopN.Controls.Add(this.cbOthers);
      this.pnTopN.Controls.Add(this.tbTotalText);
      this.pnTopN.Controls.Add(this.cbOthersTotal);
      this.pnTopN.Location = new System.Drawing.Point(0, 47);
      this.pnTopN.Name = "pnTopN";
      this.pnTopN.Size = new System.Drawing.Size(332, 172);
      this.pnTopN.TabIndex = 11;
// 
// cbApplyToNextLevel
// 
      this.cbApplyToNextLevel.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
      this.cbApplyToNextLevel.Location = new System.Drawing.Point(23, 118);
      this.cbApplyToNextLevel.Name = "cbApplyToNextLevel";
      this.cbApplyToNextLevel.Size = new System.Drawing.Size(293, 37);
      this.cbApplyToNextLevel.TabIndex = 10;
      this.cbApplyToNextLevel.Text = "Apply Top N rule to the next level items after selection";
      this.cbApplyToNextLevel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      this.cbApplyToNextLevel.UseVisualStyleBackColor = true;
// 
// lblTotal
// 
      this.lblTotal.Location = new System.Drawing.Point(20, 6);
      this.lblTotal.Name = "lblTotal";
      this.lblTotal.Size = new System.Drawing.Size(296, 13);
      this.lblTotal.TabIndex = 9;
      this.lblTotal.Text = "Total of rows";
// 
// cbTotal
// 
      this.cbTotal.AutoSize = true;
      this.cbTotal.Location = new System.Drawing.Point(23, 32);
      this.cbTotal.Name = "cbTotal";
      this.cbTotal.Size = new System.Drawing.Size(78, 17);
      this.cbTotal.TabIndex = 6;
      this.cbTotal.Text = "Visible with";
      this.cbTotal.UseVisualStyleBackColor = true;
// 
// tbOthersTotalText
// 
      this.tbOthersTotalText.Location = new System.Drawing.Point(216, 76);
      this.tbOthersTotalText.Name = "tbOthersTotalText";
      this.tbOthersTotalText.Size = new System.Drawing.Size(100, 20);
      this.tbOthersTotalText.TabIndex = 8;
// 
// cbOthers
// 
      this.cbOthers.AutoSize = true;
      this.cbOthers.Location = new System.Drawing.Point(23, 55);
      this.cbOthers.Name = "cbOthers";
      this.cbOthers.Size = new System.Drawing.Size(59, 17);
      this.cbOthers.TabIndex = 6;
      this.cbOthers.Text = "Others";
      this.cbOthers.UseVisualStyleBackColor = true;
// 
// tbTotalText
// 
      this.tbTotalText.Location = new System.Drawing.Point(216, 30);
      this.tbTotalText.Name = "tbTotalText";
      this.tbTotalText.Size = new System.Drawing.Size(100, 20);
      this.tbTotalText.TabIndex = 8;
// 
// cbOthersTotal
// 
      this.cbOthersTotal.AutoSize = true;
      this.cbOthersTotal.Location = new System.Drawing.Point(23, 78);
      this.cbOthersTotal.Name = "cbOthersTotal";
      this.cbOthersTotal.Size = new System.Drawing.Size(86, 17);
      this.cbOthersTotal.TabIndex = 6;
      this.cbOthersTotal.Text = "Others total";
      this.cbOthersTotal.UseVisualStyleBackColor = true;
// 
// pgVisibility
// 
      this.pgVisibility.BackColor = System.Drawing.SystemColors.Window;
      this.pgVisibility.Controls.Add(this.tbVisibleExpression);
      this.pgVisibility.Controls.Add(this.lblVisibleExpression);
      this.pgVisibility.Controls.Add(this.cbxVisibleToggledBy);
      this.pgVisibility.Controls.Add(this.lblVisibleToggledBy);
      this.pgVisibility.Controls.Add(this.cbVisible);
      this.pgVisibility.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pgVisibility.Image = null;
      this.pgVisibility.Location = new System.Drawing.Point(130, 1);
      this.pgVisibility.Name = "pgVisibility";
      this.pgVisibility.Size = new System.Drawing.Size(332, 270);
      this.pgVisibility.TabIndex = 4;
      this.pgVisibility.Text = "Visibility";
// 
// tbVisibleExpression
// 
      this.tbVisibleExpression.ButtonText = "";
      this.tbVisibleExpression.Image = null;
      this.tbVisibleExpression.Location = new System.Drawing.Point(23, 70);
      this.tbVisibleExpression.Name = "tbVisibleExpression";
      this.tbVisibleExpression.Size = new System.Drawing.Size(293, 21);
      this.tbVisibleExpression.TabIndex = 20;
      this.tbVisibleExpression.ButtonClick += new System.EventHandler(this.tbVisibleExpression_ButtonClick);
// 
// lblVisibleExpression
// 
      this.lblVisibleExpression.AutoSize = true;
      this.lblVisibleExpression.Location = new System.Drawing.Point(20, 54);
      this.lblVisibleExpression.Name = "lblVisibleExpression";
      this.lblVisibleExpression.Size = new System.Drawing.Size(95, 13);
      this.lblVisibleExpression.TabIndex = 19;
      this.lblVisibleExpression.Text = "Visible expression:";
// 
// cbxVisibleToggledBy
// 
      this.cbxVisibleToggledBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxVisibleToggledBy.FormattingEnabled = true;
      this.cbxVisibleToggledBy.Location = new System.Drawing.Point(23, 119);
      this.cbxVisibleToggledBy.Name = "cbxVisibleToggledBy";
      this.cbxVisibleToggledBy.Size = new System.Drawing.Size(293, 21);
      this.cbxVisibleToggledBy.TabIndex = 18;
// 
// lblVisibleToggledBy
// 
      this.lblVisibleToggledBy.AutoSize = true;
      this.lblVisibleToggledBy.Location = new System.Drawing.Point(20, 103);
      this.lblVisibleToggledBy.Name = "lblVisibleToggledBy";
      this.lblVisibleToggledBy.Size = new System.Drawing.Size(94, 13);
      this.lblVisibleToggledBy.TabIndex = 17;
      this.lblVisibleToggledBy.Text = "Interactive toggle:";
// 
// cbVisible
// 
      this.cbVisible.AutoSize = true;
      this.cbVisible.Location = new System.Drawing.Point(23, 20);
      this.cbVisible.Name = "cbVisible";
      this.cbVisible.Size = new System.Drawing.Size(55, 17);
      this.cbVisible.TabIndex = 16;
      this.cbVisible.Text = "Visible";
      this.cbVisible.UseVisualStyleBackColor = true;
// 
// pgLayout
// 
      this.pgLayout.BackColor = System.Drawing.SystemColors.Window;
      this.pgLayout.Controls.Add(this.udRowSpan);
      this.pgLayout.Controls.Add(this.udColSpan);
      this.pgLayout.Controls.Add(this.lblRowSpan);
      this.pgLayout.Controls.Add(this.lblColSpan);
      this.pgLayout.Controls.Add(this.cbPageBreak);
      this.pgLayout.Controls.Add(this.cbMergeSingleItem);
      this.pgLayout.Controls.Add(this.cbStepped);
      this.pgLayout.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pgLayout.Image = null;
      this.pgLayout.Location = new System.Drawing.Point(130, 1);
      this.pgLayout.Name = "pgLayout";
      this.pgLayout.Size = new System.Drawing.Size(332, 270);
      this.pgLayout.TabIndex = 5;
      this.pgLayout.Text = "Layout";
// 
// udRowSpan
// 
      this.udRowSpan.Location = new System.Drawing.Point(270, 122);
      this.udRowSpan.Name = "udRowSpan";
      this.udRowSpan.Size = new System.Drawing.Size(46, 20);
      this.udRowSpan.TabIndex = 17;
// 
// udColSpan
// 
      this.udColSpan.Location = new System.Drawing.Point(270, 98);
      this.udColSpan.Name = "udColSpan";
      this.udColSpan.Size = new System.Drawing.Size(46, 20);
      this.udColSpan.TabIndex = 17;
// 
// lblRowSpan
// 
      this.lblRowSpan.AutoSize = true;
      this.lblRowSpan.Location = new System.Drawing.Point(20, 124);
      this.lblRowSpan.Name = "lblRowSpan";
      this.lblRowSpan.Size = new System.Drawing.Size(117, 13);
      this.lblRowSpan.TabIndex = 16;
      this.lblRowSpan.Text = "Cell(s) to skip in rows:";
// 
// lblColSpan
// 
      this.lblColSpan.AutoSize = true;
      this.lblColSpan.Location = new System.Drawing.Point(20, 100);
      this.lblColSpan.Name = "lblColSpan";
      this.lblColSpan.Size = new System.Drawing.Size(131, 13);
      this.lblColSpan.TabIndex = 16;
      this.lblColSpan.Text = "Cell(s) to skip in columns:";
// 
// cbPageBreak
// 
      this.cbPageBreak.AutoSize = true;
      this.cbPageBreak.Location = new System.Drawing.Point(23, 43);
      this.cbPageBreak.Name = "cbPageBreak";
      this.cbPageBreak.Size = new System.Drawing.Size(80, 17);
      this.cbPageBreak.TabIndex = 0;
      this.cbPageBreak.Text = "Page break";
      this.cbPageBreak.UseVisualStyleBackColor = true;
// 
// cbMergeSingleItem
// 
      this.cbMergeSingleItem.AutoSize = true;
      this.cbMergeSingleItem.Location = new System.Drawing.Point(23, 66);
      this.cbMergeSingleItem.Name = "cbMergeSingleItem";
      this.cbMergeSingleItem.Size = new System.Drawing.Size(149, 17);
      this.cbMergeSingleItem.TabIndex = 0;
      this.cbMergeSingleItem.Text = "Merge identical cells above";
      this.cbMergeSingleItem.UseVisualStyleBackColor = true;
// 
// cbStepped
// 
      this.cbStepped.AutoSize = true;
      this.cbStepped.Location = new System.Drawing.Point(23, 20);
      this.cbStepped.Name = "cbStepped";
      this.cbStepped.Size = new System.Drawing.Size(99, 17);
      this.cbStepped.TabIndex = 0;
      this.cbStepped.Text = "Stepped layout";
      this.cbStepped.UseVisualStyleBackColor = true;
// 
// MatrixHeaderDescriptorForm
// 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(487, 331);
      this.Controls.Add(this.pageControl1);
      this.Name = "MatrixHeaderDescriptorForm";
      this.Text = "Matrix header";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_FormClosed);
      this.Shown += new System.EventHandler(this.Form_Shown);
      this.Controls.SetChildIndex(this.btnOk, 0);
      this.Controls.SetChildIndex(this.btnCancel, 0);
      this.Controls.SetChildIndex(this.pageControl1, 0);
      this.pageControl1.ResumeLayout(false);
      this.pgValue.ResumeLayout(false);
      this.pgValue.PerformLayout();
      this.pgSort.ResumeLayout(false);
      this.pgSort.PerformLayout();
      this.pgFilter.ResumeLayout(false);
      this.pgFilter.PerformLayout();
      this.pgTopN.ResumeLayout(false);
      this.pgTopN.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.udTopNCount)).EndInit();
      this.pnTopN.ResumeLayout(false);
      this.pnTopN.PerformLayout();
      this.pgVisibility.ResumeLayout(false);
      this.pgVisibility.PerformLayout();
      this.pgLayout.ResumeLayout(false);
      this.pgLayout.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.udRowSpan)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.udColSpan)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
