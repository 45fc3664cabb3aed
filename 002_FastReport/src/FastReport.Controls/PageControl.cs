using System.Collections.Generic;
using System.Windows.Forms;

namespace FastReport.Controls
{
    /// <summary>
    /// Pages shown one at a time, chosen in a list on the left.
    /// </summary>
    public class PageControl : Panel
    {
        private ListBox selector = new ListBox();

        /// <summary>
        /// Gets the pages, in the order they were added.
        /// </summary>
        public List<PageControlPage> Pages { get; private set; } = new List<PageControlPage>();

        /// <summary>
        /// Gets or sets the width of the list of pages (0 hides it).
        /// </summary>
        public int SelectorWidth
        {
            get { return selector.Visible ? selector.Width : 0; }
            set
            {
                selector.Width = value;
                selector.Visible = value > 0;
            }
        }

        /// <summary>
        /// Gets or sets the index of the page shown.
        /// </summary>
        public int ActivePageIndex
        {
            get { return selector.SelectedIndex; }
            set { selector.SelectedIndex = value; }
        }

        /// <summary>
        /// Gets or sets the index of the page whose name is highlighted in the list (-1 = none).
        /// </summary>
        public int HighlightPageIndex { get; set; } = -1;

        /// <summary>
        /// Occurs when another page is shown.
        /// </summary>
        public event System.EventHandler PageSelected;

        /// <inheritdoc/>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            PageControlPage page = e.Control as PageControlPage;
            if (page == null)
                return;
            Pages.Add(page);
            selector.Items.Add(page.Text);
            page.TextChanged += (s, a) => selector.Items[Pages.IndexOf(page)] = page.Text;
            if (Pages.Count == 1)
                selector.SelectedIndex = 0;
            else
                page.Visible = false;
            selector.SendToBack();
        }

        private void Selector_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            for (int i = 0; i < Pages.Count; i++)
                Pages[i].Visible = i == selector.SelectedIndex;
            PageSelected?.Invoke(this, e);
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        public PageControl()
        {
            selector.Dock = DockStyle.Left;
            selector.Width = 0;
            selector.Visible = false;
            selector.SelectedIndexChanged += Selector_SelectedIndexChanged;
            Controls.Add(selector);
        }
    }
}
