using System;
using System.Windows.Forms;
using FastReport.Forms;
using FastReport.Utils;

namespace App.Wizards
{
    /// <summary>
    /// A wizard dialog: a header, pages (panels) shown one at a time, and Back, Next, Finish and Cancel buttons.
    /// </summary>
    internal class WizardStepDialog : BaseDialogForm
    {
        /// <summary>The header at the top.</summary>
        protected Panel headerPanel = new Panel();
        /// <summary>The header's title.</summary>
        protected Label titleLabel = new Label();
        /// <summary>The header's icon.</summary>
        protected PictureBox iconBox = new PictureBox();
        /// <summary>The buttons at the bottom.</summary>
        protected Panel buttonPanel = new Panel();
        /// <summary>Shows the previous page.</summary>
        protected Button backButton = new Button();
        /// <summary>Shows the next page.</summary>
        protected Button nextButton = new Button();
        /// <summary>Closes the wizard by OK.</summary>
        protected Button finishButton;
        /// <summary>Closes the wizard by Cancel.</summary>
        protected Button cancelButton;
        /// <summary>Holds the pages, one panel each.</summary>
        protected Panel pagesPanel = new Panel();
        private int visiblePanelIndex;

        /// <summary>
        /// Gets or sets the index of the page shown.
        /// </summary>
        public virtual int VisiblePanelIndex
        {
            get { return visiblePanelIndex; }
            set
            {
                visiblePanelIndex = value;
                for (int i = 0; i < pagesPanel.Controls.Count; i++)
                    pagesPanel.Controls[i].Visible = i == value;
                backButton.Enabled = value > 0;
                nextButton.Enabled = value < pagesPanel.Controls.Count - 1;
            }
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            backButton.Text = Res.Get("Buttons,Back");
            nextButton.Text = Res.Get("Buttons,Next");
            finishButton.Text = Res.Get("Buttons,Finish");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardStepDialog"/> class.
        /// </summary>
        public WizardStepDialog()
        {
            finishButton = btnOk;
            cancelButton = btnCancel;
            headerPanel.Dock = DockStyle.Top;
            headerPanel.Height = 68;
            titleLabel.SetBounds(12, 12, 300, 20);
            iconBox.Size = new System.Drawing.Size(48, 48);
            headerPanel.Controls.AddRange(new Control[] { titleLabel, iconBox });
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 45;
            foreach (Button button in new Button[] { backButton, nextButton, finishButton, cancelButton })
            {
                button.Size = new System.Drawing.Size(75, 23);
                buttonPanel.Controls.Add(button);
            }
            backButton.Click += delegate { VisiblePanelIndex--; };
            nextButton.Click += delegate { VisiblePanelIndex++; };
            // between pages Next stays on; on the last page the page itself decides
            nextButton.EnabledChanged += delegate
            {
                if (!nextButton.Enabled && visiblePanelIndex < pagesPanel.Controls.Count - 1)
                    nextButton.Enabled = true;
            };
            pagesPanel.Dock = DockStyle.Fill;
            Controls.AddRange(new Control[] { pagesPanel, headerPanel, buttonPanel });
        }
    }
}
