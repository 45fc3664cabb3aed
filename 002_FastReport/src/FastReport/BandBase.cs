using System.ComponentModel;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// The base of bands: a horizontal stripe of a page holding report objects.
    /// </summary>
    public abstract class BandBase : BreakableComponent
    {
        private ChildBand child;

        /// <summary>
        /// Gets the objects on the band.
        /// </summary>
        [Browsable(false)]
        public ReportComponentCollection Objects { get; private set; }

        /// <summary>
        /// Gets or sets the child band printed after this band.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ChildBand Child
        {
            get { return child; }
            set
            {
                if (child == value)
                    return;
                if (child != null && child.Parent == this)
                    child.SetParent(null);
                child = value;
                if (value != null)
                {
                    if (value.Parent != null && value.Parent != this)
                        value.Parent.RemoveChild(value);
                    value.SetParent(this);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the band starts a new page.
        /// </summary>
        public bool StartNewPage { get; set; }

        /// <summary>
        /// Gets or sets whether the band is printed at the bottom of the page.
        /// </summary>
        public bool PrintOnBottom { get; set; }

        /// <summary>
        /// Gets or sets whether the band is kept on one page with its child.
        /// </summary>
        public bool KeepChild { get; set; }

        /// <summary>
        /// Gets or sets the expression of the band's outline (document map) entry.
        /// </summary>
        public string OutlineExpression { get; set; } = "";

        /// <summary>
        /// Gets or sets the positions of the designer's guide lines.
        /// </summary>
        public FloatCollection Guides { get; set; } = new FloatCollection();

        /// <summary>
        /// Returns the height of the caption the designer draws above each band.
        /// </summary>
        public static float GetHeaderHeight()
        {
            return 20;
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (Base obj in Objects)
                list.Add(obj);
            list.Add(child);
        }

        /// <summary>
        /// Returns the band's height grown (if it can grow) to hold its visible objects.
        /// </summary>
        public float CalcHeight()
        {
            float height = Height;
            foreach (ReportComponentBase obj in Objects)
            {
                if (CanGrow && obj.Visible && obj.Bottom > height)
                    height = obj.Bottom;
            }
            return height;
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return (child is ReportComponentBase && !(child is BandBase)) || child is ChildBand;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            if (child is ChildBand)
                Child = (ChildBand)child;
            else if (child is ReportComponentBase)
                Objects.Add(child);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            if (child == this.child)
                Child = null;
            else
                Objects.Remove(child);
        }

        /// <inheritdoc/>
        public override int GetChildOrder(Base child)
        {
            return Objects.IndexOf(child);
        }

        /// <inheritdoc/>
        public override void SetChildOrder(Base child, int order)
        {
            int oldOrder = Objects.IndexOf(child);
            if (oldOrder == -1 || oldOrder == order)
                return;
            if (order > Objects.Count)
                order = Objects.Count;
            Objects.RemoveAt(oldOrder);
            Objects.Insert(order > oldOrder ? order - 1 : order, child);
            child.SetParent(this);
        }

        /// <summary>
        /// Initializes the band.
        /// </summary>
        protected BandBase()
        {
            Objects = new ReportComponentCollection(this);
            Flags &= ~(Flags.CanMove | Flags.CanGroup | Flags.CanChangeParent);
        }
    }
}
