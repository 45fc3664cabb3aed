using System;

namespace FastReport.Data
{
    /// <summary>
    /// The parameters of a dictionary or parameter.
    /// </summary>
    public partial class ParameterCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets a parameter by index.
        /// </summary>
        public new Parameter this[int index]
        {
            get { return (Parameter)List[index]; }
        }

        /// <summary>
        /// Returns the parameter with the given name, or null.
        /// </summary>
        public Parameter FindByName(string name)
        {
            foreach (Parameter p in this)
            {
                if (String.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                    return p;
            }
            return null;
        }

        /// <summary>
        /// Initializes the parameters of the owner.
        /// </summary>
        public ParameterCollection(Base owner) : base(owner)
        {
        }
    }
}
