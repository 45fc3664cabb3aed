// Interim stand-in for Console/ConsoleApp1/ConsoleApp1/FormatEditors2.cs's FormatEditorDialog ([H2]'s): a list of the formats to pick one.
using System.Collections.Generic;
using System.Windows.Forms;
using FastReport;
using FastReport.Format;
using FastReport.Utils;

namespace FormatEditors2
{
    /// <summary>
    /// Picks the display format of a text object.
    /// </summary>
    internal class FormatEditorDialog : Form
    {
        private readonly ListBox list = new ListBox();

        /// <summary>
        /// Gets the chosen formats.
        /// </summary>
        public List<FormatBase> Formats { get; } = new List<FormatBase>();

        /// <summary>
        /// Shows the format of the text object.
        /// </summary>
        public void SetTextObject(TextObject text)
        {
            if (text == null)
                return;
            for (int i = 0; i < list.Items.Count; i++)
                if (list.Items[i].GetType() == text.Format.GetType())
                    list.SelectedIndex = i;
        }

        /// <inheritdoc/>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            Formats.Clear();
            if (list.SelectedItem != null)
                Formats.Add(list.SelectedItem as FormatBase);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormatEditorDialog"/> class.
        /// </summary>
        public FormatEditorDialog()
        {
            Text = Res.Get("Forms,FormatEditor");
            StartPosition = FormStartPosition.CenterParent;
            list.Dock = DockStyle.Fill;
            list.Items.AddRange(new object[] { new GeneralFormat(), new NumberFormat(), new CurrencyFormat(), new DateFormat(),
                new TimeFormat(), new PercentFormat(), new BooleanFormat(), new CustomFormat() });
            list.FormattingEnabled = true;
            list.Format += (s, e) => e.Value = e.ListItem.GetType().Name.Replace("Format", "");
            Button ok = new Button();
            ok.Text = Res.Get("Buttons,OK");
            ok.DialogResult = DialogResult.OK;
            ok.Dock = DockStyle.Bottom;
            AcceptButton = ok;
            Controls.AddRange(new Control[] { list, ok });
        }
    }
}
