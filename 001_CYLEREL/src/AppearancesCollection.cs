/*
 * Builds a named collection of appearance objects by walking the property tree of one editing
 * object through TypeDescriptor. PopulateFrom starts RetrieveAppearances at the root. The walk
 * recurses into nested property values and collects each AppearanceObject-typed property under its
 * dotted path. Each level's findings are merged through AddAppearanceInfo, so an appearance or
 * path found more than once is kept only at the entry nearest the root. The survivors are then
 * registered under their paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;

namespace DevExpress.Utils.Design {
	public class AppearancesCollection : BaseAppearanceCollection {
		public static AppearancesCollection PopulateFrom(object editingObject) {
			AppearancesCollection result = new AppearancesCollection();
			List<AppearanceInfo> appearances = RetrieveAppearances(editingObject);
			foreach (AppearanceInfo itemInfo in appearances) {
				result.AddAppearance(itemInfo.Location, itemInfo.Appearance);
			}
			return result;
		}
		static Type[] ExcludedTypes {
			get {
				return new Type[] { typeof(StyleController), typeof(ToolTipController) };
			}
		}
		public IEnumerable<string> AppearanceNames {
			get {
				return Names.Keys.OfType<string>();
			}
		}
		/// <summary>
		/// depthLevel counts down as the walk nests: the root's own properties carry 2, the next
		/// level 1, then 0. Ordinary properties are entered only while depthLevel is above 0.
		/// Properties whose name contains "Appearance", or whose type is a
		/// BaseAppearanceCollection, are entered at any depth. So ViewInfo.Options.Foo is not
		/// walked, while ViewInfo.Options.Appearance still is.
		/// </summary>
		static List<AppearanceInfo> RetrieveAppearances(object root, object @object = null, int depthLevel = 2, string path = "", List<object> visitedObjects = null) {
			List<AppearanceInfo> result = new List<AppearanceInfo>();
			if(visitedObjects == null)
				visitedObjects = new List<object>();
			// visitedObjects is one list shared by the whole walk. An object reached by a second
			// path, or a reference back to the root, yields nothing, which also ends cycles.
			if(@object != null) {
				if(root == @object || visitedObjects.Contains(@object))
					return new List<AppearanceInfo>();
			}
			if(@object == null && !string.IsNullOrEmpty(path))
				return result;
			if(@object == null)
				@object = root;
			visitedObjects.Add(@object);
			foreach (object item in TypeDescriptor.GetProperties(@object)) {
				PropertyDescriptor pd = item as PropertyDescriptor;
				string location = string.IsNullOrEmpty(path) ? pd.Name : path + "." + pd.Name;
				if(!AllowProperty(root, @object, pd)) continue;
				if(typeof(AppearanceObject).IsAssignableFrom(pd.PropertyType)) {
					AppearanceObject appearanceObject = (AppearanceObject)GetPropertyValue(pd, @object);
					AddAppearanceInfo(new AppearanceInfo(appearanceObject, location, depthLevel), result);
				}
				else if(pd.Name.Contains("Appearance") || typeof(BaseAppearanceCollection).IsAssignableFrom(pd.PropertyType) || depthLevel > 0) {
					List<AppearanceInfo> nestedProperties = RetrieveAppearances(root, GetPropertyValue(pd, @object), depthLevel - 1, location, visitedObjects);
					foreach (AppearanceInfo itemInfo in nestedProperties) {
						AddAppearanceInfo(itemInfo, result);
					}
				}
			}
			return result;
		}
		static object GetPropertyValue(PropertyDescriptor pd, object @object) {
			try {
				return pd.GetValue(@object);
			}
			catch {
				return null;
			}
		}
		static void AddAppearanceInfo(AppearanceInfo appearance, List<AppearanceInfo> appearances) {
			// Matches are entries with the same appearance or the same path. Matches with a lower
			// DepthLevel (deeper) are dropped; if a match at an equal or higher level remains, the
			// new entry is discarded. Example: View.Appearance at level 1 and then Appearance at
			// level 2 leaves only Appearance; in the opposite order, the level-1 entry is never
			// added.
			List<AppearanceInfo> nestedAppearances = appearances.Where(a => a.Appearance == appearance.Appearance || a.Location == appearance.Location).ToList();
			for (int i = nestedAppearances.Count - 1; i >= 0; i--) {
				AppearanceInfo nestedAppearance = nestedAppearances[i];
				if(nestedAppearance.DepthLevel < appearance.DepthLevel) {
					nestedAppearances.Remove(nestedAppearance);
					appearances.Remove(nestedAppearance);
				}
			}
			if(nestedAppearances.Count == 0)
				appearances.Add(appearance);
		}
		static bool AllowProperty(object root, object @object, PropertyDescriptor pd) {
			// Checks the owner object, not the property value. Properties of a component listed in
			// its container's components are skipped unless that component is the root. The
			// excluded types are matched exactly, so subclasses of them pass.
			return pd.IsBrowsable && pd.SerializationVisibility != DesignerSerializationVisibility.Hidden
				&& (@object == root || !IsFormComponent(@object))
				&& !ExcludedTypes.Contains(pd.PropertyType);
		}
		static bool IsFormComponent(object @object) {
			Component component = @object as Component;
			if(component == null || component is Control || component.Container == null)
				return false;
			IContainer container = component.Container;
			foreach (var item in container.Components) {
				if(item == component)
					return true;
			}
			return false;
		}
		protected virtual void AddAppearance(string name, AppearanceObject appearance) {
			ValidateAppearanceName(name);
			InitAppearance(appearance, name);
		}
		class AppearanceInfo {
			public AppearanceInfo(AppearanceObject appearance, string location, int depthLevel) {
				DepthLevel = depthLevel;
				Appearance = appearance;
				Location = location;
			}
			public string Location { get; set; }
			public int DepthLevel { get; set; }
			public AppearanceObject Appearance { get; set; }
		}
	}
}
