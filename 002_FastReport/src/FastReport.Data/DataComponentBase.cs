using System;
using System.ComponentModel;

namespace FastReport.Data
{
    /// <summary>
    /// The base of the dictionary's data objects: a name, an alias shown to the user and the name of the real data.
    /// </summary>
    public class DataComponentBase : Base
    {
        private string alias = "";

        /// <summary>
        /// Gets or sets the name the user sees; by default the object's name.
        /// </summary>
        public string Alias
        {
            get { return String.IsNullOrEmpty(alias) ? Name : alias; }
            set { alias = value == Name ? "" : value; }
        }

        /// <summary>
        /// Gets whether the object has an alias of its own.
        /// </summary>
        [Browsable(false)]
        public bool IsAliased
        {
            get { return !String.IsNullOrEmpty(alias); }
        }

        protected bool ShouldSerializeAlias()
        {
            return IsAliased;
        }

        /// <summary>
        /// Gets or sets whether the object is available to the report.
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Gets or sets the name of the registered data this object stands for.
        /// </summary>
        public string ReferenceName { get; set; } = "";

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public DataComponentBase()
        {
            Flags &= ~(Flags.CanMove | Flags.CanResize | Flags.CanGroup | Flags.CanChangeParent | Flags.CanDraw | Flags.CanWriteBounds);
        }
    }
}
