using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Controls
{
    /// <summary>
    /// A text box with a button at its right.
    /// </summary>
    public class TextBoxButton : UserControl
    {
        private TextBox textBox;
        private Button button;

        /// <summary>
        /// Occurs when the button is clicked.
        /// </summary>
        public event EventHandler ButtonClick;

        /// <summary>
        /// Gets or sets the text of the text box.
        /// </summary>
        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        /// <summary>
        /// Gets the text box.
        /// </summary>
        public TextBox TextBox
        {
            get { return textBox; }
        }

        /// <summary>
        /// Gets or sets the button image.
        /// </summary>
        public Image Image
        {
            get { return button.Image; }
            set { button.Image = value; }
        }

        /// <summary>
        /// Gets or sets the text of the button.
        /// </summary>
        public string ButtonText
        {
            get { return button.Text; }
            set { button.Text = value; }
        }

        /// <summary>
        /// Clears the text.
        /// </summary>
        public override void ResetText()
        {
            textBox.Text = "";
        }

        /// <summary>
        /// Moves the focus to the text box.
        /// </summary>
        public void FocusTextBox()
        {
            textBox.Focus();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBoxButton"/> class.
        /// </summary>
        public TextBoxButton()
        {
            textBox = new TextBox();
            textBox.Dock = DockStyle.Fill;
            textBox.BorderStyle = BorderStyle.None;
            textBox.TextChanged += delegate { OnTextChanged(EventArgs.Empty); };
            button = new Button();
            button.Dock = DockStyle.Right;
            button.Width = 22;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.Click += delegate { ButtonClick?.Invoke(this, EventArgs.Empty); };
            Controls.AddRange(new Control[] { textBox, button });
        }
    }
}
