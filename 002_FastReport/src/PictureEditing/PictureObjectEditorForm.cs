/*
 * A dialog that lets the user choose where a PictureObject gets its image: an embedded image, a
 * data column, a file path or a web URL, each on its own page. The constructor builds and
 * localizes the controls, then Init opens the page matching the picture's current source and fills
 * in its field. Load, paste, clear and crop all go through SetImage, which shows the embedded
 * image and its size. When the form closes, Done writes the active page's choice back to the
 * picture, but only if the dialog ended with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FastReport;
using FastReport.Forms;
using FastReport.Utils;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using FastReport.Controls;
using ImagePreview;

namespace PictureEditing
{
    internal partial class PictureObjectEditorForm : BaseDialogForm
    {
        /// <summary>
        /// The object being edited: Init reads its current source and Done overwrites it.
        /// </summary>
        private PictureObject picture;
        private IContainer components;

        #region Private Methods

        /// <summary>
        /// The image is centered at its own size only when it is smaller than the box in both
        /// dimensions; otherwise it is zoomed. For example, 50x40 in a 200x150 box is centered and
        /// shows "50 x 40", while 300x40 is zoomed because its width is not smaller.
        /// </summary>
        private void SetImage(Image image)
        {
            pictureBox.Image = image;
            if (image != null)
            {
                if (image.Width < pictureBox.Width && image.Height < pictureBox.Height)
                    pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                else
                    pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                lblSize.Text = image.Width + " x " + image.Height;
            }
            else
                lblSize.Text = "";
        }

        /// <summary>
        /// Cancelling the dialog leaves the current image unchanged.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Res.Get("Misc16,Picture");
                if (dialog.ShowDialog() == DialogResult.OK)
                    SetImage(Image.FromFile(dialog.FileName));
            }
        }

        /// <summary>
        /// Does nothing when the clipboard holds no image.
        /// </summary>
        private void btnPaste_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsImage())
                SetImage(Clipboard.GetImage());
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            SetImage(null);
        }

        /// <summary>
        /// Only the path is stored here; no image is loaded, since the file page keeps a location
        /// rather than the image itself.
        /// </summary>
        private void tbFile_ButtonClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Res.Get("Misc16,Picture");
                if (dialog.ShowDialog() == DialogResult.OK)
                    tbFile.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// The preview form starts from the current image, which is replaced only if the user
        /// confirms with OK.
        /// </summary>
        private void btnCrop_Click(object sender, EventArgs e)
        {
            if (pictureBox.Image != null)
            {
                using (ImagePreviewForm form = new ImagePreviewForm(pictureBox.Image))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                        SetImage(form.Image);
                }
            }
        }

        /// <summary>
        /// Runs on every close; Done itself decides whether anything is saved.
        /// </summary>
        private void PictureObjectEditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Done();
        }

        private void Init()
        {
            ProfessionalColorTable colorTable = new ProfessionalColorTable();
            colorTable.UseSystemColors = true;
            toolStrip.Renderer = new ToolStripProfessionalRenderer(colorTable);

            // Clears the size label so that pages other than the embedded one start with no image
            // shown.
            SetImage(null);
            // The order of these checks decides which page wins if more than one test is true.
            if (picture.IsDataColumn)
                pageControl.ActivePageIndex = 1;
            else if (picture.IsFileLocation)
            {
                pageControl.ActivePageIndex = 2;
                tbFile.Text = picture.ImageLocation;
            }
            else if (picture.IsWebLocation)
            {
                pageControl.ActivePageIndex = 3;
                tbUrl.Text = picture.ImageLocation;
            }
            else
            {
                pageControl.ActivePageIndex = 0;
                SetImage(picture.Image);
            }
            // The tree is filled and preselected whatever page is active, so switching to the data
            // column page later still shows the current column.
            tvData.CreateNodes(picture.Report.Dictionary);
            tvData.SelectedItem = picture.DataColumn;
        }

        private void Done()
        {
            if (DialogResult == DialogResult.OK)
            {
                // All three sources are cleared first so that only the one from the active page
                // stays set; any page index outside 0 to 3 leaves them all cleared.
                picture.Image = null;
                picture.DataColumn = "";
                picture.ImageLocation = "";
                switch (pageControl.ActivePageIndex)
                {
                    case 0:
                        picture.Image = pictureBox.Image;
                        break;

                    case 1:
                        picture.DataColumn = tvData.SelectedItem;
                        break;

                    case 2:
                        picture.ImageLocation = tbFile.Text;
                        break;
                    case 3:
                        picture.ImageLocation = tbUrl.Text;
                        break;
                }
            }
        }

        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Forms,Picture");
            Text = res.Get("");
            pnImage.Text = res.Get("Image");
            btnLoad.Text = res.Get("Load");
            btnPaste.Text = res.Get("Paste");
            btnClear.Text = res.Get("Clear");
            btnCrop.Text = res.Get("Crop");
            pnDataColumn.Text = res.Get("DataColumn");
            pnFile.Text = res.Get("File");
            pnWeb.Text = res.Get("Web");
            lblFileName.Text = res.Get("FileName");
            lblHint.Text = res.Get("FileNameHint");
            lblUrl.Text = res.Get("WebURL");
        }

        /// <summary>
        /// Re-applies images and sizes for the current DPI; the 372x25 tool strip size is in
        /// logical units and is converted to device pixels.
        /// </summary>
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            tvData.ImageList = GetImages();

            // Keeps the hint aligned with and as wide as the file name box.
            lblHint.Left = tbFile.Left;
            lblHint.Width = tbFile.Width;

            toolStrip.Size = UIUtils.LogicalToDevice(this, new Size(372, 25));
            toolStrip.Font = Font;

            tbFile.Image = GetImage(1);
            btnLoad.Image = GetImage(1);
            btnPaste.Image = GetImage(7);
            btnClear.Image = GetImage(82);
            btnCrop.Image = GetImage(198);
        }
        #endregion

        public PictureObjectEditorForm(PictureObject picture)
        {
            this.picture = picture;
            // The controls must exist before Localize and Init touch them.
            InitializeComponent();
            Localize();
            Init();

            UIUtils.CheckRTL(this);
            UpdateDpiDependencies();
        }

        protected override void Dispose(bool disposing)
        {
            if 
            (
                disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
