/*
 * Gives a MyFilterObject that wraps a component the IComponent contract by forwarding Site, the
 * Disposed event and Dispose to the wrapped component. Assigning the wrapper's site therefore
 * re-sites the source, and disposing the wrapper disposes the source component itself.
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
	class MyFilterObjectComponent : MyFilterObject, IComponent {
		public MyFilterObjectComponent(IComponent sourceObject, string filter) : base(sourceObject, filter, false) { }
		IComponent SourceComponent { get { return (IComponent)SourceObject; } }
		ISite IComponent.Site {
			get { return SourceComponent.Site; }
			set { SourceComponent.Site = value; } }
		event EventHandler IComponent.Disposed {
			add { SourceComponent.Disposed += value; }
			remove { SourceComponent.Disposed -= value; }
		}
		void IDisposable.Dispose() {
			SourceComponent.Dispose();
		}
	}
}
