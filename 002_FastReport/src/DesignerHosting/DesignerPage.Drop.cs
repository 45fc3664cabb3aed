using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Design.ToolWindows;
using FastReport.Utils;

namespace DesignerHosting
{
    partial class DesignerPage
    {
        private BandBase FindDropBand(DragEventArgs e, out PointF p)
        {
            p = ToPage(PointToClient(new Point(e.X, e.Y)));
            return IsLocked() || DictionaryWindow.DragDataHelper.GetLastDragItem(e) == null ? null : FindBandAt(p.Y);
        }

        /// <inheritdoc/>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            PointF p;
            drgevent.Effect = FindDropBand(drgevent, out p) != null ? drgevent.AllowedEffect : DragDropEffects.None;
        }

        /// <summary>
        /// Puts a text object showing the data item dragged from the dictionary where it is dropped.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            PointF p;
            BandBase band = FindDropBand(drgevent, out p);
            if (band == null)
                return;
            TextObject obj = new TextObject();
            obj.Left = Snap(Math.Max(0, p.X));
            obj.Top = Snap(Math.Max(0, p.Y - band.Top));
            obj.Width = Units.Centimeters * 2.5f;
            obj.Height = Units.Centimeters * 0.5f;
            obj.Parent = band;
            obj.CreateUniqueName();
            obj.Text = "[" + DictionaryWindow.DragDataHelper.GetLastDragItem(drgevent).text + "]";
            band.FixHeight();
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(obj);
            Designer.SetModified(view, "Insert");
            Designer.SelectionChanged(null);
            UpdateLayout();
            Focus();
        }
    }
}
