/*
 * Extension methods for table cells inside an AdvMatrixObject, used by the designer to read and
 * edit matrix cells. GetCellPosition sorts a cell into corner, header or data from its address and
 * the matrix's row and column header sizes, and most other methods branch on that kind or on the
 * cell's MatrixCell data. The Apply* methods find the header descriptor that lines up with the
 * cell, insert or wrap a descriptor there, then rebuild the matrix template and write the source
 * text into the cells that the new header covers. StringTable supplies the marker strings placed
 * around expressions and aliases.
 */
namespace MatrixTableCells
{
    using AdvMatrixFormulas;
    using AggregateModel;
    using FastReport;
    using FastReport.AdvMatrix;
    using FastReport.Controls;
    using FastReport.Data;
    using FastReport.Table;
    using FastReport.Utils;
    using HeaderDescriptorTools;
    using Localization4;
    using MatrixCells;
    using MatrixTableCells;
    using System;
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal static class TableCellMatrixExtensions
    {
        /// <summary>
        /// Prefixes that ApplyHeaderText looks for at the start of an expression cell's inner text;
        /// they are filled in by the static constructor and checked in array order.
        /// </summary>
        internal static readonly string[] KnownPrefixes;

        /// <summary>
        /// Casts the cell's CellData value to MatrixCell; a null value comes back as null, and a
        /// value of another type makes the cast throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MatrixCell GetCellData(this TableCell cell) =>
            (MatrixCell) cell.CellData.Value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetCellData(this TableCell cell, MatrixCell data)
        {
            cell.CellData.Value = data;
        }

        /// <summary>
        /// Returns the first MatrixCollapseButton among the cell's child objects, or null when the
        /// cell has no object collection or no such button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MatrixCollapseButton GetCollapseButton(this TableCell cell)
        {
            if (cell.Objects == null)
            {
                return null;
            }
            foreach (Base item in cell.Objects)
            {
                if (item is MatrixCollapseButton)
                {
                    return item as MatrixCollapseButton;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as GetCollapseButton, but for the first MatrixSortButton.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MatrixSortButton GetSortButton(this TableCell cell)
        {
            if (cell.Objects == null)
            {
                return null;
            }
            foreach (Base item in cell.Objects)
            {
                if (item is MatrixSortButton)
                {
                    return item as MatrixSortButton;
                }
            }
            return null;
        }

        /// <summary>
        /// Gives null when the cell's table is not an AdvMatrixObject, so callers that read
        /// matrix.Data need the cell to belong to an advanced matrix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static AdvMatrixObject GetMatrix(this TableCell cell) =>
            (cell.Table as AdvMatrixObject);

        /// <summary>
        /// X is compared with the row header size and Y with the column header size. For example,
        /// with rowSize 2 and columnSize 1, cell (1,0) is Corner, (3,0) is ColumnHeader, (0,2) is
        /// RowHeader and (3,2) is Data. A matrix with both sizes zero gives None for every cell.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CellKinds.CellKind GetCellPosition(this TableCell cell)
        {
            AdvMatrixObject matrix = GetMatrix(cell);
            int rowSize = matrix.Data.Rows.Size;
            int columnSize = matrix.Data.Columns.Size;
            if ((rowSize == 0) && (columnSize == 0))
            {
                return CellKinds.CellKind.None;
            }
            if (cell.Address.X < rowSize)
            {
                if (cell.Address.Y < columnSize)
                {
                    return CellKinds.CellKind.Corner;
                }
            }
            if (cell.Address.X >= rowSize)
            {
                if (cell.Address.Y < columnSize)
                {
                    return CellKinds.CellKind.ColumnHeader;
                }
            }
            if (cell.Address.X < rowSize)
            {
                if (cell.Address.Y >= columnSize)
                {
                    return CellKinds.CellKind.RowHeader;
                }
            }
            return CellKinds.CellKind.Data;
        }

        /// <summary>
        /// Searches all column descriptors before all row descriptors and returns the first whose
        /// table cell is this cell (compared with ==), or null if none matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HeaderDescriptor GetHeaderDescriptor(this TableCell cell)
        {
            AdvMatrixObject matrix = cell.Table as AdvMatrixObject;
            foreach (HeaderDescriptor columnDescriptor in matrix.Data.Columns.Descriptor.AllItems())
            {
                if (columnDescriptor.GetTableCell() == cell)
                {
                    return columnDescriptor;
                }
            }
            foreach (HeaderDescriptor rowDescriptor in matrix.Data.Rows.Descriptor.AllItems())
            {
                if (rowDescriptor.GetTableCell() == cell)
                {
                    return rowDescriptor;
                }
            }
            return null;
        }

        /// <summary>
        /// A name that starts with the opening marker and ends with the closing marker loses one
        /// character from each end before the dictionary lookup, so a marked and an unmarked name
        /// find the same column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Column FindColumn(Report report, string name)
        {
            if (name.StartsWith(StringTable.J1xn0ktl0sW(0x1834)) && name.EndsWith(StringTable.J1xn0ktl0sW(0x183A)))
            {
                name = name.Substring(1, name.Length - 2);
            }
            return ColumnLookup.FindColumn(report.Dictionary, name);
        }

        /// <summary>
        /// Prefers the alias of the column the name refers to; if no column is found, it strips the
        /// markers as FindColumn does, and otherwise returns the name unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetDisplayText(Report report, string name)
        {
            Column column = FindColumn(report, name);
            if (column != null)
            {
                return column.Alias;
            }
            if (name.StartsWith(StringTable.J1xn0ktl0sW(0x1834)) && name.EndsWith(StringTable.J1xn0ktl0sW(0x183A)))
            {
                return name.Substring(1, name.Length - 2);
            }
            return name;
        }

        /// <summary>
        /// Outside design mode the text passes through unchanged. In the designer, data cells show
        /// column aliases in place of the aggregate expressions, and header cells show their
        /// descriptor's column alias or expression inside the markers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ResolveDesignText(this TableCell cell, string text)
        {
            if (!cell.IsDesigning)
            {
                return text;
            }
            CellKinds.CellKind kind = GetCellPosition(cell);
            if (kind == CellKinds.CellKind.Data)
            {
                MatrixCell data = GetCellData(cell);
                // Each aggregate whose expression names a known column has that expression
                // replaced by the alias in a copy of the cell text; aggregates with no matching
                // column leave the text as it is.
                if ((data != null) && (data.GetAggregates().Count > 0))
                {
                    string displayText = cell.Text;
                    foreach (AggregateItem item in data.GetAggregates())
                    {
                        Column column = FindColumn(cell.Report, item.Expression);
                        if (column != null)
                        {
                            if (displayText.Contains(item.Expression))
                            {
                                displayText = displayText.Replace(item.Expression, column.Alias);
                            }
                        }
                    }
                    return displayText;
                }
            }
            else if ((kind == CellKinds.CellKind.ColumnHeader) || (kind == CellKinds.CellKind.RowHeader))
            {
                // A header cell with no matching descriptor, or with a descriptor that has no
                // expression, falls through and returns the original text.
                HeaderDescriptor descriptor = GetHeaderDescriptor(cell);
                if (descriptor != null)
                {
                    Column headerColumn = FindColumn(cell.Report, descriptor.Expression);
                    if (headerColumn != null)
                    {
                        return (StringTable.J1xn0ktl0sW(0x1834) + headerColumn.Alias + StringTable.J1xn0ktl0sW(0x183A));
                    }
                    // An expression that already begins with the opening marker is not wrapped
                    // again.
                    if (descriptor.HasExpression() && !descriptor.Expression.StartsWith(StringTable.J1xn0ktl0sW(0x1834)))
                    {
                        return (StringTable.J1xn0ktl0sW(0x1834) + descriptor.Expression + StringTable.J1xn0ktl0sW(0x183A));
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// Uses the same image index for the selected and unselected state, so a node's icon does
        /// not change when it is clicked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static TreeNode CreateNode(string text, int imageIndex) =>
            new TreeNode(text) { 
                ImageIndex = imageIndex,
                SelectedImageIndex = imageIndex
            };

        /// <summary>
        /// Adds a root node named after the matrix, then children that depend on the cell kind:
        /// header cells get one group with two entries built from the matrix name, data cells get
        /// aggregate, function and variable groups. Corner and None cells get only the root.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTreeNodes(this TableCell cell, DataTreeView tree)
        {
            string matrixName = cell.Table.Name;
            TreeNode node = CreateNode(matrixName, 0x8e);
            tree.Nodes.Add(node);
            CellKinds.CellKind kind = GetCellPosition(cell);
            if ((kind == CellKinds.CellKind.ColumnHeader) || (kind == CellKinds.CellKind.RowHeader))
            {
                TreeNode groupNode = CreateNode(Res.Get(StringTable.J1xn0ktl0sW(0x6E1FA)), 0xe9);
                node.Nodes.Add(groupNode);
                groupNode.Nodes.Add(CreateNode(matrixName + StringTable.J1xn0ktl0sW(0x6E24A), 0xe0));
                groupNode.Nodes.Add(CreateNode(matrixName + StringTable.J1xn0ktl0sW(0x6E25A), 0xe0));
            }
            else if (kind == CellKinds.CellKind.Data)
            {
                MyRes res = new MyRes(StringTable.J1xn0ktl0sW(0x6E272));
                TreeNode aggregatesNode = CreateNode(res.Get(StringTable.J1xn0ktl0sW(0x6E2AC)), 0x84);
                TreeNode functionsNode = CreateNode(res.Get(StringTable.J1xn0ktl0sW(0x6E2D4)), 0x34);
                TreeNode variablesNode = CreateNode(res.Get(StringTable.J1xn0ktl0sW(0x27FD6)), 0xe9);
                node.Nodes.Add(aggregatesNode);
                node.Nodes.Add(functionsNode);
                node.Nodes.Add(variablesNode);
                // Every aggregate name and every special formula name gets the same suffix
                // appended.
                foreach (string name in FastReport.AdvMatrix.Aggregates.Names)
                {
                    aggregatesNode.Nodes.Add(CreateNode(name + StringTable.J1xn0ktl0sW(0x34620), 0x84));
                }
                foreach (string specialName in MatrixFormulaProcessor.SpecialNames)
                {
                    functionsNode.Nodes.Add(CreateNode(specialName + StringTable.J1xn0ktl0sW(0x34620), 0x34));
                }
                variablesNode.Nodes.Add(CreateNode(matrixName + StringTable.J1xn0ktl0sW(0x6E2F8), 0xe0));
                variablesNode.Nodes.Add(CreateNode(matrixName + StringTable.J1xn0ktl0sW(0x6E314), 0xe0));
                variablesNode.Nodes.Add(CreateNode(matrixName + StringTable.J1xn0ktl0sW(0x6E32A), 0xe9));
                variablesNode.Nodes.Add(CreateNode(matrixName + StringTable.J1xn0ktl0sW(0x6E34C), 0xe9));
            }
        }

        /// <summary>
        /// Docks a 16-unit collapse button on the cell's left edge and sets the left padding to 16.
        /// The right padding is 16 when a sort button is already present, otherwise 2, so either
        /// order of AddCollapseButton and AddSortButton leaves room for both buttons.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddCollapseButton(this TableCell cell)
        {
            MatrixCollapseButton button = new MatrixCollapseButton {
                Parent = cell,
                Width = 16f,
                SymbolSize = 5,
                Dock = DockStyle.Left
            };
            // The unique name has to exist before the loop below copies button.Name into each
            // child's VisibleToggledBy.
            button.CreateUniqueName();
            cell.Padding = new Padding(0x10, 1, (GetSortButton(cell) != null) ? 0x10 : 2, 1);
            HeaderDescriptor descriptor = GetHeaderDescriptor(cell);
            if (descriptor != null)
            {
                // A leaf descriptor has no children to toggle, so its parent's children, the leaf
                // and its siblings, are linked to the button instead.
                if (descriptor.Items.Count == 0)
                {
                    descriptor = descriptor.Parent;
                }
                // Only child descriptors that have an expression are linked to the button.
                foreach (HeaderDescriptor child in descriptor.Items)
                {
                    if (child.HasExpression())
                    {
                        child.VisibleToggledBy = button.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of AddCollapseButton: docks a 16-unit sort button on the right with right padding
        /// 16, and sets the left padding to 16 only when a collapse button already exists. It does
        /// not touch any header descriptor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddSortButton(this TableCell cell)
        {
            MatrixSortButton button = new MatrixSortButton {
                Parent = cell,
                Width = 16f,
                SymbolSize = 7,
                Dock = DockStyle.Right
            };
            button.CreateUniqueName();
            cell.Padding = new Padding((GetCollapseButton(cell) != null) ? 0x10 : 2, 1, 0x10, 1);
        }

        /// <summary>
        /// An empty expression clears the cell. When there is exactly one aggregate, its expression
        /// is replaced in the cell text and the method returns, even if the text does not contain
        /// it. With no aggregates or several, the whole text is replaced by the expression between
        /// the two StringTable parts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetExpressionText(this TableCell cell, string expression)
        {
            MatrixCell data = GetCellData(cell);
            if (expression == "")
            {
                cell.Text = "";
            }
            else
            {
                if (data.GetAggregates().Count == 1)
                {
                    AggregateItem item = data.GetAggregates()[0];
                    if (item.Expression == expression)
                    {
                        return;
                    }
                    if (cell.Text.Contains(item.Expression))
                    {
                        cell.Text = cell.Text.Replace(item.Expression, expression);
                    }
                    return;
                }
                cell.Text = StringTable.J1xn0ktl0sW(0x6E368) + expression + StringTable.J1xn0ktl0sW(0x6E376);
            }
        }

        /// <summary>
        /// Renames only when there is exactly one aggregate: the old and new references both use
        /// the item's expression inside the same markers and differ only in the aggregate name.
        /// Equal names cause no change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RenameColumnReference(this TableCell cell, string aggregateName)
        {
            MatrixCell data = GetCellData(cell);
            if (data.GetAggregates().Count == 1)
            {
                AggregateItem item = data.GetAggregates()[0];
                string oldReference = item.GetAggregateName() + StringTable.J1xn0ktl0sW(0x190e) + item.Expression + StringTable.J1xn0ktl0sW(0x1914);
                string newReference = aggregateName + StringTable.J1xn0ktl0sW(0x190e) + item.Expression + StringTable.J1xn0ktl0sW(0x1914);
                if (oldReference != newReference)
                {
                    // The loop repeats Replace until the old reference is no longer found in the
                    // text.
                    while (cell.Text.Contains(oldReference))
                    {
                        cell.Text = cell.Text.Replace(oldReference, newReference);
                    }
                }
            }
        }

        /// <summary>
        /// For an aggregate cell, rebuilds the text from the prefix, the aggregate name and the
        /// expression, unless the prefix is the first KnownPrefixes entry, which leaves the text
        /// unchanged. For an expression cell, swaps the known prefix at the start of the inner text
        /// for the new one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyHeaderText(this TableCell cell, string prefix)
        {
            MatrixCell data = GetCellData(cell);
            if (data.GetKind() == CellValueSources.CellKind.Aggregate)
            {
                AggregateItem item = data.GetAggregates()[0];
                if (prefix != StringTable.J1xn0ktl0sW(0x125A2))
                {
                    cell.Text = (StringTable.J1xn0ktl0sW(0x1834) + prefix) + StringTable.J1xn0ktl0sW(0x190e) + item.GetAggregateName() + StringTable.J1xn0ktl0sW(0x190e) + item.Expression + StringTable.J1xn0ktl0sW(0x6E37E);
                }
            }
            else if (data.GetKind() == CellValueSources.CellKind.Expression)
            {
                // Drops the first and last characters of the cell text to get the inner text, so
                // the text needs at least two characters.
                string innerText = cell.Text.Substring(1, cell.Text.Length - 2);
                foreach (string knownPrefix in KnownPrefixes)
                {
                    // The first prefix in array order that matches is the one used.
                    if (innerText.StartsWith(knownPrefix))
                    {
                        if (prefix == StringTable.J1xn0ktl0sW(0x125A2))
                        {
                            // For the first KnownPrefixes entry, skips the matched prefix plus one
                            // character and drops the last character. For example, a 3-character
                            // prefix and 10-character inner text keep the 5 characters from index
                            // 4 to 8.
                            cell.Text = (StringTable.J1xn0ktl0sW(0x1834) + innerText.Substring(knownPrefix.Length + 1, (innerText.Length - knownPrefix.Length) - 2)) + StringTable.J1xn0ktl0sW(0x183A);
                            return;
                        }
                        // Any other prefix replaces the matched prefix and keeps the rest of the
                        // inner text as it is.
                        cell.Text = ((StringTable.J1xn0ktl0sW(0x1834) + prefix) + innerText.Substring(knownPrefix.Length)) + StringTable.J1xn0ktl0sW(0x183A);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the descriptor from HeaderDescriptorExtensions.WrapChildren, with its
        /// DisplayText set from the cell's first aggregate expression when the cell has any
        /// aggregates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static HeaderDescriptor WrapInDescriptor(TableCell cell, HeaderDescriptor source)
        {
            HeaderDescriptor descriptor = HeaderDescriptorExtensions.WrapChildren(source, new HeaderDescriptor());
            MatrixCell data = GetCellData(cell);
            if (data.GetAggregates().Count > 0)
            {
                descriptor.DisplayText = GetDisplayText(cell.Report, data.GetAggregates()[0].Expression);
            }
            return descriptor;
        }

        /// <summary>
        /// Uses the table column at the cell's X address and returns the matching leaf column
        /// descriptor. A leaf with an expression is wrapped in a new descriptor first; a leaf
        /// without one is returned as it is. Returns null when no leaf matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static HeaderDescriptor FindColumnDescriptor(TableCell cell)
        {
            AdvMatrixObject matrix = cell.Table as AdvMatrixObject;
            TableColumn column = matrix.Columns[cell.Address.X];
            foreach (HeaderDescriptor descriptor in matrix.Data.Columns.Descriptor.GetLeafItems())
            {
                if (descriptor.GetTableColumn() == column)
                {
                    if (descriptor.HasExpression())
                    {
                        return WrapInDescriptor(cell, descriptor);
                    }
                    return descriptor;
                }
            }
            return null;
        }

        /// <summary>
        /// Row counterpart of FindColumnDescriptor, matching the table row at the cell's Y address
        /// against leaf row descriptors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static HeaderDescriptor FindRowDescriptor(TableCell cell)
        {
            AdvMatrixObject matrix = cell.Table as AdvMatrixObject;
            TableRow row = matrix.Rows[cell.Address.Y];
            foreach (HeaderDescriptor descriptor in matrix.Data.Rows.Descriptor.GetLeafItems())
            {
                if (descriptor.GetTableRow() == row)
                {
                    if (descriptor.HasExpression())
                    {
                        return WrapInDescriptor(cell, descriptor);
                    }
                    return descriptor;
                }
            }
            return null;
        }

        /// <summary>
        /// BuildTemplate runs before the loop, so the column and row indices read there come from
        /// the rebuilt template. Each leaf row's cell in the header's column then gets the source
        /// text between the two StringTable parts and the source format, and UpdateCells refreshes
        /// the matrix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ApplyToColumn(AdvMatrixObject matrix, HeaderDescriptor header, TextObject source)
        {
            header.DisplayText = GetDisplayText(matrix.Report, source.Text);
            matrix.BuildTemplate();
            foreach (HeaderDescriptor descriptor in matrix.Data.Rows.Descriptor.GetLeafItems())
            {
                TableCell cell = matrix[header.GetTableColumn().Index, descriptor.GetTableRow().Index];
                cell.Text = StringTable.J1xn0ktl0sW(0x6E368) + source.Text + StringTable.J1xn0ktl0sW(0x6E376);
                cell.Format = source.Format;
            }
            matrix.UpdateCells(true);
        }

        /// <summary>
        /// Same as ApplyToColumn with rows and columns swapped: the cells along the header's row,
        /// one for each leaf column, receive the text and format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ApplyToRow(AdvMatrixObject matrix, HeaderDescriptor header, TextObject source)
        {
            header.DisplayText = GetDisplayText(matrix.Report, source.Text);
            matrix.BuildTemplate();
            foreach (HeaderDescriptor descriptor in matrix.Data.Columns.Descriptor.GetLeafItems())
            {
                TableCell cell = matrix[descriptor.GetTableColumn().Index, header.GetTableRow().Index];
                cell.Text = StringTable.J1xn0ktl0sW(0x6E368) + source.Text + StringTable.J1xn0ktl0sW(0x6E376);
                cell.Format = source.Format;
            }
            matrix.UpdateCells(true);
        }

        /// <summary>
        /// Inserts a new column descriptor after the one found by FindColumnDescriptor, then fills
        /// it through ApplyToColumn. If no descriptor is found, nothing changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyTextToColumnHeader(this TableCell cell, TextObject source)
        {
            HeaderDescriptor descriptor = FindColumnDescriptor(cell);
            if (descriptor != null)
            {
                HeaderDescriptor newDescriptor = HeaderDescriptorExtensions.InsertAfter(descriptor, new HeaderDescriptor());
                ApplyToColumn(GetMatrix(cell), newDescriptor, source);
            }
        }

        /// <summary>
        /// Differs from ApplyTextToColumnHeader only in using InsertBefore for the new descriptor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyTextToColumnGroup(this TableCell cell, TextObject source)
        {
            HeaderDescriptor descriptor = FindColumnDescriptor(cell);
            if (descriptor != null)
            {
                HeaderDescriptor newDescriptor = HeaderDescriptorExtensions.InsertBefore(descriptor, new HeaderDescriptor());
                ApplyToColumn(GetMatrix(cell), newDescriptor, source);
            }
        }

        /// <summary>
        /// Row version of ApplyTextToColumnGroup: inserts the new descriptor before the found row
        /// descriptor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyTextToRowGroup(this TableCell cell, TextObject source)
        {
            HeaderDescriptor descriptor = FindRowDescriptor(cell);
            if (descriptor != null)
            {
                HeaderDescriptor newDescriptor = HeaderDescriptorExtensions.InsertBefore(descriptor, new HeaderDescriptor());
                ApplyToRow(GetMatrix(cell), newDescriptor, source);
            }
        }

        /// <summary>
        /// Row version of ApplyTextToColumnHeader: inserts the new descriptor after the found row
        /// descriptor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyTextToRowHeader(this TableCell cell, TextObject source)
        {
            HeaderDescriptor descriptor = FindRowDescriptor(cell);
            if (descriptor != null)
            {
                HeaderDescriptor newDescriptor = HeaderDescriptorExtensions.InsertAfter(descriptor, new HeaderDescriptor());
                ApplyToRow(GetMatrix(cell), newDescriptor, source);
            }
        }

        /// <summary>
        /// Acts only when the column descriptor has at least one item. It writes the source text
        /// and format into this cell alone. The first column item's DisplayText is set only when
        /// HasOnlyBlankChild is true for it, and then the template is rebuilt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyTextToFirstColumn(this TableCell cell, TextObject source)
        {
            AdvMatrixObject matrix = GetMatrix(cell);
            if (matrix.Data.Columns.Descriptor.Items.Count > 0)
            {
                HeaderDescriptor descriptor = matrix.Data.Columns.Descriptor.Items[0];
                cell.Text = StringTable.J1xn0ktl0sW(0x6E368) + source.Text + StringTable.J1xn0ktl0sW(0x6E376);
                cell.Format = source.Format;
                if (HeaderDescriptorExtensions.HasOnlyBlankChild(descriptor))
                {
                    descriptor.DisplayText = GetDisplayText(matrix.Report, source.Text);
                }
                matrix.BuildTemplate();
            }
        }

        /// <summary>
        /// Builds the six KnownPrefixes entries; the first entry is the same StringTable value that
        /// ApplyHeaderText compares the prefix against.
        /// </summary>
        static TableCellMatrixExtensions()
        {
            KnownPrefixes = new string[] { StringTable.J1xn0ktl0sW(0x125A2), StringTable.J1xn0ktl0sW(0x6DE36), StringTable.J1xn0ktl0sW(0x6DE62), StringTable.J1xn0ktl0sW(0x6DE88), StringTable.J1xn0ktl0sW(0x6DEB2), StringTable.J1xn0ktl0sW(0x6DEE4) };
        }
    }
}
