using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using FastReport.Data;

namespace FastReport.Map
{
    /// <summary>
    /// A layer of a map: shapes (points, lines, polygons in map coordinates) and how data colors them.
    /// </summary>
    public class MapLayer : Base
    {
        /// <summary>
        /// Gets the shapes: each is a shapefile shape type and its parts, each part a list of x, y pairs.
        /// </summary>
        [Browsable(false)]
        public List<KeyValuePair<int, List<double[]>>> Shapes { get; private set; } = new List<KeyValuePair<int, List<double[]>>>();

        /// <summary>
        /// Gets or sets the shapefile the layer was loaded from, to load it again on opening the report.
        /// </summary>
        public string Shapefile { get; set; } = "";

        /// <summary>
        /// Gets or sets where the shapes come from.
        /// </summary>
        public SpatialSource SpatialSource { get; set; }

        /// <summary>
        /// Gets or sets the data source of the shapes' values.
        /// </summary>
        public DataSourceBase DataSource { get; set; }

        /// <summary>
        /// Gets or sets the data column that names the shape of each row.
        /// </summary>
        public string SpatialColumn { get; set; } = "";

        /// <summary>
        /// Gets or sets the aggregate of the values of each shape.
        /// </summary>
        public TotalType Function { get; set; }

        /// <summary>
        /// Gets or sets what the shapes are labeled with.
        /// </summary>
        public MapLabelKind LabelKind { get; set; } = MapLabelKind.Name;

        /// <summary>
        /// Gets or sets the palette of the shapes.
        /// </summary>
        public MapPalette Palette { get; set; }

        /// <summary>
        /// Gets or sets the accuracy the shapes are drawn with.
        /// </summary>
        public double Accuracy { get; set; } = 2;

        /// <summary>
        /// Gets the color ranges.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColorRanges ColorRanges { get; private set; } = new ColorRanges();

        /// <summary>
        /// Gets the size ranges.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SizeRanges SizeRanges { get; private set; } = new SizeRanges();

        /// <summary>
        /// Gets the style of the shapes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ShapeStyle DefaultShapeStyle { get; private set; } = new ShapeStyle();

        /// <summary>
        /// Gets or sets the shapes as the report file holds them (base64).
        /// </summary>
        [Browsable(false)]
        public string ShapeData
        {
            get
            {
                using (MemoryStream stream = new MemoryStream())
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    foreach (KeyValuePair<int, List<double[]>> shape in Shapes)
                    {
                        writer.Write(shape.Key);
                        writer.Write(shape.Value.Count);
                        foreach (double[] part in shape.Value)
                        {
                            writer.Write(part.Length);
                            foreach (double d in part)
                                writer.Write(d);
                        }
                    }
                    writer.Flush();
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
            set
            {
                Shapes.Clear();
                using (BinaryReader reader = new BinaryReader(new MemoryStream(Convert.FromBase64String(value))))
                {
                    while (reader.BaseStream.Position < reader.BaseStream.Length)
                    {
                        int type = reader.ReadInt32();
                        List<double[]> parts = new List<double[]>();
                        for (int count = reader.ReadInt32(); count > 0; count--)
                        {
                            double[] part = new double[reader.ReadInt32()];
                            for (int i = 0; i < part.Length; i++)
                                part[i] = reader.ReadDouble();
                            parts.Add(part);
                        }
                        Shapes.Add(new KeyValuePair<int, List<double[]>>(type, parts));
                    }
                }
            }
        }

        /// <summary>
        /// Reads the shapes of an ESRI shapefile (.shp): points, polylines and polygons.
        /// </summary>
        public void LoadShapefile(string fileName)
        {
            Shapes.Clear();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
            {
                reader.BaseStream.Position = 100;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    reader.ReadInt32();
                    byte[] len = reader.ReadBytes(4);
                    long next = reader.BaseStream.Position + 2L * ((len[0] << 24) | (len[1] << 16) | (len[2] << 8) | len[3]);
                    int type = reader.ReadInt32();
                    List<double[]> parts = new List<double[]>();
                    if (type % 10 == 1)
                        parts.Add(new double[] { reader.ReadDouble(), reader.ReadDouble() });
                    else if (type % 10 == 3 || type % 10 == 5)
                    {
                        reader.BaseStream.Position += 32;
                        int[] starts = new int[reader.ReadInt32()];
                        int numPoints = reader.ReadInt32();
                        for (int i = 0; i < starts.Length; i++)
                            starts[i] = reader.ReadInt32();
                        for (int i = 0; i < starts.Length; i++)
                        {
                            int end = i + 1 < starts.Length ? starts[i + 1] : numPoints;
                            double[] part = new double[(end - starts[i]) * 2];
                            for (int j = 0; j < part.Length; j++)
                                part[j] = reader.ReadDouble();
                            parts.Add(part);
                        }
                    }
                    if (type != 0)
                        Shapes.Add(new KeyValuePair<int, List<double[]>>(type % 10, parts));
                    reader.BaseStream.Position = next;
                }
            }
        }

        /// <summary>
        /// Draws the shapes in the default shape style: polygons filled and outlined, lines, points as dots;
        /// <paramref name="toScreen"/> gives the place of a map x, y.
        /// </summary>
        internal void Draw(FRPaintEventArgs e, Func<double, double, PointF> toScreen)
        {
            ShapeStyle style = DefaultShapeStyle;
            Pen pen = e.Cache.GetPen(style.BorderColor, style.BorderWidth * e.ScaleX, style.BorderStyle);
            Brush brush = e.Cache.GetBrush(style.FillColor);
            foreach (KeyValuePair<int, List<double[]>> shape in Shapes)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    foreach (double[] part in shape.Value)
                    {
                        PointF[] points = new PointF[part.Length / 2];
                        for (int i = 0; i < points.Length; i++)
                            points[i] = toScreen(part[i * 2], part[i * 2 + 1]);
                        float size = style.PointSize * e.ScaleX;
                        if (shape.Key == 1 && points.Length > 0)
                            path.AddEllipse(points[0].X - size / 2, points[0].Y - size / 2, size, size);
                        else if (shape.Key == 5 && points.Length > 2)
                            path.AddPolygon(points);
                        else if (points.Length > 1)
                        {
                            path.StartFigure();
                            path.AddLines(points);
                        }
                    }
                    if (shape.Key != 3)
                        e.Graphics.FillPath(brush, path);
                    e.Graphics.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// Initializes an empty layer.
        /// </summary>
        public MapLayer()
        {
            BaseName = "Layer";
            Flags &= ~(Flags.CanMove | Flags.CanResize | Flags.CanGroup | Flags.CanDraw | Flags.CanWriteBounds);
        }
    }
}
