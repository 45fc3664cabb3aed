using System;
using System.Collections.Generic;
using FastReport;

namespace DesignerHosting
{
    /// <summary>
    /// Moves the objects that stick to a band's guide along with the guide.
    /// </summary>
    public class WorkspaceGuides
    {
        private readonly DesignerPage workspace;
        private readonly List<KeyValuePair<ReportComponentBase, bool>> attached = new List<KeyValuePair<ReportComponentBase, bool>>();

        /// <summary>
        /// Remembers the objects whose top or bottom edge lies on the guide.
        /// </summary>
        public void StartMove(BandBase band, int guideIndex)
        {
            attached.Clear();
            float y = band.Guides[guideIndex];
            foreach (ReportComponentBase c in band.Objects)
            {
                if (Math.Abs(c.Top - y) < 0.01f)
                    attached.Add(new KeyValuePair<ReportComponentBase, bool>(c, true));
                else if (Math.Abs(c.Bottom - y) < 0.01f)
                    attached.Add(new KeyValuePair<ReportComponentBase, bool>(c, false));
            }
        }

        /// <summary>
        /// Moves the remembered objects' edges by the distance the guide moves.
        /// </summary>
        public void MoveGuide(BandBase band, int guideIndex, float deltaY)
        {
            foreach (KeyValuePair<ReportComponentBase, bool> item in attached)
            {
                if (item.Value)
                    item.Key.Top += deltaY;
                else
                    item.Key.Height += deltaY;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkspaceGuides"/> class.
        /// </summary>
        public WorkspaceGuides(DesignerPage workspace)
        {
            this.workspace = workspace;
        }
    }
}
