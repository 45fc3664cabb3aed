using System.Drawing;
using System.Windows.Forms;
using FastReport.Forms;
using FastReport.Map;
using FastReport.Utils;
using MapDesigner;
using MapDialogs;

namespace MapLayerEditor
{
    /// <summary>
    /// The map editor: the map's layers (added from a shapefile or application data, or removed) and its settings.
    /// </summary>
    internal class MapLayersDialog : BaseDialogForm
    {
        private readonly MapObject map;
        private readonly ListBox lbLayers = new ListBox();
        private readonly Button btnAdd = new Button();
        private readonly Button btnRemove = new Button();
        private readonly MapSettingsControl settings = new MapSettingsControl();

        /// <summary>
        /// Enables the map settings that need a geographic map (off for shapes in plain coordinates).
        /// </summary>
        public void SetMapEditorEnabled(bool value)
        {
            settings.SetMercatorEnabled(value);
        }

        private void UpdateLayers()
        {
            lbLayers.Items.Clear();
            foreach (MapLayer layer in map.Layers)
                lbLayers.Items.Add(string.IsNullOrEmpty(layer.Shapefile) ? layer.SpatialSource.ToString() : System.IO.Path.GetFileName(layer.Shapefile));
        }

        private void BtnAdd_Click(object sender, System.EventArgs e)
        {
            using (MapSourceDialog dialog = new MapSourceDialog())
            {
                dialog.Map = map;
                dialog.Tag = this;
                dialog.ShowDialog();
            }
            UpdateLayers();
        }

        private void BtnRemove_Click(object sender, System.EventArgs e)
        {
            if (lbLayers.SelectedIndex < 0)
                return;
            map.Layers.RemoveAt(lbLayers.SelectedIndex);
            UpdateLayers();
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Forms,MapEditor");
            Text = res.Get("");
            btnAdd.Text = res.Get("AddLayer");
            btnRemove.Text = res.Get("RemoveLayer");
        }

        /// <summary>
        /// Creates the editor of the map.
        /// </summary>
        public MapLayersDialog(MapObject map)
        {
            this.map = map;
            lbLayers.SetBounds(12, 12, 180, 250);
            btnAdd.SetBounds(12, 268, 87, 23);
            btnRemove.SetBounds(105, 268, 87, 23);
            btnAdd.Click += BtnAdd_Click;
            btnRemove.Click += BtnRemove_Click;
            settings.Location = new Point(200, 12);
            settings.Map = map;
            settings.LoadButtonImages();
            Controls.AddRange(new Control[] { lbLayers, btnAdd, btnRemove, settings });
            ClientSize = new Size(settings.Right + 12, System.Math.Max(settings.Bottom, btnAdd.Bottom) + 45);
            btnOk.Location = new Point(ClientSize.Width - 168, ClientSize.Height - 35);
            btnCancel.Location = new Point(ClientSize.Width - 87, ClientSize.Height - 35);
            UpdateLayers();
            Localize();
        }
    }
}
