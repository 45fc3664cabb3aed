using System;
using System.Diagnostics;

namespace FastReport.Utils
{
    /// <summary>
    /// Opens documents and web pages with the system's default program.
    /// </summary>
    public static class ProcessHelper
    {
        /// <summary>Opens the file or address (through xdg-open on Unix).</summary>
        public static void StartProcess(string fileName)
        {
            ProcessStartInfo info = Environment.OSVersion.Platform == PlatformID.Unix
                ? new ProcessStartInfo("xdg-open", "\"" + fileName + "\"") { UseShellExecute = false }
                : new ProcessStartInfo(fileName) { UseShellExecute = true };
            Process.Start(info)?.Dispose();
        }
    }
}
