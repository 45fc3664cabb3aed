using System;

namespace DevExpress.Utils.Design {
	public class DXCollectionEditor : DXCollectionEditorBase {
		public DXCollectionEditor(Type type) : base(type) { }
		protected override object CreateInstance(Type itemType) {
			return CreateCustomInstance(itemType);
		}
		protected virtual object CreateCustomInstance(Type itemType) {
			return base.CreateInstance(itemType);
		}
	}
}
