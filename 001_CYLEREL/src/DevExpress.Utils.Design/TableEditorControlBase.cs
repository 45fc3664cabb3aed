using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.TableLayout;

namespace DevExpress.Utils.Design {
	public abstract class TableEditorControlBase : UserControl {
		readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, RowHeadersWidth = 60 };
		object tableOwner;
		protected TableEditorControlBase() {
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 64 };
			AddButton(buttons, "Insert Row", () => InsertRow(SelectedRows.DefaultIfEmpty(Table.Rows.Count).Min()));
			AddButton(buttons, "Insert Column", () => InsertColumn(SelectedColumns.DefaultIfEmpty(Table.Columns.Count).Min()));
			AddButton(buttons, "Remove Rows", () => RemoveRows(SelectedRows));
			AddButton(buttons, "Remove Columns", () => RemoveColumns(SelectedColumns));
			AddButton(buttons, "Merge Cells", () => MergeCells(SelectedRows, SelectedColumns));
			AddButton(buttons, "Reset", () => { ResetTable(); UpdateGrid(); });
			AddButton(buttons, "Optimize Height", OptimizeHeight);
			Controls.Add(grid);
			Controls.Add(buttons);
		}
		void AddButton(Control parent, string text, Action action) {
			var button = new Button { Text = text, AutoSize = true };
			button.Click += (s, e) => action();
			parent.Controls.Add(button);
		}
		public object TableOwner {
			get { return tableOwner; }
			set {
				tableOwner = value;
				UpdateGrid();
			}
		}
		TableOptions Table { get { return ((ITableLayoutOwner)TableOwner).OptionsTableLayout; } }
		public DataGridView Grid { get { return grid; } }
		IEnumerable<int> SelectedRows { get { return grid.SelectedCells.Cast<DataGridViewCell>().Select(x => x.RowIndex).Distinct().ToList(); } }
		IEnumerable<int> SelectedColumns { get { return grid.SelectedCells.Cast<DataGridViewCell>().Select(x => x.ColumnIndex).Distinct().ToList(); } }
		void InsertRow(int index) {
			Table.Rows.Insert(index, new TableRowDefinition());
			MakeElementsRowOffset(index, 1);
			UpdateGrid();
		}
		void InsertColumn(int index) {
			Table.Columns.Insert(index, new TableColumnDefinition());
			MakeElementsColumnOffset(index, 1);
			UpdateGrid();
		}
		void RemoveRows(IEnumerable<int> rows) {
			if(!rows.Any() || !CheckRowsAreEmpty(rows) && !ConfirmClear())
				return;
			ClearRows(rows);
			foreach(int row in rows.OrderByDescending(x => x)) {
				Table.Rows.RemoveAt(row);
				MakeElementsRowOffset(row + 1, -1);
			}
			UpdateGrid();
		}
		void RemoveColumns(IEnumerable<int> columns) {
			if(!columns.Any() || !CheckColumnsAreEmpty(columns) && !ConfirmClear())
				return;
			ClearColumns(columns);
			foreach(int column in columns.OrderByDescending(x => x)) {
				Table.Columns.RemoveAt(column);
				MakeElementsColumnOffset(column + 1, -1);
			}
			UpdateGrid();
		}
		void MergeCells(IEnumerable<int> rows, IEnumerable<int> columns) {
			if(rows.Count() * columns.Count() < 2)
				return;
			Table.Spans.Add(new TableSpan { RowIndex = rows.Min(), ColumnIndex = columns.Min(), RowSpan = rows.Max() - rows.Min() + 1, ColumnSpan = columns.Max() - columns.Min() + 1 });
			UpdateGrid();
		}
		protected virtual bool ConfirmClear() {
			return MessageBox.Show(this, "The selected cells hold elements or spans. Remove them?", "Table Layout", MessageBoxButtons.YesNo) == DialogResult.Yes;
		}
		void UpdateGrid() {
			grid.Rows.Clear();
			grid.Columns.Clear();
			if(TableOwner == null)
				return;
			foreach(TableColumnDefinition column in Table.Columns)
				grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = column.Length.Value.ToString(), SortMode = DataGridViewColumnSortMode.NotSortable });
			if(grid.Columns.Count == 0)
				return;
			foreach(TableRowDefinition row in Table.Rows)
				grid.Rows[grid.Rows.Add()].HeaderCell.Value = row.Length.Value.ToString();
			foreach(TableSpan span in Table.Spans)
				for(int r = span.RowIndex; r < Math.Min(grid.Rows.Count, span.RowIndex + span.RowSpan); r++)
					for(int c = span.ColumnIndex; c < Math.Min(grid.Columns.Count, span.ColumnIndex + span.ColumnSpan); c++)
						grid[c, r].Style.BackColor = Color.LightSteelBlue;
		}
		protected abstract void MakeElementsColumnOffset(int startColumn, int offset);
		protected abstract void MakeElementsRowOffset(int startRow, int offset);
		protected abstract bool CheckColumnsAreEmpty(IEnumerable<int> columns);
		protected abstract bool CheckRowsAreEmpty(IEnumerable<int> rows);
		protected abstract void ClearColumns(IEnumerable<int> columns);
		protected abstract void ClearRows(IEnumerable<int> rows);
		protected abstract void ResetTable();
		protected abstract void OptimizeHeight();
	}
}
