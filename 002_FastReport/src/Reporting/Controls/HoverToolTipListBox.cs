/*
 * Shows an item's tooltip text after the pointer rests over the same row for the system hover
 * time. Mouse moves find the row under the pointer and restart a WinForms timer whenever the row
 * changes. The timer tick reads that row's tooltip through ListItemBase and shows it once, guarded
 * by a shown flag.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Reporting.Controls
{
    /// <summary>
    /// The list box with custom tooltips.
    /// </summary>
    internal class HoverToolTipListBox : System.Windows.Forms.ListBox
    {
        private int hoverIndex; private bool tracking; private bool tooltipShown; private readonly System.Windows.Forms.Timer hoverTimer; private readonly System.Windows.Forms.ToolTip toolTip;
        protected override void OnMouseMove(MouseEventArgs e)        {
            base.OnMouseMove(e);
            int index = IndexFromPoint(e.Location);
            // The pointer is over empty space with no row, so any tooltip is hidden and timing
            // stops.
            if (index == -1)            {
                this.toolTip.Hide(this);
                this.tracking = false;
                this.tooltipShown = false;
                this.hoverTimer.Stop();
            }
            else if (!this.tracking)            {
                this.hoverIndex = index;
                this.tracking = true;
                this.hoverTimer.Start();
            }
            else if (index != this.hoverIndex)            {
                this.hoverIndex = index;
                this.hoverTimer.Stop();
                this.hoverTimer.Start();
                this.toolTip.Hide(this);
                this.tooltipShown = false;
            }
        }

        protected override void OnMouseLeave(EventArgs e)        {
            base.OnMouseLeave(e);
            this.tracking = false;
            this.tooltipShown = false;
            this.hoverTimer.Stop();
        }

        private void HoverTimer_Tick(object sender, System.EventArgs e)        {
            // The timer keeps ticking after the tooltip appears, and the shown flag makes later
            // ticks do nothing. The count check covers items removed while hovering. Rows that are
            // not ListItemBase get no tooltip.
            if (!this.tooltipShown && this.hoverIndex != -1 && this.hoverIndex < this.Items.Count)            {
                Reporting.Controls.ListItemBase item = this.Items[this.hoverIndex] as Reporting.Controls.ListItemBase;
                if (item != null)                {
                    this.toolTip.SetToolTip(this, item.GetTooltip());
                    this.tooltipShown = true;
                }
            }
        }

        public HoverToolTipListBox()        {
            this.tracking = false;
            this.tooltipShown = false;
            this.hoverTimer = new System.Windows.Forms.Timer();
            this.toolTip = new System.Windows.Forms.ToolTip();
            this.hoverTimer.Interval = SystemInformation.MouseHoverTime;
            this.hoverTimer.Tick += new EventHandler(HoverTimer_Tick);
        }
    }
}
