using System;
using System.Collections.Generic;

namespace FastReport.Design
{
    /// <summary>
    /// The selected components (not bands or pages): aligning, sizing and spacing them.
    /// </summary>
    public class SelectedComponents
    {
        private readonly Designer designer;

        private List<ComponentBase> List
        {
            get
            {
                List<ComponentBase> list = new List<ComponentBase>();
                foreach (Base obj in designer.SelectedObjects)
                    if (obj is ComponentBase && !(obj is BandBase) && !(obj is PageBase))
                        list.Add(obj as ComponentBase);
                return list;
            }
        }

        /// <summary>
        /// Gets the number of selected components.
        /// </summary>
        public int Count
        {
            get { return List.Count; }
        }

        /// <summary>
        /// Gets the first selected component, or null.
        /// </summary>
        public ComponentBase First
        {
            get { return Count > 0 ? List[0] : null; }
        }

        private static float Snap(float value)
        {
            float size = DesignerEnvironment.DesignerSettings.GridOptions.SnapSize;
            return (float)Math.Round(value / size) * size;
        }

        private void Done(string action)
        {
            designer.SetModified(null, action);
        }

        /// <summary>Moves each component's top left corner to the grid.</summary>
        public void AlignToGrid()
        {
            foreach (ComponentBase c in List)
            {
                c.Left = Snap(c.Left);
                c.Top = Snap(c.Top);
            }
            Done("AlignToGrid");
        }

        /// <summary>Sizes each component to the grid.</summary>
        public void SizeToGrid()
        {
            foreach (ComponentBase c in List)
            {
                c.Left = Snap(c.Left);
                c.Top = Snap(c.Top);
                c.Width = Snap(c.Width);
                c.Height = Snap(c.Height);
            }
            Done("SizeToGrid");
        }

        /// <summary>Aligns the left edges to the first component's.</summary>
        public void AlignLeft()
        {
            foreach (ComponentBase c in List)
                c.Left = First.Left;
            Done("Align");
        }

        /// <summary>Aligns the horizontal centers to the first component's.</summary>
        public void AlignCenter()
        {
            foreach (ComponentBase c in List)
                c.Left = First.Left + (First.Width - c.Width) / 2;
            Done("Align");
        }

        /// <summary>Aligns the right edges to the first component's.</summary>
        public void AlignRight()
        {
            foreach (ComponentBase c in List)
                c.Left = First.Right - c.Width;
            Done("Align");
        }

        /// <summary>Aligns the top edges to the first component's.</summary>
        public void AlignTop()
        {
            foreach (ComponentBase c in List)
                c.Top = First.Top;
            Done("Align");
        }

        /// <summary>Aligns the vertical centers to the first component's.</summary>
        public void AlignMiddle()
        {
            foreach (ComponentBase c in List)
                c.Top = First.Top + (First.Height - c.Height) / 2;
            Done("Align");
        }

        /// <summary>Aligns the bottom edges to the first component's.</summary>
        public void AlignBottom()
        {
            foreach (ComponentBase c in List)
                c.Top = First.Bottom - c.Height;
            Done("Align");
        }

        /// <summary>Gives each component the first one's width.</summary>
        public void SameWidth()
        {
            foreach (ComponentBase c in List)
                c.Width = First.Width;
            Done("Size");
        }

        /// <summary>Gives each component the first one's height.</summary>
        public void SameHeight()
        {
            foreach (ComponentBase c in List)
                c.Height = First.Height;
            Done("Size");
        }

        /// <summary>Gives each component the first one's size.</summary>
        public void SameSize()
        {
            foreach (ComponentBase c in List)
            {
                c.Width = First.Width;
                c.Height = First.Height;
            }
            Done("Size");
        }

        /// <summary>Centers each component across its parent.</summary>
        public void CenterHorizontally()
        {
            foreach (ComponentBase c in List)
                if (c.Parent is ComponentBase)
                    c.Left = ((c.Parent as ComponentBase).Width - c.Width) / 2;
            Done("Align");
        }

        /// <summary>Centers each component down its parent.</summary>
        public void CenterVertically()
        {
            foreach (ComponentBase c in List)
                if (c.Parent is ComponentBase)
                    c.Top = ((c.Parent as ComponentBase).Height - c.Height) / 2;
            Done("Align");
        }

        private List<ComponentBase> Sorted(bool horizontal)
        {
            List<ComponentBase> list = List;
            list.Sort((a, b) => horizontal ? a.Left.CompareTo(b.Left) : a.Top.CompareTo(b.Top));
            return list;
        }

        private void Space(bool horizontal, Func<int, float, float> gap)
        {
            List<ComponentBase> list = Sorted(horizontal);
            for (int i = 1; i < list.Count; i++)
            {
                float space = horizontal ? list[i].Left - list[i - 1].Right : list[i].Top - list[i - 1].Bottom;
                float pos = (horizontal ? list[i - 1].Right : list[i - 1].Bottom) + gap(i, space);
                if (horizontal)
                    list[i].Left = pos;
                else
                    list[i].Top = pos;
            }
            Done("Spacing");
        }

        private void SpaceEqually(bool horizontal)
        {
            List<ComponentBase> list = Sorted(horizontal);
            float total = 0;
            foreach (ComponentBase c in list)
                total += horizontal ? c.Width : c.Height;
            ComponentBase last = list[list.Count - 1];
            float free = (horizontal ? last.Right - list[0].Left : last.Bottom - list[0].Top) - total;
            Space(horizontal, (i, space) => free / (list.Count - 1));
        }

        /// <summary>Spaces the components equally across.</summary>
        public void SpaceHorizontally()
        {
            SpaceEqually(true);
        }

        /// <summary>Widens each gap across by a grid step.</summary>
        public void IncreaseHorizontalSpacing()
        {
            Space(true, (i, space) => space + DesignerEnvironment.DesignerSettings.GridOptions.SnapSize);
        }

        /// <summary>Narrows each gap across by a grid step.</summary>
        public void DecreaseHorizontalSpacing()
        {
            Space(true, (i, space) => Math.Max(0, space - DesignerEnvironment.DesignerSettings.GridOptions.SnapSize));
        }

        /// <summary>Removes the gaps across.</summary>
        public void RemoveHorizontalSpacing()
        {
            Space(true, (i, space) => 0);
        }

        /// <summary>Spaces the components equally down.</summary>
        public void SpaceVertically()
        {
            SpaceEqually(false);
        }

        /// <summary>Widens each gap down by a grid step.</summary>
        public void IncreaseVerticalSpacing()
        {
            Space(false, (i, space) => space + DesignerEnvironment.DesignerSettings.GridOptions.SnapSize);
        }

        /// <summary>Narrows each gap down by a grid step.</summary>
        public void DecreaseVerticalSpacing()
        {
            Space(false, (i, space) => Math.Max(0, space - DesignerEnvironment.DesignerSettings.GridOptions.SnapSize));
        }

        /// <summary>Removes the gaps down.</summary>
        public void RemoveVerticalSpacing()
        {
            Space(false, (i, space) => 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedComponents"/> class.
        /// </summary>
        public SelectedComponents(Designer designer)
        {
            this.designer = designer;
        }
    }
}
