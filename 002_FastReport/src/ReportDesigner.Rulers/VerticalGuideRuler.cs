/*
 * Draws a vertical ruler beside the report page, one segment per band, with tick marks, unit
 * labels and triangular guide markers, and lets the user add, drag and delete guides and resize
 * bands with the mouse. OnPaint asks GetBands for every band and, for each, fills its span and
 * calls DrawRuler and DrawGuides. The mouse handlers share state across events. Hovering with no
 * button sets activeBand, activeGuideIndex and resizingBand by hit testing, and OnMouseDown
 * records the start point and turns off snap-to-objects. Left-button moves send deltas to
 * ResizeBand or MoveGuide, and OnMouseUp restores the snap setting and either commits the drag or,
 * for a plain click, adds a guide.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using FastReport;
using FastReport.Utils;
using System.Drawing.Drawing2D;

namespace ReportDesigner.Rulers
{
    internal class VerticalGuideRuler : DesignerControls.RulerControlBase // Ruler
    {
        /// <summary>
        /// Stored in zoom-divided units and advanced only by accepted deltas, so a move refused by
        /// CheckMove is carried over into the next event.
        /// </summary>
        PointF lastMousePoint;
        /// <summary>
        /// mouseDown stops OnMouseLeave from clearing the active guide during a drag; mouseMoved
        /// tells a drag from a click in OnMouseUp.
        /// </summary>
        bool mouseDown, mouseMoved;
        /// <summary>
        /// Index into activeBand.Guides of the guide under the pointer, or -1 when there is none.
        /// </summary>
        int activeGuideIndex;
        BandBase activeBand;
        bool resizingBand;
        /// <summary>
        /// Holds the user's snap-to-objects setting while a press temporarily turns it off;
        /// OnMouseUp puts it back.
        /// </summary>
        bool savedSnapToObjects;

        /// <summary>
        /// Walks from y to y + height one unit at a time, with index counting units. Index 0 gets
        /// no mark, every 10th unit a long tick (6), every 5th a medium tick (4) and the rest a
        /// short tick (2).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DrawRuler(Graphics g, float y, float height)
        {
            Font font = new Font(Localization4.StringTable.GetString(52354), 6 * UIUtils.FontDpiMultiplier(this));
            Brush brush = SystemBrushes.WindowText;
            Pen blackPen = SystemPens.WindowText;
            int halfStep = 5;
            int fullStep = 10;
            // Metric grids (millimetres or centimetres) step in millimetres; all other units step
            // in tenths of an inch.
            float unitSize = DesignerEnvironment.DesignerSettings.GridOptions.GetUnits() == PageUnits.Millimeters ||
              DesignerEnvironment.DesignerSettings.GridOptions.GetUnits() == PageUnits.Centimeters ?
              Units.Millimeters : Units.TenthsOfInch;
            unitSize *= Designer.ZoomDpi;
            // Rough width of the widest label (tens of units in the band), measured once to choose
            // the label spacing below.
            string text = ((int)Math.Round(height / unitSize) / 10).ToString();
            float textWidth = g.MeasureString(text, font).Width;

            float pos = y;
            int index = 0;
            while (pos < y + height)
            {
                int offset = 0;
                if (index == 0)
                {
                    offset = 0;
                }
                else if (index % fullStep == 0)
                {
                    offset = 6;
                }
                else if (index % halfStep == 0)
                {
                    offset = 4;
                }
                else
                {
                    offset = 2;
                }

                // Thins ticks as zoom shrinks. For example, if one unit is 3 px, ten units span 30
                // px, so short ticks vanish (30 < 41) but medium ticks stay (30 ≥ 21).
                if (offset == 2 && unitSize * fullStep < this.LogicalToDevice(41))
                {
                    offset = 0;
                }
                if (offset == 4 && unitSize * fullStep < this.LogicalToDevice(21))
                {
                    offset = 0;
                }

                int labelStep = 0;
                if (offset == 6)
                {
                    // A label wider than 1.5 ten-unit spans is drawn every 40 units, wider than
                    // 0.7 spans every 20, otherwise every 10. Long ticks that fall between labels
                    // are drawn as plain lines by the else branch.
                    if (textWidth > unitSize * fullStep * 1.5f)
                        labelStep = fullStep * 4;
                    else if (textWidth > unitSize * fullStep * 0.7f)
                        labelStep = fullStep * 2;
                    else
                        labelStep = fullStep;
                }

                if (labelStep != 0 && index % labelStep == 0)
                {
                    // Millimetres show the unit count, hundredths of an inch show tenths × 10 (10
                    // tenths → 100), and centimetres or inches divide by 10 (20 mm → 2 cm).
                    if (DesignerEnvironment.DesignerSettings.GridOptions.GetUnits() == PageUnits.Millimeters)
                        text = index.ToString();
                    else if (DesignerEnvironment.DesignerSettings.GridOptions.GetUnits() == PageUnits.HundrethsOfInch)
                        text = (index * 10).ToString();
                    else
                        text = (index / 10).ToString();

                    SizeF size = g.MeasureString(text, font);
                    PointF textPos = new PointF(Width - size.Height - this.LogicalToDevice(7), Offset + pos + size.Width / 2);
                    // Saves the state, moves the origin to the label centre and rotates by -90 so
                    // the text runs bottom to top. Restoring it afterwards keeps later ticks and
                    // bands unrotated.
                    GraphicsState gstate = g.Save();
                    g.TranslateTransform(textPos.X + size.Height / 2, textPos.Y + size.Width / 2);
                    g.RotateTransform(-90);
                    textPos.X /= 2;
                    textPos.Y = -size.Height / 2;
                    g.DrawString(text, font, brush, textPos);

                    g.Restore(gstate);
                }
                else if (offset != 0)
                {
                    // Centres each tick in the strip: a long tick (6) spans logical x 9 to 14, a
                    // short tick (2) spans 11 to 12.
                    g.DrawLine(blackPen, this.LogicalToDevice(6 + (13 - offset) / 2), Offset + pos,
                      this.LogicalToDevice(6 + (13 - offset) / 2 + offset - 1), Offset + pos);
                }

                pos += unitSize;
                index++;
            }
        }

        /// <summary>
        /// Returns early when the band has no guide collection. If this band holds the hovered
        /// guide, it shows a coordinate hint near it with the guide's distance from the page top
        /// and from the page bottom, derived from the margin and paper height.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DrawGuides(Graphics g, BandBase band)
        {
            FloatCollection guidesCollection = band.Guides;
            if (guidesCollection == null)
                return;

            if (band == activeBand && guidesCollection.Count > activeGuideIndex && activeGuideIndex != -1)
            {
                CoordinateHint.Show(Converter.ToString((GetWorkspace().Page.TopMargin * Units.Millimeters +
                  (band.Top + guidesCollection[activeGuideIndex])) / DesignerEnvironment.DesignerSettings.GridOptions.SnapSize * 10 / 4, typeof(UnitDisplayFormat)) +
                  Localization4.StringTable.GetString(477594) +
                  Converter.ToString((GetWorkspace().Page.PaperHeight * Units.Millimeters -
                  GetWorkspace().Page.TopMargin * Units.Millimeters -
                  (band.Top + guidesCollection[activeGuideIndex])) /
                  DesignerEnvironment.DesignerSettings.GridOptions.SnapSize * 10 / 4, typeof(UnitDisplayFormat)),
                  this, 32, (int)Math.Round(Offset + (band.Top + guidesCollection[activeGuideIndex]) *
                  Designer.ZoomDpi + 10));
            }

            // Hides the hint once no guide is hovered in any band.
            if (activeGuideIndex == -1)
                CoordinateHint.Hide(this);

            g.SmoothingMode = SmoothingMode.HighQuality;
            int size = this.LogicalToDevice(4);
            int arrowWidth = this.LogicalToDevice(6);
            int arrowHeight = this.LogicalToDevice(8);
            int arrowLeft = this.LogicalToDevice(16);

            for (int i = 0; i < guidesCollection.Count; i++)
            {
                // Each guide is a triangle pointing right. Shifting y up by size puts the middle
                // vertex (y + size) on the guide's position; the hovered guide uses the highlight
                // colour.
                int y = (int)Math.Round(Offset + (band.Top + guidesCollection[i]) * Designer.ZoomDpi - size);
                g.FillPolygon(band == activeBand && i == activeGuideIndex ? SystemBrushes.Highlight : Brushes.Black,
                  new Point[] { new Point(arrowLeft, y), new Point(arrowLeft + arrowWidth, y + size), new Point(arrowLeft, y + arrowHeight) });
            }
        }

        /// <summary>
        /// Builds a new collection on every call from the BandBase objects in the page's
        /// AllObjects, so each paint and hit test sees current bands.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        BandCollection GetBands()
        {
            BandCollection bands = new BandCollection();
            foreach (Base c in GetPageDesigner().Page.AllObjects)
            {
                if (c is BandBase)
                    bands.Add(c as BandBase);
            }
            return bands;
        }

        /// <summary>
        /// Returns the first band whose span from Top to Bottom plus a gap contains y, or null. The
        /// gap is the header height in classic view, otherwise 4, and lets the strip just below a
        /// band count as that band for resizing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        BandBase FindBandAt(float y)
        {
            foreach (BandBase c in GetBands())
            {
                if (y >= c.Top)
                {
                    if (y <= c.Bottom + (DesignerEnvironment.DesignerSettings.ClassicView ? BandBase.GetHeaderHeight() : 4))
                        return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Lets the workspace guide tracker move first, then adds the delta to the stored guide
        /// rounded to two decimals and repaints both workspace and ruler. Needs a valid activeBand
        /// and activeGuideIndex, which OnMouseMove checks before calling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void MoveGuide(float deltaY)
        {
            GetWorkspace().Guides.MoveGuide(activeBand, activeGuideIndex, deltaY);
            float y = activeBand.Guides[activeGuideIndex];
            y += deltaY;
            activeBand.Guides[activeGuideIndex] = Converter.DecreasePrecision(y, 2);
            GetWorkspace().Refresh();
            Refresh();
        }

        /// <summary>
        /// FixHeight is applied after each delta, and UpdateLayout repositions the other bands;
        /// OnMouseUp applies FixHeight again at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ResizeBand(float deltaY)
        {
            activeBand.Height += deltaY;
            activeBand.FixHeight();
            GetWorkspace().UpdateLayout();
        }

        /// <summary>
        /// Removes the guide when it was dropped off the ruler or left the band's 0..Height range.
        /// For example, on a band 50 high, a guide dragged to 55 is deleted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FinishGuideMove(bool isDelete)
        {
            float y = activeBand.Guides[activeGuideIndex];
            if (isDelete || y < 0 || y > activeBand.Height)
                activeBand.Guides.RemoveAt(activeGuideIndex);
            activeGuideIndex = -1;
            Refresh();
        }

        #region Protected Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing is drawn while the workspace is locked.
            if (GetWorkspace().IsLocked())
                return;

            Graphics g = e.Graphics;
            // Used as a set of bands that are selected or own a selected object; they get a
            // Gainsboro background when highlight selection is on.
            Hashtable bordHaspTable = new Hashtable();

            if (DesignerEnvironment.DesignerSettings.HighlightSelection)
            {
                foreach (Base c in Designer.SelectedObjects)
                {
                    BandBase band = null;
                    if (c is BandBase)
                        band = c as BandBase;
                    else if (c is ReportComponentBase)
                        band = (c as ReportComponentBase).Band;

                    if (band != null)
                        bordHaspTable[band] = 1;
                }
            }

            float zoom = Designer.ZoomDpi;
            BandCollection BandCollection = GetBands();
            foreach (BandBase band in BandCollection)
            {
                Brush brush = bordHaspTable.ContainsKey(band) ? Brushes.Gainsboro : SystemBrushes.Window;
                // One pixel is added to the height so adjacent fills leave no gap.
                g.FillRectangle(brush, new RectangleF(this.LogicalToDevice(5), Offset + band.Top * zoom,
                  Width - this.LogicalToDevice(10), band.Height * zoom + 1));
                DrawRuler(g, band.Top * zoom, band.Height * zoom);
                DrawGuides(g, band);

                if (DesignerEnvironment.DesignerSettings.ClassicView)
                {
                    // In classic view the band header is a strip (header height - 1) tall just
                    // above the band. For a band sitting right at header height, the strip starts
                    // at 0 and grows by one zoom step to cover the top edge.
                    RectangleF rect = new RectangleF(this.LogicalToDevice(5), Offset + (band.Top - (BandBase.GetHeaderHeight() - 1)) * zoom,
                      Width - this.LogicalToDevice(10), (BandBase.GetHeaderHeight() - 1) * zoom);
                    if (band.Top == BandBase.GetHeaderHeight())
                    {
                        rect.Y = 0;
                        rect.Height += zoom;
                    }
                    band.DrawBandHeader(g, rect, true);
                    // Three grip lines, two logical pixels apart and centred in the header, are
                    // drawn only for bands lower than the first header position.
                    if (band.Top > BandBase.GetHeaderHeight())
                    {
                        float gripTop = rect.Top + rect.Height / 2 - this.LogicalToDevice(2);
                        for (int i = 0; i < 6; i += 2)
                            g.DrawLine(SystemPens.ControlDarkDark, this.LogicalToDevice(9), gripTop + this.LogicalToDevice(i),
                              Width - this.LogicalToDevice(10), gripTop + this.LogicalToDevice(i));
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (GetWorkspace().IsLocked())
                return;

            float zoom = Designer.ZoomDpi;
            // Only differences against this point are used later, so leaving Offset out does not
            // affect the deltas.
            lastMousePoint = new PointF(e.X / zoom, e.Y / zoom);

            mouseDown = true;
            mouseMoved = false;
            // Guide tracking starts only when a guide was hovered at press time.
            if (activeBand != null && activeGuideIndex != -1)
                GetWorkspace().Guides.StartMove(activeBand, activeGuideIndex);
            savedSnapToObjects = DesignerEnvironment.DesignerSettings.SnapToObjects;
            // Snap-to-objects stays off for the whole press and is restored in OnMouseUp.
            DesignerEnvironment.DesignerSettings.SnapToObjects = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (GetWorkspace().IsLocked())
                return;

            float zoom = Designer.ZoomDpi;
            // With no button held, hit testing resets all hover state each move. The resize zone
            // runs from one unit above the band's Bottom to the end of the gap, and a guide
            // matches within ±5 units. The first guide found wins, and Refresh updates the
            // highlight and hint.
            if (e.Button == MouseButtons.None)
            {
                float y = (e.Y - Offset) / zoom;
                Cursor = Cursors.Default;
                resizingBand = false;
                activeGuideIndex = -1;

                activeBand = FindBandAt(y);
                if (activeBand != null)
                {
                    if (y > activeBand.Bottom - 1 && y < activeBand.Bottom + (DesignerEnvironment.DesignerSettings.ClassicView ? BandBase.GetHeaderHeight() : 4))
                    {
                        resizingBand = true;
                        Cursor = Cursors.HSplit;
                    }
                    else
                    {
                        FloatCollection guidesCollection = activeBand.Guides;
                        if (guidesCollection != null)
                        {
                            for (int i = 0; i < guidesCollection.Count; i++)
                            {
                                if (y > activeBand.Top + guidesCollection[i] - 5 && y < activeBand.Top + guidesCollection[i] + 5)
                                {
                                    activeGuideIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                }
                Refresh();
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Deltas are measured from the last accepted point, in zoom-divided units.
                float deltaX = e.X / zoom - lastMousePoint.X;
                float deltaY = e.Y / zoom - lastMousePoint.Y;

                // CheckMove may change the deltas, which are passed by ref. When it returns false,
                // lastMousePoint is not advanced, so the motion adds up until a later event is
                // accepted.
                if (!CheckMove(ref deltaX, ref deltaY))
                    return;

                if (activeBand != null)
                {
                    if (resizingBand)
                    {
                        mouseMoved = true;
                        ResizeBand(deltaY);
                    }
                    else if (activeGuideIndex != -1)
                    {
                        mouseMoved = true;
                        MoveGuide(deltaY);
                    }
                }

                lastMousePoint.X += deltaX;
                lastMousePoint.Y += deltaY;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (GetWorkspace().IsLocked())
                return;

            int margin = this.LogicalToDevice(5);
            int clickZoneRight = this.LogicalToDevice(20);
            // Restored before any early branch so the drag's temporary setting never stays in
            // place.
            DesignerEnvironment.DesignerSettings.SnapToObjects = savedSnapToObjects;
            mouseDown = false;
            if (mouseMoved)
            {
                // After a drag, a resize is finalised with FixHeight. A guide is deleted when
                // released more than margin beyond either horizontal edge, and the undo text
                // differs for resize and guide move.
                if (resizingBand)
                    activeBand.FixHeight();
                else
                    FinishGuideMove((e.X < -margin || e.X > Width + margin));

                GetWorkspace().Designer.SetModified(null, resizingBand ? Localization4.StringTable.GetString(477872) : Localization4.StringTable.GetString(477830));
            }
            else
            {
                // A click with no movement between margin and clickZoneRight (5 to 20 logical px)
                // adds a guide at the band-relative y.
                if (e.X > margin && e.X < clickZoneRight)
                {
                    float guideY = (e.Y - Offset) / Designer.ZoomDpi;
                    BandBase band = FindBandAt(guideY);
                    if (band != null)
                    {
                        guideY -= band.Top;
                        // With snap to grid, the position is floored to a multiple of the snap
                        // size. For example, 13.7 with a snap size of 5 gives (int)2.74 × 5 = 10.
                        if (DesignerEnvironment.DesignerSettings.SnapToGrid)
                            guideY = (int)(guideY / DesignerEnvironment.DesignerSettings.GridOptions.SnapSize) * DesignerEnvironment.DesignerSettings.GridOptions.SnapSize;
                        // Bands may have no guide collection yet, so one is created on the first
                        // added guide.
                        if (band.Guides == null)
                            band.Guides = new FloatCollection();
                        band.Guides.Add(guideY);
                        GetWorkspace().Designer.SetModified(null, Localization4.StringTable.GetString(477852));
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (GetWorkspace().IsLocked())
                return;

            // The hover highlight is cleared only when no button is held, so a guide dragged past
            // the edge stays active and can be deleted on release.
            if (!mouseDown && activeGuideIndex != -1)
            {
                activeGuideIndex = -1;
                Refresh();
            }
        }

        #endregion Protected Methods

        #region Public Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VerticalGuideRuler(DesignerHosting.ActiveReportView reportView)
          : base(reportView)
        {
            // Starts at -1 because 0 is a valid guide index.
            activeGuideIndex = -1;
        }

        #endregion Public Constructors
    }
}
