/*
 * Adds tab stops and draggable left and right indents to a horizontal edit ruler. It also draws a
 * dashed guide line for whichever marker is being dragged. Tab stops are TabPosition objects in
 * one element list, which painting, hit testing and the TabPositions property all read. A mouse
 * press sets the drag flags and the active element; moves then drag a tab, or shift every tab
 * along with the left indent; release or capture loss clears all drag state. InitLayout must run
 * before anything touches the element list or the guide pen.
 */
using FastReport;
using FastReport.Editor;
using FastReport.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Design.PageDesigners.Page
{
  /// <summary>
  /// Represents Ruler Guides
  /// </summary>
  public class RulerWithGuides : EditRuler
  {
    /// <summary>
    /// Set on every mouse press and cleared on release or capture loss; moves and guide drawing act
    /// only while it is true.
    /// </summary>
    bool _mouseDown;
    Pen penGuide;
    List<RulerElement> _rulerElements;
    RulerElement _activeElement;
    /// <summary>
    /// Counts tabs added by double-click minus those removed by right-click, and caps new tabs at
    /// 32; the TabPositions setter does not change it.
    /// </summary>
    int _Tabs;
    /// <summary>
    /// Set when a press lands in the left indent's hit zone; while set, mouse moves shift every tab
    /// and DrawGuides draws at the left indent.
    /// </summary>
    bool LeftIndentActive;
    bool RightIndentActive;

    #region Public Properties

    /// <summary>
    /// Gets or sets LeftIndent
    /// </summary>
    public int LeftIndent
    {
      get { return leftIndent.Indent; }
      set
      {
        leftIndent.Indent = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Gets or sets RightIndent
    /// </summary>
    public int RightIndent
    {
      get { return rightIndent.Indent; }
      set
      {
        rightIndent.Indent = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Gets or sets TabPositions
    /// </summary>
    public int[] TabPositions
    {
      get
      {
        List<int> res = new List<int>();

        foreach (RulerElement item in _rulerElements)
        {
          if (item is TabPosition)
          {
            // Each tab's Bounds.X is its position minus 4, so adding 4 gives back the position it
            // was created or last moved with: TabPosition(100) has Bounds.X 96 and reports 100.
            res.Add(item.Bounds.X + 4);
          }
        }
        // Sorted, so callers get ascending positions whatever order the tabs were added or dragged
        // in.
        res.Sort();
        return res.ToArray();
      }
      set
      {
        // Removing at index i shifts the next element into that slot, so i steps back to avoid
        // skipping it; non-tab elements are kept.
        for (int i = 0; i < _rulerElements.Count; i++)
        {
          if (_rulerElements[i] is TabPosition)
          {
            _rulerElements.Remove(_rulerElements[i]);
            i--;
          }
        }

        // Values are added as given, with no range or duplicate check.
        for (int i = 0; i < value.Length; i++)
          _rulerElements.Add(new TabPosition(value[i]));

        Invalidate();
      }
    }

    #endregion

    #region Methods

    #region Ruler stuff

    #region Public Methods

    /// <inheritdoc/>
    protected override void OnDoubleClick(EventArgs e)
    {
      base.OnDoubleClick(e);

      MouseEventArgs eM = e as MouseEventArgs;
      // A tab is added only for a left-button double-click strictly between RulerStart and
      // RulerWidth that is not on an existing tab. Fewer than 32 tabs must be counted, and no
      // indent or tab may be active.
      if (eM.X > RulerStart && eM.X < RulerWidth && eM.Button == MouseButtons.Left && !IsInsideTab(eM.X) && _Tabs + 1 <= 32 && !LeftIndentActive && !RightIndentActive && _activeElement == null)
      {
        _rulerElements.Add(new TabPosition(eM.X));
        _Tabs++;
        OnChange(this);
      }
    }

    /// <inheritdoc/>
    protected override Rectangle GetIndentHitRect(RulerIndent Indent)
    {
      Rectangle bounds = Rectangle.Empty;
      if (!Vertical)
      {
        // The hit rectangle is centred on the marker's X and is 2 × DefaultRulerHitWidth wide; the
        // right indent is measured back from RulerStart + RulerWidth. A vertical ruler gets
        // Rectangle.Empty.
        if (Indent.Orientation == IndentOrientation.TopLeft)
          bounds = new Rectangle(RulerStart + Indent.Indent - EditConsts.DefaultRulerHitWidth, 6, EditConsts.DefaultRulerHitWidth * 2, 16);
        else
          bounds = new Rectangle(RulerStart + RulerWidth - EditConsts.DefaultRulerHitWidth - Indent.Indent, 6, EditConsts.DefaultRulerHitWidth * 2, 16);
      }
      return bounds;
    }

    /// <inheritdoc/>
    protected override Rectangle GetIndentRect(RulerIndent indent)
    {
      Rectangle bounds = Rectangle.Empty;
      if (!Vertical)
      {
        // The left indent covers Indent pixels from RulerStart; the right indent covers the last
        // Indent pixels before RulerStart + RulerWidth.
        if (indent.Orientation == IndentOrientation.TopLeft)
          bounds = new Rectangle(RulerStart, 6, indent.Indent, 16);
        else
          bounds = new Rectangle(RulerWidth + RulerStart - indent.Indent, 6, indent.Indent, 16);
      }
      return bounds;
    }

    /// <inheritdoc/>
    protected override void OnPaint(PaintEventArgs pe)
    {
      base.OnPaint(pe);
      // Elements are drawn after the base ruler, so tab images sit on top of it.
      foreach (RulerElement element in _rulerElements)
      {
        element.Draw(pe.Graphics);
      }
    }

    /// <inheritdoc/>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      _mouseDown = true;
      // The right indent zone runs from 4 px left to 2 px right of RulerStart + RulerWidth -
      // RightIndent (for RulerStart 20, RulerWidth 500 and RightIndent 30, that is X 486 to 492).
      // It is tested first, so it wins where the zones overlap. A right-button press never grabs
      // an indent.
      if (this.RulerWidth - this.RightIndent + this.RulerStart + 2 >= e.X && this.RulerWidth - this.RightIndent + this.RulerStart - 4 <= e.X && e.Button != MouseButtons.Right)
      {
        RightIndentActive = true;
      }
      else if (this.LeftIndent + this.RulerStart - 4 <= e.X && this.LeftIndent + this.RulerStart + 2 >= e.X && e.Button != MouseButtons.Right)
      {
        LeftIndentActive = true;
      }
      else
      {
        foreach (RulerElement currentElement in _rulerElements)
        {
          if (currentElement.Bounds.Contains(e.Location))
          {
            // Each removal is followed at once by break, so the foreach never continues over the
            // changed list.
            if (e.Button == MouseButtons.Right && currentElement is TabPosition)
            {
              _rulerElements.Remove(currentElement);
              _Tabs--;
              break;
            }

            _activeElement = currentElement;
            _activeElement.IsActive = true;

            // A tab grabbed outside the region between the indents snaps to the nearer indent's X
            // before any drag.
            if (e.X > this.RulerWidth + this.RulerStart - this.RightIndent)
            {
              _activeElement.Move(new Point(this.RulerWidth + this.RulerStart - this.RightIndent, 0));
              break;
            }

            if (e.X < this.RulerStart + this.LeftIndent)
            {
              _activeElement.Move(new Point(this.RulerStart + this.LeftIndent, 0));
              break;
            }
            break;
          }
        }
      }
      // Called on every press, so the ruler repaints even when nothing was hit.
      OnChange(this);
    }

    /// <inheritdoc/>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      // Read before the base handler, so delta holds any change to LeftIndent made during this
      // move.
      int prevValue = this.LeftIndent;

      base.OnMouseMove(e);

      // A tab follows the pointer only while the pointer is strictly between the indents; outside
      // that range the tab stays where it last was.
      if (_mouseDown && _activeElement != null && e.X < this.RulerWidth + this.RulerStart - this.RightIndent && e.X > this.RulerStart + this.LeftIndent)
      {
        _activeElement.Move(e.Location);
        OnChange(this);
        return;
      }

      if (_mouseDown && LeftIndentActive)
      {
        int delta = this.LeftIndent - prevValue;
        // Move sets Bounds.X to location.X - 4, so 4 is added back: a tab at Bounds.X 96 with a
        // delta of 10 is moved to 110 and lands at 106.
        delta += 4;
        foreach (RulerElement item in _rulerElements)
        {
          item.Move(new Point(item.Bounds.X + delta, 0));
        }
      }
    }

    /// <inheritdoc/>
    protected override void OnChange(object sender)
    {
      // Repainting here means every OnChange call from the mouse handlers refreshes the tabs and
      // indents.
      base.OnChange(sender);
      Invalidate();
    }

    /// <inheritdoc/>
    protected override void OnMouseCaptureChanged(EventArgs e)
    {
      base.OnMouseCaptureChanged(e);
      // Losing capture mid-drag ends the drag just as a mouse up does, so no tab or indent stays
      // active.
      _mouseDown = false;
      if (_activeElement != null)
        _activeElement.IsActive = false;
      _activeElement = null;
      LeftIndentActive = false;
      RightIndentActive = false;
      OnChange(this);
    }

    /// <inheritdoc/>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      _mouseDown = false;
      if (_activeElement != null)
        _activeElement.IsActive = false;
      _activeElement = null;
      LeftIndentActive = false;
      RightIndentActive = false;
      OnChange(this);
    }

    #endregion

    #region Protected Methods

    /// <inheritdoc/>
    protected override void InitLayout()
    {
      base.InitLayout();
      // A dashed pen with 4-unit dashes and gaps, used only by DrawGuides and disposed when the
      // handle is destroyed.
      penGuide = new Pen(Color.Black, 1f);
      penGuide.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
      penGuide.DashPattern = new float[2] { 4, 4 };
      // Created here rather than in a constructor, so TabPositions and the mouse handlers fail if
      // they are used before layout.
      _rulerElements = new List<RulerElement>();
    }

    /// <inheritdoc/>
    protected override void OnHandleDestroyed(EventArgs e)
    {
      penGuide.Dispose();
      base.OnHandleDestroyed(e);
    }

    #endregion

    #region Private Methods

    bool IsInsideTab(int rul)
    {
      foreach (RulerElement element in _rulerElements)
      {
        Rectangle rectangle = element.Bounds;
        // The point is tested at the element's own Y, so only the X coordinate decides the hit.
        if (rectangle.Contains(rul, element.Bounds.Y) && element is TabPosition)
          return true;
      }
      return false;
    }

    #endregion

    #endregion

    #region Designer's stuff

    /// <summary>
    /// Draw guides
    /// </summary>
    public void DrawGuides(object sender, PaintEventArgs e)
    {
      // Draws on the surface whose Paint event this handles, using ruler X coordinates, from the
      // top to the bottom of that surface's clip rectangle. Only one guide is drawn: an active tab
      // wins over the left indent, which wins over the right.
      if (this._mouseDown)
      {
        if (_activeElement != null)
        {
          // Bounds.X + 4 gives back the tab's own position.
          e.Graphics.DrawLine(penGuide, new Point(_activeElement.Bounds.X + 4, e.ClipRectangle.Top), new Point(_activeElement.Bounds.X + 4, e.ClipRectangle.Bottom));
          return;
        }
        if (LeftIndentActive)
        {
          e.Graphics.DrawLine(penGuide, new Point(LeftIndent + this.RulerStart, e.ClipRectangle.Top), new Point(LeftIndent + this.RulerStart, e.ClipRectangle.Bottom));
          return;
        }
        if (RightIndentActive)
        {
          e.Graphics.DrawLine(penGuide, new Point(this.RulerWidth - this.RightIndent + this.RulerStart + 2, e.ClipRectangle.Top), new Point(this.RulerWidth - this.RightIndent + this.RulerStart + 2, e.ClipRectangle.Bottom));
        }
      }
    }

    #endregion

    #region Nested Classes

    /// <summary>
    /// Represents Ruler Element
    /// </summary>
    public class RulerElement
    {
      /// <summary>
      /// Gets or sets Bounds
      /// </summary>
      public Rectangle Bounds { get; set; }

      /// <summary>
      /// Gets or sets IsActive
      /// </summary>
      public bool IsActive { get; set; }

      /// <summary>
      /// Draws element
      /// </summary>
      /// <param name="g"></param>
      public virtual void Draw(Graphics g)
      {
      }

      /// <summary>
      /// Moves element
      /// </summary>
      /// <param name="location"></param>
      public virtual void Move(Point location)
      {

      }
    }

    /// <summary>
    /// Represents TabPosition
    /// </summary>
    public class TabPosition : RulerElement
    {
      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="TabPosition"/> class with the specified layout.
      /// </summary>
      /// <param name="x"></param>
      public TabPosition(int x)
      {
        this.IsActive = false;
        // Bounds start 4 px left of x, are 14 × 14 and sit at Y 16; TabPositions and DrawGuides
        // add 4 to recover x.
        this.Bounds = new Rectangle(x - 4, 16, 14, 14);
      }

      #endregion

      #region Public Methods

      /// <inheritdoc/>
      public override void Draw(Graphics g)
      {
        base.Draw(g);

        if (this.IsActive)
        {
          // A grabbed tab is drawn with a different image from an idle one.
          g.DrawImage(Res.GetImage(174, 96), this.Bounds);
        }
        else
        {
          g.DrawImage(Res.GetImage(74, 96), this.Bounds);
        }
      }

      /// <inheritdoc/>
      public override void Move(Point location)
      {
        base.Move(location);
        // Uses the same geometry as the constructor, so only location.X matters and Y stays fixed
        // at 16.
        this.Bounds = new Rectangle(location.X - 4, 16, 14, 14);
      }

      #endregion
    }

    #endregion

    #endregion
  }
}
