using System;
using System.Collections.Generic;
using System.IO;
using FastReport.Utils;

namespace FastReport.Design
{
    /// <summary>
    /// The recent files: kept in the settings, reopened from the File menu.
    /// </summary>
    public class RecentFilesCommand : DesignerCommand
    {
        /// <summary>
        /// Loads a recent file.
        /// </summary>
        public void LoadFile(string fileName)
        {
            Designer.LoadReport(fileName, false);
        }

        /// <summary>
        /// Gets a value indicating whether the recent file lives in the cloud.
        /// </summary>
        public bool IsCloudFile(string fileName)
        {
            return fileName.StartsWith("cloud:", StringComparison.Ordinal);
        }

        /// <summary>
        /// Puts the file first in the recent files.
        /// </summary>
        public void Update(string fileName)
        {
            List<string> files = Designer.RecentFiles;
            files.Remove(fileName);
            files.Insert(0, fileName);
            while (files.Count > 10)
                files.RemoveAt(files.Count - 1);
            Config.Root.FindItem("Designer").FindItem("RecentFiles").SetProp("Files", String.Join("\r", files.ToArray()));
        }

        /// <summary>
        /// Puts the cloud report first in the recent files.
        /// </summary>
        public void SetCloudFile(Report report)
        {
            if (report.IsCloudReport())
                Update("cloud:" + report.FileName);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecentFilesCommand"/> class.
        /// </summary>
        public RecentFilesCommand(Designer designer) : base(designer, () => { }, null)
        {
        }
    }
}
