/*
 * Keeps four designer buttons' checked state in step with whether the properties, dictionary,
 * report tree and messages windows of designerControl are visible, and defines a small holder for
 * an item's image index and three text fields. Each handler copies one window's Visible flag to
 * its button, so the handlers keep no state of their own and can run in any order or repeatedly.
 */
using FastReport.Utils;
using FastReport.Forms;
using System.IO;
using SPath = System.IO.Path;
using FastReport.DevComponents.DotNetBar;
using System.Windows.Forms;

namespace FastReport.Design.StandardDesigner
{
    /// <summary>
    /// Represents the standard FastReport designer.
    /// </summary>
    /// <example>This example shows how to invoke the designer:
    /// <code>
    /// Report report1 = new Report();
    /// report1.Load("report.frx");
    /// report1.Prepare();
    /// report1.Show();
    /// // modify the report using the designer
    /// if (MessageBox.Show("Save the report?", "Question",  MessageBoxButtons.YesNo, MessageBoxIcon.Question)
    ///    == DialogResult.Yes)
    /// {
    ///   report1.Save("report.frx");
    /// }
    /// </code>
    /// </example>
    public partial class DesignerForm : BaseForm, IDesignerPlugin
    {
        #region Private Methods

        private void UpdatePropertiesItemChecked(object sender, System.EventArgs e)
        {
            // The flag is read rather than toggled, so the button matches the window each time the
            // handler runs; sender and e are ignored.
            extraButtonAF.Checked = designerControl.PropertiesWindow.Visible;
        }

        private void UpdateDictionaryItemChecked(object sender, System.EventArgs e)
        {
            // Unlike the other three handlers, the dictionary window comes from a method call made
            // on every run, not from a property.
            extraButtonAG.Checked = designerControl.GetDictionaryWindow().Visible;
        }

        private void UpdateReportTreeItemChecked(object sender, System.EventArgs e)
        {
            extraButtonAH.Checked = designerControl.ReportTreeWindow.Visible;
        }

        private void UpdateMessagesItemChecked(object sender, System.EventArgs e)
        {
            extraButtonAI.Checked = designerControl.MessagesWindow.Visible;
        }
        #endregion //privateMethods

        /// <summary>
        /// Only the image index is a property; the title, subtitle and hint go through Get/Set
        /// method pairs. Nothing is checked, so null strings and any int are stored as given.
        /// </summary>
        private class DesignerItemInfo
        {
            private int imageIndex;
            private string title;
            private string subtitle;
            private string hint;

            public int ImageIndex
            {
                get { return imageIndex; }
                set { imageIndex = value; }
            }

            public string GetTitle()
            {
                return title;
            }

            public void SetTitle(string value)
            {
                title = value;
            }

            public string GetSubtitle()
            {
                return subtitle;
            }

            public void SetSubtitle(string value)
            {
                subtitle = value;
            }

            public string GetHint()
            {
                return hint;
            }

            public void SetHint(string value)
            {
                hint = value;
            }

            public DesignerItemInfo(int itemImageIndex, string itemTitle, string itemSubtitle, string itemHint)
            {
                // Each argument goes through its setter, so any check later added to a setter also
                // applies at construction.
                ImageIndex = itemImageIndex;
                SetTitle(itemTitle);
                SetSubtitle(itemSubtitle);
                SetHint(itemHint);
            }
        }
    }
}
