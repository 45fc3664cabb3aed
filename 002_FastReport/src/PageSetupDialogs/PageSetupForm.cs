/*
 * Drives a Windows Forms dialog that edits a report page's paper size, orientation, margins,
 * printer paper sources, columns, duplex mode, watermark and size flags. Assigning Page copies the
 * page's values into the controls through LoadPage, which reads the PrinterSettings instance
 * created in the constructor, so Page has to be set after construction and before the dialog is
 * shown. While the dialog is open, event handlers keep paper size, orientation, margins and column
 * layout consistent with each other. The shared inLoaded flag stops those handlers from reacting
 * to changes the code makes itself. The page is written to only in FormClosed, and only when the
 * dialog result is OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using FastReport;
using FastReport.Utils;
using FastReport.Forms;
using System.Drawing.Printing;
using WatermarkDialogs;

namespace PageSetupDialogs
{
    partial class PageSetupForm : BaseDialogForm
    {
        #region Private Fields

        /// <summary>
        /// Supplies the lists of paper sizes and paper sources; the combo boxes are filled in the
        /// same order as these lists, so combo indexes map straight back to list entries when the
        /// form closes.
        /// </summary>
        private PrinterSettings printerSettings;
        /// <summary>
        /// Page being edited; read by LoadPage and written only on an OK close.
        /// </summary>
        private ReportPage page;
        /// <summary>
        /// Guard flag: while true, the change handlers return early so that programmatic updates to
        /// text boxes and combos do not cascade into other fields.
        /// </summary>
        private bool inLoaded;
        /// <summary>
        /// Working copy of the page watermark; the watermark editor works on this copy, and it is
        /// assigned to the page only on an OK close, so a cancelled dialog leaves the page's own
        /// watermark object untouched.
        /// </summary>
        private Watermark newWatermark;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the page
        /// </summary>
        public ReportPage Page
        {
            // The value must not be null, because its Watermark is cloned straight away; LoadPage
            // then fills every control from this page.
            set
            {
                page = value;
                newWatermark = page.Watermark.Clone();
                LoadPage();
            }
            get { return page; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Treats two lengths as equal when they differ by less than 2, which absorbs rounding from
        /// converting printer sizes stored in hundredths of an inch.
        /// </summary>
        private bool FloatClose(float a, float b)
        {
            return Math.Abs(a - b) < 2;
        }

        /// <summary>
        /// Printer sizes are in hundredths of an inch and are converted to millimetres before
        /// comparing; the sizes match in either orientation. For example 827 x 1169 becomes about
        /// 210.06 x 296.93, which matches a 210 x 297 page and also a 297 x 210 one. A kind of 0
        /// skips the RawKind check, so only the dimensions must match.
        /// </summary>
        private bool CompareSize(PaperSize size, float w, float h, int kind)
        {
            float w1 = size.Width / 100f * 25.4f;
            float h1 = size.Height / 100f * 25.4f;
            bool b = (FloatClose(w1, w) && FloatClose(h1, h)) ||
              (FloatClose(w1, h) && FloatClose(h1, w));

            if (kind == 0)
            {
                return b;
            }

            // With a non-zero kind, the printer's RawKind must also equal it, so two papers of the
            // same size but different kinds can be told apart.
            return b && size.RawKind == kind;
        }

        /// <summary>
        /// Exchanges the two values in place; used to turn portrait dimensions into landscape ones.
        /// </summary>
        private void Swap(ref float a, ref float b)
        {
            float c = a;
            a = b;
            b = c;
        }

        /// <summary>
        /// Fills every control from the page in one pass with inLoaded set, so the
        /// SelectedIndexChanged and TextChanged events raised along the way do nothing. Combo items
        /// are appended without clearing, so each call adds another full set.
        /// </summary>
        private void LoadPage()
        {
            inLoaded = true;
            // Captions for the Custom paper entry and the duplex entries come from this resource
            // section.
            MyRes res = new MyRes("Forms,PagePrint");

            // load available printer settings
            string oldPrinter = printerSettings.PrinterName;
            // Switches to the printer named in the report's print settings; if that name is not
            // valid the previous printer is restored, so the size and source lists always come
            // from a valid printer.
            printerSettings.PrinterName = Page.Report.PrintSettings.Printer;
            if (!printerSettings.IsValid)
                printerSettings.PrinterName = oldPrinter;

            // Index 0 is always the Custom entry, so paper size i in PaperSizes sits at combo
            // index i + 1; FormClosed relies on this offset.
            cbPaperSize.Items.Add(res.Get("Custom"));
            // Lists the printer's paper sizes by name, in PaperSizes order.
            foreach (PaperSize ps in printerSettings.PaperSizes)
            {
                cbPaperSize.Items.Add(ps.PaperName);
            }

            // select proper paper size
            if (page.RawPaperSize != 0)
            {
                // First pass: when the page stores a RawPaperSize, look for a printer size with
                // matching dimensions and the same kind.
                foreach (PaperSize ps in printerSettings.PaperSizes)
                {
                    // The SelectedIndex == -1 test keeps the first match; later matches in the
                    // loop are ignored.
                    if (cbPaperSize.SelectedIndex == -1 && CompareSize(ps, page.PaperWidth, page.PaperHeight, page.RawPaperSize))
                    {
                        // IndexOf finds the first item with this name, so when two sizes share a
                        // name the earlier one is selected.
                        cbPaperSize.SelectedIndex = cbPaperSize.Items.IndexOf(ps.PaperName);
                    }
                }
            }

            // Second pass, used when the page has no RawPaperSize or the first pass failed: match
            // on dimensions alone.
            if (cbPaperSize.SelectedIndex == -1)
            {
                foreach (PaperSize ps in printerSettings.PaperSizes)
                {
                    if (cbPaperSize.SelectedIndex == -1 && CompareSize(ps, page.PaperWidth, page.PaperHeight, 0))
                    {
                        cbPaperSize.SelectedIndex = cbPaperSize.Items.IndexOf(ps.PaperName);
                    }
                }
            }

            // Nothing matched, so fall back to index 0, the Custom entry; the width and height
            // boxes below still show the page's own values.
            if (cbPaperSize.SelectedIndex == -1 && cbPaperSize.Items.Count > 0)
                cbPaperSize.SelectedIndex = 0;

            // paper
            tbWidth.Text = Converter.ToString(page.PaperWidth, typeof(UnitDisplayFormat));
            // Lengths are shown through Converter with UnitDisplayFormat and read back the same
            // way in FormClosed and RecalcColumns, so both directions share one unit format.
            tbHeight.Text = Converter.ToString(page.PaperHeight, typeof(UnitDisplayFormat));
            rbPortrait.Checked = !page.Landscape;
            rbLandscape.Checked = page.Landscape;
            tbLeftMargin.Text = Converter.ToString(page.LeftMargin, typeof(UnitDisplayFormat));
            tbRightMargin.Text = Converter.ToString(page.RightMargin, typeof(UnitDisplayFormat));
            tbTopMargin.Text = Converter.ToString(page.TopMargin, typeof(UnitDisplayFormat));
            tbBottomMargin.Text = Converter.ToString(page.BottomMargin, typeof(UnitDisplayFormat));
            chMirror.Checked = page.MirrorMargins;

            // paper source
            int defaultSourceIndex = 0;
            // The three source combos get identical item lists in PaperSources order, which
            // FormClosed uses to map each selected index back to a source.
            foreach (PaperSource item in printerSettings.PaperSources)
            {
                cbFirst.Items.Add(item.SourceName);
                cbOther.Items.Add(item.SourceName);
                cbLast.Items.Add(item.SourceName);

                // Remembers the last automatic-feed source as the default for any combo whose
                // stored page source is not found.
                if (item.Kind == PaperSourceKind.AutomaticFeed)
                    defaultSourceIndex = cbFirst.Items.Count - 1;

                // Matching is on RawKind; if several sources share the stored value, the last one
                // in the list ends up selected.
                if (page.FirstPageSource == item.RawKind)
                    cbFirst.SelectedIndex = cbFirst.Items.Count - 1;

                if (page.OtherPagesSource == item.RawKind)
                    cbOther.SelectedIndex = cbOther.Items.Count - 1;

                if (page.LastPageSource == item.RawKind)
                    cbLast.SelectedIndex = cbLast.Items.Count - 1;
            }

            // Combos with no match fall back to the automatic-feed source, or to the first source
            // when the printer has none; a printer with no sources leaves all three empty.
            if (cbFirst.SelectedIndex == -1 && cbFirst.Items.Count > 0)
                cbFirst.SelectedIndex = defaultSourceIndex;

            if (cbOther.SelectedIndex == -1 && cbOther.Items.Count > 0)
                cbOther.SelectedIndex = defaultSourceIndex;

            if (cbLast.SelectedIndex == -1 && cbLast.Items.Count > 0)
                cbLast.SelectedIndex = defaultSourceIndex;

            // columns
            nColumns.Value = page.Columns.Count;
            // nColumns has a minimum of 1 and the NumericUpDown default maximum of 100, so
            // Columns.Count must lie in that range for the Value assignment above to be accepted.
            tbColWidth.Text = Converter.ToString(page.Columns.Width, typeof(UnitDisplayFormat));
            string s = "";
            // Positions are joined with a trailing semicolon, for example two columns at 0 and 95
            // become "0;95;"; FormClosed splits on semicolons and drops the empty last piece.
            foreach (float f in page.Columns.Positions)
            {
                s += Converter.ToString(f, typeof(UnitDisplayFormat)) + ";";
            }
            tbColPositions.Text = s;

            // The four entries line up with the Duplex enumeration: Simplex, Vertical and
            // Horizontal have the values 1, 2 and 3, which equal their combo indexes.
            cbDuplex.Items.Add(res.Get("Default"));
            cbDuplex.Items.Add(res.Get("Simplex"));
            cbDuplex.Items.Add(res.Get("Vertical"));
            cbDuplex.Items.Add(res.Get("Horizontal"));
            // Default has the value -1 and so cannot serve as an index; it is mapped to entry 0
            // instead. For example Vertical (2) selects index 2.
            cbDuplex.SelectedIndex = page.Duplex == Duplex.Default ? 0 : (int)page.Duplex;

            chExtraWidth.Checked = page.ExtraDesignWidth;
            chUnlimitedWidth.Checked = page.UnlimitedWidth;
            chUnlimitedHeight.Checked = page.UnlimitedHeight;            
            // Cleared only after every control is filled, so the handlers stay silent for the
            // whole load.
            inLoaded = false;
        }

        /// <summary>
        /// Spreads the printable width evenly across the column count and rewrites both the column
        /// width and the position list, replacing any values typed in those boxes.
        /// </summary>
        private void RecalcColumns()
        {
            // Reads the paper width box, not the height, so the result follows the current
            // orientation.
            float printWidth = (float)Converter.FromString(tbWidth.Text, typeof(UnitDisplayFormat));
            float leftMargin = (float)Converter.FromString(tbLeftMargin.Text, typeof(UnitDisplayFormat));
            float rightMargin = (float)Converter.FromString(tbRightMargin.Text, typeof(UnitDisplayFormat));
            // Worked example: width 210, left and right margins 10 each, 2 columns gives (210 - 10
            // - 10) / 2 = 95.
            float width = (printWidth - leftMargin - rightMargin) / (float)nColumns.Value;
            tbColWidth.Text = Converter.ToString(width, typeof(UnitDisplayFormat));
            string s = "";
            // Column i starts at i * width, so the example above yields "0;95;".
            for (int i = 0; i < nColumns.Value; i++)
            {
                float f = i * width;
                s += Converter.ToString(f, typeof(UnitDisplayFormat)) + ";";
            }
            tbColPositions.Text = s;
        }
        #endregion

        #region Events Handlers

        /// <summary>
        /// Applies a printer paper size to the width and height boxes when the user picks one from
        /// the list.
        /// </summary>
        private void cbPaperSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped during loading and for the Custom entry, which has no fixed dimensions; this
            // also stops tbWidth_TextChanged, which selects Custom, from triggering this handler
            // in turn.
            if (inLoaded || cbPaperSize.SelectedIndex == 0)
                return;

            // Takes the first printer size whose name equals the selected text.
            foreach (PaperSize ps in printerSettings.PaperSizes)
            {
                if (ps.PaperName == (string)cbPaperSize.SelectedItem)
                {
                    // Converts hundredths of an inch to millimetres, for example 850 becomes
                    // 215.9.
                    float printWidth = ps.Width / 100f * 25.4f;
                    float printHeight = ps.Height / 100f * 25.4f;
                    // A4 is forced to exactly 210 x 297, since the converted values come out as
                    // about 210.06 x 296.93.
                    if (ps.Kind == PaperKind.A4)
                    {
                        printWidth = 210;
                        printHeight = 297;
                    }

                    // The printer size is portrait, so it is turned when landscape is selected.
                    if (rbLandscape.Checked)
                        Swap(ref printWidth, ref printHeight);

                    // change the editboxes
                    inLoaded = true;
                    // The width and height boxes are written with inLoaded set, so
                    // tbWidth_TextChanged does not reset the selection back to Custom; the columns
                    // are recalculated here directly instead.
                    tbWidth.Text = Converter.ToString(printWidth, typeof(UnitDisplayFormat));
                    tbHeight.Text = Converter.ToString(printHeight, typeof(UnitDisplayFormat));
                    RecalcColumns();
                    inLoaded = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Handles both radio buttons; switching orientation raises CheckedChanged on both of them,
        /// and only the one that became checked goes on, so the swap happens once per switch.
        /// </summary>
        private void Orientation_Changed(object sender, EventArgs e)
        {
            if (inLoaded || !(sender as RadioButton).Checked)
                return;

            // swap width/height
            string leftMargin = tbLeftMargin.Text;
            // All current texts are captured first, because the boxes are overwritten one by one
            // below.
            string rightMargin = tbRightMargin.Text;
            string topMargin = tbTopMargin.Text;
            string bottomMargin = tbBottomMargin.Text;
            string prWidth = tbWidth.Text;
            string prHeight = tbHeight.Text;

            // Set so that the width, height and margin TextChanged handlers neither select Custom
            // nor recalculate columns for each single assignment.
            inLoaded = true;          
            tbWidth.Text = prHeight;
            tbHeight.Text = prWidth;

            // Margins are rotated together with the page. Going to landscape: left gets top, right
            // gets bottom, top gets right and bottom gets left.
            if (rbLandscape.Checked)
            {
                tbLeftMargin.Text = topMargin;
                tbRightMargin.Text = bottomMargin;
                tbTopMargin.Text = rightMargin;
                tbBottomMargin.Text = leftMargin;
            }
            else
            {
                // The reverse rotation, so switching to landscape and back gives the original
                // margins again: left gets bottom, right gets top, top gets left and bottom gets
                // right.
                tbLeftMargin.Text = bottomMargin;
                tbRightMargin.Text = topMargin;
                tbTopMargin.Text = leftMargin;
                tbBottomMargin.Text = rightMargin;
            }

            inLoaded = false;
            // One recalculation after all boxes hold their new values, using the swapped width.
            RecalcColumns();
            // Repaints the preview so pnPage_Paint draws the icon for the new orientation.
            pnPage.Refresh();
        }

        /// <summary>
        /// Wired to both the width and the height box. A typed dimension no longer matches a
        /// printer paper, so the selection moves to Custom; the paper size handler returns for
        /// index 0.
        /// </summary>
        private void tbWidth_TextChanged(object sender, EventArgs e)
        {
            if (inLoaded)
                return;
            cbPaperSize.SelectedIndex = 0;
            RecalcColumns();
        }

        /// <summary>
        /// Wired to the four margin boxes; any margin edit redistributes the columns.
        /// </summary>
        private void PrintProperties_Changed(object sender, EventArgs e)
        {
            if (inLoaded)
                return;

            RecalcColumns();
        }

        /// <summary>
        /// Wired to the column count; each change rebuilds the width and positions from the current
        /// paper and margins.
        /// </summary>
        private void Columns_Changed(object sender, EventArgs e)
        {
            if (inLoaded)
                return;

            RecalcColumns();
        }

        /// <summary>
        /// Edits the working watermark copy in a modal editor; the copy is replaced only when the
        /// editor closes with OK.
        /// </summary>
        private void btnWatermark_Click(object sender, EventArgs e)
        {
            using (WatermarkEditorForm form = new WatermarkEditorForm())            
            {
                form.Watermark = newWatermark;
                // Called before ShowDialog so it affects the editor as it is shown.
                form.HideApplyToAllCheck();

                if (form.ShowDialog() == DialogResult.OK)
                    newWatermark = form.Watermark;
            }
        }

        /// <summary>
        /// Draws the orientation icon centred in the panel, for example a 32-pixel image in the
        /// 48-pixel panel is drawn at offset (48 - 32) / 2 = 8.
        /// </summary>
        private void pnPage_Paint(object sender, PaintEventArgs e)
        {
            // A new bitmap is obtained for every paint and disposed as soon as it has been drawn.
            using(Bitmap image = GetImage(rbPortrait.Checked ? "PrintPortrait.png" : "PrintLandscape.png"))
                e.Graphics.DrawImage(image, 
                    (pnPage.Width - image.Width) / 2, 
                    (pnPage.Height - image.Height) / 2);
        }

        /// <summary>
        /// Runs once the form is first displayed and sizes two controls from the tab pages' sizes
        /// at that time.
        /// </summary>
        private void PageSetupForm_Shown(object sender, EventArgs e)
        {
            // Stretches the position list down to 16 pixels above the bottom of its tab page.
            tbColPositions.Height = tabWatermark.Height - tbColPositions.Top - 16;
            // Gives the mirror check box the same gap on the right as on the left.
            chMirror.Width = tabOther.Width - chMirror.Left * 2;  
        }

        /// <summary>
        /// Commits the dialog to the page only for an OK result; any other close leaves the page
        /// unchanged.
        /// </summary>
        private void PageSetupForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Every length is parsed back with the same unit format used in LoadPage.
            if (DialogResult == DialogResult.OK)
            {
                // save changes to the page
                Page.Landscape = rbLandscape.Checked;
                Page.PaperWidth = (float)Converter.FromString(tbWidth.Text, typeof(UnitDisplayFormat));
                Page.PaperHeight = (float)Converter.FromString(tbHeight.Text, typeof(UnitDisplayFormat));
                // Index 0 (Custom) stores 0; any other index is one past its position in
                // PaperSizes because of the Custom entry. For example index 3 reads PaperSizes[2].
                Page.RawPaperSize = cbPaperSize.SelectedIndex == 0 ? 0 : printerSettings.PaperSizes[cbPaperSize.SelectedIndex - 1].RawKind;
                Page.LeftMargin = (float)Converter.FromString(tbLeftMargin.Text, typeof(UnitDisplayFormat));
                Page.RightMargin = (float)Converter.FromString(tbRightMargin.Text, typeof(UnitDisplayFormat));
                Page.TopMargin = (float)Converter.FromString(tbTopMargin.Text, typeof(UnitDisplayFormat));
                Page.BottomMargin = (float)Converter.FromString(tbBottomMargin.Text, typeof(UnitDisplayFormat));
                Page.MirrorMargins = chMirror.Checked;

                // Sources are written only when the printer listed some, since otherwise no index
                // could be mapped.
                if (cbFirst.Items.Count > 0)
                {
                    // All three combos share the same item order, so each selected index addresses
                    // PaperSources directly.
                    Page.FirstPageSource = printerSettings.PaperSources[cbFirst.SelectedIndex].RawKind;
                    Page.OtherPagesSource = printerSettings.PaperSources[cbOther.SelectedIndex].RawKind;
                    Page.LastPageSource = printerSettings.PaperSources[cbLast.SelectedIndex].RawKind;
                }

                // The column count, width and positions are stored as shown in the boxes,
                // including any values the user typed by hand.
                Page.Columns.Count = (int)nColumns.Value;
                Page.Columns.Width = (float)Converter.FromString(tbColWidth.Text, typeof(UnitDisplayFormat));
                // Line breaks are treated like semicolons, so positions may be typed one per line
                // or separated by semicolons.
                string[] positions = tbColPositions.Text.Replace("\n", ";").Split(';');
                // The old positions are cleared first, so the page ends up with only the parsed
                // list.
                Page.Columns.Positions.Clear();
                
                // Pieces that are empty or only whitespace, such as the one after a trailing
                // semicolon, are skipped.
                foreach (string s in positions)
                {
                    if (!string.IsNullOrEmpty(s.Trim()))
                        Page.Columns.Positions.Add((float)Converter.FromString(s, typeof(UnitDisplayFormat)));
                }

                // Reverses the LoadPage mapping: index 0 becomes -1, which is Duplex.Default, and
                // indexes 1 to 3 cast straight to Simplex, Vertical and Horizontal.
                Page.Duplex = (Duplex)(cbDuplex.SelectedIndex == 0 ? (int)-1 : cbDuplex.SelectedIndex);

                // Hands the working copy to the page, including any edits made in the watermark
                // editor.
                Page.Watermark = newWatermark;

                Page.ExtraDesignWidth = chExtraWidth.Checked;
                Page.UnlimitedWidth = chUnlimitedWidth.Checked;
                Page.UnlimitedHeight = chUnlimitedHeight.Checked;

                // Asks the report designer to refresh after the page has been updated.
                Page.Report.Designer.Refresh();
            }
        }
        #endregion

        #region Public Methods
        /// <inheritdoc/>
        public override void Localize()
        {
            // The base class localizes its own parts first; the captions below come from the same
            // resource section LoadPage uses.
            base.Localize();

            MyRes res = new MyRes("Forms,PagePrint");
            Text = res.Get("");
            tabPaper.Text = res.Get("Paper");
            tabColumns.Text = res.Get("Columns");
            tabOther.Text = res.Get("Other");
            tabWatermark.Text = res.Get("Watermark");
            tabProperties.Text = res.Get("Properties");
            lblPaperHeight.Text = res.Get("PaperHeight");
            lblPaperWidth.Text = res.Get("PaperWidth");
            gbOrientation.Text = res.Get("Orientation");
            rbPortrait.Text = res.Get("Portrait");
            rbLandscape.Text = res.Get("Landscape");
            lblLeftMargin.Text = res.Get("LeftMargin");
            lblRightMargin.Text = res.Get("RightMargin");
            lblTopMargin.Text = res.Get("TopMargin");
            lblBottomMargin.Text = res.Get("BottomMargin");
            chMirror.Text = res.Get("Mirror");
            lblFirst.Text = res.Get("First");
            lblOther.Text = res.Get("Other");
            lblLast.Text = res.Get("Last");
            lblColumns.Text = res.Get("Columns");
            lblColWidth.Text = res.Get("Width");
            lblColPositions.Text = res.Get("Positions");
            btnWatermark.Text = res.Get("Edit");
            lblDuplex.Text = res.Get("Duplex");
            chExtraWidth.Text = res.Get("ExtraDesignWidth");
            chUnlimitedWidth.Text = res.Get("UnlimitedWidth");
            chUnlimitedHeight.Text = res.Get("UnlimitedHeight");
        }
        #endregion

        /// <summary>
        /// Creates the controls, sets their captions, then prepares printer settings; Page is
        /// assigned afterwards by the caller, which triggers LoadPage.
        /// </summary>
        public PageSetupForm()
        {
            InitializeComponents();
            // Must come after InitializeComponents, because it sets the Text of controls that
            // method creates.
            Localize();

            // Must exist before Page is assigned, since LoadPage reads and changes it.
            printerSettings = new PrinterSettings();
            // Applied last, once every control exists.
            UIUtils.CheckRTL(this);
        }
    }
    #region Designer
    partial class PageSetupForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the component container when disposing from managed code, then lets the
            // base form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out all controls and wires their events; the handlers above depend on
        /// this wiring, for example both the width and height boxes feed tbWidth_TextChanged.
        /// </summary>
        private void InitializeComponents()
        {
            this.chMirror = new System.Windows.Forms.CheckBox();
            this.tbBottomMargin = new System.Windows.Forms.TextBox();
            this.lblBottomMargin = new System.Windows.Forms.Label();
            this.tbRightMargin = new System.Windows.Forms.TextBox();
            this.lblRightMargin = new System.Windows.Forms.Label();
            this.tbTopMargin = new System.Windows.Forms.TextBox();
            this.lblTopMargin = new System.Windows.Forms.Label();
            this.tbLeftMargin = new System.Windows.Forms.TextBox();
            this.lblLeftMargin = new System.Windows.Forms.Label();
            this.cbOther = new System.Windows.Forms.ComboBox();
            this.cbFirst = new System.Windows.Forms.ComboBox();
            this.cbLast = new System.Windows.Forms.ComboBox();
            this.lblOther = new System.Windows.Forms.Label();
            this.lblFirst = new System.Windows.Forms.Label();
            this.lblLast = new System.Windows.Forms.Label();
            this.pnPage = new System.Windows.Forms.Panel();
            this.rbLandscape = new System.Windows.Forms.RadioButton();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.tbHeight = new System.Windows.Forms.TextBox();
            this.tbWidth = new System.Windows.Forms.TextBox();
            this.lblPaperHeight = new System.Windows.Forms.Label();
            this.lblPaperWidth = new System.Windows.Forms.Label();
            this.cbPaperSize = new System.Windows.Forms.ComboBox();
            this.chExtraWidth = new System.Windows.Forms.CheckBox();
            this.btnWatermark = new System.Windows.Forms.Button();
            this.cbDuplex = new System.Windows.Forms.ComboBox();
            this.lblDuplex = new System.Windows.Forms.Label();
            this.tbColWidth = new System.Windows.Forms.TextBox();
            this.lblColWidth = new System.Windows.Forms.Label();
            this.tbColPositions = new System.Windows.Forms.TextBox();
            this.lblColPositions = new System.Windows.Forms.Label();
            this.nColumns = new System.Windows.Forms.NumericUpDown();
            this.lblColumns = new System.Windows.Forms.Label();
            this.tabControl = new FastReport.Controls.PageControl();
            this.tabPaper = new FastReport.Controls.PageControlPage();
            this.gbOrientation = new System.Windows.Forms.GroupBox();
            this.tabOther = new FastReport.Controls.PageControlPage();
            this.tabColumns = new FastReport.Controls.PageControlPage();
            this.tabWatermark = new FastReport.Controls.PageControlPage();
            this.tabProperties = new FastReport.Controls.PageControlPage();
            this.chUnlimitedHeight = new System.Windows.Forms.CheckBox();
            this.chUnlimitedWidth = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nColumns)).BeginInit();
            // Layout is suspended on the tab control, every page, the group box and the form while
            // controls are added, and resumed once at the end.
            this.tabControl.SuspendLayout();
            this.tabPaper.SuspendLayout();
            this.gbOrientation.SuspendLayout();
            this.tabOther.SuspendLayout();
            this.tabColumns.SuspendLayout();
            this.tabWatermark.SuspendLayout();
            this.tabProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(196, 224);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(276, 224);
            // 
            // chMirror
            // 
            this.chMirror.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            // The check box is later widened in PageSetupForm_Shown, so its size here is only the
            // starting value.
            this.chMirror.Location = new System.Drawing.Point(16, 136);
            this.chMirror.Name = "chMirror";
            this.chMirror.Size = new System.Drawing.Size(180, 44);
            this.chMirror.TabIndex = 8;
            this.chMirror.Text = "Mirror";
            this.chMirror.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chMirror.UseVisualStyleBackColor = true;
            // 
            // tbBottomMargin
            // 
            this.tbBottomMargin.Location = new System.Drawing.Point(116, 88);
            this.tbBottomMargin.Name = "tbBottomMargin";
            this.tbBottomMargin.Size = new System.Drawing.Size(80, 20);
            this.tbBottomMargin.TabIndex = 7;
            // All four margin boxes share PrintProperties_Changed, so editing any margin
            // recalculates the columns.
            this.tbBottomMargin.TextChanged += new System.EventHandler(this.PrintProperties_Changed);
            // 
            // lblBottomMargin
            // 
            this.lblBottomMargin.AutoSize = true;
            this.lblBottomMargin.Location = new System.Drawing.Point(16, 92);
            this.lblBottomMargin.Name = "lblBottomMargin";
            this.lblBottomMargin.Size = new System.Drawing.Size(41, 13);
            this.lblBottomMargin.TabIndex = 6;
            this.lblBottomMargin.Text = "Bottom";
            // 
            // tbRightMargin
            // 
            this.tbRightMargin.Location = new System.Drawing.Point(116, 64);
            this.tbRightMargin.Name = "tbRightMargin";
            this.tbRightMargin.Size = new System.Drawing.Size(80, 20);
            this.tbRightMargin.TabIndex = 5;
            this.tbRightMargin.TextChanged += new System.EventHandler(this.PrintProperties_Changed);
            // 
            // lblRightMargin
            // 
            this.lblRightMargin.AutoSize = true;
            this.lblRightMargin.Location = new System.Drawing.Point(16, 68);
            this.lblRightMargin.Name = "lblRightMargin";
            this.lblRightMargin.Size = new System.Drawing.Size(32, 13);
            this.lblRightMargin.TabIndex = 4;
            this.lblRightMargin.Text = "Right";
            // 
            // tbTopMargin
            // 
            this.tbTopMargin.Location = new System.Drawing.Point(116, 40);
            this.tbTopMargin.Name = "tbTopMargin";
            this.tbTopMargin.Size = new System.Drawing.Size(80, 20);
            this.tbTopMargin.TabIndex = 3;
            this.tbTopMargin.TextChanged += new System.EventHandler(this.PrintProperties_Changed);
            // 
            // lblTopMargin
            // 
            this.lblTopMargin.AutoSize = true;
            this.lblTopMargin.Location = new System.Drawing.Point(16, 44);
            this.lblTopMargin.Name = "lblTopMargin";
            this.lblTopMargin.Size = new System.Drawing.Size(25, 13);
            this.lblTopMargin.TabIndex = 2;
            this.lblTopMargin.Text = "Top";
            // 
            // tbLeftMargin
            // 
            this.tbLeftMargin.Location = new System.Drawing.Point(116, 16);
            this.tbLeftMargin.Name = "tbLeftMargin";
            this.tbLeftMargin.Size = new System.Drawing.Size(80, 20);
            this.tbLeftMargin.TabIndex = 1;
            this.tbLeftMargin.TextChanged += new System.EventHandler(this.PrintProperties_Changed);
            // 
            // lblLeftMargin
            // 
            this.lblLeftMargin.AutoSize = true;
            this.lblLeftMargin.Location = new System.Drawing.Point(16, 20);
            this.lblLeftMargin.Name = "lblLeftMargin";
            this.lblLeftMargin.Size = new System.Drawing.Size(26, 13);
            this.lblLeftMargin.TabIndex = 0;
            this.lblLeftMargin.Text = "Left";
            // 
            // cbOther
            // 
            this.cbOther.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // The four combos here and below use DropDownList, so the user can only pick listed
            // items and every selected index maps to a list entry.
            this.cbOther.FormattingEnabled = true;
            this.cbOther.Location = new System.Drawing.Point(16, 88);
            this.cbOther.Name = "cbOther";
            this.cbOther.Size = new System.Drawing.Size(180, 21);
            this.cbOther.TabIndex = 2;
            // 
            // cbFirst
            // 
            this.cbFirst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFirst.FormattingEnabled = true;
            this.cbFirst.Location = new System.Drawing.Point(16, 36);
            this.cbFirst.Name = "cbFirst";
            this.cbFirst.Size = new System.Drawing.Size(180, 21);
            this.cbFirst.TabIndex = 2;
            // 
            // cbLast
            // 
            this.cbLast.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLast.FormattingEnabled = true;
            this.cbLast.Location = new System.Drawing.Point(16, 140);
            this.cbLast.Name = "cbLast";
            this.cbLast.Size = new System.Drawing.Size(180, 21);
            this.cbLast.TabIndex = 2;
            // 
            // lblOther
            // 
            this.lblOther.AutoSize = true;
            this.lblOther.Location = new System.Drawing.Point(16, 68);
            this.lblOther.Name = "lblOther";
            this.lblOther.Size = new System.Drawing.Size(67, 13);
            this.lblOther.TabIndex = 1;
            this.lblOther.Text = "Other";
            // 
            // lblFirst
            // 
            this.lblFirst.AutoSize = true;
            this.lblFirst.Location = new System.Drawing.Point(16, 16);
            this.lblFirst.Name = "lblFirst";
            this.lblFirst.Size = new System.Drawing.Size(55, 13);
            this.lblFirst.TabIndex = 0;
            this.lblFirst.Text = "First/Single";
            // 
            // lblLast
            // 
            this.lblLast.AutoSize = true;
            this.lblLast.Location = new System.Drawing.Point(16, 120);
            this.lblLast.Name = "lblLast";
            this.lblLast.Size = new System.Drawing.Size(54, 13);
            this.lblLast.TabIndex = 0;
            this.lblLast.Text = "Last/Only";
            // 
            // pnPage
            // 
            this.pnPage.Location = new System.Drawing.Point(128, 16);
            this.pnPage.Name = "pnPage";
            this.pnPage.Size = new System.Drawing.Size(48, 48);
            this.pnPage.TabIndex = 1;
            // Painting is done in pnPage_Paint, which draws an image for the current orientation.
            this.pnPage.Paint += new System.Windows.Forms.PaintEventHandler(this.pnPage_Paint);
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new System.Drawing.Point(12, 44);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(76, 17);
            this.rbLandscape.TabIndex = 0;
            this.rbLandscape.TabStop = true;
            this.rbLandscape.Text = "Landscape";
            this.rbLandscape.UseVisualStyleBackColor = true;
            // Both radio buttons share Orientation_Changed, which ignores the button that was just
            // unchecked.
            this.rbLandscape.CheckedChanged += new System.EventHandler(this.Orientation_Changed);
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Location = new System.Drawing.Point(12, 20);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(61, 17);
            this.rbPortrait.TabIndex = 0;
            this.rbPortrait.TabStop = true;
            this.rbPortrait.Text = "Portrait";
            this.rbPortrait.UseVisualStyleBackColor = true;
            this.rbPortrait.CheckedChanged += new System.EventHandler(this.Orientation_Changed);
            // 
            // tbHeight
            // 
            this.tbHeight.Location = new System.Drawing.Point(116, 68);
            this.tbHeight.Name = "tbHeight";
            this.tbHeight.Size = new System.Drawing.Size(80, 20);
            this.tbHeight.TabIndex = 4;
            // The height box shares the width box's handler, so a change to either dimension
            // selects Custom.
            this.tbHeight.TextChanged += new System.EventHandler(this.tbWidth_TextChanged);
            // 
            // tbWidth
            // 
            this.tbWidth.Location = new System.Drawing.Point(116, 44);
            this.tbWidth.Name = "tbWidth";
            this.tbWidth.Size = new System.Drawing.Size(80, 20);
            this.tbWidth.TabIndex = 3;
            // Same handler as the height box above.
            this.tbWidth.TextChanged += new System.EventHandler(this.tbWidth_TextChanged);
            // 
            // lblPaperHeight
            // 
            this.lblPaperHeight.AutoSize = true;
            this.lblPaperHeight.Location = new System.Drawing.Point(16, 71);
            this.lblPaperHeight.Name = "lblPaperHeight";
            this.lblPaperHeight.Size = new System.Drawing.Size(38, 13);
            this.lblPaperHeight.TabIndex = 2;
            this.lblPaperHeight.Text = "Height";
            // 
            // lblPaperWidth
            // 
            this.lblPaperWidth.AutoSize = true;
            this.lblPaperWidth.Location = new System.Drawing.Point(16, 48);
            this.lblPaperWidth.Name = "lblPaperWidth";
            this.lblPaperWidth.Size = new System.Drawing.Size(35, 13);
            this.lblPaperWidth.TabIndex = 1;
            this.lblPaperWidth.Text = "Width";
            // 
            // cbPaperSize
            // 
            this.cbPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPaperSize.FormattingEnabled = true;
            this.cbPaperSize.Location = new System.Drawing.Point(16, 16);
            this.cbPaperSize.Name = "cbPaperSize";
            this.cbPaperSize.Size = new System.Drawing.Size(180, 21);
            this.cbPaperSize.TabIndex = 0;
            // Choosing an entry copies that paper's dimensions into the width and height boxes.
            this.cbPaperSize.SelectedIndexChanged += new System.EventHandler(this.cbPaperSize_SelectedIndexChanged);
            // 
            // chExtraWidth
            // 
            this.chExtraWidth.AutoSize = true;
            this.chExtraWidth.Location = new System.Drawing.Point(16, 122);
            this.chExtraWidth.Name = "chExtraWidth";
            this.chExtraWidth.Size = new System.Drawing.Size(115, 17);
            this.chExtraWidth.TabIndex = 4;
            this.chExtraWidth.Text = "Extra design width";
            this.chExtraWidth.UseVisualStyleBackColor = true;
            // 
            // btnWatermark
            // 
            this.btnWatermark.Location = new System.Drawing.Point(16, 68);
            this.btnWatermark.Name = "btnWatermark";
            this.btnWatermark.Size = new System.Drawing.Size(180, 23);
            this.btnWatermark.TabIndex = 3;
            this.btnWatermark.Text = "Edit";
            this.btnWatermark.UseVisualStyleBackColor = true;
            this.btnWatermark.Click += new System.EventHandler(this.btnWatermark_Click);
            // 
            // cbDuplex
            // 
            this.cbDuplex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDuplex.FormattingEnabled = true;
            this.cbDuplex.Location = new System.Drawing.Point(16, 36);
            this.cbDuplex.Name = "cbDuplex";
            this.cbDuplex.Size = new System.Drawing.Size(180, 21);
            this.cbDuplex.TabIndex = 1;
            // 
            // lblDuplex
            // 
            this.lblDuplex.AutoSize = true;
            this.lblDuplex.Location = new System.Drawing.Point(16, 16);
            this.lblDuplex.Name = "lblDuplex";
            this.lblDuplex.Size = new System.Drawing.Size(40, 13);
            this.lblDuplex.TabIndex = 0;
            this.lblDuplex.Text = "Duplex";
            // 
            // tbColWidth
            // 
            this.tbColWidth.Location = new System.Drawing.Point(116, 40);
            this.tbColWidth.Name = "tbColWidth";
            this.tbColWidth.Size = new System.Drawing.Size(80, 20);
            // The column width and position boxes have no change handlers; values typed into them
            // are read only when the form closes.
            this.tbColWidth.TabIndex = 5;
            // 
            // lblColWidth
            // 
            this.lblColWidth.AutoSize = true;
            this.lblColWidth.Location = new System.Drawing.Point(16, 44);
            this.lblColWidth.Name = "lblColWidth";
            this.lblColWidth.Size = new System.Drawing.Size(35, 13);
            this.lblColWidth.TabIndex = 4;
            this.lblColWidth.Text = "Width";
            // 
            // tbColPositions
            // 
            this.tbColPositions.AcceptsReturn = true;
            this.tbColPositions.Location = new System.Drawing.Point(116, 64);
            // Multiline with AcceptsReturn lets the positions be typed one per line; FormClosed
            // accepts line breaks as separators.
            this.tbColPositions.Multiline = true;
            this.tbColPositions.Name = "tbColPositions";
            this.tbColPositions.Size = new System.Drawing.Size(80, 116);
            this.tbColPositions.TabIndex = 3;
            // 
            // lblColPositions
            // 
            this.lblColPositions.AutoSize = true;
            this.lblColPositions.Location = new System.Drawing.Point(16, 68);
            this.lblColPositions.Name = "lblColPositions";
            this.lblColPositions.Size = new System.Drawing.Size(49, 13);
            this.lblColPositions.TabIndex = 2;
            this.lblColPositions.Text = "Positions";
            // 
            // nColumns
            // 
            this.nColumns.Location = new System.Drawing.Point(116, 16);
            // The decimal built from {1, 0, 0, 0} is 1, so the column count can never drop below
            // one and RecalcColumns never divides by zero.
            this.nColumns.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nColumns.Name = "nColumns";
            this.nColumns.Size = new System.Drawing.Size(80, 20);
            this.nColumns.TabIndex = 1;
            this.nColumns.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // Each change in the column count recalculates the column width and positions.
            this.nColumns.ValueChanged += new System.EventHandler(this.Columns_Changed);
            // 
            // lblColumns
            // 
            this.lblColumns.AutoSize = true;
            this.lblColumns.Location = new System.Drawing.Point(16, 20);
            this.lblColumns.Name = "lblColumns";
            this.lblColumns.Size = new System.Drawing.Size(36, 13);
            this.lblColumns.TabIndex = 0;
            this.lblColumns.Text = "Count";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPaper);
            this.tabControl.Controls.Add(this.tabOther);
            this.tabControl.Controls.Add(this.tabColumns);
            this.tabControl.Controls.Add(this.tabWatermark);
            this.tabControl.Controls.Add(this.tabProperties);
            this.tabControl.HighlightPageIndex = -1;
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectorWidth = 127;
            this.tabControl.Size = new System.Drawing.Size(340, 200);
            this.tabControl.TabIndex = 4;
            this.tabControl.Text = "tabControl";
            // 
            // tabPaper
            // 
            this.tabPaper.BackColor = System.Drawing.SystemColors.Window;
            // Holds the paper size list, the width and height boxes and the orientation group.
            this.tabPaper.Controls.Add(this.gbOrientation);
            this.tabPaper.Controls.Add(this.tbHeight);
            this.tabPaper.Controls.Add(this.tbWidth);
            this.tabPaper.Controls.Add(this.lblPaperHeight);
            this.tabPaper.Controls.Add(this.cbPaperSize);
            this.tabPaper.Controls.Add(this.lblPaperWidth);
            this.tabPaper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPaper.Location = new System.Drawing.Point(127, 1);
            this.tabPaper.Name = "tabPaper";
            this.tabPaper.Size = new System.Drawing.Size(212, 198);
            this.tabPaper.TabIndex = 0;
            this.tabPaper.Text = "Paper";
            // 
            // gbOrientation
            // 
            this.gbOrientation.Controls.Add(this.rbPortrait);
            this.gbOrientation.Controls.Add(this.pnPage);
            this.gbOrientation.Controls.Add(this.rbLandscape);
            this.gbOrientation.Location = new System.Drawing.Point(16, 110);
            this.gbOrientation.Name = "gbOrientation";
            this.gbOrientation.Size = new System.Drawing.Size(180, 72);
            this.gbOrientation.TabIndex = 5;
            this.gbOrientation.TabStop = false;
            this.gbOrientation.Text = "Orientation";
            // 
            // tabOther
            // 
            this.tabOther.BackColor = System.Drawing.SystemColors.Window;
            // Holds the four margin boxes, their labels and the mirror check box.
            this.tabOther.Controls.Add(this.chMirror);
            this.tabOther.Controls.Add(this.tbBottomMargin);
            this.tabOther.Controls.Add(this.lblLeftMargin);
            this.tabOther.Controls.Add(this.lblBottomMargin);
            this.tabOther.Controls.Add(this.tbLeftMargin);
            this.tabOther.Controls.Add(this.tbRightMargin);
            this.tabOther.Controls.Add(this.lblTopMargin);
            this.tabOther.Controls.Add(this.lblRightMargin);
            this.tabOther.Controls.Add(this.tbTopMargin);
            this.tabOther.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabOther.Location = new System.Drawing.Point(127, 1);
            this.tabOther.Name = "tabOther";
            this.tabOther.Size = new System.Drawing.Size(212, 198);
            this.tabOther.TabIndex = 1;
            this.tabOther.Text = "Other";
            // 
            // tabColumns
            // 
            this.tabColumns.BackColor = System.Drawing.SystemColors.Window;
            // Holds the first, other and last page source combos.
            this.tabColumns.Controls.Add(this.cbOther);
            this.tabColumns.Controls.Add(this.cbFirst);
            this.tabColumns.Controls.Add(this.cbLast);
            this.tabColumns.Controls.Add(this.lblOther);
            this.tabColumns.Controls.Add(this.lblFirst);
            this.tabColumns.Controls.Add(this.lblLast);
            this.tabColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabColumns.Location = new System.Drawing.Point(127, 1);
            this.tabColumns.Name = "tabColumns";
            this.tabColumns.Size = new System.Drawing.Size(212, 198);
            this.tabColumns.TabIndex = 2;
            this.tabColumns.Text = "Columns";
            // 
            // tabWatermark
            // 
            this.tabWatermark.BackColor = System.Drawing.SystemColors.Window;
            // Holds the column count, column width and column position boxes.
            this.tabWatermark.Controls.Add(this.tbColWidth);
            this.tabWatermark.Controls.Add(this.lblColWidth);
            this.tabWatermark.Controls.Add(this.lblColumns);
            this.tabWatermark.Controls.Add(this.tbColPositions);
            this.tabWatermark.Controls.Add(this.nColumns);
            this.tabWatermark.Controls.Add(this.lblColPositions);
            this.tabWatermark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabWatermark.Location = new System.Drawing.Point(127, 1);
            this.tabWatermark.Name = "tabWatermark";
            this.tabWatermark.Size = new System.Drawing.Size(212, 198);
            this.tabWatermark.TabIndex = 3;
            this.tabWatermark.Text = "Watermark";
            // 
            // tabProperties
            // 
            this.tabProperties.BackColor = System.Drawing.SystemColors.Window;
            // Holds the duplex combo, the watermark edit button and the three size check boxes.
            this.tabProperties.Controls.Add(this.chUnlimitedHeight);
            this.tabProperties.Controls.Add(this.chUnlimitedWidth);
            this.tabProperties.Controls.Add(this.chExtraWidth);
            this.tabProperties.Controls.Add(this.btnWatermark);
            this.tabProperties.Controls.Add(this.lblDuplex);
            this.tabProperties.Controls.Add(this.cbDuplex);
            this.tabProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabProperties.Location = new System.Drawing.Point(127, 1);
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.Size = new System.Drawing.Size(212, 198);
            this.tabProperties.TabIndex = 4;
            this.tabProperties.Text = "Properties";
            // 
            // chUnlimitedHeight
            // 
            this.chUnlimitedHeight.AutoSize = true;
            this.chUnlimitedHeight.Location = new System.Drawing.Point(16, 145);
            this.chUnlimitedHeight.Name = "chUnlimitedHeight";
            this.chUnlimitedHeight.Size = new System.Drawing.Size(102, 17);
            this.chUnlimitedHeight.TabIndex = 7;
            this.chUnlimitedHeight.Text = "Unlimited height";
            this.chUnlimitedHeight.UseVisualStyleBackColor = true;
            // 
            // chUnlimitedWidth
            // 
            this.chUnlimitedWidth.AutoSize = true;
            this.chUnlimitedWidth.Location = new System.Drawing.Point(16, 168);
            this.chUnlimitedWidth.Name = "chUnlimitedWidth";
            this.chUnlimitedWidth.Size = new System.Drawing.Size(98, 17);
            this.chUnlimitedWidth.TabIndex = 6;
            this.chUnlimitedWidth.Text = "Unlimited width";
            this.chUnlimitedWidth.UseVisualStyleBackColor = true;
            // 
            // PageSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            // Scales the layout by screen DPI, relative to the 96 DPI the sizes above are given
            // for.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(363, 258);
            this.Controls.Add(this.tabControl);
            this.Name = "PageSetupForm";
            this.Text = "Page";
            // FormClosed writes back the edited values, and Shown adjusts two control sizes once
            // the form is displayed.
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PageSetupForm_FormClosed);
            this.Shown += new System.EventHandler(this.PageSetupForm_Shown);
            // Each call moves a control to the front of the z-order, so after all three the tab
            // control is frontmost, followed by btnCancel and btnOk.
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.nColumns)).EndInit();
            // Layout is resumed for the tab control, its pages and the group box, with
            // PerformLayout applied to each page once its controls are in place.
            this.tabControl.ResumeLayout(false);
            this.tabPaper.ResumeLayout(false);
            this.tabPaper.PerformLayout();
            this.gbOrientation.ResumeLayout(false);
            this.gbOrientation.PerformLayout();
            this.tabOther.ResumeLayout(false);
            this.tabOther.PerformLayout();
            this.tabColumns.ResumeLayout(false);
            this.tabColumns.PerformLayout();
            this.tabWatermark.ResumeLayout(false);
            this.tabWatermark.PerformLayout();
            this.tabProperties.ResumeLayout(false);
            this.tabProperties.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Controls created in InitializeComponents; the handlers and LoadPage reach the dialog's
        /// state only through these fields.
        /// </summary>
        private System.Windows.Forms.CheckBox chMirror;
        private System.Windows.Forms.TextBox tbBottomMargin;
        private System.Windows.Forms.Label lblBottomMargin;
        private System.Windows.Forms.TextBox tbRightMargin;
        private System.Windows.Forms.Label lblRightMargin;
        private System.Windows.Forms.TextBox tbTopMargin;
        private System.Windows.Forms.Label lblTopMargin;
        private System.Windows.Forms.TextBox tbLeftMargin;
        private System.Windows.Forms.Label lblLeftMargin;
        private System.Windows.Forms.ComboBox cbOther;
        private System.Windows.Forms.ComboBox cbFirst;
        private System.Windows.Forms.Label lblFirst;
        private System.Windows.Forms.Label lblOther;
        private System.Windows.Forms.Label lblLast;
        private System.Windows.Forms.ComboBox cbLast;
        private System.Windows.Forms.RadioButton rbLandscape;
        private System.Windows.Forms.RadioButton rbPortrait;
        private System.Windows.Forms.TextBox tbHeight;
        private System.Windows.Forms.TextBox tbWidth;
        private System.Windows.Forms.Label lblPaperHeight;
        private System.Windows.Forms.Label lblPaperWidth;
        private System.Windows.Forms.ComboBox cbPaperSize;
        private System.Windows.Forms.CheckBox chExtraWidth;
        private System.Windows.Forms.TextBox tbColWidth;
        private System.Windows.Forms.Label lblColWidth;
        private System.Windows.Forms.TextBox tbColPositions;
        private System.Windows.Forms.Label lblColPositions;
        private System.Windows.Forms.NumericUpDown nColumns;
        private System.Windows.Forms.Label lblColumns;
        private System.Windows.Forms.Button btnWatermark;
        private System.Windows.Forms.ComboBox cbDuplex;
        private System.Windows.Forms.Label lblDuplex;

        /// <summary>
        /// The tab control and its five pages; the page names do not follow their contents, as the
        /// page sections in InitializeComponents show.
        /// </summary>
        private FastReport.Controls.PageControl tabControl;
        private FastReport.Controls.PageControlPage tabPaper;
        private FastReport.Controls.PageControlPage tabOther;
        private FastReport.Controls.PageControlPage tabColumns;
        private FastReport.Controls.PageControlPage tabWatermark;
        private FastReport.Controls.PageControlPage tabProperties;
        private System.Windows.Forms.Panel pnPage;
        private System.Windows.Forms.GroupBox gbOrientation;
        private System.Windows.Forms.CheckBox chUnlimitedWidth;
        private System.Windows.Forms.CheckBox chUnlimitedHeight;
    #endregion
    }
}
