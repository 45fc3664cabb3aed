using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Controls;
using FastReport.Forms;
using FastReport.Utils;

namespace BorderDialogs
{
    /// <summary>
    /// Edits a border: its sides, color and width.
    /// </summary>
    public class BorderDialog : BaseDialogForm
    {
        private readonly CheckBox[] sides = new CheckBox[4];
        /// <summary>
        /// Parallel to sides and names: index i ties checkbox i to one border line and its resource
        /// key, so the three arrays must stay in the same order.
        /// </summary>
        private readonly BorderLines[] lines = { BorderLines.Left, BorderLines.Top, BorderLines.Right, BorderLines.Bottom };
        private readonly string[] names = { "Left", "Top", "Right", "Bottom" };
        private readonly ColorComboBox cbColor = new ColorComboBox();
        private readonly NumericUpDown udWidth = new NumericUpDown();
        private Border border = new Border();

        /// <summary>
        /// Gets or sets the border.
        /// </summary>
        public Border Border
        {
            get
            {
                // Starts from a clone of the last assigned border, so properties the dialog has no
                // control for are kept. Lines is rebuilt from the checkboxes.
                Border result = border.Clone();
                result.Lines = BorderLines.None;
                for (int i = 0; i < 4; i++)
                    if (sides[i].Checked)
                        result.Lines |= lines[i];
                result.Color = cbColor.Color;
                result.Width = (float)udWidth.Value;
                return result;
            }
            set
            {
                // Keeps a private copy, so the caller's border is not changed by the dialog.
                border = value.Clone();
                for (int i = 0; i < 4; i++)
                    sides[i].Checked = (value.Lines & lines[i]) != 0;
                cbColor.Color = value.Color;
                // NumericUpDown.Value throws if the width lies outside Minimum and Maximum, which
                // are left at their defaults here.
                udWidth.Value = (decimal)value.Width;
            }
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Forms,Border");
            Text = res.Get("");
            for (int i = 0; i < 4; i++)
                sides[i].Text = res.Get(names[i]);
        }

        /// <summary>
        /// Initializes the dialog.
        /// </summary>
        public BorderDialog()
        {
            for (int i = 0; i < 4; i++)
            {
                // Two columns of two rows: Left at (12,12), Top at (102,12), Right at (12,36),
                // Bottom at (102,36).
                sides[i] = new CheckBox { Location = new Point(12 + i % 2 * 90, 12 + i / 2 * 24), Width = 85 };
                Controls.Add(sides[i]);
            }
            cbColor.Location = new Point(12, 64);
            cbColor.Width = 168;
            udWidth.Location = new Point(12, 94);
            udWidth.DecimalPlaces = 1;
            udWidth.Increment = 0.5m;
            udWidth.Width = 168;
            Controls.Add(cbColor);
            Controls.Add(udWidth);
            btnOk.Location = new Point(24, 130);
            btnCancel.Location = new Point(105, 130);
            ClientSize = new Size(192, 165);
        }
    }
}
