// Stands in for DevExpress.XtraEditors.TileItemOptimizedTableSettings (DevExpress.XtraEditors): a tile height and row heights that fit the tile's elements.
using System.Collections.Generic;
using DevExpress.XtraEditors.TableLayout;

namespace DevExpress.XtraEditors {
	public class TileItemOptimizedTableSettings {
		readonly Dictionary<TableDefinitionLength, double> rowHeightValues = new Dictionary<TableDefinitionLength, double>();
		public int ItemHeight { get; set; }
		public Dictionary<TableDefinitionLength, double> RowHeightValues { get { return rowHeightValues; } }
	}
}
