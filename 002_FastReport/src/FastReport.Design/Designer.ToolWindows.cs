using System.Windows.Forms;
using FastReport.Design.ToolWindows;

namespace FastReport.Design
{
    partial class Designer
    {
        private PropertiesWindow propertiesWindow;
        private DictionaryWindow dictionaryWindow;
        private ReportTreeWindow reportTreeWindow;
        private MessagesWindow messagesWindow;

        /// <summary>
        /// Gets the "Properties" tool window.
        /// </summary>
        public PropertiesWindow PropertiesWindow
        {
            get
            {
                InitToolWindows();
                return propertiesWindow;
            }
        }

        /// <summary>
        /// Gets the "Report Tree" tool window.
        /// </summary>
        public ReportTreeWindow ReportTreeWindow
        {
            get
            {
                InitToolWindows();
                return reportTreeWindow;
            }
        }

        /// <summary>
        /// Gets the "Messages" tool window.
        /// </summary>
        public MessagesWindow MessagesWindow
        {
            get
            {
                InitToolWindows();
                return messagesWindow;
            }
        }

        /// <summary>
        /// Gets the "Data Dictionary" tool window.
        /// </summary>
        public DictionaryWindow GetDictionaryWindow()
        {
            InitToolWindows();
            return dictionaryWindow;
        }

        /// <summary>
        /// Creates the tool windows, once: the data and report tree tabs over the properties at the right,
        /// the messages (hidden until asked for) under the page; they become plugins.
        /// </summary>
        public void InitToolWindows()
        {
            if (propertiesWindow != null)
                return;
            propertiesWindow = new PropertiesWindow(this);
            dictionaryWindow = new DictionaryWindow(this);
            reportTreeWindow = new ReportTreeWindow(this);
            messagesWindow = new MessagesWindow(this);
            Plugins.AddRange(new IDesignerPlugin[] { propertiesWindow, dictionaryWindow, reportTreeWindow, messagesWindow });

            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            foreach (ToolWindowBase window in new ToolWindowBase[] { dictionaryWindow, reportTreeWindow })
            {
                TabPage page = new TabPage(window.Text);
                window.Dock = DockStyle.Fill;
                page.Controls.Add(window);
                tabs.TabPages.Add(page);
            }
            SplitContainer right = new SplitContainer();
            right.Orientation = Orientation.Horizontal;
            right.Dock = DockStyle.Right;
            right.Width = 260;
            right.Panel1.Controls.Add(tabs);
            propertiesWindow.Dock = DockStyle.Fill;
            right.Panel2.Controls.Add(propertiesWindow);
            Splitter splitter = new Splitter();
            splitter.Dock = DockStyle.Right;
            messagesWindow.Dock = DockStyle.Bottom;
            messagesWindow.Height = 120;
            messagesWindow.Visible = false;

            // docked after the bars, before the page
            foreach (Control c in new Control[] { right, splitter, messagesWindow })
            {
                Controls.Add(c);
                c.BringToFront();
            }
            GetPagesPanel()?.BringToFront();
            Plugins.UpdateContent();
            SelectionChanged(null);
        }
    }
}
