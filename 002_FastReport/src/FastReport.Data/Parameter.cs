using System;
using System.ComponentModel;

namespace FastReport.Data
{
    /// <summary>
    /// A report parameter: a value given by the program or by an expression; parameters may nest.
    /// </summary>
    public partial class Parameter : Base
    {
        /// <summary>
        /// Gets or sets the type of the value.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.DataTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Type DataType { get; set; } = typeof(string);

        /// <summary>
        /// Gets or sets the expression that gives the value.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.ExpressionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Expression { get; set; } = "";

        /// <summary>
        /// Gets or sets the description shown to the user.
        /// </summary>
        public string Description { get; set; } = "";

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object Value { get; set; }

        /// <summary>
        /// Gets the nested parameters.
        /// </summary>
        [Browsable(false)]
        public ParameterCollection Parameters { get; private set; }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (Parameter p in Parameters)
                list.Add(p);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is Parameter;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            Parameters.Add(child);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            Parameters.Remove(child);
        }

        /// <summary>
        /// Initializes a parameter.
        /// </summary>
        public Parameter()
        {
            BaseName = "Parameter";
            Parameters = new ParameterCollection(this);
            Flags &= ~(Flags.CanMove | Flags.CanResize | Flags.CanGroup | Flags.CanDraw | Flags.CanWriteBounds);
        }

        /// <summary>
        /// Initializes a parameter with the given name.
        /// </summary>
        public Parameter(string name) : this()
        {
            Name = name;
        }
    }
}
