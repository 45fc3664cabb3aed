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
