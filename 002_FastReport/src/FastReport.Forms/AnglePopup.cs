using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Forms
{
    /// <summary>
    /// A small popup to pick a text angle.
    /// </summary>
    public class AnglePopup : Form
    {
        private readonly NumericUpDown angle = new NumericUpDown();
        private event EventHandler AngleChanged;

        /// <summary>
        /// Gets or sets the angle in degrees.
        /// </summary>
        public int Angle
        {
            get { return (int)angle.Value; }
            set { angle.Value = value; }
        }

        /// <summary>
        /// Adds a handler called when the angle changes.
        /// </summary>
        public void AddAngleChangedHandler(EventHandler handler)
        {
            AngleChanged += handler;
        }

        /// <summary>
        /// Shows the popup at the point of the control.
        /// </summary>
        public void Show(Control control, int x, int y)
        {
            Location = control.PointToScreen(new Point(x - Width, y));
            Show();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnglePopup"/> class.
        /// </summary>
        public AnglePopup(Form owner)
        {
            Owner = owner;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            ClientSize = new Size(120, 26);
            angle.Minimum = 0;
            angle.Maximum = 360;
            angle.Increment = 45;
            angle.Dock = DockStyle.Fill;
            angle.ValueChanged += (s, e) => { if (AngleChanged != null) AngleChanged(this, e); };
            Controls.Add(angle);
            Deactivate += (s, e) => Close();
        }
    }
}
