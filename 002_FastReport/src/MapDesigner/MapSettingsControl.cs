/*
 * Edits a map object's Mercator flag and the settings of its color scale. Assigning Map copies the
 * model's values into the controls while init is raised, so the CheckedChanged and ColorSelected
 * handlers skip writing them back. After that, each user edit writes straight to Map or
 * Map.ColorScale and raises SettingsChanged. The eight dock buttons map to ScaleDock values
 * through their Tag: ApplyResources stores array indices 0 to 7, which ScaleDockControl and
 * B_Click read back as int. Map must be assigned before any handler runs, because every handler
 * dereferences it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Controls;
using FastReport.Utils;
using FastReport.Map;
using BorderDialogs;
using FillDialogs;

namespace MapDesigner
{
    internal partial class MapSettingsControl : UserControl
    {
        #region Fields

        private MapObject map;
        /// <summary>
        /// True only while UpdateControls copies model values into controls; guarded handlers
        /// return early so these programmatic changes are not written back or reported.
        /// </summary>
        private bool init;
        /// <summary>
        /// Backing delegate for SettingsChanged; OnChanged invokes it.
        /// </summary>
        private EventHandler changed;

        #endregion Fields

        #region Events

        public event EventHandler SettingsChanged
        {
            add { changed += value; }
            remove { changed -= value; }
        }

        /// <summary>
        /// Raises SettingsChanged with empty arguments, or does nothing when there are no
        /// subscribers.
        /// </summary>
        private void OnChanged()
        {
            if (changed != null)
                changed(this, EventArgs.Empty);
        }

        #endregion Events

        #region Properties

        public MapObject Map
        {
            get { return map; }
            set 
            { 
                // Refreshes every control at once. A null value makes UpdateControls throw on its
                // first read of Map.
                map = value;
                UpdateControls();
            }
        }

        #endregion

        #region Constructors

        public MapSettingsControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent because it replaces the designer's Tag values with
            // the int indices that the dock code unboxes.
            ApplyResources();
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// The init flag is cleared only at the end, so an exception partway through leaves the
        /// guarded handlers disabled.
        /// </summary>
        private void UpdateControls()
        {
            init = true;
            cbMerc.Checked = Map.MercatorProjection;

            ColorScale scale = Map.ColorScale;

            // set general props
            cbScale.Checked = scale.Visible;
            cbNoData.Checked = scale.HideIfNoData;
            ScaleDockControl(scale);

            // set title props
            tbTitleText.Text = scale.TitleText;
            bTitleFont.Text = Converter.ToString(scale.TitleFont);
            ccbTitleColor.Color = scale.TitleColor;

            // set labels
            bFont.Text = Converter.ToString(scale.Font);
            ccbTextColor.Color = scale.TextColor;
            ccbBorderColor.Color = scale.BorderColor;

            // labels format
            tbFormat.Text = scale.Format;
            tbLabel.Text = scale.NoDataText;
            init = false;
        }

        // set dock buttons
        private void ScaleDockControl(ColorScale scale)
        {
            // The index of each button is its ScaleDock value and must match the array in
            // ApplyResources. For example, a dock that casts to 3 turns bLeft (index 3) orange and
            // every other button ButtonFace.
            Button[] bList = { bTL, bRight, bBottom, bLeft, bBR, bTop, bTR, bBL };

            int dock = (int)scale.Dock;
            for (int i = 0; i < bList.Length; i++)
                bList[i].BackColor = (dock == (int)bList[i].Tag ? Color.Orange : SystemColors.ButtonFace);
        }

        #endregion Private Methods

        #region Public Methods

        private void ApplyResources()
        {
            MyRes res = null;
            // res1 holds the shared captions, while res is reassigned per section for the
            // map-specific strings.
            MyRes res1 = new MyRes("ComponentsCommon,Missing");
            res = new MyRes("Object,Map3,ColorScaleEditor");

            // Grid
            pageGrid.Text = res.Get("");
            cbMerc.Text = res.Get("MercatorProjection");

            // ColorScale
            res = new MyRes("Forms,MapEditor,ColorScale");
            pageColorScale.Text = res.Get("");
            cbScale.Text = res1.Get("Show");
            cbNoData.Text = res.Get("HideIfNoData");

            // general
            pageGeneral.Text = res.Get("General");
            bLabelFill.Text = res.Get("Border");
            bFillColor.Text = res.Get("Fill");

            tbDockTS.Text = res1.Get("Dock");

            // Gives each button its index as a boxed int: bTL becomes 0 and bBL becomes 7. This
            // overwrites any designer value, so the unboxing cast in B_Click and ScaleDockControl
            // succeeds.
            Button[] bList = { bTL, bRight, bBottom, bLeft, bBR, bTop, bTR, bBL };
            for (int i = 0; i < bList.Length; i++)
                bList[i].Tag = i;

            // Title
            pageTitle.Text = res.Get("Title");
            lTitleText.Text = res1.Get("Text");
            lTitleFont.Text = res1.Get("Font");
            lTitleColor.Text = res1.Get("Color");

            // Labels
            pageLabels.Text = res.Get("Labels");
            lFont.Text = res1.Get("Font");
            lTextColor.Text = res1.Get("Color");
            lBorderColor.Text = res1.Get("BorderColor");
            lFormat.Text = res1.Get("Format");
            lLabel.Text = res.Get("NoDataText");
        }

        public void LoadButtonImages()
        {
            bLabelFill.Image = UIUtils.GetImage(this, 36);
            bFillColor.Image = UIUtils.GetImage(this, 38);
            bTitleFont.Image = UIUtils.GetImage(this, 59);
            bFont.Image = UIUtils.GetImage(this, 59);
        }

        /// <summary>
        /// Runs with init false, so unchecking a checked box fires CbMerc_CheckedChanged, which
        /// clears Map.MercatorProjection and raises SettingsChanged.
        /// </summary>
        internal void SetMercatorEnabled(bool value)
        {
            cbMerc.Checked = false;
            cbMerc.Enabled = value;
        }
        #endregion Public Methods

        #region Event Handlers

        private void CbMerc_CheckedChanged(object sender, EventArgs e)
        {
            if (init)
                return;
            Map.MercatorProjection = cbMerc.Checked;
            OnChanged();
        }

        private void CbLegend_CheckedChanged(object sender, EventArgs e)
        {
            if (init)
                return;
            Map.ColorScale.Visible = cbScale.Checked;
            OnChanged();
        }

        private void CbLabel_CheckedChanged(object sender, EventArgs e)
        {
            if (init)
                return;
            Map.ColorScale.HideIfNoData = cbNoData.Checked;
            OnChanged();
        }

        /// <summary>
        /// Wired to the button captioned Border. The dialog starts from the current border and
        /// writes back only on OK, but SettingsChanged is raised either way.
        /// </summary>
        private void BLabelBorder_Click(object sender, EventArgs e)
        {
            using (BorderDialog dlg = new BorderDialog())
            {
                dlg.Border = Map.ColorScale.Border;
                if (dlg.ShowDialog() == DialogResult.OK)
                    Map.ColorScale.Border = dlg.Border;
            }
            OnChanged();
        }

        /// <summary>
        /// Wired to the button captioned Fill; writes back on OK only, and raises SettingsChanged
        /// regardless.
        /// </summary>
        private void BLabelFill_Click(object sender, EventArgs e)
        {
            using (FillDialog dlg = new FillDialog())
            {
                dlg.Fill = Map.ColorScale.Fill;
                if (dlg.ShowDialog() == DialogResult.OK)
                    Map.ColorScale.Fill = dlg.Fill;
            }
            OnChanged();
        }

        /// <summary>
        /// Unboxes the clicked button's Tag into a ScaleDock. For example, bTop (index 5) sets Dock
        /// to (ScaleDock)5; the repaint then highlights only that button.
        /// </summary>
        private void B_Click(object sender, EventArgs e)
        {
            // dock
            int dock = (int)((sender as Button).Tag);
            Map.ColorScale.Dock = (ScaleDock)dock;

            ScaleDockControl(Map.ColorScale);
            OnChanged();
        }

        /// <summary>
        /// Commits on Leave rather than per keystroke, so the model sees the text once focus moves;
        /// SettingsChanged fires even if the text is unchanged.
        /// </summary>
        private void TbTitleText_Leave(object sender, EventArgs e)
        {
            Map.ColorScale.TitleText = tbTitleText.Text;
            OnChanged();
        }

        /// <summary>
        /// Also refreshes the button's font caption itself, because UpdateControls is not rerun
        /// after the dialog.
        /// </summary>
        private void TbTileFont_Click(object sender, EventArgs e)
        {
            using (FontDialog dlg = new FontDialog())
            {
                dlg.Font = Map.ColorScale.TitleFont;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Map.ColorScale.TitleFont = dlg.Font;
                    bTitleFont.Text = Converter.ToString(dlg.Font);
                }
            }
            OnChanged();
        }
        

        /// <summary>
        /// Wired to the title color box, so it sets TitleColor rather than the label text color.
        /// </summary>
        private void CbTextColor_ColorSelected(object sender, EventArgs e)
        {
            if (init)
                return;
            Map.ColorScale.TitleColor = ccbTitleColor.Color;
            OnChanged();
        }

        private void TbLabelFont_Click(object sender, EventArgs e)
        {
            using (FontDialog dlg = new FontDialog())
            {
                dlg.Font = Map.ColorScale.Font;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Map.ColorScale.Font = dlg.Font;
                    bFont.Text = Converter.ToString(dlg.Font);
                }
            }
            OnChanged();
        }

        /// <summary>
        /// Wired to the label color box and sets the scale's TextColor.
        /// </summary>
        private void CbLabelColor_ColorSelected(object sender, EventArgs e)
        {
            if (init)
                return;
            Map.ColorScale.TextColor = ccbTextColor.Color;
            OnChanged();
        }

        private void CbBorderColor_ColorSelected(object sender, EventArgs e)
        {
            if (init)
                return;
            Map.ColorScale.BorderColor = ccbBorderColor.Color;
            OnChanged();
        }
        private void TbFormat_Leave(object sender, EventArgs e)
        {
            Map.ColorScale.Format = tbFormat.Text;
            OnChanged();
        }

        /// <summary>
        /// Copies the text of the box captioned NoDataText into the scale's NoDataText when focus
        /// leaves it.
        /// </summary>
        private void TbLabel_Leave(object sender, EventArgs e)
        {
            Map.ColorScale.NoDataText = tbLabel.Text;
            OnChanged();
        }

        #endregion Event Handlers
    }
}
