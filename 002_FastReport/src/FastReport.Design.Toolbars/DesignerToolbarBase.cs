using System;
using System.Collections.Generic;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;

namespace FastReport.Design.Toolbars
{
    /// <summary>
    /// The base of the designer's toolbars: buttons bound to the designer's commands.
    /// </summary>
    public class DesignerToolbarBase : Bar, IDesignerPlugin
    {
        private readonly Dictionary<ButtonItem, DesignerCommand> commands = new Dictionary<ButtonItem, DesignerCommand>();
        private readonly Dictionary<ButtonItem, string> texts = new Dictionary<ButtonItem, string>();

        /// <summary>
        /// Gets the designer.
        /// </summary>
        public Designer Designer { get; private set; }

        /// <summary>
        /// Adds a button that invokes the command.
        /// </summary>
        protected ButtonItem AddButton(int imageIndex, string textKey, DesignerCommand command)
        {
            ButtonItem button = AddButton(imageIndex, textKey, command.Invoke);
            commands[button] = command;
            return button;
        }

        /// <summary>
        /// Adds a button with a click handler.
        /// </summary>
        protected ButtonItem AddButton(int imageIndex, string textKey, EventHandler click)
        {
            ButtonItem button = AddItem(new ButtonItem(), imageIndex, textKey);
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Adds an item with an image and a localized text.
        /// </summary>
        protected ButtonItem AddItem(ButtonItem button, int imageIndex, string textKey)
        {
            button.Image = UIUtils.GetImage(Designer, imageIndex);
            texts[button] = textKey;
            Items.Add(button);
            return button;
        }

        /// <inheritdoc/>
        public string PluginName
        {
            get { return Name; }
        }

        /// <inheritdoc/>
        public virtual void SaveState()
        {
        }

        /// <inheritdoc/>
        public virtual void RestoreState()
        {
        }

        /// <inheritdoc/>
        public void SelectionChanged()
        {
            UpdateContent();
        }

        /// <inheritdoc/>
        public virtual void UpdateContent()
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
        public virtual void Localize()
        {
            foreach (KeyValuePair<ButtonItem, string> item in texts)
                item.Key.Tooltip = Res.Get(item.Value);
        }

        /// <inheritdoc/>
        public FastReport.Forms.DesignerOptionsPage GetOptionsPage()
        {
            return null;
        }

        /// <inheritdoc/>
        public void UpdateUIStyle()
        {
            Style = UIStyleUtils.GetDotNetBarStyle(Designer.UIStyle);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerToolbarBase"/> class.
        /// </summary>
        public DesignerToolbarBase(Designer designer)
        {
            Designer = designer;
        }
    }
}
