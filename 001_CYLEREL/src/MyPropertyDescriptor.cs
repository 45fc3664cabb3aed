/*
 * A property descriptor that keeps the metadata, type and write behaviour of a source descriptor.
 * On read, it returns a MyFilterObject built from the source property's value and a filter string.
 * That wrapper is created on the first GetValue or HasProperties call and then cached. ResetValue,
 * SetValue and ShouldSerializeValue go straight to the source descriptor.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using System.ComponentModel.Design;
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.Utils.Drawing;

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
			// Reads from the sourceObject given at construction, not from a component argument.
			// Yields null if Create returns something other than a MyFilterObject.
			filterObject = MyFilterObject.Create(source.GetValue(sourceObject), filter) as MyFilterObject;
			return filterObject;
		}
		public override Type ComponentType { get { return source.ComponentType; } }
		public override bool IsReadOnly { get { return source.IsReadOnly; } }
		public override Type PropertyType { get { return source.PropertyType; } }
		public override bool CanResetValue(object component) {
			return source.CanResetValue(component);
		}
		/// <summary>
		/// The component argument is ignored; the result is always the cached wrapper from
		/// GetFilterObject.
		/// </summary>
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
