/*
 * Search box that shows a hint inside the text box itself whenever it is empty, and raises Search
 * on Enter or on the button. The hint is stored as real text, so the Text property maps it to and
 * from an empty string. A saved copy of the text is taken on focus and on each search. Escape
 * restores that copy, and so does leaving the box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using FastReport;
using FastReport.Utils;

namespace Reporting.Controls.Search
{
    /// <summary>
    /// The control for entering a search text.
    /// </summary>
    internal class SearchTextBox : FastReport.Controls.TextBoxButton
    {
        private string placeholder;         private string savedText;
        /// <summary>
        /// Gets the hint text.
        /// </summary>
        public string GetPlaceholder()        {
            return placeholder;
        }

        /// <summary>
        /// Sets the hint text.
        /// </summary>
        public void SetPlaceholder(string value)        {
            placeholder = value;
            if (TextBox.Text == "")            {
                TextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text in the control.
        /// </summary>
        public override string Text {
            // Any text equal to the hint reads as empty, and setting empty puts the hint back.
            get { return TextBox.Text == placeholder ? "" : TextBox.Text; }
            set { TextBox.Text = value == "" ? placeholder : value; }
        }

        /// <summary>
        /// Occurs when user presses the 'Enter' key or clicks the 'Search' button.
        /// </summary>
        public event EventHandler Search;

        /// <summary>
        /// Raises the Search event.
        /// </summary>
        protected virtual void OnSearch(EventArgs e)        {
            savedText = Text;
            Search?.Invoke(this, e);
        }

        private void TextBox_GotFocus(object sender, System.EventArgs e)        {
            if (TextBox.Text == placeholder)            {
                TextBox.Text = "";
            }
            savedText = Text;
        }

        private void TextBox_LostFocus(object sender, System.EventArgs e)        {
            // The check waits 50 ms on a one-shot timer, so focus that comes back within that time
            // keeps the edited text. Otherwise the saved text returns, shown as the hint if it is
            // empty.
            Timer timer = new Timer() { Interval = 50, Enabled = true };
            timer.Tick += (s, args) =>
            {
                if (!TextBox.Focused)                {
                    Text = savedText;
                }
                timer.Dispose();
            };
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)        {
            if (e.KeyChar == '\r')            {
                // Marking Enter handled keeps the key out of the text box.
                e.Handled = true;
                OnSearch(e);
            }
            else if (e.KeyChar == (char)Keys.Escape)            {
                e.Handled = true;
                // Writes the box directly, so an empty saved text leaves the box empty rather than
                // showing the hint while it has focus.
                TextBox.Text = savedText;
            }
        }

        public SearchTextBox()        {
            TextBox.BackColor = System.Drawing.SystemColors.Window;
            ButtonClick += new EventHandler(OnButtonClick);
            TextBox.GotFocus += new EventHandler(TextBox_GotFocus);
            TextBox.LostFocus += new EventHandler(TextBox_LostFocus);
            TextBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
            TextBox.PreviewKeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)                {
                    // Escape is declared an input key so it reaches the text box's KeyPress
                    // instead of being taken by the form's own key processing.
                    e.IsInputKey = true;
                }
            };
        }
        private void OnButtonClick(object sender, System.EventArgs e)        {
            OnSearch(e);
        }
    }
}
