using System;
using System.IO;
using System.Windows.Forms;
using DesignerHosting;
using FastReport;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
using FastReport.Utils;

namespace Enterprise.Tests
{
    /// <summary>
    /// A designer window shown on a report, with its settings in a temporary folder.
    /// </summary>
    public abstract class DesignerTestBase : IDisposable
    {
        protected readonly string folder;
        protected readonly DesignerForm form;
        protected readonly Report report;

        /// <summary>
        /// A unique folder per instance keeps tests from sharing settings. createReport runs before
        /// the designer is made, so the designer opens on that report.
        /// </summary>
        protected DesignerTestBase(Func<Report> createReport = null)
        {
            folder = Path.Combine(Path.GetTempPath(), GetType().Name + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Config.Folder = folder;
            report = createReport != null ? createReport() : new Report();
            form = new DesignerForm();
            form.Designer.Report = report;
            // Shown and pumped, so that handles and layout exist before tests send mouse events.
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Cleared first, so Close does not stop on a save prompt.
            form.Designer.Modified = false;
            form.Close();
            form.Dispose();
            // Deleted last, after the form that uses the folder is closed.
            Directory.Delete(folder, true);
        }

        protected Designer Designer => form.Designer;

        /// <summary>
        /// Depth-first; returns the first DesignerPage or null.
        /// </summary>
        protected static DesignerPage FindView(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                DesignerPage found = c as DesignerPage ?? FindView(c);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
