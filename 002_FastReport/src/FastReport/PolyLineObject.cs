using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace FastReport
{
    /// <summary>
    /// A line through a list of points, relative to the object's top left corner.
    /// </summary>
    public partial class PolyLineObject : ReportComponentBase
    {
        /// <summary>
        /// The ways the designer edits the points.
        /// </summary>
        public enum PolygonSelectionMode
        {
            /// <summary>Points are moved.</summary>
            Normal,
            /// <summary>Bezier points are added.</summary>
            AddBezier,
            /// <summary>Points are added to the line.</summary>
            AddToLine,
            /// <summary>Points are deleted.</summary>
            Delete,
            /// <summary>The whole line is moved and scaled.</summary>
            MoveAndScale
        }

        /// <summary>
        /// Gets the points.
        /// </summary>
        [Browsable(false)]
        public List<PointF> Points { get; private set; } = new List<PointF>();

        /// <summary>
        /// Gets or sets the points as "x\y|x\y" text, as the report file holds them.
        /// </summary>
        [Browsable(false)]
        public string PolyPoints
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (PointF p in Points)
                    sb.Append(sb.Length == 0 ? "" : "|").Append(p.X.ToString(CultureInfo.InvariantCulture)).Append('\\').Append(p.Y.ToString(CultureInfo.InvariantCulture));
                return sb.ToString();
            }
            set
            {
                Points.Clear();
                foreach (string point in value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] xy = point.Split('\\');
                    Points.Add(new PointF(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                }
            }
        }

        /// <summary>
        /// Gets a copy of the points.
        /// </summary>
        [Browsable(false)]
        public PointF[] PointsArray
        {
            get { return Points.ToArray(); }
        }

        /// <summary>
        /// Gets the kinds of the points, as a GraphicsPath has them: the first starts the figure, the others are line ends.
        /// </summary>
        [Browsable(false)]
        public byte[] PointTypesArray
        {
            get
            {
                byte[] types = new byte[Points.Count];
                for (int i = 1; i < types.Length; i++)
                    types[i] = 1;
                return types;
            }
        }

        /// <summary>
        /// Gets the x offset of the point the points are relative to (the top left corner).
        /// </summary>
        [Browsable(false)]
        public float CenterX
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the y offset of the point the points are relative to (the top left corner).
        /// </summary>
        [Browsable(false)]
        public float CenterY
        {
            get { return 0; }
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public PolyLineObject()
        {
            BaseName = "PolyLine";
        }
    }
}
