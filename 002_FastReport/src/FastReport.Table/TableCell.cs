using System.ComponentModel;
using System.Drawing;
using FastReport.Code;
using FastReport.Utils;

namespace FastReport.Table
{
    /// <summary>
    /// A cell of a table: a text object that may span columns and rows and hold other objects.
    /// </summary>
    public class TableCell : TextObject
    {
        /// <summary>
        /// Gets or sets the number of columns the cell spans.
        /// </summary>
        public int ColSpan { get; set; } = 1;

        /// <summary>
        /// Gets or sets the number of rows the cell spans.
        /// </summary>
        public int RowSpan { get; set; } = 1;

        /// <summary>
        /// Gets the objects in the cell.
        /// </summary>
        [Browsable(false)]
        public ReportComponentCollection Objects { get; private set; }

        /// <summary>
        /// Gets the table the cell belongs to.
        /// </summary>
        [Browsable(false)]
        public TableBase Table
        {
            get { return Parent == null ? null : Parent.Parent as TableBase; }
        }

        /// <summary>
        /// Gets the column and row of the cell.
        /// </summary>
        [Browsable(false)]
        public Point Address
        {
            get
            {
                TableRow row = Parent as TableRow;
                if (row == null)
                    return new Point(-1, -1);
                for (int i = 0; i < row.Count; i++)
                {
                    if (row[i] == this)
                        return new Point(i, row.Index);
                }
                return new Point(-1, row.Index);
            }
        }

        /// <summary>
        /// Gets the left coordinate of the cell in its table.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float Left
        {
            get { return Table == null ? 0 : Table.Columns[Address.X].Left; }
            set { }
        }

        /// <summary>
        /// Gets the top coordinate of the cell in its table.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float Top
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Gets the width of the spanned columns.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float Width
        {
            get
            {
                TableBase table = Table;
                if (table == null)
                    return 0;
                float result = 0;
                int col = Address.X;
                for (int i = col; i < col + ColSpan && i < table.Columns.Count; i++)
                    result += table.Columns[i].Width;
                return result;
            }
            set { }
        }

        /// <summary>
        /// Gets the height of the spanned rows.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float Height
        {
            get
            {
                TableBase table = Table;
                if (table == null)
                    return 0;
                float result = 0;
                int row = Address.Y;
                for (int i = row; i < row + RowSpan && i < table.Rows.Count; i++)
                    result += table.Rows[i].Height;
                return result;
            }
            set { }
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (Base obj in Objects)
                list.Add(obj);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is ReportComponentBase && !(child is BandBase);
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            Objects.Add(child);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            Objects.Remove(child);
        }

        private TableCellData cellData;
        private object value;
        private object[] savedState;

        /// <summary>
        /// Gets the data the matrix objects keep for this cell.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TableCellData CellData
        {
            get
            {
                if (cellData == null)
                    cellData = new TableCellData(this);
                return cellData;
            }
        }

        /// <summary>
        /// Gets the value of the cell.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Value
        {
            get { return value; }
        }

        /// <summary>
        /// Sets the value of the cell.
        /// </summary>
        public void SetValue(object value)
        {
            this.value = value;
        }

        /// <summary>
        /// Returns the value as the cell's format shows it.
        /// </summary>
        public string FormatValue(object value)
        {
            return Format.FormatValue(value);
        }

        /// <summary>
        /// Saves the text, value and appearance, so that building a result cell can change them.
        /// </summary>
        public void SaveState()
        {
            savedState = new object[] { Text, AllowExpressions, value, Fill, Border, TextFill, Font };
        }

        /// <summary>
        /// Restores what <see cref="SaveState"/> saved.
        /// </summary>
        public void RestoreState()
        {
            if (savedState == null)
                return;
            Text = (string)savedState[0];
            AllowExpressions = (bool)savedState[1];
            value = savedState[2];
            Fill = (FillBase)savedState[3];
            Border = (Border)savedState[4];
            TextFill = (FillBase)savedState[5];
            Font = (Font)savedState[6];
            savedState = null;
        }

        /// <summary>
        /// Applies the even style, if the cell has one.
        /// </summary>
        public void ApplyEvenStyle()
        {
            if (Report == null || string.IsNullOrEmpty(EvenStyle))
                return;
            int index = Report.Styles.IndexOf(EvenStyle);
            if (index != -1)
                ApplyStyle(Report.Styles[index]);
        }

        /// <summary>
        /// Evaluates the [expressions] of the text, when the cell allows expressions.
        /// </summary>
        public void GetData()
        {
            if (!AllowExpressions || Report == null || string.IsNullOrEmpty(Text))
                return;
            string[] brackets = Brackets.Split(',');
            FindTextArgs args = new FindTextArgs();
            args.Text = new FastString(Text);
            args.OpenBracket = brackets[0];
            args.CloseBracket = brackets[1];
            while (CodeUtils.GetExpression(args, true) != null)
            {
                object result = Report.Calc(args.FoundText);
                string s = Format.FormatValue(result);
                args.Text.Remove(args.StartIndex, args.EndIndex - args.StartIndex);
                args.Text.Insert(args.StartIndex, s);
                args.StartIndex += s.Length;
                if (args.Text.Length == s.Length)
                    value = result;
            }
            Text = args.Text.ToString();
        }

        /// <inheritdoc/>
        public override ContextMenuBase GetContextMenu()
        {
            ContextMenuBase menu = Table == null ? null : Table.GetCellContextMenu(this);
            return menu ?? base.GetContextMenu();
        }

        /// <inheritdoc/>
        public override SmartTagBase GetSmartTag()
        {
            return Table == null ? null : Table.GetCellSmartTag(this);
        }

        /// <summary>
        /// Initializes a cell.
        /// </summary>
        public TableCell()
        {
            BaseName = "Cell";
            Objects = new ReportComponentCollection(this);
            Flags &= ~(Flags.CanMove | Flags.CanResize | Flags.CanChangeParent | Flags.CanWriteBounds | Flags.CanCopy);
        }
    }
}
