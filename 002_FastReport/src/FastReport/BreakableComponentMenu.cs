using FastReport.Design;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// The context menu of a breakable object: adds the Can Break item.
    /// </summary>
    public class BreakableComponentMenu : ReportComponentBaseMenu
    {
        /// <summary>Can break.</summary>
        public ContextMenuItem miCanBreak;

        /// <summary>
        /// Initializes a new instance of the <see cref="BreakableComponentMenu"/> class.
        /// </summary>
        public BreakableComponentMenu(Designer designer) : base(designer)
        {
            BreakableComponent obj = designer.SelectedObjects[0] as BreakableComponent;
            miCanBreak = CreateMenuItem(Res.Get("ComponentMenu,BreakableComponent,CanBreak"), (s, e) => SetFlag(c => { if (c is BreakableComponent) (c as BreakableComponent).CanBreak = miCanBreak.Checked; }));
            miCanBreak.CheckOnClick = true;
            miCanBreak.Enabled = miCanGrow.Enabled;
            miCanBreak.Checked = obj != null && obj.CanBreak;
            Items.Insert(Items.IndexOf(miGrowToBottom), miCanBreak);
        }
    }
}
