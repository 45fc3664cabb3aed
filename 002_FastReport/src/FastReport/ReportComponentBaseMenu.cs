using System;
using System.Windows.Forms;
using FastReport.Design;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// The context menu of a report object: adds Can Grow, Can Shrink, Grow to Bottom and Hyperlink items.
    /// </summary>
    public class ReportComponentBaseMenu : ComponentBaseMenu
    {
        /// <summary>Can grow.</summary>
        public ContextMenuItem miCanGrow;
        /// <summary>Can shrink.</summary>
        public ContextMenuItem miCanShrink;
        /// <summary>Grow to bottom.</summary>
        public ContextMenuItem miGrowToBottom;
        /// <summary>Hyperlink.</summary>
        public ContextMenuItem miHyperlink;

        /// <summary>
        /// Sets a flag on each selected object that may be modified, then tells the designer.
        /// </summary>
        protected void SetFlag(Action<ReportComponentBase> set)
        {
            foreach (Base obj in Designer.SelectedObjects)
                if (obj is ReportComponentBase && !obj.HasRestriction(Restrictions.DontModify))
                    set(obj as ReportComponentBase);
            Change();
        }

        private void EditHyperlink(object sender, EventArgs e)
        {
            ReportComponentBase obj = Designer.SelectedObjects[0] as ReportComponentBase;
            using (Form form = new Form())
            {
                form.Text = miHyperlink.Text;
                form.Controls.Add(new PropertyGrid() { Dock = DockStyle.Fill, SelectedObject = obj.Hyperlink });
                form.ShowDialog();
            }
            Change();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportComponentBaseMenu"/> class.
        /// </summary>
        public ReportComponentBaseMenu(Designer designer) : base(designer)
        {
            ReportComponentBase obj = designer.SelectedObjects[0] as ReportComponentBase;
            miCanGrow = CreateMenuItem(Res.Get("ComponentMenu,ReportComponent,CanGrow"), (s, e) => SetFlag(c => c.CanGrow = miCanGrow.Checked));
            miCanGrow.BeginGroup = true;
            miCanShrink = CreateMenuItem(Res.Get("ComponentMenu,ReportComponent,CanShrink"), (s, e) => SetFlag(c => c.CanShrink = miCanShrink.Checked));
            miGrowToBottom = CreateMenuItem(Res.Get("ComponentMenu,ReportComponent,GrowToBottom"), (s, e) => SetFlag(c => c.GrowToBottom = miGrowToBottom.Checked));
            miHyperlink = CreateMenuItem(Res.Get("ComponentMenu,ReportComponent,Hyperlink"), EditHyperlink);
            foreach (ContextMenuItem item in new ContextMenuItem[] { miCanGrow, miCanShrink, miGrowToBottom })
            {
                item.CheckOnClick = true;
                item.Enabled = obj != null && !obj.HasRestriction(Restrictions.DontModify);
            }
            miHyperlink.Enabled = miCanGrow.Enabled;
            if (obj != null)
            {
                miCanGrow.Checked = obj.CanGrow;
                miCanShrink.Checked = obj.CanShrink;
                miGrowToBottom.Checked = obj.GrowToBottom;
            }
            int index = Items.IndexOf(miCut);
            Items.Insert(index, miCanGrow);
            Items.Insert(index + 1, miCanShrink);
            Items.Insert(index + 2, miGrowToBottom);
            Items.Insert(index + 3, miHyperlink);
            miCut.BeginGroup = true;
        }
    }
}
