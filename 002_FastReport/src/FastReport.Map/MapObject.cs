using System.ComponentModel;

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
