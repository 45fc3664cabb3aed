/*
 * Design-time collection editor for behaviors, used either on a BehaviorManager's own collection
 * or on a component that has behaviors attached. EditValue records the edited instance and finds
 * the BehaviorManager in the container. SetEditValueToCollectionForm turns each Behavior into a
 * BehaviorWrapper holding a fresh copy of its properties, the form edits those wrappers, and
 * SetEditValueFromCollectionForm turns them back into behaviors unless the manager itself is being
 * edited. Which behavior types can be added, and to which targets, is decided by
 * GetAvaliableComponentsForWrapper. It drops any component that already has a wrapper of the same
 * type in the form's list, so each type and target pair appears at most once. The type converters
 * below shape what the property grid shows for a wrapper, its Target and its drag-drop events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Design;
using DevExpress.Utils.Design.Internal;
using System.Linq;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Behaviors;
using DevExpress.Utils.DragDrop;
using System.Reflection;
using DevExpress.Utils;

namespace DevExpress.Utils.Behavior.Design {
	public class BehaviorCollectionEditor : DXCollectionEditor {
		/// <summary>
		/// Set from context.Instance in EditValue; it equals manager when the manager's own
		/// collection is being edited.
		/// </summary>
		IComponent behaviorOwner;
		BehaviorManager manager;
		BehaviorDXCollectionEditorForm behaviorDXCollectionEditorForm;
		public BehaviorCollectionEditor(Type type) : base(type) { }
		/// <summary>
		/// Switches the editor between manager mode, where each wrapper chooses its own target, and
		/// owner mode, where every wrapper targets behaviorOwner.
		/// </summary>
		bool IsManager { get { return behaviorOwner == manager; } }
		protected override DXCollectionEditorBaseForm CreateCollectionForm() {
			behaviorDXCollectionEditorForm = new BehaviorDXCollectionEditorForm(this);
			return behaviorDXCollectionEditorForm;
		}
		/// <summary>
		/// Creates the item the form adds. Drag-drop properties also get a new DragDropEvents
		/// component, which is added to the target's container so it gets a site and a name. It is
		/// then registered with the manager's designer, so DragDropEventsName and the events tab
		/// can work with it.
		/// </summary>
		protected override object CreateCustomInstance(Type behaviorType) {
			BehaviorProperties properties = DevExpress.Utils.Behaviors.Behavior.CreateProperties(behaviorType);
			DragDropBehaviorProperties ddProps = properties as DragDropBehaviorProperties;
			if(ddProps != null) {
				ddProps.Events = new DragDropEvents();
				// In manager mode the new behavior starts on the first component still free for
				// this type.
				IComponent target = IsManager ? GetManagerDefaultTarget(behaviorType) : behaviorOwner;
				target.Site.Container.Add(ddProps.Events);
				BehaviorManagerDesigner bhDesigner = EditorContextHelper.GetDesigner(manager) as BehaviorManagerDesigner;
				bhDesigner.AddUsedComponentsDT(ddProps.Events);
				return new DragDropBehaviorWrapper(behaviorType, ddProps, IsManager ? GetManagerDefaultTarget(behaviorType) : behaviorOwner, IsManager, manager, true, this);
			}
			return new BehaviorWrapper(behaviorType, properties, IsManager ? GetManagerDefaultTarget(behaviorType) : behaviorOwner, IsManager, manager, true, this);
		}
		/// <summary>
		/// Returns the first component that accepts this behavior type and has no wrapper of that
		/// type in the form yet. Returns null when there is no manager or no such component.
		/// </summary>
		IComponent GetManagerDefaultTarget(Type behaviorType) {
			if(manager == null)
				return null;
			List<IComponent> compList = BehaviorWrapperTargetTypeConverter.GetAvaliableComponentsForWrapper(behaviorType, manager, InnerEditList);
			if(compList.Count > 0) {
				return compList.First();
			}
			return null;
		}
		/// <summary>
		/// Gives the wrappers currently shown in the form, or the shared EmptyList while the form
		/// or its content does not exist yet, so callers never get null.
		/// </summary>
		internal List<BehaviorWrapper> InnerEditList {
			get {
				if(behaviorDXCollectionEditorForm == null) {
					return EmptyList;
				}
				if(behaviorDXCollectionEditorForm.behaviorDXCollectionEditorContent == null) {
					return EmptyList;
				}
				return behaviorDXCollectionEditorForm.behaviorDXCollectionEditorContent.InnerCollection;
			}
		}
		/// <summary>
		/// One shared empty list, returned by both InnerEditList and InnerCollection whenever there
		/// are no wrappers.
		/// </summary>
		internal static readonly List<BehaviorWrapper> EmptyList = new List<BehaviorWrapper>();
		protected class BehaviorDXCollectionEditorForm : DXCollectionEditorBaseForm {
			internal BehaviorCollectionEditor behaviorCollectionEditor;
			internal BehaviorDXCollectionEditorContent behaviorDXCollectionEditorContent;
			public BehaviorDXCollectionEditorForm(DXCollectionEditorBase collectionEditor) : base(collectionEditor) {
				behaviorCollectionEditor = collectionEditor as BehaviorCollectionEditor;
				// This only succeeds if the base constructor already created the content through
				// CreateContentControl; otherwise canAddCore is refreshed later by
				// UpdateBehaviorUI in OnShown.
				if(behaviorDXCollectionEditorContent != null && behaviorCollectionEditor != null) {
					behaviorDXCollectionEditorContent.canAddCore = behaviorCollectionEditor.AllowAddButton;
				}
			}
			/// <summary>
			/// The type list and the add button are recomputed once the form is visible, when the
			/// content and its items exist.
			/// </summary>
			protected override void OnShown(EventArgs e) {
				base.OnShown(e);
				if(behaviorDXCollectionEditorContent != null) {
					behaviorDXCollectionEditorContent.UpdateBehaviorUI();
				}
			}
			protected override DXCollectionEditorContent CreateContentControl() {
				behaviorDXCollectionEditorContent = new BehaviorDXCollectionEditorContent();
				return behaviorDXCollectionEditorContent;
			}
			public class BehaviorDXCollectionEditorContent : DXCollectionEditorContent {
				/// <summary>
				/// Adds the events tab so the drag-drop events exposed by DragDropBehaviorWrapper
				/// through ICustomTypeDescriptor can be bound in the grid.
				/// </summary>
				protected override void OnFirstLoad() {
					base.OnFirstLoad();
					((System.Windows.Forms.PropertyGrid)PropertyGrid).PropertyTabs.AddTabType(typeof(DevExpress.XtraEditors.Designer.Utils.DXEventsTabEx));
					PropertyGrid.ShowTabEvents(true);
				}
				/// <summary>
				/// Defaults to true until UpdateBehaviorUI copies AllowAddButton into it.
				/// </summary>
				internal bool canAddCore = true;
				public override bool CanAdd { get { return canAddCore; } }
				protected override bool AllowAddButtonSimpleStyle() {
					return false;
				}
				/// <summary>
				/// Collects the tags of the form's items that are BehaviorWrapper instances; any
				/// other tags are skipped, and EmptyList is returned when none remain.
				/// </summary>
				public List<BehaviorWrapper> InnerCollection {
					get {
						if(InternalCollectionHelper == null) {
							return EmptyList;
						}
						if(InternalCollectionHelper.Collection == null || InternalCollectionHelper.Collection.Count() == 0) {
							return EmptyList;
						}
						if(!InternalCollectionHelper.Collection.Any(e => e.Tag is BehaviorWrapper)) {
							return EmptyList;
						}
						return InternalCollectionHelper.Collection.Where(q => q.Tag is BehaviorWrapper).Select(e => e.Tag as BehaviorWrapper).ToList();
					}
				}
				/// <summary>
				/// Adding a wrapper uses up a type and target pair, so the list of types that can
				/// still be added may shrink.
				/// </summary>
				protected override void OnAddButtonClicked() {
					base.OnAddButtonClicked();
					UpdateBehaviorUI();
				}
				/// <summary>
				/// Recomputes whether adding is allowed and rebuilds the image list and drop-down
				/// from the current item types, then refreshes button states. Without this, the
				/// form could offer a type whose targets are all taken.
				/// </summary>
				public void UpdateBehaviorUI() {
					BehaviorDXCollectionEditorForm parentForm = ParentForm as BehaviorDXCollectionEditorForm;
					if(parentForm != null) {
						canAddCore = parentForm.behaviorCollectionEditor != null ? parentForm.behaviorCollectionEditor.AllowAddButton : canAddCore;
						InitMultiColumListViewImageList(parentForm.CreateNewItemTypes());
						InitializeDropDownButton(parentForm.CreateNewItemTypes());
						UpdateUIElementsState();
					}
				}
				/// <summary>
				/// Removing a wrapper frees its type and target pair, so a type hidden earlier can
				/// appear again.
				/// </summary>
				protected override void OnRemoveButtonClicked() {
					base.OnRemoveButtonClicked();
					UpdateBehaviorUI();
				}
			}
		}
		/// <summary>
		/// Builds the types offered for new items. In manager mode a type is listed if any
		/// component is still free for it; in owner mode only if the owner itself is still free.
		/// Example: the owner already has a wrapper of type T, so T's free list excludes the owner
		/// and T is not offered. The method returns null rather than an empty array when nothing is
		/// left, which AllowAddButton reads as false.
		/// </summary>
		protected override ItemTypeInfo[] CreateNewItemTypeInfos() {
			// In owner mode the candidates are limited to behavior types valid for the owner's own
			// type.
			IEnumerable<Type> avaliableTypes = IsManager ? manager.GetAvailableBehaviorTypes() : manager.GetAvailableBehaviorTypes(behaviorOwner.GetType());
			List<ItemTypeInfo> types = new List<ItemTypeInfo>();
			bool avaliable;
			string name;
			foreach(var type in avaliableTypes) {
				avaliable = true;
				if(IsManager) {
					avaliable = BehaviorWrapperTargetTypeConverter.GetAvaliableComponentsForWrapper(type, manager, InnerEditList).Count > 0;
				} else {
					avaliable = BehaviorWrapperTargetTypeConverter.GetAvaliableComponentsForWrapper(type, manager, InnerEditList).Contains(behaviorOwner);
				}
				if(avaliable) {
					name = GetDisplayName(type);
					types.Add(new ItemTypeInfo() { Type = type, Image = null, DisplayName = name });
				}
			}
			if(types.Count == 0) {
				return null;
			}
			return types.ToArray();
		}
		/// <summary>
		/// Returns the DisplayNameAttribute text, or null when the type has no such attribute.
		/// </summary>
		static string GetDisplayName(Type item) {
			string displayName = null;
			DisplayNameAttribute dnAttribute = item.GetCustomAttribute(typeof(DisplayNameAttribute)) as DisplayNameAttribute;
			if(dnAttribute != null) {
				displayName = dnAttribute.DisplayName;
			}
			return displayName;
		}
		/// <summary>
		/// Recomputed on every read by scanning all available types against the current edit list.
		/// </summary>
		public bool AllowAddButton {
			get {
				return CreateNewItemTypeInfos() != null;
			}
		}
		/// <summary>
		/// Uses the display name or, failing that, the type name. In manager mode the target's site
		/// name is appended; for example, a type named T on a component sited as c1 shows as "T -
		/// c1".
		/// </summary>
		protected override string GetDisplayText(object value) {
			BehaviorWrapper wrapper = value as BehaviorWrapper;
			if(wrapper != null) {
				string name = GetDisplayName(wrapper.behaviorType);
				string displayName = string.IsNullOrEmpty(name) ? wrapper.behaviorType.Name : name;
				if(IsManager && wrapper.Target != null && wrapper.Target.Site != null) {
					displayName = displayName + " - " + wrapper.Target.Site.Name;
				}
				return displayName;
			}
			return base.GetDisplayText(value);
		}
		/// <summary>
		/// Must run before the base call, because the form's setup reads behaviorOwner and manager.
		/// Only the first BehaviorManager in the container is used.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			behaviorOwner = context.Instance as IComponent;
			foreach(IComponent component in context.Container.Components) {
				if(component is BehaviorManager) {
					manager = component as BehaviorManager;
					break;
				}
			}
			return base.EditValue(context, provider, value);
		}
		/// <summary>
		/// In manager mode the wrapper list is returned unchanged; otherwise each wrapper is
		/// converted into a Behavior through the manager, keeping the form's order.
		/// </summary>
		public override object SetEditValueFromCollectionForm(object editValue) {
			if(IsManager) {
				return editValue;
			}
			List<DevExpress.Utils.Behaviors.Behavior> propList = new List<DevExpress.Utils.Behaviors.Behavior>();
			List<BehaviorWrapper> wrappers = editValue as List<BehaviorWrapper>;
			DevExpress.Utils.Behaviors.Behavior buff;
			foreach(BehaviorWrapper item in wrappers) {
				buff = BehaviorManagerDesignTimeHelper.Convert(item, manager);
				propList.Add(buff);
			}
			return base.SetEditValueFromCollectionForm(propList.ToArray());
		}
		/// <summary>
		/// Gives each behavior a new properties object filled by Assign, so edits go to copies
		/// until the form's value is written back. Drag-drop events that have no site are added to
		/// the manager designer's container first, because DragDropEventsName reads the site name.
		/// In manager mode each wrapper's target is the component the manager has that behavior
		/// attached to.
		/// </summary>
		public override object SetEditValueToCollectionForm(object editValue) {
			var result = new List<BehaviorWrapper>();
			DevExpress.Utils.Behaviors.Behavior[] beforeList = editValue as DevExpress.Utils.Behaviors.Behavior[];
			BehaviorManagerDesigner designer = EditorContextHelper.GetDesigner(manager) as BehaviorManagerDesigner;
			foreach(DevExpress.Utils.Behaviors.Behavior item in beforeList) {
				BehaviorProperties newProps = DevExpress.Utils.Behaviors.Behavior.CreateProperties(item.GetType());
				newProps.Assign(item);
				DragDropBehaviorProperties ddprops = newProps as DragDropBehaviorProperties;
				if(ddprops != null) {
					if(ddprops.Events.Site == null) {
						designer.Component.Site.Container.Add(ddprops.Events);
						designer.AddUsedComponentsDT(ddprops.Events);
					}
					result.Add(new DragDropBehaviorWrapper(item.GetType(), ddprops, IsManager ? manager.GetAttachedComponent(item) : behaviorOwner, IsManager, manager, true, this));
				} else {
					result.Add(new BehaviorWrapper(item.GetType(), newProps, IsManager ? manager.GetAttachedComponent(item) : behaviorOwner, IsManager, manager, false, this));
				}
			}
			return result;
		}
	}
	[TypeConverter(typeof(BehaviorWrapperTypeConverter))]
	public class BehaviorWrapper {
		public BehaviorWrapper(Type behaviorType, BehaviorProperties properties, IComponent target, bool canChoseComponent, BehaviorManager behaviorManager, bool createInCollectionEditor, BehaviorCollectionEditor ownerCollectionEditor) {
			this.ownerCollectionEditor = ownerCollectionEditor;
			this.createInCollectionEditor = createInCollectionEditor;
			this.behaviorManager = behaviorManager;
			this.canChoseComponent = canChoseComponent;
			this.behaviorType = behaviorType;
			propertiesCore = properties;
			Target = target;
		}
		BehaviorProperties propertiesCore;
		internal BehaviorManager behaviorManager;
		internal Type behaviorType;
		internal bool createInCollectionEditor;
		internal BehaviorCollectionEditor ownerCollectionEditor;
		internal bool canChoseComponent;
		public BehaviorProperties Properties { get { return propertiesCore; } }
		/// <summary>
		/// RefreshProperties.All makes the grid reload after the target changes.
		/// </summary>
		[TypeConverter(typeof(BehaviorWrapperTargetTypeConverter)), RefreshProperties(RefreshProperties.All)]
		public IComponent Target { get; set; }
	}
	[TypeConverter(typeof(DragDropBehaviorWrapperTypeConverter))]
	public class DragDropBehaviorWrapper : BehaviorWrapper, ICustomTypeDescriptor {
		public DragDropBehaviorWrapper(Type behaviorType, DragDropBehaviorProperties properties, IComponent target, bool canChoseComponent, BehaviorManager behaviorManager, bool createInCollectionEditor, BehaviorCollectionEditor ownerCollectionEditor) : base(behaviorType, properties, target, canChoseComponent, behaviorManager, createInCollectionEditor, ownerCollectionEditor) { }
		/// <summary>
		/// Hides the base Properties with the drag-drop type; it assumes the constructor received
		/// DragDropBehaviorProperties.
		/// </summary>
		public DragDropBehaviorProperties Properties { get { return base.Properties as DragDropBehaviorProperties; } }
		[Category("Name")]
		public string DragDropEventsName {
			get {
				return Properties.Events.Site.Name;
			}
			set {
				Properties.Events.Site.Name = value;
			}
		}
		string ICustomTypeDescriptor.GetClassName() {
			return TypeDescriptor.GetClassName(this, true);
		}
		string ICustomTypeDescriptor.GetComponentName() {
			return TypeDescriptor.GetComponentName(this, true);
		}
		TypeConverter ICustomTypeDescriptor.GetConverter() {
			return TypeDescriptor.GetConverter(this, true);
		}
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() {
			return TypeDescriptor.GetDefaultEvent(Properties.Events, true);
		}
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() {
			return TypeDescriptor.GetDefaultProperty(this, true);
		}
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType) {
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
			return TypeDescriptor.GetEvents(Properties.Events, true);
		}
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) {
			return TypeDescriptor.GetEvents(Properties.Events, attributes, true);
		}
		/// <summary>
		/// Event property descriptors, and a null descriptor, are owned by the events component, so
		/// event handlers are attached there. The check compares the descriptor's type name as a
		/// string.
		/// </summary>
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) {
			if(pd == null || pd.GetType().Name == "EventPropertyDescriptor")
				return Properties.Events;
			return this;
		}
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) {
			return TypeDescriptor.GetProperties(this, attributes, true);
		}
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() {
			return TypeDescriptor.GetProperties(this, true);
		}
		AttributeCollection ICustomTypeDescriptor.GetAttributes() {
			return TypeDescriptor.GetAttributes(this, true);
		}
	}
	/// <summary>
	/// Shows a wrapper in the grid as its properties object. Text comes from the properties' own
	/// converter, and the child rows are its browsable properties, each wrapped in
	/// BehaviorPropertiesPropertyDescriptor, plus Target when the wrapper allows choosing a
	/// component.
	/// </summary>
	public class BehaviorWrapperTypeConverter : ExpandableObjectConverter {
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			BehaviorWrapper wrapper = value as BehaviorWrapper;
			if(wrapper == null)
				throw new NotSupportedException();
			if(destinationType == typeof(string)) {
				TypeConverter converter = TypeDescriptor.GetConverter(wrapper.Properties);
				return converter.ConvertTo(context, culture, wrapper.Properties, destinationType);
			}
			throw new NotSupportedException();
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			BehaviorWrapper wrapper = value as BehaviorWrapper;
			if(wrapper == null) {
				return base.GetProperties(context, value, attributes);
			}
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(wrapper.Properties);
			PropertyDescriptorCollection result = new PropertyDescriptorCollection(null);
			foreach(PropertyDescriptor p in props) {
				if(p.IsBrowsable) {
					result.Add(new BehaviorPropertiesPropertyDescriptor(wrapper.Properties, p));
				}
			}
			if(wrapper.canChoseComponent) {
				PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(wrapper);
				result.Add(pdc.Find("Target", false));
			}
			return result;
		}
	}
	/// <summary>
	/// Adds the DragDropEventsName row after the rows the base converter returns.
	/// </summary>
	public class DragDropBehaviorWrapperTypeConverter : BehaviorWrapperTypeConverter {
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			DragDropBehaviorWrapper ddBhWrapper = value as DragDropBehaviorWrapper;
			if(ddBhWrapper == null) {
				return base.GetProperties(context, value, attributes);
			}
			PropertyDescriptorCollection pdc = base.GetProperties(context, value, attributes);
			PropertyDescriptorCollection selfPdc = TypeDescriptor.GetProperties(ddBhWrapper);
			pdc.Add(selfPdc.Find("DragDropEventsName", false));
			return pdc;
		}
	}
	/// <summary>
	/// Converts a Target component to and from its site name, using "None" for null, and lists the
	/// components that can be chosen.
	/// </summary>
	public class BehaviorWrapperTargetTypeConverter : TypeConverter {
		BehaviorWrapper GetBehaviorWrapper(ITypeDescriptorContext context) {
			if(context == null) {
				return null;
			}
			return context.Instance as BehaviorWrapper;
		}
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return true;
		}
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return true;
		}
		/// <summary>
		/// The string "None" gives null; any other string is matched against site names in the
		/// designer host's container. Unmatched values go to the base converter, and any exception
		/// there results in null.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			if(value == null) {
				return null;
			}
			if(context != null && value is string) {
				string name = value.ToString();
				if(name == "None") {
					return null;
				}
				IDesignerHost host = context.GetService(typeof(IDesignerHost)) as IDesignerHost;
				if(host == null || host.Container == null) {
					return null;
				}
				foreach(IComponent item in host.Container.Components) {
					if(item.Site != null && item.Site.Name == name) {
						return item;
					}
				}
			}
			try {
				return base.ConvertFrom(context, culture, value);
			} catch {
				return null;
			}
		}
		/// <summary>
		/// Null becomes "None" and a sited component becomes its site name; anything else goes to
		/// the base converter, and a failure there gives null.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			if(destinationType.Equals(typeof(string))) {
				if(value == null) {
					return "None";
				}
				IComponent component = value as IComponent;
				if(component != null && component.Site != null) {
					return component.Site.Name;
				}
			}
			try {
				return base.ConvertTo(context, culture, value, destinationType);
			} catch {
				return null;
			}
		}
		/// <summary>
		/// The filter drops the wrapper's own current target, since the wrapper itself is in the
		/// edit list. Adding it back keeps the current choice selectable.
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			BehaviorWrapper wrapper = GetBehaviorWrapper(context);
			BehaviorManager manager = wrapper.behaviorManager;
			List<IComponent> avaliable = GetAvaliableComponentsForWrapper(wrapper.behaviorType, manager, wrapper.ownerCollectionEditor.InnerEditList);
			if(wrapper.Target != null && !avaliable.Contains(wrapper.Target)) {
				avaliable.Add(wrapper.Target);
			}
			return new StandardValuesCollection(avaliable);
		}
		/// <summary>
		/// Example: components c1 and c2 both accept type T, and the list has a wrapper for T on
		/// c1; the result is [c2]. Components come in container order, and a new list is returned
		/// on every call.
		/// </summary>
		internal static List<IComponent> GetAvaliableComponentsForWrapper(Type behaviorType, BehaviorManager behaviorManager, List<BehaviorWrapper> listOfWrappers) {
			var avaliableComponents = new List<IComponent>();
			foreach(IComponent item in behaviorManager.Container.Components) {
				IEnumerable<Type> avaliables = behaviorManager.GetAvailableBehaviorTypes(item.GetType());
				if(avaliables.Contains(behaviorType)) {
					bool contains = true;
					foreach(BehaviorWrapper wr in listOfWrappers) {
						if(wr.behaviorType == behaviorType && wr.Target == item) {
							contains = false;
							break;
						}
					}
					if(contains) {
						avaliableComponents.Add(item);
					}
				}
			}
			return avaliableComponents;
		}
		/// <summary>
		/// The drop-down is offered only when the context's instance is a wrapper whose manager has
		/// a container.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
			BehaviorWrapper wrapper = GetBehaviorWrapper(context);
			return wrapper != null && wrapper.behaviorManager != null && wrapper.behaviorManager.Container != null;
		}
	}
}
