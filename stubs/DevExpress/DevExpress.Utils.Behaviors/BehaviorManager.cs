// Stands in for DevExpress.Utils.Behaviors.BehaviorManager (DevExpress.Utils): the component that attaches behaviors to the controls of a form.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.DragDrop;

namespace DevExpress.Utils.Behaviors {
	[Designer("DevExpress.Utils.Behavior.Design.BehaviorManagerDesigner, CYLEREL")]
	public class BehaviorManager : Component {
		static readonly Dictionary<Type, Type[]> behaviorSources = new Dictionary<Type, Type[]> {
			{ typeof(DragDropBehavior), new[] { typeof(ListBox), typeof(ListView), typeof(TreeView) } },
			{ typeof(BannerBehavior), new[] { typeof(Control) } }
		};
		readonly Dictionary<IComponent, Behavior[]> behaviors = new Dictionary<IComponent, Behavior[]>();
		public BehaviorManager() { }
		public BehaviorManager(IContainer container) {
			container.Add(this);
		}
		public Behavior[] GetAllBehaviors() {
			return behaviors.Values.SelectMany(x => x).ToArray();
		}
		public Behavior[] GetBehaviors(IComponent target) {
			Behavior[] result;
			return target != null && behaviors.TryGetValue(target, out result) ? result : new Behavior[0];
		}
		public IComponent GetAttachedComponent(Behavior behavior) {
			return behaviors.Where(x => x.Value.Contains(behavior)).Select(x => x.Key).FirstOrDefault();
		}
		public void SetBehaviors(IComponent target, Behavior[] newBehaviors) {
			foreach(Behavior behavior in GetBehaviors(target))
				behavior.Detach(target);
			if(newBehaviors == null || newBehaviors.Length == 0) {
				behaviors.Remove(target);
				return;
			}
			behaviors[target] = newBehaviors;
			foreach(Behavior behavior in newBehaviors)
				behavior.Attach(target);
		}
		public void ClearBehaviors() {
			foreach(IComponent target in behaviors.Keys.ToList())
				SetBehaviors(target, null);
		}
		public IEnumerable<Type> GetAvailableBehaviorTypes() {
			return behaviorSources.Keys;
		}
		public IEnumerable<Type> GetAvailableBehaviorTypes(Type targetType) {
			return behaviorSources.Keys.Where(x => GetAvailableBehaviorSourceTypes(targetType, x).Any());
		}
		public IEnumerable<Type> GetAvailableBehaviorSourceTypes(Type targetType, Type behaviorType) {
			Type[] sources;
			return behaviorSources.TryGetValue(behaviorType, out sources) ? sources.Where(x => x.IsAssignableFrom(targetType)) : Enumerable.Empty<Type>();
		}
	}
}
