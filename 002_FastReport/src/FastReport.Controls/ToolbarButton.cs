using System;
using FastReport.DevComponents.DotNetBar;

namespace FastReport.Controls
{
    /// <summary>
    /// Represents a toolbar button.
    /// </summary>
    public class ToolbarButton : ButtonItem, IToolbarItem
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the button is checked on click.
        /// </summary>
        public bool CheckOnClick
        {
            // CheckOnClick and ToolTipText are thin aliases over the base AutoCheckOnClick and
            // Tooltip members and store nothing of their own.
            get { return AutoCheckOnClick; }
            set { AutoCheckOnClick = value; }
        }

        /// <summary>
        /// Gets or sets the tooltip text.
        /// </summary>
        public string ToolTipText
        {
            get { return this.Tooltip; }
            set { this.Tooltip = value; }
        }

        #endregion // Public Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolbarButton"/> class.
        /// </summary>
        /// <param name="name">The button name.</param>
        /// <param name="imageIndex">The image index.</param>
        /// <param name="click">The click handler.</param>
        public ToolbarButton(string name, int imageIndex, EventHandler click)
        {
            this.Name = name;
            ImageIndex = imageIndex;
            // The handler goes straight onto the base Click event, so it fires for every click on
            // this button.
            Click += click;
        }

        #endregion // Constructors
    }
}
