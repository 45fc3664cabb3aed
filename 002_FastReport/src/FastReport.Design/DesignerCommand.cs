using System;

namespace FastReport.Design
{
    /// <summary>
    /// A designer command, bound to menu items and buttons.
    /// </summary>
    public class DesignerCommand
    {
        private readonly Action action;
        private readonly Func<bool> enabled;

        /// <summary>
        /// Gets the designer.
        /// </summary>
        public Designer Designer { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the command can be invoked.
        /// </summary>
        public bool Enabled
        {
            get { return enabled == null || enabled(); }
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        public void Invoke()
        {
            if (Enabled)
                action();
        }

        /// <summary>
        /// Invokes the command; an event handler of items and buttons.
        /// </summary>
        public void Invoke(object sender, EventArgs e)
        {
            Invoke();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerCommand"/> class.
        /// </summary>
        public DesignerCommand(Designer designer, Action action, Func<bool> enabled)
        {
            Designer = designer;
            this.action = action;
            this.enabled = enabled;
        }
    }
}
