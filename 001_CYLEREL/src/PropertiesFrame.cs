/*
 * A property-grid page that shows either the editing component or, on the page captioned
 * "Options", the value of the component's first RepositoryItem-typed property. If the shown
 * component has no site, it borrows the editing component's site while the page is open.
 * OnDispose, called from Dispose, undoes that. After initialisation, the grid's search panel is
 * focused through a posted call.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Design;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Repository;
using System.Linq;
using DevExpress.Utils.Extensions;
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;

namespace DevExpress.Utils.Design {
	public partial class PropertiesFrame : XtraPGFrame {
		bool shouldResetSelectedComponentSite = false;
		public PropertiesFrame() {
			InitializeComponent();
			CustomMargin = Padding.Empty;
		}
		protected override bool AllowGlobalStore { get { return false; } }
		protected override object SelectedObject { get { return GetSelectedObject(); } }
		protected virtual void OnDispose() {
			ResetSelectedComponentSiteIfNecessary();
		}
		public override void InitComponent() {
			base.InitComponent();
			RefreshPropertyGrid();
			InvokeSelectPropertyGridSearchPanel();
		}
		protected void InvokeSelectPropertyGridSearchPanel() {
			if(pgMain.IsHandleCreated) {
				// Posted rather than called directly, so it runs after the current message;
				// DoEvents then flushes pending messages before focusing. Nothing is posted when
				// the grid has no handle yet.
				pgMain.BeginInvoke(new Action(() => {
					Application.DoEvents();
					pgMain.SelectSearchPanel();
				}));
			}
		}
		protected override void UpdatePropertyGridSite() {
			UpdateSelectedComponentSite(SelectedObject as IComponent);
			base.UpdatePropertyGridSite();
		}
		void UpdateSelectedComponentSite(IComponent selectedComponent) {
			if(selectedComponent != null && selectedComponent.Site == null) {
				// The flag records that this frame assigned the site, so only a site it set is
				// cleared later.
				selectedComponent.Site = EditingComponent.Site;
				shouldResetSelectedComponentSite = true;
			}
		}
		protected void ResetSelectedComponentSiteIfNecessary() {
			if(!shouldResetSelectedComponentSite) return;
			IComponent selectedComponent = SelectedObject as IComponent;
			// The grid lets go of the object before its site is removed.
			pgMain.SelectedObject = null;
			selectedComponent.Site = null;
			shouldResetSelectedComponentSite = false;
		}
		protected virtual object GetSelectedObject() {
			object item = GetRepositoryItem();
			if (DesignerItem.Caption == "Options" && item != null) {
				return item;
			}
			return EditingComponent;
		}
		protected object GetRepositoryItem() {
			if (EditingComponent == null) return false;
			var propInfo = TypeDescriptor.GetProperties(EditingComponent)
				.Cast<PropertyDescriptor>()
				.FirstOrDefault(x => typeof(RepositoryItem).IsAssignableFrom(x.PropertyType));
			if (propInfo == null)
				return null;
			object item = propInfo.GetValue(EditingComponent);
			return item;
		}
	}
}
