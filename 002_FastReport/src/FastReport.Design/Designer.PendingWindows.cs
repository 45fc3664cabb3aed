// Interim: until [G1T]'s MessagesWindow, ReportTreeWindow and DictionaryWindow build, the designer has hidden, empty placeholders for them.
using System.Windows.Forms;

namespace FastReport.Design
{
    public partial class Designer
    {
        private readonly PendingToolWindow messagesWindow = new PendingToolWindow();
        private readonly PendingToolWindow reportTreeWindow = new PendingToolWindow();
        private readonly PendingToolWindow dictionaryWindow = new PendingToolWindow();

        internal PendingToolWindow MessagesWindow
        {
            get { return messagesWindow; }
        }

        internal PendingToolWindow ReportTreeWindow
        {
            get { return reportTreeWindow; }
        }

        internal PendingToolWindow GetDictionaryWindow()
        {
            return dictionaryWindow;
        }

        internal class PendingToolWindow : Control
        {
            public void ClearMessages()
            {
            }
        }
    }
}
