/*
 * Lets the user pick and tune a display format for each expression of a text object, with a live
 * sample of the result. SetTextObject builds one editable object of each of the eight format types
 * for every expression and records which type is chosen. Formats later reads back the chosen
 * object for each expression. The expression combo selects which expression's objects the pages
 * edit, and the page control selects the chosen type. Every editor event writes its value into the
 * matching object of the current expression and refreshes the sample.
 */
using FastReport.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Forms;
using FastReport.Controls;
using FastReport.Format;
using System.Globalization;
using FastReport;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Config = FastReport.Utils.Config;
using Res = FastReport.Utils.Res;

namespace FormatEditors
{
  /// <summary>
  /// The OK and Cancel buttons that InitializeComponent and SetTextObject move come from
  /// BaseDialogForm, since this class does not declare them.
  /// </summary>
  internal class FormatEditorDialog : BaseDialogForm
  {
    #region Private Private Fields

    /// <summary>
    /// Set by SetTextObject, which takes the expressions and starting formats from it;
    /// GetTextObject returns it unchanged.
    /// </summary>
    private TextObjectBase textObject;
    /// <summary>
    /// Position in cbxExpression of the expression being edited. Every typed format property below
    /// indexes formats with it.
    /// </summary>
    private int expressionIndex;
    /// <summary>
    /// One array per expression, always with eight entries in page order: General, Number,
    /// Currency, Date, Time, Percent, Boolean, Custom. All eight stay alive while the dialog is
    /// open, so edits made on one page survive switching to another page and back.
    /// </summary>
    private List<FormatBase[]> formats;
    /// <summary>
    /// For each expression, the index into its formats array of the chosen type, which is also the
    /// page shown for that expression. It is 0 (General) when the source format's type matches no
    /// slot.
    /// </summary>
    private List<int> formatIndices;
    private IContainer components;
    private PageControl pageControl1;
    private PageControlPage pgGeneral;
    private PageControlPage pgNumber;
    private PageControlPage pgCurrency;
    private PageControlPage pgDate;
    private PageControlPage pgTime;
    private PageControlPage pgPercent;
    private PageControlPage pgBoolean;
    private PageControlPage pgCustom;
    private GroupBox gbSample;
    private Label lblSample;
    private Label lblNumberDecimalSeparator;
    private Label lblNumberDecimalDigits;
    private CheckBox cbNumberUseLocale;
    private Label lblNumberNegativePattern;
    private Label lblNumberGroupSeparator;
    private ComboBox cbxNumberNegativePattern;
    private ComboBox cbxNumberGroupSeparator;
    private ComboBox cbxNumberDecimalSeparator;
    private NumericUpDown udNumberDecimalDigits;
    private ComboBox cbxCurrencyNegativePattern;
    private ComboBox cbxCurrencyPositivePattern;
    private ComboBox cbxCurrencyGroupSeparator;
    private ComboBox cbxCurrencyDecimalSeparator;
    private NumericUpDown udCurrencyDecimalDigits;
    private Label lblCurrencyNegativePattern;
    private Label lblCurrencyPositivePattern;
    private Label lblCurrencyGroupSeparator;
    private Label lblCurrencyDecimalSeparator;
    private Label lblCurrencyDecimalDigits;
    private CheckBox cbCurrencyUseLocale;
    private ListBox lbxDate;
    private ListBox lbxTime;
    private ComboBox cbxCurrencySymbol;
    private Label lblCurrencySymbol;
    private ComboBox cbxPercentNegativePattern;
    private ComboBox cbxPercentGroupSeparator;
    private ComboBox cbxPercentDecimalSeparator;
    private NumericUpDown udPercentDecimalDigits;
    private Label lblPercentNegativePattern;
    private Label lblPercentGroupSeparator;
    private Label lblPercentDecimalSeparator;
    private Label lblPercentDecimalDigits;
    private CheckBox cbPercentUseLocale;
    private ComboBox cbxPercentSymbol;
    private Label lblPercentSymbol;
    private ComboBox cbxBooleanTrue;
    private ComboBox cbxBooleanFalse;
    private Label lblBooleanTrue;
    private Label lblBooleanFalse;
    private ListBox lbxCustom;
    private TextBox tbCustom;
    private ComboBox cbxPercentPositivePattern;
    private Label lblPercentPositivePattern;
    private Label lblExpression;
    private ComboBox cbxExpression;

    #endregion Private Private Fields

    #region Public Properties

    /// <summary>
    /// Builds a new collection on each read by taking, for every expression, the object at its
    /// chosen index. For example, with formatIndices [2, 0] the result holds the Currency object of
    /// expression 0 and the General object of expression 1. It needs SetTextObject to have run,
    /// because formats is built there.
    /// </summary>
    public FormatCollection Formats
    {
      get
      {
        FormatCollection formatCollection = new FormatCollection();
        for (int index = 0; index < formats.Count; ++index)
        {
          formatCollection.Add(formats[index][formatIndices[index]]);
        }
        return formatCollection;
      }
    }

    #endregion Public Properties

    #region Private Properties

    /// <summary>
    /// Assigning moves the editor to another expression. The field is stored first, so two kinds of
    /// write land on the new expression's objects and not the old one's: any PageSelected raised by
    /// the page switch, and the writes that UpdateControls triggers through the control events.
    /// </summary>
    private int ExpressionIndex
    {
      get
      {
        return expressionIndex;
      }
      set
      {
        expressionIndex = value;
        pageControl1.ActivePageIndex = formatIndices[expressionIndex];
        UpdateControls();
      }
    }

    /// <summary>
    /// The object the sample is rendered from: the chosen type of the current expression.
    /// </summary>
    private FormatBase Format
    {
      get
      {
        int formatIndex = formatIndices[expressionIndex];
        return formats[expressionIndex][formatIndex];
      }
    }

    /// <summary>
    /// Each typed accessor reads a fixed slot of the current expression's array. The slot numbers
    /// match the array built in SetTextObject and the page order in InitializeComponent, so
    /// reordering either one makes these casts yield null.
    /// </summary>
    private NumberFormat NumberFormat
    {
      get
      {
        return formats[expressionIndex][1] as NumberFormat;
      }
    }

    private CurrencyFormat CurrencyFormat
    {
      get
      {
        return formats[expressionIndex][2] as CurrencyFormat;
      }
    }

    private DateFormat DateFormat
    {
      get
      {
        return formats[expressionIndex][3] as DateFormat;
      }
    }

    private TimeFormat TimeFormat
    {
      get
      {
        return formats[expressionIndex][4] as TimeFormat;
      }
    }

    private PercentFormat PercentFormat
    {
      get
      {
        return formats[expressionIndex][5] as PercentFormat;
      }
    }

    private BooleanFormat BooleanFormat
    {
      get
      {
        return formats[expressionIndex][6] as BooleanFormat;
      }
    }

    private CustomFormat CustomFormat
    {
      get
      {
        return formats[expressionIndex][7] as CustomFormat;
      }
    }

    #endregion Private Properties

    #region Public Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TextObjectBase GetTextObject()
    {
      return textObject;
    }

    /// <summary>
    /// Must be called before the dialog is shown, because every event handler reads formats.
    /// Expressions are paired with stored formats by position.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTextObject(TextObjectBase value)
    {
      textObject = value;
      // An object with no expressions still gets one empty entry. That leaves one format slot and
      // one combo item to select.
      string[] expressions = textObject.GetExpressions();
      if (expressions == null || expressions.Length == 0)
        expressions = new string[] { "" };
      cbxExpression.Items.AddRange(expressions);
      // With a single expression the selector is hidden. Everything below it moves up by 32
      // pixels, and the form shrinks by the same amount.
      if (expressions.Length < 2)
      {
        lblExpression.Visible = false;
        cbxExpression.Visible = false;
        pageControl1.Top -= 32;
        btnOk.Top -= 32;
        btnCancel.Top -= 32;
        gbSample.Top -= 32;
        Height -= 32;
      }
      formats = new List<FormatBase[]>();
      formatIndices = new List<int>();
      for (int index = 0; index < expressions.Length; ++index)
      {
        // Formats pair with expressions by index. For example, three expressions and one stored
        // format give the stored format to expression 0 and a fresh General format to expressions
        // 1 and 2.
        FormatBase format;
        if (index < textObject.Formats.Count)
          format = textObject.Formats[index];
        else
          format = new GeneralFormat();
        // Fresh defaults for every type, so each page has an object to edit and display even if
        // the user has not visited it before.
        FormatBase[] formatArray = new FormatBase[] {
          new GeneralFormat(),
          new NumberFormat(),
          new CurrencyFormat(),
          new DateFormat(),
          new TimeFormat(),
          new PercentFormat(),
          new BooleanFormat(),
          new CustomFormat()
        };
        formats.Add(formatArray);
        int formatIndex = 0;
        // Compares exact runtime types. The matching default is replaced by a clone of the stored
        // format, and that slot becomes the chosen one. A type matching no slot leaves General (0)
        // chosen with default settings.
        for (int i = 0; i < formatArray.Length; ++i)
        {
          if (formatArray[i].GetType() == format.GetType())
          {
            formatArray[i] = format.Clone();
            formatIndex = i;
            break;
          }
        }
        formatIndices.Add(formatIndex);
      }
      // The items were just added, so the index changes from -1 and
      // cbxExpression_SelectedIndexChanged runs, filling the pages for expression 0. This must
      // stay after formats and formatIndices are built.
      cbxExpression.SelectedIndex = 0;
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Renders the current expression's chosen format. PageSelected keeps that format equal to the
    /// visible page.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateSample()
    {
      lblSample.Text = Format.GetSampleValue();
    }

    /// <summary>
    /// Pushes the current expression's settings into the controls on every page. Each assignment
    /// can raise the control's change event, whose handler writes the value back into the same
    /// object. The use-locale box is set before the digit count, so the stored count is the last
    /// value written. Separators, patterns and symbols are written only when the locale is off;
    /// otherwise those controls keep what they already show.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateControls()
    {
      cbNumberUseLocale.Checked = NumberFormat.UseLocale;
      // NumericUpDown throws ArgumentOutOfRangeException for a value outside Minimum..Maximum,
      // which InitializeComponent leaves at the defaults of 0 to 100.
      udNumberDecimalDigits.Value = NumberFormat.DecimalDigits;
      if (!NumberFormat.UseLocale)
      {
        cbxNumberDecimalSeparator.Text = NumberFormat.DecimalSeparator;
        cbxNumberGroupSeparator.Text = NumberFormat.GroupSeparator;
        // The stored pattern number is used directly as the list position, so it must be below the
        // list's item count (five here), or SelectedIndex throws.
        cbxNumberNegativePattern.SelectedIndex = NumberFormat.NegativePattern;
      }
      cbCurrencyUseLocale.Checked = CurrencyFormat.UseLocale;
      udCurrencyDecimalDigits.Value = CurrencyFormat.DecimalDigits;
      if (!CurrencyFormat.UseLocale)
      {
        cbxCurrencyDecimalSeparator.Text = CurrencyFormat.DecimalSeparator;
        cbxCurrencyGroupSeparator.Text = CurrencyFormat.GroupSeparator;
        cbxCurrencyPositivePattern.SelectedIndex = CurrencyFormat.PositivePattern;
        cbxCurrencyNegativePattern.SelectedIndex = CurrencyFormat.NegativePattern;
        cbxCurrencySymbol.Text = CurrencyFormat.CurrencySymbol;
      }
      // SelectedItem matches by equality against the resource strings that Localize loaded.
      lbxDate.SelectedItem = DateFormat.Format;
      lbxTime.SelectedItem = TimeFormat.Format;
      cbPercentUseLocale.Checked = PercentFormat.UseLocale;
      udPercentDecimalDigits.Value = PercentFormat.DecimalDigits;
      if (!PercentFormat.UseLocale)
      {
        cbxPercentDecimalSeparator.Text = PercentFormat.DecimalSeparator;
        cbxPercentGroupSeparator.Text = PercentFormat.GroupSeparator;
        cbxPercentPositivePattern.SelectedIndex = PercentFormat.PositivePattern;
        cbxPercentNegativePattern.SelectedIndex = PercentFormat.NegativePattern;
        cbxPercentSymbol.Text = PercentFormat.PercentSymbol;
      }
      cbxBooleanFalse.Text = BooleanFormat.FalseText;
      cbxBooleanTrue.Text = BooleanFormat.TrueText;
      tbCustom.Text = CustomFormat.Format;
    }

    /// <summary>
    /// Checking the box loads the current culture's separators and negative pattern into the
    /// controls, whose own handlers copy them into the object. The culture's digit count is taken
    /// only if the object had the locale off before, so when UpdateControls merely reflects an
    /// already-on state the stored count is kept. Unchecking keeps whatever the controls show and
    /// re-enables them.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbNumberUseLocale_CheckedChanged(object sender, EventArgs e)
    {
      int localeWasOff = (!NumberFormat.UseLocale  ? 1 : 0);
      NumberFormat.UseLocale = cbNumberUseLocale.Checked;
      if (cbNumberUseLocale.Checked)
      {
        NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
        if (localeWasOff != 0)
          udNumberDecimalDigits.Value = numberFormat.NumberDecimalDigits;
        cbxNumberDecimalSeparator.Text = numberFormat.NumberDecimalSeparator;
        cbxNumberGroupSeparator.Text = numberFormat.NumberGroupSeparator;
        // NumberFormatInfo numbers its patterns in the same order as the list filled in Localize,
        // so the culture value works as an index.
        cbxNumberNegativePattern.SelectedIndex = numberFormat.NumberNegativePattern;
      }
      cbxNumberDecimalSeparator.Enabled = !cbNumberUseLocale.Checked;
      cbxNumberGroupSeparator.Enabled = !cbNumberUseLocale.Checked;
      cbxNumberNegativePattern.Enabled = !cbNumberUseLocale.Checked;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void udNumberDecimalDigits_ValueChanged(object sender, EventArgs e)
    {
      NumberFormat.DecimalDigits = (int) udNumberDecimalDigits.Value;
      UpdateSample();
    }

    /// <summary>
    /// Choosing the entry Res returns for "Misc,None" stores an empty separator. Any other text,
    /// typed or picked, is stored as is.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxNumberDecimalSeparator_TextChanged(object sender, EventArgs e)
    {
      if (cbxNumberDecimalSeparator.Text == Res.Get("Misc,None"))
        NumberFormat.DecimalSeparator = "";
      else
        NumberFormat.DecimalSeparator = cbxNumberDecimalSeparator.Text;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxNumberGroupSeparator_TextChanged(object sender, EventArgs e)
    {
      if (cbxNumberGroupSeparator.Text == Res.Get("Misc,None"))
        NumberFormat.GroupSeparator = "";
      else
        NumberFormat.GroupSeparator = cbxNumberGroupSeparator.Text;
      UpdateSample();
    }

    /// <summary>
    /// The pattern is stored as the list position; the list order in Localize defines what each
    /// number means.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxNumberNegativePattern_SelectedValueChanged(object sender, EventArgs e)
    {
      NumberFormat.NegativePattern = cbxNumberNegativePattern.SelectedIndex;
      UpdateSample();
    }

    /// <summary>
    /// Same flow as the number page, using the culture's currency fields. It also fills and locks
    /// the currency symbol.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbCurrencyUseLocale_CheckedChanged(object sender, EventArgs e)
    {
      int localeWasOff = (!CurrencyFormat.UseLocale  ? 1 : 0);
      CurrencyFormat.UseLocale = cbCurrencyUseLocale.Checked;
      if (cbCurrencyUseLocale.Checked)
      {
        NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
        if (localeWasOff != 0)
          udCurrencyDecimalDigits.Value = numberFormat.CurrencyDecimalDigits;
        cbxCurrencyDecimalSeparator.Text = numberFormat.CurrencyDecimalSeparator;
        cbxCurrencyGroupSeparator.Text = numberFormat.CurrencyGroupSeparator;
        cbxCurrencyPositivePattern.SelectedIndex = numberFormat.CurrencyPositivePattern;
        cbxCurrencyNegativePattern.SelectedIndex = numberFormat.CurrencyNegativePattern;
        cbxCurrencySymbol.Text = numberFormat.CurrencySymbol;
      }
      cbxCurrencyDecimalSeparator.Enabled = !cbCurrencyUseLocale.Checked;
      cbxCurrencyGroupSeparator.Enabled = !cbCurrencyUseLocale.Checked;
      cbxCurrencyPositivePattern.Enabled = !cbCurrencyUseLocale.Checked;
      cbxCurrencyNegativePattern.Enabled = !cbCurrencyUseLocale.Checked;
      cbxCurrencySymbol.Enabled = !cbCurrencyUseLocale.Checked;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void udCurrencyDecimalDigits_ValueChanged(object sender, EventArgs e)
    {
      CurrencyFormat.DecimalDigits = (int) udCurrencyDecimalDigits.Value;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxCurrencyDecimalSeparator_TextChanged(object sender, EventArgs e)
    {
      if (cbxCurrencyDecimalSeparator.Text == Res.Get("Misc,None"))
        CurrencyFormat.DecimalSeparator = "";
      else
        CurrencyFormat.DecimalSeparator = cbxCurrencyDecimalSeparator.Text;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxCurrencyGroupSeparator_TextChanged(object sender, EventArgs e)
    {
      if (cbxCurrencyGroupSeparator.Text == Res.Get("Misc,None"))
        CurrencyFormat.GroupSeparator = "";
      else
        CurrencyFormat.GroupSeparator = cbxCurrencyGroupSeparator.Text;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxCurrencyPositivePattern_SelectedValueChanged(object sender, EventArgs e)
    {
      CurrencyFormat.PositivePattern = cbxCurrencyPositivePattern.SelectedIndex;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxCurrencyNegativePattern_SelectedValueChanged(object sender, EventArgs e)
    {
      CurrencyFormat.NegativePattern = cbxCurrencyNegativePattern.SelectedIndex;
      UpdateSample();
    }

    /// <summary>
    /// Unlike the separators, the symbol has no None mapping, so empty text stores an empty symbol.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxCurrencySymbol_TextChanged(object sender, EventArgs e)
    {
      CurrencyFormat.CurrencySymbol = cbxCurrencySymbol.Text;
      UpdateSample();
    }

    /// <summary>
    /// A cleared selection stores null as the format string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void lbxDate_SelectedIndexChanged(object sender, EventArgs e)
    {
      DateFormat.Format = (string) lbxDate.SelectedItem;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void lbxTime_SelectedIndexChanged(object sender, EventArgs e)
    {
      TimeFormat.Format = (string) lbxTime.SelectedItem;
      UpdateSample();
    }

    /// <summary>
    /// Same flow as the currency page, using the culture's percent fields and percent symbol.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbPercentUseLocale_CheckedChanged(object sender, EventArgs e)
    {
      int localeWasOff = (!PercentFormat.UseLocale  ? 1 : 0);
      PercentFormat.UseLocale = cbPercentUseLocale.Checked;
      if (cbPercentUseLocale.Checked)
      {
        NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
        if (localeWasOff != 0)
          udPercentDecimalDigits.Value = numberFormat.PercentDecimalDigits;
        cbxPercentDecimalSeparator.Text = numberFormat.PercentDecimalSeparator;
        cbxPercentGroupSeparator.Text = numberFormat.PercentGroupSeparator;
        cbxPercentPositivePattern.SelectedIndex = numberFormat.PercentPositivePattern;
        cbxPercentNegativePattern.SelectedIndex = numberFormat.PercentNegativePattern;
        cbxPercentSymbol.Text = numberFormat.PercentSymbol;
      }
      cbxPercentDecimalSeparator.Enabled = !cbPercentUseLocale.Checked;
      cbxPercentGroupSeparator.Enabled = !cbPercentUseLocale.Checked;
      cbxPercentPositivePattern.Enabled = !cbPercentUseLocale.Checked;
      cbxPercentNegativePattern.Enabled = !cbPercentUseLocale.Checked;
      cbxPercentSymbol.Enabled = !cbPercentUseLocale.Checked;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void udPercentDecimalDigits_ValueChanged(object sender, EventArgs e)
    {
      PercentFormat.DecimalDigits = (int) udPercentDecimalDigits.Value;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxPercentDecimalSeparator_TextChanged(object sender, EventArgs e)
    {
      if (cbxPercentDecimalSeparator.Text == Res.Get("Misc,None"))
        PercentFormat.DecimalSeparator = "";
      else
        PercentFormat.DecimalSeparator = cbxPercentDecimalSeparator.Text;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxPercentGroupSeparator_TextChanged(object sender, EventArgs e)
    {
      if (cbxPercentGroupSeparator.Text == Res.Get("Misc,None"))
        PercentFormat.GroupSeparator = "";
      else
        PercentFormat.GroupSeparator = cbxPercentGroupSeparator.Text;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxPercentPositivePattern_SelectedValueChanged(object sender, EventArgs e)
    {
      PercentFormat.PositivePattern = cbxPercentPositivePattern.SelectedIndex;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxPercentNegativePattern_SelectedValueChanged(object sender, EventArgs e)
    {
      PercentFormat.NegativePattern = cbxPercentNegativePattern.SelectedIndex;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxPercentSymbol_TextChanged(object sender, EventArgs e)
    {
      PercentFormat.PercentSymbol = cbxPercentSymbol.Text;
      UpdateSample();
    }

    /// <summary>
    /// Takes free text or an item loaded from the YesNoFormat resources, and stores it unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxBooleanFalse_TextChanged(object sender, EventArgs e)
    {
      BooleanFormat.FalseText = cbxBooleanFalse.Text;
      UpdateSample();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxBooleanTrue_TextChanged(object sender, EventArgs e)
    {
      BooleanFormat.TrueText = cbxBooleanTrue.Text;
      UpdateSample();
    }

    /// <summary>
    /// Items have the form "display;format". The text after the first semicolon goes into tbCustom,
    /// whose TextChanged handler stores it. For "Money;0.00" the box gets "0.00". An item without a
    /// semicolon is copied whole, because IndexOf returns -1. The -1 guard skips a cleared
    /// selection.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void lbxCustom_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (lbxCustom.SelectedIndex == -1)
        return;
      string item = (string) lbxCustom.SelectedItem;
      tbCustom.Text = item.Substring(item.IndexOf(';') + 1);
    }

    /// <summary>
    /// Typing here also edits the custom format directly; the list only seeds this box.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void tbCustom_TextChanged(object sender, EventArgs e)
    {
      CustomFormat.Format = tbCustom.Text;
      UpdateSample();
    }

    /// <summary>
    /// Switches which expression's objects the pages edit, then moves focus to the pages.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxExpression_SelectedIndexChanged(object sender, EventArgs e)
    {
      ExpressionIndex = cbxExpression.SelectedIndex;
      pageControl1.Focus();
    }

    /// <summary>
    /// Choosing a page makes its type the one Formats returns for the current expression. The
    /// objects on the other pages are kept, so switching back restores their edits.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void pageControl1_PageSelected(object sender, EventArgs e)
    {
      formatIndices[expressionIndex] = pageControl1.ActivePageIndex;
      UpdateSample();
    }

    /// <summary>
    /// Shared by the date and time lists. The item is spliced into a composite format string, so
    /// any placeholders in it are filled from a fixed sample moment. It is followed in parentheses
    /// by that moment in the "g" pattern, and the raw item is drawn right-aligned on the same row.
    /// Because string.Format parses the item, a stray brace in a resource string throws
    /// FormatException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void lbxDateTime_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();
      // DrawItem can arrive with index -1 when the list is empty; the background is still painted
      // first.
      if (e.Index < 0)
        return;
      string format = (string) (sender as ListBox).Items[e.Index];
      string sample = string.Format("[" + format + "] ({0:g})", new DateTime(2007, 11, 30, 13, 30, 0));
      TextRenderer.DrawText(e.Graphics, sample, e.Font, e.Bounds.Location, e.ForeColor);
      TextRenderer.DrawText(e.Graphics, format, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Right);
    }

    /// <summary>
    /// Draws only the display name before the first semicolon. Split returns the whole string when
    /// there is no semicolon.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void lbxCustom_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();
      if (e.Index < 0)
        return;
      string displayText = ((string) lbxCustom.Items[e.Index]).Split(';')[0];
      TextRenderer.DrawText(e.Graphics, displayText, e.Font, e.Bounds.Location, e.ForeColor);
    }

    /// <summary>
    /// Sets the item height to 15 logical pixels scaled to the device DPI. The time and custom
    /// lists copy it, so all three owner-drawn lists have matching rows.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void UpdateDpiDependencies()
    {
      base.UpdateDpiDependencies();
      lbxDate.ItemHeight = UIUtils.LogicalToDevice(this, 15);
      lbxTime.ItemHeight = lbxDate.ItemHeight;
      lbxCustom.ItemHeight = lbxDate.ItemHeight;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void FormatEditorDialog_Shown(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Sets captions from the FormatWizard resource group and fills every list and combo the pages
    /// use. It runs from the constructor, before SetTextObject, so UpdateControls can select into
    /// populated lists.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Localize()
    {
      base.Localize();
      MyRes myRes = new MyRes("ZZZ,FormatWizard");
      Text = myRes.Get("");
      gbSample.Text = Res.Get("Chart,LegendPropForm,Sample");
      lblExpression.Text = myRes.Get("Expression");
      pgGeneral.Text = myRes.Get("General");
      pgNumber.Text = myRes.Get("Number");
      pgCurrency.Text = myRes.Get("Currency");
      pgDate.Text = myRes.Get("Date");
      pgTime.Text = myRes.Get("Time");
      pgPercent.Text = myRes.Get("Percent");
      pgBoolean.Text = myRes.Get("Boolean");
      pgCustom.Text = myRes.Get("Custom");
      cbNumberUseLocale.Text = myRes.Get("LocalSetting");
      cbCurrencyUseLocale.Text = myRes.Get("LocalSetting");
      cbPercentUseLocale.Text = myRes.Get("LocalSetting");
      lblNumberDecimalDigits.Text = myRes.Get("DecimalDigits");
      lblNumberDecimalSeparator.Text = myRes.Get("DecimalSeparator");
      lblNumberGroupSeparator.Text = myRes.Get("GroupSeparator");
      lblNumberNegativePattern.Text = myRes.Get("NegativePattern");
      lblCurrencyDecimalDigits.Text = myRes.Get("DecimalDigits");
      lblCurrencyDecimalSeparator.Text = myRes.Get("DecimalSeparator");
      lblCurrencyGroupSeparator.Text = myRes.Get("GroupSeparator");
      lblCurrencyPositivePattern.Text = myRes.Get("PositivePattern");
      lblCurrencyNegativePattern.Text = myRes.Get("NegativePattern");
      lblCurrencySymbol.Text = myRes.Get("CurrencySymbol");
      lblPercentDecimalDigits.Text = myRes.Get("DecimalDigits");
      lblPercentDecimalSeparator.Text = myRes.Get("DecimalSeparator");
      lblPercentGroupSeparator.Text = myRes.Get("GroupSeparator");
      lblPercentPositivePattern.Text = myRes.Get("PositivePattern");
      lblPercentNegativePattern.Text = myRes.Get("NegativePattern");
      lblPercentSymbol.Text = myRes.Get("PercentSymbol");
      lblBooleanFalse.Text = myRes.Get("False");
      lblBooleanTrue.Text = myRes.Get("True");
      // Numbered resource keys are read from 1 upward until the first missing one, at most 19. A
      // gap in the numbering ends the list there.
      for (int index = 1; index < 20; ++index)
      {
        if (!Res.StringExists("Misc,DateTimeFormat" + index.ToString()))
          break;
        lbxDate.Items.Add(Res.Get("Misc,DateTimeFormat" + index.ToString()));
      }
      for (int index = 1; index < 20; ++index)
      {
        if (!Res.StringExists("Misc,TimeFormat" + index.ToString()))
          break;
        lbxTime.Items.Add(Res.Get("Misc,TimeFormat" + index.ToString()));
      }
      for (int index = 1; index < 20; ++index)
      {
        // Key N fills the false list and key N with ",2" appended fills the true list. Both lists
        // therefore have the same length, and each pair shares a position.
        if (!Res.StringExists("Misc,YesNoFormat" + index.ToString()))
          break;
        cbxBooleanFalse.Items.Add(Res.Get("Misc,YesNoFormat" + index.ToString()));
        cbxBooleanTrue.Items.Add(Res.Get("Misc,YesNoFormat" + index.ToString() + ",2"));
      }
      for (int index = 1; index < 20; ++index)
      {
        if (!Res.StringExists("Misc,CustomFormat" + index.ToString()))
          break;
        lbxCustom.Items.Add(Res.Get("Misc,CustomFormat" + index.ToString()));
      }
      // The TextChanged handlers turn the None entry into an empty separator. The same array is
      // added to all three pages.
      string[] decimalSeparators = {
   ".",
   ",",
   Res.Get("Misc,None")
  };
      cbxCurrencyDecimalSeparator.Items.AddRange(decimalSeparators);
      cbxNumberDecimalSeparator.Items.AddRange(decimalSeparators);
      cbxPercentDecimalSeparator.Items.AddRange(decimalSeparators);
      string[] groupSeparators = {
   ",",
   " ",
   Res.Get("Misc,None")
  };
      cbxCurrencyGroupSeparator.Items.AddRange(groupSeparators);
      cbxNumberGroupSeparator.Items.AddRange(groupSeparators);
      cbxPercentGroupSeparator.Items.AddRange(groupSeparators);
      // Positions 0 to 3 are the NumberFormatInfo.CurrencyPositivePattern numbers, which the
      // locale handler assigns straight to SelectedIndex.
      cbxCurrencyPositivePattern.Items.AddRange(new object[4]{
   "'$'n",
   "n'$'",
   "'$' n",
   "n '$'"
  });
      // Sixteen entries at positions 0 to 15, covering the range of
      // NumberFormatInfo.CurrencyNegativePattern.
      cbxCurrencyNegativePattern.Items.AddRange(new object[16]{
   "($n)",
   "-$n",
   "'$'-n",
   "'$'n-",
   "(n$)",
   "-n$",
   "n-$",
   "n$-",
   "-n '$'",
   "-'$' n",
   "n '$'-",
   "'$' n-",
   "$ n-",
   "$ -n",
   "n- $",
   "$- n"
  });
      // Five entries for the NumberNegativePattern values 0 to 4.
      cbxNumberNegativePattern.Items.AddRange(new object[5]{
   "(n)",
   "-n",
   "- n",
   "n-",
   "n -"
  });
      // Four entries for the PercentPositivePattern values 0 to 3.
      cbxPercentPositivePattern.Items.AddRange(new object[4]{
   "n%",
   "n %",
   "%n",
   "% n"
  });
      // Twelve entries for the PercentNegativePattern values 0 to 11, so the culture's number can
      // be used as a position.
      cbxPercentNegativePattern.Items.AddRange(new object[12]{
   "-n%",
   "-n %",
   "-%n",
   "%-n",
   "%n-",
   "n-%",
   "n%-",
   "-%n",
   "n %-",
   "% n-",
   "% -n",
   "n- %"
  });
      // The current culture's symbol comes first, followed by fixed symbols. It can appear twice
      // if it equals one of them.
      cbxCurrencySymbol.Items.Add(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);
      cbxCurrencySymbol.Items.Add("$");
      cbxCurrencySymbol.Items.Add(Convert.ToString('€'));
      cbxCurrencySymbol.Items.Add(Convert.ToString('£'));
      cbxCurrencySymbol.Items.Add(Convert.ToString('¥'));
      // The empty entry lets the percent symbol be removed entirely.
      cbxPercentSymbol.Items.AddRange(new object[2]{
   "%",
   ""
  });
    }

    #endregion Private Methods

    #region Constructors

    /// <summary>
    /// InitializeComponent wires the handlers, then Localize fills the lists. SetTextObject still
    /// has to be called before the dialog is shown.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public FormatEditorDialog()
    {
      InitializeComponent();
      Localize();
      UIUtils.CheckRTL(this);
      UpdateDpiDependencies();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout. Pages are added in the order General, Number, Currency, Date, Time,
    /// Percent, Boolean, Custom. That order must match the format array slots, because page indices
    /// and slot indices are used interchangeably. Pattern combos are DropDownList, so only listed
    /// positions can be chosen; separator, symbol and boolean combos also accept typed text. The
    /// up-downs keep their default range.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      pageControl1 = new PageControl();
      pgGeneral = new PageControlPage();
      pgNumber = new PageControlPage();
      cbxNumberNegativePattern = new ComboBox();
      cbxNumberGroupSeparator = new ComboBox();
      cbNumberUseLocale = new CheckBox();
      cbxNumberDecimalSeparator = new ComboBox();
      lblNumberDecimalDigits = new Label();
      udNumberDecimalDigits = new NumericUpDown();
      lblNumberDecimalSeparator = new Label();
      lblNumberNegativePattern = new Label();
      lblNumberGroupSeparator = new Label();
      pgCurrency = new PageControlPage();
      cbxCurrencySymbol = new ComboBox();
      cbxCurrencyNegativePattern = new ComboBox();
      cbCurrencyUseLocale = new CheckBox();
      cbxCurrencyPositivePattern = new ComboBox();
      lblCurrencyDecimalDigits = new Label();
      cbxCurrencyGroupSeparator = new ComboBox();
      lblCurrencyDecimalSeparator = new Label();
      cbxCurrencyDecimalSeparator = new ComboBox();
      lblCurrencyGroupSeparator = new Label();
      udCurrencyDecimalDigits = new NumericUpDown();
      lblCurrencyPositivePattern = new Label();
      lblCurrencySymbol = new Label();
      lblCurrencyNegativePattern = new Label();
      pgDate = new PageControlPage();
      lbxDate = new ListBox();
      pgTime = new PageControlPage();
      lbxTime = new ListBox();
      pgPercent = new PageControlPage();
      cbxPercentPositivePattern = new ComboBox();
      lblPercentPositivePattern = new Label();
      cbPercentUseLocale = new CheckBox();
      cbxPercentSymbol = new ComboBox();
      lblPercentDecimalDigits = new Label();
      cbxPercentNegativePattern = new ComboBox();
      lblPercentDecimalSeparator = new Label();
      cbxPercentGroupSeparator = new ComboBox();
      lblPercentGroupSeparator = new Label();
      cbxPercentDecimalSeparator = new ComboBox();
      lblPercentNegativePattern = new Label();
      udPercentDecimalDigits = new NumericUpDown();
      lblPercentSymbol = new Label();
      pgBoolean = new PageControlPage();
      cbxBooleanTrue = new ComboBox();
      cbxBooleanFalse = new ComboBox();
      lblBooleanFalse = new Label();
      lblBooleanTrue = new Label();
      pgCustom = new PageControlPage();
      lbxCustom = new ListBox();
      tbCustom = new TextBox();
      gbSample = new GroupBox();
      lblSample = new Label();
      lblExpression = new Label();
      cbxExpression = new ComboBox();
      pageControl1.SuspendLayout();
      pgNumber.SuspendLayout();
      udNumberDecimalDigits.BeginInit();
      pgCurrency.SuspendLayout();
      udCurrencyDecimalDigits.BeginInit();
      pgDate.SuspendLayout();
      pgTime.SuspendLayout();
      pgPercent.SuspendLayout();
      udPercentDecimalDigits.BeginInit();
      pgBoolean.SuspendLayout();
      pgCustom.SuspendLayout();
      gbSample.SuspendLayout();
      SuspendLayout();
      btnOk.Location = new Point(232, 348);
      btnCancel.Location = new Point(312, 348);
      pageControl1.Controls.Add(pgGeneral);
      pageControl1.Controls.Add(pgNumber);
      pageControl1.Controls.Add(pgCurrency);
      pageControl1.Controls.Add(pgDate);
      pageControl1.Controls.Add(pgTime);
      pageControl1.Controls.Add(pgPercent);
      pageControl1.Controls.Add(pgBoolean);
      pageControl1.Controls.Add(pgCustom);
      pageControl1.HighlightPageIndex = -1;
      pageControl1.Location = new Point(12, 44);
      pageControl1.Name = "pageControl1";
      pageControl1.SelectorWidth = 128;
      pageControl1.Size = new Size(376, 292);
      pageControl1.TabIndex = 1;
      pageControl1.Text = "tabControl1";
      pageControl1.PageSelected += pageControl1_PageSelected;
      pgGeneral.BackColor = SystemColors.Window;
      pgGeneral.Dock = DockStyle.Fill;
      pgGeneral.Location = new Point(128, 1);
      pgGeneral.Name = "pgGeneral";
      pgGeneral.Size = new Size(247, 290);
      pgGeneral.TabIndex = 0;
      pgGeneral.Text = "General";
      pgNumber.BackColor = SystemColors.Window;
      pgNumber.Controls.Add(cbxNumberNegativePattern);
      pgNumber.Controls.Add(cbxNumberGroupSeparator);
      pgNumber.Controls.Add(cbNumberUseLocale);
      pgNumber.Controls.Add(cbxNumberDecimalSeparator);
      pgNumber.Controls.Add(lblNumberDecimalDigits);
      pgNumber.Controls.Add(udNumberDecimalDigits);
      pgNumber.Controls.Add(lblNumberDecimalSeparator);
      pgNumber.Controls.Add(lblNumberNegativePattern);
      pgNumber.Controls.Add(lblNumberGroupSeparator);
      pgNumber.Dock = DockStyle.Fill;
      pgNumber.Location = new Point(128, 1);
      pgNumber.Name = "pgNumber";
      pgNumber.Size = new Size(247, 290);
      pgNumber.TabIndex = 1;
      pgNumber.Text = "Number";
      cbxNumberNegativePattern.DropDownStyle = ComboBoxStyle.DropDownList;
      cbxNumberNegativePattern.FormattingEnabled = true;
      cbxNumberNegativePattern.Location = new Point(176, 112);
      cbxNumberNegativePattern.Name = "cbxNumberNegativePattern";
      cbxNumberNegativePattern.Size = new Size(56, 21);
      cbxNumberNegativePattern.TabIndex = 10;
           cbxNumberNegativePattern.SelectedValueChanged += cbxNumberNegativePattern_SelectedValueChanged;
      cbxNumberGroupSeparator.FormattingEnabled = true;
      cbxNumberGroupSeparator.Location = new Point(176, 88);
      cbxNumberGroupSeparator.Name = "cbxNumberGroupSeparator";
      cbxNumberGroupSeparator.Size = new Size(56, 21);
      cbxNumberGroupSeparator.TabIndex = 9;
           cbxNumberGroupSeparator.TextChanged += cbxNumberGroupSeparator_TextChanged;
      cbNumberUseLocale.AutoSize = true;
      cbNumberUseLocale.Location = new Point(16, 16);
      cbNumberUseLocale.Name = "cbNumberUseLocale";
      cbNumberUseLocale.Size = new Size(115, 17);
      cbNumberUseLocale.TabIndex = 0;
      cbNumberUseLocale.Text = "Local setting";
      cbNumberUseLocale.UseVisualStyleBackColor = true;
           cbNumberUseLocale.CheckedChanged += cbNumberUseLocale_CheckedChanged;
      cbxNumberDecimalSeparator.FormattingEnabled = true;
      cbxNumberDecimalSeparator.Location = new Point(176, 64);
      cbxNumberDecimalSeparator.Name = "cbxNumberDecimalSeparator";
      cbxNumberDecimalSeparator.Size = new Size(56, 21);
      cbxNumberDecimalSeparator.TabIndex = 7;
           cbxNumberDecimalSeparator.TextChanged += cbxNumberDecimalSeparator_TextChanged;
      lblNumberDecimalDigits.AutoSize = true;
      lblNumberDecimalDigits.Location = new Point(16, 44);
      lblNumberDecimalDigits.Name = "lblNumberDecimalDigits";
      lblNumberDecimalDigits.Size = new Size(75, 13);
      lblNumberDecimalDigits.TabIndex = 1;
      lblNumberDecimalDigits.Text = "Decimal digits:";
      udNumberDecimalDigits.Location = new Point(176, 40);
      udNumberDecimalDigits.Name = "udNumberDecimalDigits";
      udNumberDecimalDigits.Size = new Size(56, 20);
      udNumberDecimalDigits.TabIndex = 6;
           udNumberDecimalDigits.ValueChanged += udNumberDecimalDigits_ValueChanged;
      lblNumberDecimalSeparator.AutoSize = true;
      lblNumberDecimalSeparator.Location = new Point(16, 68);
      lblNumberDecimalSeparator.Name = "lblNumberDecimalSeparator";
      lblNumberDecimalSeparator.Size = new Size(97, 13);
      lblNumberDecimalSeparator.TabIndex = 2;
      lblNumberDecimalSeparator.Text = "Decimal separator:";
      lblNumberNegativePattern.AutoSize = true;
      lblNumberNegativePattern.Location = new Point(16, 116);
      lblNumberNegativePattern.Name = "lblNumberNegativePattern";
      lblNumberNegativePattern.Size = new System.Drawing.Size(93, 13);
      lblNumberNegativePattern.TabIndex = 5;
      lblNumberNegativePattern.Text = "Negative pattern:";
      lblNumberGroupSeparator.AutoSize = true;
      lblNumberGroupSeparator.Location = new System.Drawing.Point(16, 92);
      lblNumberGroupSeparator.Name = "lblNumberGroupSeparator";
      lblNumberGroupSeparator.Size = new System.Drawing.Size(90, 13);
      lblNumberGroupSeparator.TabIndex = 4;
      lblNumberGroupSeparator.Text = "Group separator:";
      pgCurrency.BackColor = System.Drawing.SystemColors.Window;
      pgCurrency.Controls.Add(cbxCurrencySymbol);
      pgCurrency.Controls.Add(cbxCurrencyNegativePattern);
      pgCurrency.Controls.Add(cbCurrencyUseLocale);
      pgCurrency.Controls.Add(cbxCurrencyPositivePattern);
      pgCurrency.Controls.Add(lblCurrencyDecimalDigits);
      pgCurrency.Controls.Add(cbxCurrencyGroupSeparator);
      pgCurrency.Controls.Add(lblCurrencyDecimalSeparator);
      pgCurrency.Controls.Add(cbxCurrencyDecimalSeparator);
      pgCurrency.Controls.Add(lblCurrencyGroupSeparator);
      pgCurrency.Controls.Add(udCurrencyDecimalDigits);
      pgCurrency.Controls.Add(lblCurrencyPositivePattern);
      pgCurrency.Controls.Add(lblCurrencySymbol);
      pgCurrency.Controls.Add(lblCurrencyNegativePattern);
      pgCurrency.Dock = System.Windows.Forms.DockStyle.Fill;
      pgCurrency.Location = new System.Drawing.Point(128, 1);
      pgCurrency.Name = "pgCurrency";
      pgCurrency.Size = new System.Drawing.Size(247, 290);
      pgCurrency.TabIndex = 2;
      pgCurrency.Text = "Currency";
      cbxCurrencySymbol.FormattingEnabled = true;
      cbxCurrencySymbol.Location = new System.Drawing.Point(176, 160);
      cbxCurrencySymbol.Name = "cbxCurrencySymbol";
      cbxCurrencySymbol.Size = new System.Drawing.Size(56, 21);
      cbxCurrencySymbol.TabIndex = 10;
           cbxCurrencySymbol.TextChanged += cbxCurrencySymbol_TextChanged;
      cbxCurrencyNegativePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      cbxCurrencyNegativePattern.FormattingEnabled = true;
      cbxCurrencyNegativePattern.Location = new System.Drawing.Point(176, 136);
      cbxCurrencyNegativePattern.Name = "cbxCurrencyNegativePattern";
      cbxCurrencyNegativePattern.Size = new System.Drawing.Size(56, 21);
      cbxCurrencyNegativePattern.TabIndex = 10;
           cbxCurrencyNegativePattern.SelectedValueChanged += cbxCurrencyNegativePattern_SelectedValueChanged;
      cbCurrencyUseLocale.AutoSize = true;
      cbCurrencyUseLocale.Location = new System.Drawing.Point(16, 16);
      cbCurrencyUseLocale.Name = "cbCurrencyUseLocale";
      cbCurrencyUseLocale.Size = new System.Drawing.Size(115, 17);
      cbCurrencyUseLocale.TabIndex = 0;
      cbCurrencyUseLocale.Text = "Local setting";
      cbCurrencyUseLocale.UseVisualStyleBackColor = true;
           cbCurrencyUseLocale.CheckedChanged += cbCurrencyUseLocale_CheckedChanged;
      cbxCurrencyPositivePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      cbxCurrencyPositivePattern.FormattingEnabled = true;
      cbxCurrencyPositivePattern.Location = new System.Drawing.Point(176, 112);
      cbxCurrencyPositivePattern.Name = "cbxCurrencyPositivePattern";
      cbxCurrencyPositivePattern.Size = new System.Drawing.Size(56, 21);
      cbxCurrencyPositivePattern.TabIndex = 10;
           cbxCurrencyPositivePattern.SelectedValueChanged += cbxCurrencyPositivePattern_SelectedValueChanged;
      lblCurrencyDecimalDigits.AutoSize = true;
      lblCurrencyDecimalDigits.Location = new System.Drawing.Point(16, 44);
      lblCurrencyDecimalDigits.Name = "lblCurrencyDecimalDigits";
      lblCurrencyDecimalDigits.Size = new System.Drawing.Size(75, 13);
      lblCurrencyDecimalDigits.TabIndex = 1;
      lblCurrencyDecimalDigits.Text = "Decimal digits:";
      cbxCurrencyGroupSeparator.FormattingEnabled = true;
      cbxCurrencyGroupSeparator.Location = new System.Drawing.Point(176, 88);
      cbxCurrencyGroupSeparator.Name = "cbxCurrencyGroupSeparator";
      cbxCurrencyGroupSeparator.Size = new System.Drawing.Size(56, 21);
      cbxCurrencyGroupSeparator.TabIndex = 9;
           cbxCurrencyGroupSeparator.TextChanged += cbxCurrencyGroupSeparator_TextChanged;
      lblCurrencyDecimalSeparator.AutoSize = true;
      lblCurrencyDecimalSeparator.Location = new System.Drawing.Point(16, 68);
      lblCurrencyDecimalSeparator.Name = "lblCurrencyDecimalSeparator";
      lblCurrencyDecimalSeparator.Size = new System.Drawing.Size(97, 13);
      lblCurrencyDecimalSeparator.TabIndex = 2;
      lblCurrencyDecimalSeparator.Text = "Decimal separator:";
      cbxCurrencyDecimalSeparator.FormattingEnabled = true;
      cbxCurrencyDecimalSeparator.Location = new System.Drawing.Point(176, 64);
      cbxCurrencyDecimalSeparator.Name = "cbxCurrencyDecimalSeparator";
      cbxCurrencyDecimalSeparator.Size = new System.Drawing.Size(56, 21);
      cbxCurrencyDecimalSeparator.TabIndex = 7;
           cbxCurrencyDecimalSeparator.TextChanged += cbxCurrencyDecimalSeparator_TextChanged;
      lblCurrencyGroupSeparator.AutoSize = true;
      lblCurrencyGroupSeparator.Location = new System.Drawing.Point(16, 92);
      lblCurrencyGroupSeparator.Name = "lblCurrencyGroupSeparator";
      lblCurrencyGroupSeparator.Size = new System.Drawing.Size(90, 13);
      lblCurrencyGroupSeparator.TabIndex = 4;
      lblCurrencyGroupSeparator.Text = "Group separator:";
      udCurrencyDecimalDigits.Location = new System.Drawing.Point(176, 40);
      udCurrencyDecimalDigits.Name = "udCurrencyDecimalDigits";
      udCurrencyDecimalDigits.Size = new System.Drawing.Size(56, 20);
      udCurrencyDecimalDigits.TabIndex = 6;
           udCurrencyDecimalDigits.ValueChanged += udCurrencyDecimalDigits_ValueChanged;
      lblCurrencyPositivePattern.AutoSize = true;
      lblCurrencyPositivePattern.Location = new System.Drawing.Point(16, 116);
      lblCurrencyPositivePattern.Name = "lblCurrencyPositivePattern";
      lblCurrencyPositivePattern.Size = new System.Drawing.Size(87, 13);
      lblCurrencyPositivePattern.TabIndex = 5;
      lblCurrencyPositivePattern.Text = "Positive pattern:";
      lblCurrencySymbol.AutoSize = true;
      lblCurrencySymbol.Location = new System.Drawing.Point(16, 164);
      lblCurrencySymbol.Name = "lblCurrencySymbol";
      lblCurrencySymbol.Size = new System.Drawing.Size(91, 13);
      lblCurrencySymbol.TabIndex = 5;
      lblCurrencySymbol.Text = "Currency symbol:";
      lblCurrencyNegativePattern.AutoSize = true;
      lblCurrencyNegativePattern.Location = new System.Drawing.Point(16, 140);
      lblCurrencyNegativePattern.Name = "lblCurrencyNegativePattern";
      lblCurrencyNegativePattern.Size = new System.Drawing.Size(93, 13);
      lblCurrencyNegativePattern.TabIndex = 5;
      lblCurrencyNegativePattern.Text = "Negative pattern:";
      pgDate.BackColor = System.Drawing.SystemColors.Window;
      pgDate.Controls.Add(lbxDate);
      pgDate.Dock = System.Windows.Forms.DockStyle.Fill;
      pgDate.Location = new System.Drawing.Point(128, 1);
      pgDate.Name = "pgDate";
      pgDate.Size = new System.Drawing.Size(247, 290);
      pgDate.TabIndex = 3;
      pgDate.Text = "Date";
      lbxDate.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      lbxDate.FormattingEnabled = true;
      lbxDate.IntegralHeight = false;
      lbxDate.Location = new System.Drawing.Point(16, 16);
      lbxDate.Name = "lbxDate";
      lbxDate.Size = new System.Drawing.Size(216, 192);
      lbxDate.TabIndex = 0;
           lbxDate.DrawItem += lbxDateTime_DrawItem;
           lbxDate.SelectedIndexChanged += lbxDate_SelectedIndexChanged;
      pgTime.BackColor = System.Drawing.SystemColors.Window;
      pgTime.Controls.Add(lbxTime);
      pgTime.Dock = System.Windows.Forms.DockStyle.Fill;
      pgTime.Location = new System.Drawing.Point(128, 1);
      pgTime.Name = "pgTime";
      pgTime.Size = new System.Drawing.Size(247, 290);
      pgTime.TabIndex = 4;
      pgTime.Text = "Time";
      lbxTime.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      lbxTime.FormattingEnabled = true;
      lbxTime.IntegralHeight = false;
      lbxTime.Location = new System.Drawing.Point(16, 16);
      lbxTime.Name = "lbxTime";
      lbxTime.Size = new System.Drawing.Size(216, 192);
      lbxTime.TabIndex = 0;
           lbxTime.DrawItem += lbxDateTime_DrawItem;
           lbxTime.SelectedIndexChanged += lbxTime_SelectedIndexChanged;
      pgPercent.BackColor = System.Drawing.SystemColors.Window;
      pgPercent.Controls.Add(cbxPercentPositivePattern);
      pgPercent.Controls.Add(lblPercentPositivePattern);
      pgPercent.Controls.Add(cbPercentUseLocale);
      pgPercent.Controls.Add(cbxPercentSymbol);
      pgPercent.Controls.Add(lblPercentDecimalDigits);
      pgPercent.Controls.Add(cbxPercentNegativePattern);
      pgPercent.Controls.Add(lblPercentDecimalSeparator);
      pgPercent.Controls.Add(cbxPercentGroupSeparator);
      pgPercent.Controls.Add(lblPercentGroupSeparator);
      pgPercent.Controls.Add(cbxPercentDecimalSeparator);
      pgPercent.Controls.Add(lblPercentNegativePattern);
      pgPercent.Controls.Add(udPercentDecimalDigits);
      pgPercent.Controls.Add(lblPercentSymbol);
      pgPercent.Dock = System.Windows.Forms.DockStyle.Fill;
      pgPercent.Location = new System.Drawing.Point(128, 1);
      pgPercent.Name = "pgPercent";
      pgPercent.Size = new System.Drawing.Size(247, 290);
      pgPercent.TabIndex = 5;
      pgPercent.Text = "Percent";
      cbxPercentPositivePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      cbxPercentPositivePattern.FormattingEnabled = true;
      cbxPercentPositivePattern.Location = new System.Drawing.Point(176, 112);
      cbxPercentPositivePattern.Name = "cbxPercentPositivePattern";
      cbxPercentPositivePattern.Size = new System.Drawing.Size(56, 21);
      cbxPercentPositivePattern.TabIndex = 12;
           cbxPercentPositivePattern.SelectedValueChanged += cbxPercentPositivePattern_SelectedValueChanged;
      lblPercentPositivePattern.AutoSize = true;
      lblPercentPositivePattern.Location = new System.Drawing.Point(16, 116);
      lblPercentPositivePattern.Name = "lblPercentPositivePattern";
      lblPercentPositivePattern.Size = new System.Drawing.Size(87, 13);
      lblPercentPositivePattern.TabIndex = 11;
      lblPercentPositivePattern.Text = "Positive pattern:";
      cbPercentUseLocale.AutoSize = true;
      cbPercentUseLocale.Location = new System.Drawing.Point(16, 16);
      cbPercentUseLocale.Name = "cbPercentUseLocale";
      cbPercentUseLocale.Size = new System.Drawing.Size(115, 17);
      cbPercentUseLocale.TabIndex = 0;
      cbPercentUseLocale.Text = "Local setting";
      cbPercentUseLocale.UseVisualStyleBackColor = true;
           cbPercentUseLocale.CheckedChanged += cbPercentUseLocale_CheckedChanged;
      cbxPercentSymbol.FormattingEnabled = true;
      cbxPercentSymbol.Location = new System.Drawing.Point(176, 160);
      cbxPercentSymbol.Name = "cbxPercentSymbol";
      cbxPercentSymbol.Size = new System.Drawing.Size(56, 21);
      cbxPercentSymbol.TabIndex = 10;
           cbxPercentSymbol.TextChanged += cbxPercentSymbol_TextChanged;
      lblPercentDecimalDigits.AutoSize = true;
      lblPercentDecimalDigits.Location = new System.Drawing.Point(16, 44);
      lblPercentDecimalDigits.Name = "lblPercentDecimalDigits";
      lblPercentDecimalDigits.Size = new System.Drawing.Size(75, 13);
      lblPercentDecimalDigits.TabIndex = 1;
      lblPercentDecimalDigits.Text = "Decimal digits:";
      cbxPercentNegativePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      cbxPercentNegativePattern.FormattingEnabled = true;
      cbxPercentNegativePattern.Location = new System.Drawing.Point(176, 136);
      cbxPercentNegativePattern.Name = "cbxPercentNegativePattern";
      cbxPercentNegativePattern.Size = new System.Drawing.Size(56, 21);
      cbxPercentNegativePattern.TabIndex = 10;
           cbxPercentNegativePattern.SelectedValueChanged += cbxPercentNegativePattern_SelectedValueChanged;
      lblPercentDecimalSeparator.AutoSize = true;
      lblPercentDecimalSeparator.Location = new System.Drawing.Point(16, 68);
      lblPercentDecimalSeparator.Name = "lblPercentDecimalSeparator";
      lblPercentDecimalSeparator.Size = new System.Drawing.Size(97, 13);
      lblPercentDecimalSeparator.TabIndex = 2;
      lblPercentDecimalSeparator.Text = "Decimal separator:";
      cbxPercentGroupSeparator.FormattingEnabled = true;
      cbxPercentGroupSeparator.Location = new System.Drawing.Point(176, 88);
      cbxPercentGroupSeparator.Name = "cbxPercentGroupSeparator";
      cbxPercentGroupSeparator.Size = new System.Drawing.Size(56, 21);
      cbxPercentGroupSeparator.TabIndex = 9;
           cbxPercentGroupSeparator.TextChanged += cbxPercentGroupSeparator_TextChanged;
      lblPercentGroupSeparator.AutoSize = true;
      lblPercentGroupSeparator.Location = new System.Drawing.Point(16, 92);
      lblPercentGroupSeparator.Name = "lblPercentGroupSeparator";
      lblPercentGroupSeparator.Size = new System.Drawing.Size(90, 13);
      lblPercentGroupSeparator.TabIndex = 4;
      lblPercentGroupSeparator.Text = "Group separator:";
      cbxPercentDecimalSeparator.FormattingEnabled = true;
      cbxPercentDecimalSeparator.Location = new System.Drawing.Point(176, 64);
      cbxPercentDecimalSeparator.Name = "cbxPercentDecimalSeparator";
      cbxPercentDecimalSeparator.Size = new System.Drawing.Size(56, 21);
      cbxPercentDecimalSeparator.TabIndex = 7;
           cbxPercentDecimalSeparator.TextChanged += cbxPercentDecimalSeparator_TextChanged;
      lblPercentNegativePattern.AutoSize = true;
      lblPercentNegativePattern.Location = new System.Drawing.Point(16, 140);
      lblPercentNegativePattern.Name = "lblPercentNegativePattern";
      lblPercentNegativePattern.Size = new System.Drawing.Size(93, 13);
      lblPercentNegativePattern.TabIndex = 5;
      lblPercentNegativePattern.Text = "Negative pattern:";
      udPercentDecimalDigits.Location = new System.Drawing.Point(176, 40);
      udPercentDecimalDigits.Name = "udPercentDecimalDigits";
      udPercentDecimalDigits.Size = new System.Drawing.Size(56, 20);
      udPercentDecimalDigits.TabIndex = 6;
           udPercentDecimalDigits.ValueChanged += udPercentDecimalDigits_ValueChanged;
      lblPercentSymbol.AutoSize = true;
      lblPercentSymbol.Location = new System.Drawing.Point(16, 164);
      lblPercentSymbol.Name = "lblPercentSymbol";
      lblPercentSymbol.Size = new System.Drawing.Size(84, 13);
      lblPercentSymbol.TabIndex = 5;
      lblPercentSymbol.Text = "Percent symbol:";
      pgBoolean.BackColor = System.Drawing.SystemColors.Window;
      pgBoolean.Controls.Add(cbxBooleanTrue);
      pgBoolean.Controls.Add(cbxBooleanFalse);
      pgBoolean.Controls.Add(lblBooleanFalse);
      pgBoolean.Controls.Add(lblBooleanTrue);
      pgBoolean.Dock = System.Windows.Forms.DockStyle.Fill;
      pgBoolean.Location = new System.Drawing.Point(128, 1);
      pgBoolean.Name = "pgBoolean";
      pgBoolean.Size = new System.Drawing.Size(247, 290);
      pgBoolean.TabIndex = 6;
      pgBoolean.Text = "Boolean";
      cbxBooleanTrue.FormattingEnabled = true;
      cbxBooleanTrue.Location = new System.Drawing.Point(152, 40);
      cbxBooleanTrue.Name = "cbxBooleanTrue";
      cbxBooleanTrue.Size = new System.Drawing.Size(80, 21);
      cbxBooleanTrue.TabIndex = 3;
           cbxBooleanTrue.TextChanged += cbxBooleanTrue_TextChanged;
      cbxBooleanFalse.FormattingEnabled = true;
      cbxBooleanFalse.Location = new System.Drawing.Point(152, 16);
      cbxBooleanFalse.Name = "cbxBooleanFalse";
      cbxBooleanFalse.Size = new System.Drawing.Size(80, 21);
      cbxBooleanFalse.TabIndex = 2;
           cbxBooleanFalse.TextChanged += cbxBooleanFalse_TextChanged;
      lblBooleanFalse.AutoSize = true;
      lblBooleanFalse.Location = new System.Drawing.Point(16, 20);
      lblBooleanFalse.Name = "lblBooleanFalse";
      lblBooleanFalse.Size = new System.Drawing.Size(88, 13);
      lblBooleanFalse.TabIndex = 0;
      lblBooleanFalse.Text = "Text for \"False\":";
      lblBooleanTrue.AutoSize = true;
      lblBooleanTrue.Location = new System.Drawing.Point(16, 44);
      lblBooleanTrue.Name = "lblBooleanTrue";
      lblBooleanTrue.Size = new System.Drawing.Size(85, 13);
      lblBooleanTrue.TabIndex = 1;
      lblBooleanTrue.Text = "Text for \"True\":";
      pgCustom.BackColor = System.Drawing.SystemColors.Window;
      pgCustom.Controls.Add(lbxCustom);
      pgCustom.Controls.Add(tbCustom);
      pgCustom.Dock = System.Windows.Forms.DockStyle.Fill;
      pgCustom.Location = new System.Drawing.Point(128, 1);
      pgCustom.Name = "pgCustom";
      pgCustom.Size = new System.Drawing.Size(247, 290);
      pgCustom.TabIndex = 7;
      pgCustom.Text = "Custom";
      lbxCustom.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      lbxCustom.FormattingEnabled = true;
      lbxCustom.IntegralHeight = false;
      lbxCustom.Location = new System.Drawing.Point(16, 44);
      lbxCustom.Name = "lbxCustom";
      lbxCustom.Size = new System.Drawing.Size(216, 164);
      lbxCustom.TabIndex = 1;
           lbxCustom.DrawItem += lbxCustom_DrawItem;
           lbxCustom.SelectedIndexChanged += lbxCustom_SelectedIndexChanged;
      tbCustom.Location = new System.Drawing.Point(16, 16);
      tbCustom.Name = "tbCustom";
      tbCustom.Size = new System.Drawing.Size(216, 20);
      tbCustom.TabIndex = 0;
      tbCustom.TextChanged += tbCustom_TextChanged;
      gbSample.BackColor = System.Drawing.SystemColors.Window;
      gbSample.Controls.Add(lblSample);
      gbSample.Location = new System.Drawing.Point(156, 270);
      gbSample.Name = "gbSample";
      gbSample.Padding = new System.Windows.Forms.Padding(6);
      gbSample.Size = new System.Drawing.Size(216, 48);
      gbSample.TabIndex = 3;
      gbSample.TabStop = false;
      gbSample.Text = "Sample";
      lblSample.Dock = System.Windows.Forms.DockStyle.Fill;
      lblSample.Location = new System.Drawing.Point(6, 19);
      lblSample.Name = "lblSample";
      lblSample.Size = new System.Drawing.Size(204, 23);
      lblSample.TabIndex = 0;
      lblSample.Text = "Sample";
      lblExpression.AutoSize = true;
      lblExpression.Location = new System.Drawing.Point(12, 16);
      lblExpression.Name = "lblExpression";
      lblExpression.Size = new System.Drawing.Size(63, 13);
      lblExpression.TabIndex = 4;
      lblExpression.Text = "Expression: ";
      cbxExpression.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      cbxExpression.FormattingEnabled = true;
      cbxExpression.Location = new System.Drawing.Point(140, 12);
      cbxExpression.Name = "cbxExpression";
      cbxExpression.Size = new System.Drawing.Size(248, 21);
      cbxExpression.TabIndex = 5;
           cbxExpression.SelectedIndexChanged += cbxExpression_SelectedIndexChanged;
      AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      ClientSize = new System.Drawing.Size(398, 383);
      Controls.Add(cbxExpression);
      Controls.Add(lblExpression);
      Controls.Add(gbSample);
      Controls.Add(pageControl1);
      Name = "FormatEditorDialog";
      Text = "Format Wizard";
      Shown += FormatEditorDialog_Shown;
      Controls.SetChildIndex(btnCancel, 0);
      Controls.SetChildIndex(btnOk, 0);
      Controls.SetChildIndex(pageControl1, 0);
      Controls.SetChildIndex(gbSample, 0);
      Controls.SetChildIndex(lblExpression, 0);
      Controls.SetChildIndex(cbxExpression, 0);
      pageControl1.ResumeLayout(false);
      pgNumber.ResumeLayout(false);
      pgNumber.PerformLayout();
      udNumberDecimalDigits.EndInit();
      pgCurrency.ResumeLayout(false);
      pgCurrency.PerformLayout();
      udCurrencyDecimalDigits.EndInit();
      pgDate.ResumeLayout(false);
      pgTime.ResumeLayout(false);
      pgPercent.ResumeLayout(false);
      pgPercent.PerformLayout();
      udPercentDecimalDigits.EndInit();
      pgBoolean.ResumeLayout(false);
      pgBoolean.PerformLayout();
      pgCustom.ResumeLayout(false);
      pgCustom.PerformLayout();
      gbSample.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion Constructors
  }
}
