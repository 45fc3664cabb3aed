using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using System.ComponentModel.Design;
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using DevExpress.XtraPivotGrid;
using System.Windows.Forms;
using DevExpress.XtraPivotGrid.Design;
using DevExpress.Data.PivotGrid;
using System.Windows.Forms.Design;
using DevExpress.Data.Summary;
using DevExpress.Utils.Extensions.Helpers;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid.DataSources;
using DevExpress.XtraEditors.Designer.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraPivotGrid.ViewInfo;
using DevExpress.XtraPivotGrid.Localization.Internal;

namespace DevExpress.Design.Internal {
	class MyPropertyDescriptor : PropertyDescriptor {
		PropertyDescriptor source;
		object sourceObject;
		string filter;
		public MyPropertyDescriptor(PropertyDescriptor source, object sourceObject, string filter)
			: base(source) {
			this.source = source;
			this.sourceObject = sourceObject;
			this.filter = filter;
		}
		public bool HasProperties(Attribute[] attributes, int level = 0) {
			MyFilterObject filterObject = GetFilterObject();
			if(filterObject.HasProperties(attributes, level))
				return true;
			else return false;
		}
		MyFilterObject filterObject;
		protected MyFilterObject GetFilterObject() {
			if(filterObject != null)
				return filterObject;
			filterObject = MyFilterObject.Create(source.GetValue(sourceObject), filter) as MyFilterObject;
			return filterObject;
		}
		public override Type ComponentType { get { return source.ComponentType; } }
		public override bool IsReadOnly { get { return source.IsReadOnly; } }
		public override Type PropertyType { get { return source.PropertyType; } }
		public override bool CanResetValue(object component) {
			return source.CanResetValue(component);
		}
		public override object GetValue(object component) {
			return GetFilterObject();
		}
		public override void ResetValue(object component) {
			source.ResetValue(component);
		}
		public override void SetValue(object component, object value) {
			source.SetValue(component, value);
		}
		public override bool ShouldSerializeValue(object component) {
			return source.ShouldSerializeValue(component);
		}
	}
}
