using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Design
{
    /// <summary>
    /// The designer's settings and the events that let an application replace its file dialogs and file access.
    /// </summary>
    public class ReportDesignerSettings
    {
        /// <summary>
        /// Gets the default restrictions of the designer.
        /// </summary>
        public DesignerRestrictions Restrictions { get; } = new DesignerRestrictions();

        /// <summary>Occurs when the designer window is loaded.</summary>
        public event EventHandler DesignerLoaded;
        /// <summary>Occurs when the designer window is closed.</summary>
        public event EventHandler DesignerClosed;
        /// <summary>Occurs when a report is loaded into the designer.</summary>
        public event EventHandler<ReportLoadedEventArgs> ReportLoaded;
        /// <summary>Replaces the Open file dialog.</summary>
        public event EventHandler<OpenSaveDialogEventArgs> CustomOpenDialog;
        /// <summary>Replaces the Save file dialog.</summary>
        public event EventHandler<OpenSaveDialogEventArgs> CustomSaveDialog;
        /// <summary>Replaces loading a report.</summary>
        public event EventHandler<OpenSaveReportEventArgs> CustomOpenReport;
        /// <summary>Replaces saving a report.</summary>
        public event EventHandler<OpenSaveReportEventArgs> CustomSaveReport;
        /// <summary>Replaces showing the prepared report.</summary>
        public event EventHandler CustomPreviewReport;

        /// <summary>
        /// Gets or sets the designer window's icon.
        /// </summary>
        public Icon Icon { get; set; }

        /// <summary>
        /// Gets or sets the designer window's title before the report name; empty for the default.
        /// </summary>
        public string Text { get; set; } = "";

        /// <summary>
        /// Raises DesignerLoaded.
        /// </summary>
        public void SetDefault(object sender, EventArgs e)
        {
            if (DesignerLoaded != null)
                DesignerLoaded(sender, e);
        }

        /// <summary>
        /// Raises DesignerClosed.
        /// </summary>
        public void Reset(object sender, EventArgs e)
        {
            if (DesignerClosed != null)
                DesignerClosed(sender, e);
        }

        /// <summary>
        /// Raises ReportLoaded.
        /// </summary>
        public void OnReportLoaded(object sender, ReportLoadedEventArgs e)
        {
            if (ReportLoaded != null)
                ReportLoaded(sender, e);
        }

        /// <summary>
        /// Asks for the file to open: the application's dialog, else the Open file dialog.
        /// </summary>
        public void OnCustomOpenDialog(object sender, OpenSaveDialogEventArgs e)
        {
            if (CustomOpenDialog != null)
            {
                CustomOpenDialog(sender, e);
                return;
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                List<ImportPlugin> plugins = e.Designer.Plugins.OfType<ImportPlugin>().ToList();
                dialog.Filter = Res.Get("FileFilters,Report") + String.Concat(plugins.Select(p => "|" + p.Filter));
                e.Cancel = dialog.ShowDialog() != DialogResult.OK;
                e.FileName = dialog.FileName;
                if (dialog.FilterIndex > 1)
                    e.Data = plugins[dialog.FilterIndex - 2];
            }
        }

        /// <summary>
        /// Asks for the file to save to: the application's dialog, else the Save file dialog.
        /// </summary>
        public void OnCustomSaveDialog(object sender, OpenSaveDialogEventArgs e)
        {
            if (CustomSaveDialog != null)
            {
                CustomSaveDialog(sender, e);
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                List<ExportPlugin> plugins = e.Designer.Plugins.OfType<ExportPlugin>().ToList();
                dialog.Filter = Res.Get("FileFilters,Report") + String.Concat(plugins.Select(p => "|" + p.Filter));
                dialog.DefaultExt = "frx";
                dialog.FileName = e.FileName;
                e.Cancel = dialog.ShowDialog() != DialogResult.OK;
                e.FileName = dialog.FileName;
                if (dialog.FilterIndex > 1)
                    e.Data = plugins[dialog.FilterIndex - 2];
            }
        }

        /// <summary>
        /// Loads the report: by the application, else from the stream or the file.
        /// </summary>
        public void OnCustomOpenReport(object sender, OpenSaveReportEventArgs e, Stream stream)
        {
            if (CustomOpenReport != null)
                CustomOpenReport(sender, e);
            else if (e.Data is ImportPlugin)
                (e.Data as ImportPlugin).LoadReport(e.Report, e.FileName);
            else if (stream != null)
                e.Report.Load(stream);
            else
                e.Report.Load(e.FileName);
        }

        /// <summary>
        /// Saves the report: by the application, else to the file.
        /// </summary>
        public void OnCustomSaveReport(object sender, OpenSaveReportEventArgs e)
        {
            if (CustomSaveReport != null)
                CustomSaveReport(sender, e);
            else if (e.Data is ExportPlugin)
                (e.Data as ExportPlugin).SaveReport(e.Report, e.FileName);
            else
                e.Report.Save(e.FileName);
        }

        /// <summary>
        /// Shows the prepared report: by the application, else in the preview window.
        /// </summary>
        public void OnCustomPreviewReport(object sender, EventArgs e)
        {
            if (CustomPreviewReport != null)
                CustomPreviewReport(sender, e);
            else
                (sender as Report).ShowPrepared();
        }
    }
}
