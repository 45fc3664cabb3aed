using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Design
{
    /// <summary>
    /// The selected report components: their border, fill and style.
    /// </summary>
    public class SelectedReportComponents
    {
        private readonly Designer designer;

        private List<ReportComponentBase> List
        {
            get
            {
                List<ReportComponentBase> list = new List<ReportComponentBase>();
                foreach (Base obj in designer.SelectedObjects)
                    if (obj is ReportComponentBase)
                        list.Add(obj as ReportComponentBase);
                return list;
            }
        }

        /// <summary>
        /// Gets the first selected report component, or null.
        /// </summary>
        public ReportComponentBase First
        {
            get { return List.Count > 0 ? List[0] : null; }
        }

        /// <summary>
        /// Gets a value indicating that a report component is selected.
        /// </summary>
        public bool Enabled
        {
            get { return List.Count > 0; }
        }

        /// <summary>
        /// Gets a value indicating that the first component has only a line (a line or a shape): no border sides.
        /// </summary>
        public bool SimpleBorder
        {
            get { return First is LineObject || First is ShapeObject || First is PolyLineObject; }
        }

        /// <summary>
        /// Gets a value indicating that the border can be changed.
        /// </summary>
        public bool BorderEnabled
        {
            get { return Enabled; }
        }

        /// <summary>
        /// Gets a value indicating that the fill can be changed.
        /// </summary>
        public bool FillEnabled
        {
            get { return Enabled && !(First is LineObject); }
        }

        private void Done(string action)
        {
            designer.SetModified(null, action);
        }

        /// <summary>Shows or hides the border sides.</summary>
        public void ToggleLine(BorderLines line, bool toggle)
        {
            foreach (ReportComponentBase c in List)
                c.Border.Lines = toggle ? c.Border.Lines | line : c.Border.Lines & ~line;
            Done("Border");
        }

        /// <summary>Sets the border color.</summary>
        public void SetLineColor(Color color)
        {
            foreach (ReportComponentBase c in List)
                c.Border.Color = color;
            Done("Border");
        }

        /// <summary>Sets the border width.</summary>
        public void SetWidth(float width)
        {
            foreach (ReportComponentBase c in List)
                c.Border.Width = width;
            Done("Border");
        }

        /// <summary>Sets the border style.</summary>
        public void SetLineStyle(LineStyle style)
        {
            foreach (ReportComponentBase c in List)
                c.Border.Style = style;
            Done("Border");
        }

        /// <summary>Fills with a solid color.</summary>
        public void SetColor(Color color)
        {
            foreach (ReportComponentBase c in List)
                c.Fill = new SolidFill(color);
            Done("Fill");
        }

        /// <summary>Sets the style name.</summary>
        public void SetStyle(string style)
        {
            foreach (ReportComponentBase c in List)
                c.Style = style;
            Done("Style");
        }

        /// <summary>Asks for a fill color.</summary>
        public void InvokeFillEditor()
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                if (First.Fill is SolidFill)
                    dialog.Color = (First.Fill as SolidFill).Color;
                if (dialog.ShowDialog() == DialogResult.OK)
                    SetColor(dialog.Color);
            }
        }

        /// <summary>Asks for a border color and draws all the border sides in it.</summary>
        public void InvokeBorderEditor()
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = First.Border.Color;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                foreach (ReportComponentBase c in List)
                {
                    c.Border.Color = dialog.Color;
                    c.Border.Lines = BorderLines.All;
                }
                Done("Border");
            }
        }

        /// <summary>
        /// Gives the selected components (or the first only) a copy of the hyperlink; with modifyAppearance, text objects look like links.
        /// </summary>
        public void SetHyperlink(Hyperlink hyperlink, bool modifyAppearance, bool firstOnly)
        {
            foreach (ReportComponentBase c in List)
            {
                c.Hyperlink.Kind = hyperlink.Kind;
                c.Hyperlink.Expression = hyperlink.Expression;
                c.Hyperlink.Value = hyperlink.Value;
                c.Hyperlink.ValuesSeparator = hyperlink.ValuesSeparator;
                c.Hyperlink.DetailPageName = hyperlink.DetailPageName;
                if (modifyAppearance && c is TextObject)
                {
                    (c as TextObject).TextColor = Color.Blue;
                    (c as TextObject).Font = new Font((c as TextObject).Font, FontStyle.Underline);
                }
                if (firstOnly)
                    break;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedReportComponents"/> class.
        /// </summary>
        public SelectedReportComponents(Designer designer)
        {
            this.designer = designer;
        }
    }
}
