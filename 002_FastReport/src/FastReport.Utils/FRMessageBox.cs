using System.Windows.Forms;

namespace FastReport.Utils
{
    /// <summary>
    /// Shows the designer's message boxes.
    /// </summary>
    public static class FRMessageBox
    {
        /// <summary>
        /// Shows an error message.
        /// </summary>
        public static void Error(string msg)
        {
            MessageBox.Show(msg, Res.Get("Messages,Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Asks a question; returns the button the user chose.
        /// </summary>
        public static DialogResult Confirm(string msg, MessageBoxButtons buttons)
        {
            return MessageBox.Show(msg, Res.Get("Messages,Confirmation"), buttons, MessageBoxIcon.Question);
        }
    }
}
