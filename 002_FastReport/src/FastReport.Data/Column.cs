using System;
using System.ComponentModel;

namespace FastReport.Data
{
    /// <summary>
    /// A column of a data source; business objects may nest columns.
    /// </summary>
    public class Column : DataComponentBase
    {
        /// <summary>
        /// Gets or sets the type of the column's values.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.DataTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Type DataType { get; set; } = typeof(int);

        /// <summary>
        /// Gets or sets the name of the property or data column that gives the values.
        /// </summary>
        public string PropName { get; set; } = "";

        /// <summary>
        /// Gets or sets whether the values come from the <see cref="Expression"/>.
        /// </summary>
        public bool Calculated { get; set; }

        /// <summary>
        /// Gets or sets the expression of a calculated column.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.ExpressionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Expression { get; set; } = "";

        /// <summary>
        /// Gets the nested columns.
        /// </summary>
        [Browsable(false)]
        public ColumnCollection Columns { get; private set; }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (Column c in Columns)
                list.Add(c);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is Column && !(child is DataSourceBase);
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            Columns.Add(child);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            Columns.Remove(child);
        }

        /// <summary>
        /// Initializes the column.
        /// </summary>
        public Column()
        {
            BaseName = "Column";
            Columns = new ColumnCollection(this);
        }

        /// <summary>
        /// Returns the icon index of the column's data type.
        /// </summary>
        public int GetImageIndex()
        {
            return TypeIcons.TreeNodeBuilder.GetTypeImageIndex(DataType);
        }
    }
}
