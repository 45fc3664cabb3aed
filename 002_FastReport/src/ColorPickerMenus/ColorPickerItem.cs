/*
 * A toolbar button whose popup holds a ColorPickerPanel. Picking a color stores it in the panel,
 * paints a stripe of that color along the bottom of the button's icon, closes the popup and raises
 * the button's click. When the icon image changes, the stripe is painted again on a copy of the
 * new image. The updatingImage flag keeps that repaint from running again when UpdateImage assigns
 * Image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorPickerMenus
{
  using System.Runtime.CompilerServices;
  using ColorPickerInternals;
  using FastReport.Utils;

  internal class ColorPickerItem : FastReport.DevComponents.DotNetBar.ButtonItem
  {
    protected FastReport.DevComponents.DotNetBar.ControlContainerItem ColorContainer;
    private ColorPickerPanel colorPicker;
    private Color iconColor;
    private bool updatingImage = false;

    public Color Color
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get => colorPicker.Color;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set => colorPicker.Color = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Color GetIconColor()
    {
      return iconColor;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetIconColor(Color value)
    {
      iconColor = value;
      // Passes false, so the stripe is drawn onto the current Image itself rather than a copy.
      UpdateImage(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnImageChanged()
    {
      base.OnImageChanged();
      if (updatingImage)
        return;
      // UpdateImage assigns Image, which can land back here; the flag stops that nested call from
      // repainting again.
      updatingImage = true;
      UpdateImage(true);
      updatingImage = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyStyle(UIStyle value)
    {
      colorPicker.ApplyStyle(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateImage(bool cloneImage)
    {
      if (Image != null)
      {
        Image image = cloneImage ? Image.Clone() as Image : Image;
        using (Graphics g = Graphics.FromImage(image))
        {
          // A transparent icon color is painted as white, so the stripe stays visible.
          using (Brush brush = new SolidBrush(GetIconColor() == Color.Transparent ? Color.White : GetIconColor()))
          {
            float imageSizeFactor = image.Width / 16f;
            // The stripe scales with image width but always starts at x = 1. For a 16 px image the
            // factor is 1, giving y 13, width 15 and height 3. For 32 px the factor is 2, giving y
            // 26, width 30 and height 6.
            g.FillRectangle(brush, new RectangleF(1, 13 * imageSizeFactor, 15 * imageSizeFactor, 3 * imageSizeFactor));
          }
        }
        Image = image;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnPopupOpen(object sender, EventArgs eventArgs)
    {
      colorPicker.ApplyDpiLayout(ContainerControl as Control);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnColorSelected(object sender, EventArgs eventArgs)
    {
      Color = colorPicker.Color;
      SetIconColor(Color);
      ClosePopup();
      // The click is raised last, so handlers read the new Color after the popup has closed.
      RaiseClick();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ColorPickerItem()
    {
      // The picker panel is wrapped in a container item as the popup's only sub-item. Each time
      // the popup opens, the panel's layout is recomputed for the DPI of the hosting control.
      PopupType = FastReport.DevComponents.DotNetBar.ePopupType.ToolBar;
      colorPicker = new ColorPickerPanel();
      colorPicker.AddColorSelected(OnColorSelected);
      ColorContainer = new FastReport.DevComponents.DotNetBar.ControlContainerItem();
      ColorContainer.Control = colorPicker;
      SubItems.Add(ColorContainer);
      this.PopupOpen += OnPopupOpen;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ColorPickerItem(int imageIndex, Color color) : this()
    {
      // ImageIndex is set before SetIconColor so the stripe lands on that image; if Image is still
      // null, no stripe is drawn.
      base.ImageIndex = imageIndex;
      SetIconColor(color);
    }
  }
}
