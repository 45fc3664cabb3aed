/*
 * A scrolling panel that shows a word-wrapped description of a report system variable or a method.
 * ShowDescription builds the text, using the report's code helper for method signatures and
 * DescriptionHelper for the prose. After any text or size change, the label is resized to its
 * preferred height at the panel's usable width. Any other value, including null, leaves the label
 * empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace DescriptionPanels
{
  using System.Runtime.CompilerServices;
  using Localization4;
  using FastReport;
  using FastReport.Data;
  using FastReport.DevComponents.DotNetBar;
  using FastReport.Editor.Syntax.Parsers.ReflectionRepository;

  internal class DescriptionPanel : System.Windows.Forms.Panel
  {
    private LabelX descriptionLabel;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateLabelLayout()
    {
      descriptionLabel.UseMnemonic = false;
      // The width leaves room for a vertical scrollbar plus 8 px. For example, a Width of 300 with
      // a 17 px scrollbar gives 275.
      int labelWidth = this.Width - SystemInformation.VerticalScrollBarWidth - 8;
      Size s = descriptionLabel.GetPreferredSize(new Size(labelWidth, 0));
      descriptionLabel.Size = s;

      if (RightToLeft == RightToLeft.Yes)
      {
        // In right-to-left mode the label is right-aligned, shifting when a scrollbar appears.
        // Taking panel width 300, scrollbar 17 and label width 250: a label taller than the panel
        // gets Left 275 − 250 + 8 = 33, otherwise Left is 300 − 250 = 50.
        descriptionLabel.Left = s.Height > this.Height ? labelWidth - s.Width + 8 : this.Width - s.Width;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnSizeChanged(EventArgs a)
    {
      base.OnSizeChanged(a);
      UpdateLabelLayout();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShowDescription(FastReport.Report report, object value)
    {
      // label
      string s = "";

      // it is a sys variable
      if (value is SystemVariable)
      {
        s = StringTable.GetString(39342) + (value as SystemVariable).Name + StringTable.GetString(39520);
        s += StringTable.GetString(499282) + DescriptionHelper.GetDescription(value.GetType());
      }
      // is a function
      else if (value is MethodInfo)
      {
        // Each parameter's description is appended after the signature and method description,
        // except for a parameter whose name matches one table string.
        s = report.GetCodeHelper().GetMethodSignature(value as MethodInfo, true);
        s += StringTable.GetString(499282) + DescriptionHelper.GetDescription(value as MethodInfo);

        // parameters
        ParameterInfo[] parameters = (value as MethodInfo).GetParameters();
        foreach (ParameterInfo param in parameters)
        {
          if (param.Name != StringTable.GetString(214782))
          {
            string paramDescription = DescriptionHelper.GetDescription(param);
            // Order matters here. Two of the earlier replacements produce interim strings that the
            // last two Replace calls rewrite again.
            paramDescription = paramDescription.Replace(StringTable.GetString(39342), StringTable.GetString(499306))
                                               .Replace(StringTable.GetString(499316), StringTable.GetString(499330))
                                               .Replace(StringTable.GetString(69642), StringTable.GetString(295424))
                                               .Replace(StringTable.GetString(47928), StringTable.GetString(295438))
                                               .Replace(StringTable.GetString(47970), StringTable.GetString(295450))
                                               .Replace(StringTable.GetString(499306), StringTable.GetString(39352))
                                               .Replace(StringTable.GetString(499330), StringTable.GetString(39508));
            s += StringTable.GetString(499282) + paramDescription;
          }
        }
      }

      // format
      s = s.Replace(StringTable.GetString(11636), StringTable.GetString(434384));
      descriptionLabel.Text = s;
      // The label is resized after the text changes, because its preferred height depends on the
      // text.
      UpdateLabelLayout();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DescriptionPanel()
    {
      descriptionLabel = new LabelX();
      descriptionLabel.AntiAlias = false;
      descriptionLabel.PaddingLeft = 2;
      descriptionLabel.PaddingRight = 2;
      descriptionLabel.PaddingTop = 2;
      descriptionLabel.TextLineAlignment = System.Drawing.StringAlignment.Near;
      descriptionLabel.UseMnemonic = false;
      descriptionLabel.WordWrap = true;
      Controls.Add(descriptionLabel);
      descriptionLabel.BackColor = System.Drawing.SystemColors.Window;

      // AutoScroll lets a label taller than the panel scroll. The panel and label share the window
      // background, so they read as one surface.
      AutoScroll = true;
      BackColor = System.Drawing.SystemColors.Window;
    }
  }
}
