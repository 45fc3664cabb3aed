using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using FastReport.Utils;

namespace FastReport.Map
{
    /// <summary>
    /// An object that prints a map made of layers of shapes colored by data.
    /// </summary>
    public class MapObject : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets the folder the shapefile dialog opens in.
        /// </summary>
        public static string ShapefileFolder { get; set; }

        /// <summary>
        /// Gets the layers.
        /// </summary>
        [Browsable(false)]
        public LayerCollection Layers { get; private set; }

        /// <summary>
        /// Gets or sets the horizontal offset of the map.
        /// </summary>
        public float OffsetX { get; set; }

        /// <summary>
        /// Gets or sets the vertical offset of the map.
        /// </summary>
        public float OffsetY { get; set; }

        /// <summary>
        /// Gets or sets the zoom.
        /// </summary>
        public float Zoom { get; set; } = 1;

        /// <summary>
        /// Gets or sets the smallest zoom.
        /// </summary>
        public float MinZoom { get; set; } = 1;

        /// <summary>
        /// Gets or sets the largest zoom.
        /// </summary>
        public float MaxZoom { get; set; } = 50;

        /// <summary>
        /// Gets or sets whether the Mercator projection is used.
        /// </summary>
        public bool MercatorProjection { get; set; } = true;

        /// <summary>
        /// Gets the color scale.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColorScale ColorScale { get; private set; } = new ColorScale();

        /// <summary>
        /// Adds a layer with the shapes of an ESRI shapefile.
        /// </summary>
        public void Load(string fileName)
        {
            MapLayer layer = new MapLayer();
            layer.LoadShapefile(fileName);
            layer.Parent = this;
            if (Report != null)
                layer.CreateUniqueName();
        }

        // the map's y of a latitude: in the Mercator projection when it is on, in degrees as the longitude
        private double Project(double y)
        {
            return MercatorProjection ? Math.Log(Math.Tan(Math.PI / 4 + Math.Max(-85, Math.Min(85, y)) * Math.PI / 360)) * 180 / Math.PI : y;
        }

        /// <summary>
        /// Draws the fill, the border, the shapes of all layers fitted to the object, north up, and the color scale.
        /// </summary>
        public override void Draw(FRPaintEventArgs e)
        {
            base.Draw(e);
            RectangleF rect = ObjectPainter.Scale(AbsBounds, e);
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (MapLayer layer in Layers)
                foreach (KeyValuePair<int, List<double[]>> shape in layer.Shapes)
                    foreach (double[] part in shape.Value)
                        for (int i = 0; i + 1 < part.Length; i += 2)
                        {
                            minX = Math.Min(minX, part[i]);
                            maxX = Math.Max(maxX, part[i]);
                            minY = Math.Min(minY, Project(part[i + 1]));
                            maxY = Math.Max(maxY, Project(part[i + 1]));
                        }
            if (minX <= maxX)
            {
                double k = Math.Min(rect.Width / Math.Max(maxX - minX, 1e-9), rect.Height / Math.Max(maxY - minY, 1e-9));
                float left = rect.Left + (float)(rect.Width - (maxX - minX) * k) / 2;
                float top = rect.Top + (float)(rect.Height - (maxY - minY) * k) / 2;
                GraphicsState state = e.Graphics.Save();
                e.Graphics.SetClip(rect);
                foreach (MapLayer layer in Layers)
                    layer.Draw(e, (x, y) => new PointF(left + (float)((x - minX) * k), top + (float)((maxY - Project(y)) * k)));
                e.Graphics.Restore(state);
            }
            ColorScale.Draw(e, rect);
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (Base layer in Layers)
                list.Add(layer);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is MapLayer;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            Layers.Add(child);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            Layers.Remove(child);
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public MapObject()
        {
            BaseName = "Map";
            Layers = new LayerCollection(this);
        }
    }
}
