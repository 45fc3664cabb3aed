using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Design
{
    public partial class StorageService
    {
        /// <summary>
        /// Restores the form's bounds and state from the settings; returns true when none were saved.
        /// </summary>
        public bool RestoreFormState(bool ignoreWindowState)
        {
            Form form = control as Form;
            string bounds = Root.GetProp("Bounds");
            if (bounds == "")
                return true;
            string[] parts = bounds.Split(',');
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = new Rectangle(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]));
            if (!ignoreWindowState && Root.GetProp("Maximized") == "True")
                form.WindowState = FormWindowState.Maximized;
            return false;
        }

        /// <summary>
        /// Saves the form's bounds and state to the settings.
        /// </summary>
        public void SaveFormState()
        {
            Form form = control as Form;
            Rectangle r = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            Root.SetProp("Bounds", String.Join(",", new string[] { r.X.ToString(), r.Y.ToString(), r.Width.ToString(), r.Height.ToString() }));
            Root.SetProp("Maximized", form.WindowState == FormWindowState.Maximized ? "True" : "False");
        }
    }
}
