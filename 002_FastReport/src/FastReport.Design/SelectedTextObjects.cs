using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Design
{
    /// <summary>
    /// The selected text objects: their font, alignment, color and angle.
    /// </summary>
    public class SelectedTextObjects
    {
        private readonly Designer designer;

        private List<TextObject> List
        {
            get
            {
                List<TextObject> list = new List<TextObject>();
                foreach (Base obj in designer.SelectedObjects)
                    if (obj is TextObject)
                        list.Add(obj as TextObject);
                return list;
            }
        }

        /// <summary>
        /// Gets the first selected text object, or null.
        /// </summary>
        public TextObject First
        {
            get { return List.Count > 0 ? List[0] : null; }
        }

        /// <summary>
        /// Gets a value indicating that a text object is selected.
        /// </summary>
        public bool Enabled
        {
            get { return List.Count > 0; }
        }

        private void Done(string action)
        {
            designer.SetModified(null, action);
        }

        /// <summary>Sets the font's name.</summary>
        public void SetFontName(string name)
        {
            foreach (TextObject c in List)
                c.Font = new Font(name, c.Font.Size, c.Font.Style);
            Done("Font");
        }

        /// <summary>Sets the font's size.</summary>
        public void SetFontSize(float size)
        {
            foreach (TextObject c in List)
                c.Font = new Font(c.Font.FontFamily, size, c.Font.Style);
            Done("Font");
        }

        /// <summary>Turns a font style on or off.</summary>
        public void ToggleFontStyle(FontStyle style, bool toggle)
        {
            foreach (TextObject c in List)
                c.Font = new Font(c.Font, toggle ? c.Font.Style | style : c.Font.Style & ~style);
            Done("Font");
        }

        /// <summary>Sets the horizontal alignment.</summary>
        public void SetHAlign(HorzAlign align)
        {
            foreach (TextObject c in List)
                c.HorzAlign = align;
            Done("Align");
        }

        /// <summary>Sets the vertical alignment.</summary>
        public void SetVAlign(VertAlign align)
        {
            foreach (TextObject c in List)
                c.VertAlign = align;
            Done("Align");
        }

        /// <summary>Sets the text color.</summary>
        public void SetTextColor(Color color)
        {
            foreach (TextObject c in List)
                c.TextFill = new SolidFill(color);
            Done("TextColor");
        }

        /// <summary>Sets the text angle.</summary>
        public void SetAngle(int angle)
        {
            foreach (TextObject c in List)
                c.Angle = angle;
            Done("Angle");
        }

        /// <summary>Asks for the highlight color of the texts.</summary>
        public void InvokeHighlightEditor()
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    foreach (TextObject c in List)
                        c.Fill = new SolidFill(dialog.Color);
                    Done("Highlight");
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedTextObjects"/> class.
        /// </summary>
        public SelectedTextObjects(Designer designer)
        {
            this.designer = designer;
        }
    }
}
