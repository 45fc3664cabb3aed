using System;
using System.ComponentModel;

namespace FastReport
{
    public abstract partial class PageBase
    {
        /// <summary>
        /// Gets the name shown on the page's tab in the designer.
        /// </summary>
        [Browsable(false)]
        public string PageName
        {
            // Falls back to ClassName when Name is null or empty, so the tab never shows blank.
            get { return String.IsNullOrEmpty(Name) ? ClassName : Name; }
        }

        /// <summary>
        /// Gets the type of the designer control that edits this page.
        /// </summary>
        public Type GetPageDesignerType()
        {
            // Only report pages get ActiveReportView. Every other page kind gets the dialog
            // editor.
            return this is ReportPage ? typeof(DesignerHosting.ActiveReportView) : typeof(DialogPageDesigner.DialogEditor);
        }

        /// <inheritdoc/>
        public override ContextMenuBase GetContextMenu()
        {
            return new PageMenus.PageContextMenu(Report.Designer);
        }
    }
}
