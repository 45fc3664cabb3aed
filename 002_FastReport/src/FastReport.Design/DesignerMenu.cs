using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;

namespace FastReport.Design
{
    /// <summary>
    /// The designer's main menu (shown when the ribbon is off): File, Edit, Report and Help.
    /// </summary>
    public class DesignerMenu : Bar, IDesignerPlugin
    {
        private readonly Designer designer;
        private readonly Dictionary<ButtonItem, DesignerCommand> commands = new Dictionary<ButtonItem, DesignerCommand>();
        private readonly Dictionary<ButtonItem, string> texts = new Dictionary<ButtonItem, string>();

        private ButtonItem AddMenu(string textKey)
        {
            ButtonItem menu = new ButtonItem();
            texts[menu] = textKey;
            Items.Add(menu);
            return menu;
        }

        private void AddItem(ButtonItem menu, string textKey, DesignerCommand command)
        {
            ButtonItem item = new ButtonItem();
            item.Click += command.Invoke;
            texts[item] = textKey;
            commands[item] = command;
            menu.SubItems.Add(item);
        }

        /// <inheritdoc/>
        public string PluginName
        {
            get { return "MainMenu"; }
        }

        /// <inheritdoc/>
        public void SaveState()
        {
        }

        /// <inheritdoc/>
        public void RestoreState()
        {
        }

        /// <inheritdoc/>
        public void SelectionChanged()
        {
            UpdateContent();
        }

        /// <inheritdoc/>
        public void UpdateContent()
        {
            foreach (KeyValuePair<ButtonItem, DesignerCommand> item in commands)
                item.Key.Enabled = item.Value.Enabled;
        }

        /// <inheritdoc/>
        public void Lock()
        {
        }

        /// <inheritdoc/>
        public void Unlock()
        {
            UpdateContent();
        }

        /// <inheritdoc/>
        public void Localize()
        {
            foreach (KeyValuePair<ButtonItem, string> item in texts)
                item.Key.Text = Res.Get(item.Value);
        }

        /// <inheritdoc/>
        public FastReport.Forms.DesignerOptionsPage GetOptionsPage()
        {
            return new DesignerOptions.InterfaceOptionsPage(designer);
        }

        /// <inheritdoc/>
        public void UpdateUIStyle()
        {
            Style = UIStyleUtils.GetDotNetBarStyle(designer.UIStyle);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerMenu"/> class and puts it on top of the designer.
        /// </summary>
        public DesignerMenu(Designer designer)
        {
            this.designer = designer;
            ButtonItem file = AddMenu("Designer,Menu,File");
            AddItem(file, "Designer,Menu,File,New", designer.cmdNew);
            AddItem(file, "Designer,Menu,File,Open", designer.cmdOpen);
            AddItem(file, "Designer,Menu,File,Save", designer.cmdSave);
            AddItem(file, "Designer,Menu,File,SaveAs", designer.cmdSaveAs);
            AddItem(file, "Designer,Menu,File,Preview", designer.cmdPreview);
            AddItem(file, "Designer,Menu,File,PageSetup", designer.cmdPageSetup);
            AddItem(file, "Designer,Menu,File,PrinterSetup", designer.cmdPrinterSetup);
            ButtonItem edit = AddMenu("Designer,Menu,Edit");
            AddItem(edit, "Designer,Menu,Edit,Undo", designer.cmdUndo);
            AddItem(edit, "Designer,Menu,Edit,Redo", designer.cmdRedo);
            AddItem(edit, "Designer,Menu,Edit,Cut", designer.cmdCut);
            AddItem(edit, "Designer,Menu,Edit,Copy", designer.cmdCopy);
            AddItem(edit, "Designer,Menu,Edit,Paste", designer.cmdPaste);
            AddItem(edit, "Designer,Menu,Edit,Delete", designer.cmdDelete);
            AddItem(edit, "Designer,Menu,Edit,SelectAll", designer.cmdSelectAll);
            AddItem(edit, "Designer,Menu,Edit,Find", designer.cmdFind);
            AddItem(edit, "Designer,Menu,Edit,Replace", designer.cmdReplace);
            ButtonItem report = AddMenu("Designer,Menu,Report");
            AddItem(report, "Designer,Menu,File,NewPage", designer.cmdNewPage);
            AddItem(report, "Designer,Menu,File,NewDialog", designer.cmdNewDialog);
            AddItem(report, "Designer,Menu,Edit,DeletePage", designer.cmdDeletePage);
            AddItem(report, "Designer,Menu,Report,Options", designer.cmdReportSettings);
            AddItem(report, "Designer,Menu,Report,Styles", designer.cmdReportStyles);
            AddItem(report, "Designer,Menu,Report,Validate", designer.cmdReportValidation);
            AddItem(report, "Designer,Menu,Tools,Options", designer.cmdOptions);
            ButtonItem help = AddMenu("Designer,Menu,Help");
            AddItem(help, "Designer,Menu,Help,Contents", designer.cmdHelpContents);
            AddItem(help, "Designer,Menu,Help,About", designer.cmdAbout);
            Localize();
            Dock = DockStyle.Top;
            designer.Controls.Add(this);
        }
    }
}
