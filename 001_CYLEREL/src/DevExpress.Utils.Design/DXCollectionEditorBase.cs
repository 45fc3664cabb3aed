using System;
using DevExpress.Utils.Design.Internal;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DevExpress.Utils.Design {
	public class DXCollectionEditorBase : CollectionEditor {
		ITypeDescriptorContext context;
		public DXCollectionEditorBase(Type type) : base(type) { }
		protected new ITypeDescriptorContext Context { get { return context; } }
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			var editorService = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if(editorService == null)
				return value;
			this.context = context;
			try {
				using(DXCollectionEditorBaseForm form = CreateCollectionForm()) {
					form.EditValue = SetEditValueToCollectionForm(value);
					if(editorService.ShowDialog(form) != DialogResult.OK)
						return value;
					// announced, not asked: Mono's property grid answers false for every property
					if(context != null)
						context.OnComponentChanging();
					object result = SetEditValueFromCollectionForm(SetItems(form.EditValue, form.Items));
					if(context != null)
						context.OnComponentChanged();
					return result;
				}
			} finally {
				this.context = null;
			}
		}
		protected new virtual DXCollectionEditorBaseForm CreateCollectionForm() {
			return new DXCollectionEditorBaseForm(this);
		}
		protected virtual ItemTypeInfo[] CreateNewItemTypeInfos() {
			return CreateNewItemTypes().Select(x => new ItemTypeInfo { Type = x, DisplayName = x.Name }).ToArray();
		}
		protected virtual UISettings GetCollectionEditorUISettings() {
			return new UISettings();
		}
		public virtual object SetEditValueToCollectionForm(object editValue) {
			return editValue;
		}
		public virtual object SetEditValueFromCollectionForm(object editValue) {
			return editValue;
		}
		internal ItemTypeInfo[] GetNewItemTypeInfos() {
			return CreateNewItemTypeInfos();
		}
		internal UISettings GetUISettings() {
			return GetCollectionEditorUISettings();
		}
		internal object[] GetEditItems(object editValue) {
			return GetItems(editValue);
		}
		internal IList CreateItems(Type itemType) {
			return GetObjectsFromInstance(CreateInstance(itemType));
		}
		internal string GetItemText(object value) {
			return GetDisplayText(value);
		}
	}
}
