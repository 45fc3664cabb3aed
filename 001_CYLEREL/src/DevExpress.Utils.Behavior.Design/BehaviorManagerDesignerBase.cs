/*
 * Provides design-time support for a behavior manager component. The designer adds a synthetic
 * "Behaviors" property, which is edited through a collection editor and a smart-tag action. It
 * also listens for component changes and removals. Whenever behaviors are replaced, the same
 * sequence runs: SaveUsedComponentsDT records the drag-drop events components that current
 * behaviors reference, the behaviors change, and RemoveUnusedComponentsDT removes from the
 * container and disposes whichever recorded components no remaining behavior still references.
 * BehaviorManagerDesignTimeHelper.Convert turns each editor wrapper into a real behavior.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.ComponentModel.Design;
using DevExpress.Utils.Design;
using DevExpress.Utils.Behaviors;
namespace DevExpress.Utils.Behavior.Design {
	public class BehaviorManagerDesigner : BaseComponentDesigner {
		/// <summary>
		/// Candidate events components pending disposal, shared by the save, remove and dispose
		/// methods. A HashSet stores an events object used by several behaviors only once.
		/// </summary>
		HashSet<DragDrop.DragDropEvents> usedDragDropEvents = new HashSet<DragDrop.DragDropEvents>();
		IDesignerHost designerHost;
		IComponentChangeService componentChangeService;
		/// <summary>
		/// Exposes the manager's behaviors as one editable array property and hides
		/// ApplicationSettings before the base filtering runs.
		/// </summary>
		protected override void PreFilterProperties(System.Collections.IDictionary properties) {
			BehaviorArrayPropertyDescriptor designCore = new BehaviorArrayPropertyDescriptor(Component as DevExpress.Utils.Behaviors.BehaviorManager);
			properties.Add(designCore.Name, designCore);
			properties.Remove("ApplicationSettings");
			base.PreFilterProperties(properties);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SaveUsedComponentsDT() {
			// Adds to the set without clearing it first, so candidates added earlier through
			// AddUsedComponentsDT are kept.
			foreach(DevExpress.Utils.Behaviors.Behavior behavior in Manager.GetAllBehaviors()) {
				DragDrop.DragDropBehavior ddBehavior = behavior as DragDrop.DragDropBehavior;
				if(ddBehavior != null) 
					usedDragDropEvents.Add(ddBehavior.Properties.Events);
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void AddUsedComponentsDT(DragDrop.DragDropEvents dragDropEvents) {
			usedDragDropEvents.Add(dragDropEvents);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void RemoveUnusedComponentsDT() {
			foreach(DevExpress.Utils.Behaviors.Behavior behavior in Manager.GetAllBehaviors()) {
				DragDrop.DragDropBehavior ddBehavior = behavior as DragDrop.DragDropBehavior;
				// Removing every events component still referenced leaves in the set only those
				// the new behavior layout no longer uses.
				if(ddBehavior != null && usedDragDropEvents.Contains(ddBehavior.Properties.Events)) 
					usedDragDropEvents.Remove(ddBehavior.Properties.Events);
			}
			foreach(var item in usedDragDropEvents) {
				// Depends on the manager being sited, because Component.Site is dereferenced
				// without a check.
				Component.Site.Container.Remove(item);
				item.Dispose();
			}
			// Emptied so the next save/remove cycle starts from nothing.
			usedDragDropEvents.Clear();
		}
		protected override void RegisterActionLists(DesignerActionListCollection list) {
			list.Add(new BehaviorManagerActionList(Component, this));
			base.RegisterActionLists(list);
		}
		public override void Initialize(System.ComponentModel.IComponent component) {
			base.Initialize(component);
			// If the service is unavailable, no handlers are attached, and removing a component
			// then triggers no behavior cleanup.
			if(ComponentChangeService != null) {
				ComponentChangeService.ComponentChanged += new ComponentChangedEventHandler(ComponentChangeService_ComponentChanged);
				ComponentChangeService.ComponentRemoved += new ComponentEventHandler(ComponentChangeService_ComponentRemoved);
			}
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(ComponentChangeService != null) {
					// Unsubscribing with a new delegate instance works because delegates compare
					// equal by target and method.
					ComponentChangeService.ComponentChanged -= new ComponentChangedEventHandler(ComponentChangeService_ComponentChanged);
					ComponentChangeService.ComponentRemoved -= new ComponentEventHandler(ComponentChangeService_ComponentRemoved);
				}
				DisposeDragDropEvents();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Runs on designer disposal. It gathers every events component referenced by any drag-drop
		/// behavior, plus any still pending, and removes and disposes all of them.
		/// </summary>
		private void DisposeDragDropEvents() {
			foreach(DevExpress.Utils.Behaviors.Behavior behavior in Manager.GetAllBehaviors()) {
				DragDrop.DragDropBehavior ddBehavior = behavior as DragDrop.DragDropBehavior;
				if(ddBehavior != null) usedDragDropEvents.Add(ddBehavior.Properties.Events);
			}
			foreach(var item in usedDragDropEvents) {
				Component.Site.Container.Remove(item);
				item.Dispose();
			}
			usedDragDropEvents.Clear();
		}
		void ComponentChangeService_ComponentChanged(object sender, ComponentChangedEventArgs e) {
			if(AllowAddXtraDialogsReferences(e)) {
				XtraDialogsDesignTimeAssemblyResolver.AddReferences(Component.Site);
			}
		}
		/// <summary>
		/// True only when the change carries a component and the new value activates the skinnable
		/// dialog style.
		/// </summary>
		static bool AllowAddXtraDialogsReferences(ComponentChangedEventArgs e) {
			return e.Component != null && XtraDialogsDesignTimeAssemblyResolver.IsSkinnableDialogStyleActivated(e.NewValue);
		}
		void ComponentChangeService_ComponentRemoved(object sender, ComponentEventArgs e) {
			if(Manager == null) return;
			// Handles two cases. A removed events component detaches the behavior using it. Any
			// other removed component loses all its behaviors, and any events components that
			// become orphaned are disposed.
			if(e.Component is DragDrop.DragDropEvents) {
				DevExpress.Utils.Behaviors.Behavior[] behaviors = Manager.GetAllBehaviors();
				DragDrop.DragDropBehavior behavior = null;
				foreach(DevExpress.Utils.Behaviors.Behavior b in behaviors) {
					DragDrop.DragDropBehavior tempBehavior = b as DragDrop.DragDropBehavior;
					// The loop keeps overwriting, so if several behaviors reference the same
					// events component, the last one found is the one detached.
					if(tempBehavior != null &&tempBehavior.Properties.Events == e.Component) {
						behavior = tempBehavior;
					}
				}
				if(behavior != null) {
					// Example: if the target holds behaviors [A, B] and B is the match, it is
					// reset to [A].
					IComponent component = Manager.GetAttachedComponent(behavior);
					DevExpress.Utils.Behaviors.Behavior[] behaviors1 = Manager.GetBehaviors(component);
					var newBehaviors = behaviors1.ToList();
					newBehaviors.Remove(behavior);
					Manager.SetBehaviors(component, newBehaviors.ToArray());
				}
			}else {
				DevExpress.Utils.Behaviors.Behavior[] behaviors = Manager.GetBehaviors(e.Component);
				// Nothing to clean up when the removed component has no behaviors.
				if(behaviors == null || behaviors.Count() == 0) return;
				// The save must happen before SetBehaviors clears the target, otherwise its events
				// components would not be recorded as candidates.
				SaveUsedComponentsDT();
				Manager.SetBehaviors(e.Component, null);
				RemoveUnusedComponentsDT();
			}
		}
		/// <summary>
		/// Null if the designed component is not a BehaviorManager, which
		/// ComponentChangeService_ComponentRemoved checks for.
		/// </summary>
		protected DevExpress.Utils.Behaviors.BehaviorManager Manager { 
			get { return Component as DevExpress.Utils.Behaviors.BehaviorManager; }
		}
		protected IDesignerHost DesignerHost { 
			// Resolved lazily on first access and then cached.
			get {
				if(designerHost == null)
					designerHost = GetService(typeof(IDesignerHost)) as IDesignerHost;
				return designerHost; 
			}
		}
		protected IComponentChangeService ComponentChangeService { 
			get {
				if(componentChangeService == null)
					componentChangeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
				return componentChangeService; 
			}
		}
	}
	/// <summary>
	/// Adds the same synthetic Behaviors descriptor to the properties listed for a manager value.
	/// </summary>
	public class BehaviorManagerTypeConverter : TypeConverter {
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection pds  = base.GetProperties(context, value, attributes);
			pds.Add(new BehaviorArrayPropertyDescriptor(value as DevExpress.Utils.Behaviors.BehaviorManager));
			return pds;
		}
	}
	/// <summary>
	/// Every read and write goes to the manager captured at construction; the component argument of
	/// each override is ignored.
	/// </summary>
	class BehaviorArrayPropertyDescriptor : PropertyDescriptor {
		BehaviorManager manager;
		public BehaviorArrayPropertyDescriptor(DevExpress.Utils.Behaviors.BehaviorManager manager)
			: base("Behaviors", new Attribute[] {
				new CategoryAttribute("Behavior"),
				new DisplayNameAttribute("Behaviors"),
				new EditorAttribute(typeof(BehaviorCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
				new TypeConverterAttribute(typeof(BehaviorArrayTypeConverter))
			}) {
			this.manager = manager;
		}
		public override bool CanResetValue(object component) { return false; }
		public override object GetValue(object component) {
			return manager.GetAllBehaviors();
		}
		public override void ResetValue(object component) { }
		protected IComponentChangeService GetComponentChangeService(IServiceProvider serviceProvider) {
			if(serviceProvider == null)
				return null;
			return serviceProvider.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
		}
		/// <summary>
		/// Rebuilds the whole behavior set from the editor's List&lt;BehaviorWrapper&gt;. The work
		/// is bracketed by OnComponentChanging and OnComponentChanged so the host is notified, with
		/// events components saved before and pruned after.
		/// </summary>
		public override void SetValue(object component, object value) {
			IComponentChangeService componentChangeService = GetComponentChangeService(manager.Site);
			if(componentChangeService != null)
				componentChangeService.OnComponentChanging(manager, null);
			BehaviorManagerDesigner dt = EditorContextHelper.GetDesigner(manager) as BehaviorManagerDesigner;
			dt.SaveUsedComponentsDT();
			// Clearing first makes the wrappers the complete new set rather than additions to the
			// old one.
			manager.ClearBehaviors();
			List<BehaviorWrapper> behaviors = value as List<BehaviorWrapper>;
			foreach(BehaviorWrapper wrapper in behaviors) {
				// Wrappers without a target are skipped, so their behaviors are dropped.
				if(wrapper.Target == null) continue;
				DevExpress.Utils.Behaviors.Behavior converted = BehaviorManagerDesignTimeHelper.Convert(wrapper, manager);
				// Appends to any behaviors already set for this target during the loop. For
				// example, two wrappers for target T leave T with [b1, b2] in list order.
				var newBehaviors = manager.GetBehaviors(wrapper.Target);
				var behaviorsCollection = newBehaviors.ToList();
				behaviorsCollection.Add(converted);
				manager.SetBehaviors(wrapper.Target, behaviorsCollection.ToArray());
			}
			dt.RemoveUnusedComponentsDT();
			if(componentChangeService != null)
				componentChangeService.OnComponentChanged(manager, null, null, null);
		}
		/// <summary>
		/// Returns false, so nothing is serialized through this descriptor.
		/// </summary>
		public override bool ShouldSerializeValue(object component) { return false; }
		public override System.Type ComponentType { get { return manager.GetType(); } }
		public override bool IsReadOnly { get { return false; } }
		public override System.Type PropertyType { get { return typeof(DevExpress.Utils.Behaviors.Behavior[]); } }
	}
	public class BehaviorManagerActionList : DesignerActionList {
		IDesigner designerCore;
		public BehaviorManagerActionList(IComponent component, IDesigner designer)
			: base(component) {
			designerCore = designer;
		}
		/// <summary>
		/// Offers a single smart-tag item that calls EditBehaviors by name.
		/// </summary>
		public override DesignerActionItemCollection GetSortedActionItems() {
			return new DesignerActionItemCollection() {
				new DesignerActionMethodItem(this, "EditBehaviors", "Edit Behaviors")
			};
		}
		/// <summary>
		/// Hides the smart panel first, then opens the editor for the "Behaviors" property that
		/// PreFilterProperties added.
		/// </summary>
		public void EditBehaviors() {
			EditorContextHelperEx.HideSmartPanel(Component);
			EditorContextHelper.EditValue(designerCore, Component, "Behaviors");
		}
	}
	public static class BehaviorManagerDesignTimeHelper {
		/// <summary>
		/// For example, a behavior of type X on a target of type Y yields "BehaviorManager:Create(X
		/// - Y)".
		/// </summary>
		static string GetUAlgoCreateBehaviorMessage(DevExpress.Utils.Behaviors.Behavior behavior, IComponent target) {
			return String.Format("BehaviorManager:Create({0} - {1})", behavior.GetType().Name, target.GetType().Name);
		}
		/// <summary>
		/// Asks the manager for source types that fit the target's type and the wrapper's behavior
		/// type, and uses the first one, or null if there is none. It then creates the behavior and
		/// copies the wrapper's properties into it. A usage event is recorded only for behaviors
		/// created in the collection editor.
		/// </summary>
		public static DevExpress.Utils.Behaviors.Behavior Convert(BehaviorWrapper wrapper, DevExpress.Utils.Behaviors.BehaviorManager manager) {
			IEnumerable<Type> results = manager.GetAvailableBehaviorSourceTypes(wrapper.Target.GetType(), wrapper.behaviorType);
			DevExpress.Utils.Behaviors.Behavior converted = DevExpress.Utils.Behaviors.Behavior.Create(wrapper.behaviorType, results.FirstOrDefault());
			converted.Assign(wrapper.Properties);
			if(wrapper.createInCollectionEditor) {
				DevExpress.Utils.About.UAlgo.Default.DoEvent(
					(byte)DevExpress.Utils.About.ProductKind.DXperienceWin,
					(byte)DevExpress.Utils.About.ModuleKind.Controls,
					GetUAlgoCreateBehaviorMessage(converted, wrapper.Target)
				);
			}
			return converted;
		}
	}
}
