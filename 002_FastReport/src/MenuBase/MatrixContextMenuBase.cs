/*
 * Shared context menu for a matrix template cell. It holds the matrix, the kind of descriptor the
 * cell belongs to, that descriptor, and the designer's selection. The constructor builds Edit,
 * Format, Hyperlink, Clear, Merge and Delete; Delete is also insertAnchorItem, so subclasses
 * insert their own items just before it. Handlers act on Cell, the first selected object, or on
 * the whole selection. Those that change the matrix end with Change, which rebuilds the template
 * and reports the modification to the designer; Format and Hyperlink do so only when their dialog
 * returns OK.
 */
namespace MenuBase
{
    internal partial class MatrixContextMenuBase : DesignerMenus.DesignerMenuBase
    {
        private FastReport.Matrix.MatrixObject matrix;
        private MatrixDescriptorKind cellKind;
        private FastReport.Matrix.MatrixDescriptor descriptor;
        /// <summary>
        /// Taken from Designer.SelectedObjects once; merging clears and refills it.
        /// </summary>
        private FastReport.Design.SelectedObjectCollection selection;
        /// <summary>
        /// The cell that owns the merge. It starts as the first selected cell at construction, is
        /// replaced by the selection's top-left cell after a merge, and is reset to a 1 by 1 span
        /// on unmerge.
        /// </summary>
        private FastReport.Table.TableCell topLeftCell;
        public FastReport.ContextMenuItem editCellItem;
        public FastReport.ContextMenuItem formatCellItem;
        public FastReport.ContextMenuItem hyperlinkItem;
        public FastReport.ContextMenuItem clearTextItem;
        public FastReport.ContextMenuItem mergeCellsItem;
        public FastReport.ContextMenuItem insertAnchorItem;
        public FastReport.Matrix.MatrixObject Matrix
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                            NoInlining)]
            get {
                return matrix;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                            NoInlining)]

        public MatrixDescriptorKind GetCellKind(
            )
        {
            return cellKind;
        }

        public FastReport.Matrix.MatrixDescriptor Descriptor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                            NoInlining)]
            get {
                return descriptor;
            }
        }

        /// <summary>
        /// Read from the selection on every access, so it follows changes made by OnMergeClick. The
        /// as cast yields null when the first selected object is not a TableCell.
        /// </summary>
        public FastReport.Table.TableCell Cell
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                            NoInlining)]

            get { return selection[0] as FastReport.Table.TableCell; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                            NoInlining)]

        private void OnEditClick(object sender, System.EventArgs e)
        {
            // Editing is handed to the matrix, as if the cell had been double-clicked.
            Matrix.HandleCellDoubleClick(Cell);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                            NoInlining)]

        private void OnFormatClick(object sender, System.EventArgs e)
        {
            using (FormatEditors.FormatEditorDialog dialog = new FormatEditors.FormatEditorDialog(
                ))
            {
                dialog.SetTextObject(Cell);
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The applier is built from the designer and updated before the dialog's
                    // formats are applied.
                    FastReport.Design.CellFormatApplier applier = new FastReport.Design.CellFormatApplier(
                        Designer);
                    applier.Update();
                    applier.SetFormats(dialog.Formats);
                    Change();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                            NoInlining)]

        private void OnHyperlinkClick(object sender, System.EventArgs e)
        {
            using (HyperlinkDialog dialog = new HyperlinkDialog(
                ))
            {
                dialog.SetReportComponent(Cell);
                // Only data cells let the dialog offer to modify appearance.
                if (GetCellKind(
                    ) == MatrixDescriptorKind.Cells)
                {
                    dialog.SetModifyAppearanceAllowed(true);
                }
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FastReport.Design.SelectedReportComponents components = new FastReport.Design.SelectedReportComponents(
                        Designer);
                    components.SetHyperlink(dialog.Hyperlink, dialog.ModifyAppearance, false);
                    Change();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                            NoInlining)]

        private void OnClearClick(object sender, System.EventArgs e)
        {
            // Clears every selected table cell, not only Cell; other selected objects are skipped.
            foreach (FastReport.Base obj in Designer.SelectedObjects)
            {
                if (obj is FastReport.Table.TableCell)
                {
                    (obj as FastReport.Table.TableCell).Text = "";
                }
            }
            Change();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                            NoInlining)]

        private void OnMergeClick(object sender, System.EventArgs e)
        {
            // The branch follows mergeCellsItem.Checked, which starts out true when the cell
            // already spans more than one column or row.
            if (mergeCellsItem.Checked)
            {
                System.Drawing.Rectangle rect = matrix.GetSelection();
                topLeftCell = matrix[rect.X, rect.Y];
                // Every cell in the selected rectangle is reset to a 1 by 1 span first, so no old
                // span survives inside the merged area.
                for (int x = 0; x < rect.Width; x++)
                {
                    for (int y = 0; y < rect.Height; y++)
                    {
                        FastReport.Table.TableCell cell = matrix[x + rect.X, y + rect.Y];
                        cell.ColSpan = 1;
                        cell.RowSpan = 1;
                    }
                }
                // Example: a selection with X=1, Y=2, Width=3, Height=2 resets the cells in
                // columns 1 to 3 and rows 2 to 3. It then gives the cell at (1, 2) ColSpan 3 and
                // RowSpan 2.
                topLeftCell.ColSpan = rect.Width;
                topLeftCell.RowSpan = rect.Height;
                // The selection is narrowed to the merged cell alone.
                selection.Clear();
                selection.Add(topLeftCell);
            }
            else
            {
                // Unmerging resets only topLeftCell, so the cells it covered keep whatever spans
                // they already had.
                topLeftCell.ColSpan = 1;
                topLeftCell.RowSpan = 1;
            }
            Change();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                            NoInlining)]

        private void OnDeleteClick(object sender, System.EventArgs e)
        {
            // Deleting a header's total template cell only turns totals off and keeps the
            // descriptor. Any other cell removes its descriptor from the matching collection of
            // Matrix.Data.
            if ((GetCellKind() == MatrixDescriptorKind.Columns || GetCellKind(
                ) == MatrixDescriptorKind.Rows) &&
                (Descriptor as FastReport.Matrix.MatrixHeaderDescriptor).TemplateTotalCell == Cell)
            {
                (Descriptor as FastReport.Matrix.MatrixHeaderDescriptor).Totals = false;
            }
            else
            {
                // A kind other than these three removes nothing, though Change still runs.
                switch (GetCellKind())
                {
                    case MatrixDescriptorKind.Columns:
                        Matrix.Data.Columns.Remove(Descriptor as FastReport.Matrix.MatrixHeaderDescriptor);
                        break;
                    case MatrixDescriptorKind.Rows:
                        Matrix.Data.Rows.Remove(Descriptor as FastReport.Matrix.MatrixHeaderDescriptor);
                        break;
                    case MatrixDescriptorKind.Cells:
                        Matrix.Data.Cells.Remove(Descriptor as FastReport.Matrix.MatrixCellDescriptor);
                        break;
                }
            }
            Change();
        }

        /// <summary>
        /// Creates the items shared by the menus of a matrix's template cells.
        /// </summary>
        public MatrixContextMenuBase(FastReport.Matrix.MatrixObject matrix, MatrixDescriptorKind kind,
                                        FastReport.Matrix.MatrixDescriptor descriptor)
            : base(matrix.Report.Designer)
        {
            this.matrix = matrix;
            cellKind = kind;
            this.descriptor = descriptor;
            selection = Designer.SelectedObjects;
            // Requires a selected object at construction; its span decides the Merge item's
            // starting check state.
            topLeftCell = Cell;
            FastReport.Utils.MyRes res = new FastReport.Utils.MyRes("ComponentMenu,TableCell");
            // The overloads with a leading number are used only for Edit and Delete; the other
            // items pass just a label and handler.
            editCellItem = CreateMenuItem(68, FastReport.Utils.Res.Get("ComponentMenu,Component,Edit"), OnEditClick);
            formatCellItem = CreateMenuItem(res.Get("Format"), OnFormatClick);
            formatCellItem.BeginGroup = true;
            hyperlinkItem = CreateMenuItem(FastReport.Utils.Res.Get("ComponentMenu,ReportComponent,Hyperlink"), OnHyperlinkClick);
            clearTextItem = CreateMenuItem(res.Get("Clear"), OnClearClick);
            mergeCellsItem = CreateMenuItem(res.Get("Merge"), OnMergeClick);
            mergeCellsItem.CheckOnClick = true;
            mergeCellsItem.Checked = topLeftCell.ColSpan > 1 || topLeftCell.RowSpan > 1;
            // Delete doubles as the insertion anchor that subclasses find by index.
            insertAnchorItem = CreateMenuItem(51, FastReport.Utils.Res.Get("ComponentMenu,Component,Delete"), OnDeleteClick);
            insertAnchorItem.BeginGroup = true;
            // This order is the menu order; subclass items are later placed ahead of the last
            // entry.
            Items.AddRange(new FastReport.DevComponents.DotNetBar.BaseItem[] { editCellItem, formatCellItem, hyperlinkItem, clearTextItem, mergeCellsItem, insertAnchorItem });
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                            NoInlining)]

        protected override void Change()
        {
            // The template is rebuilt before the designer is told the matrix changed, with a
            // looked-up description.
            Matrix.BuildTemplate();
            Designer.SetModified(
                Matrix, Localization4.StringTable.J1xn0ktl0sW(15806));
        }
    }
}
