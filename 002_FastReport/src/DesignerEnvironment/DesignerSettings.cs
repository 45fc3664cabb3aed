using System.Globalization;
using System.Linq;

namespace DesignerEnvironment
{
    /// <summary>
    /// The page designer's options: grid, snapping and the look of bands.
    /// </summary>
    public static class DesignerSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether the grid is shown.
        /// </summary>
        public static bool ShowGrid { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether objects snap to the grid.
        /// </summary>
        public static bool SnapToGrid { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether objects snap to other objects' edges.
        /// </summary>
        public static bool SnapToObjects { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the rulers highlight the bands of the selected objects.
        /// </summary>
        public static bool HighlightSelection { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether each band has a caption strip above it.
        /// </summary>
        public static bool ClassicView { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the preview shifts the overlay band by the page margins.
        /// </summary>
        public static bool ShiftOverlay { get; set; } = true;

        /// <summary>
        /// Gets the grid options.
        /// </summary>
        public static GridOptions GridOptions { get; } = new GridOptions();

        /// <summary>
        /// Gets or sets a value indicating whether the bands are shown without caption strips.
        /// </summary>
        public static bool AlternateView
        {
            // This property has no storage of its own; it is the inverse of ClassicView. Only
            // ClassicView is written by Save.
            get { return !ClassicView; }
            set { ClassicView = !value; }
        }

        /// <summary>Gets or sets how the selected objects are marked.</summary>
        public static FastReport.MarkerStyle SelectionMarkerStyle { get; set; }

        /// <summary>Gets or sets a value indicating whether an inserted object's editor opens.</summary>
        public static bool EditAfterInsert { get; set; }

        /// <summary>Gets or sets a value indicating whether the report is previewed before it is edited.</summary>
        public static bool PreviewBeforeEdit { get; set; }

        /// <summary>Gets or sets a value indicating whether the report is autosaved.</summary>
        public static bool AutoSave { get; set; } = true;

        /// <summary>Gets or sets a value indicating whether changes are undone automatically when the designer closes without saving.</summary>
        public static bool AutoUndo { get; set; }

        /// <summary>Gets or sets a value indicating whether the last report is opened at start.</summary>
        public static bool RestoreOnStart { get; set; }

        /// <summary>Gets or sets a value indicating whether the settings also apply to list controls.</summary>
        public static bool ApplyToListControls { get; set; }

        /// <summary>
        /// Each name must match a public static bool property exactly, because Save and Restore
        /// look it up by reflection. A misspelt name makes GetProperty return null and the call
        /// throw. SnapToObjects, HighlightSelection and ShiftOverlay are not listed, so they are
        /// neither written nor read here.
        /// </summary>
        private static readonly string[] names = { "ShowGrid", "SnapToGrid", "ClassicView", "EditAfterInsert", "PreviewBeforeEdit", "AutoSave", "AutoUndo", "RestoreOnStart", "ApplyToListControls" };

        /// <summary>
        /// Writes the settings to the designer's part of the settings file.
        /// </summary>
        public static void Save()
        {
            FastReport.Utils.XmlItem xi = FastReport.Utils.Config.Root.FindItem("Designer").FindItem("Options");
            foreach (string name in names)
                xi.SetProp(name, typeof(DesignerSettings).GetProperty(name).GetValue(null, null).ToString());
            xi.SetProp("SelectionMarkerStyle", SelectionMarkerStyle.ToString());
            xi.SetProp("Dotted", GridOptions.Dotted.ToString());
            xi.SetProp("ApplyLastFormat", FastReport.Utils.Config.ApplyLastFormat.ToString());
            xi.SetProp("DataTab", ReportDesignerUI.LayoutOptions.Enable.ToString());
            xi.SetProp("UseSpaces", ReportDesignerUI.LayoutOptions.UseSpaces.ToString());
            // The invariant culture makes the number read back the same whatever the user's
            // locale.
            xi.SetProp("TabSize", ReportDesignerUI.LayoutOptions.TabSize.ToString(CultureInfo.InvariantCulture));
            // Four sizes in fixed order, joined by ';', for example "5;0.5;0.25;10". Restore
            // depends on this count and order.
            xi.SetProp("SnapSizes", string.Join(";", new float[] { GridOptions.SnapSizeMillimeters, GridOptions.SnapSizeCentimeters,
                GridOptions.SnapSizeInches, GridOptions.SnapSizeHundrethsOfInch }.Select(f => f.ToString(CultureInfo.InvariantCulture))));
        }

        /// <summary>
        /// Reads the settings back from the settings file.
        /// </summary>
        public static void Restore()
        {
            FastReport.Utils.XmlItem xi = FastReport.Utils.Config.Root.FindItem("Designer").FindItem("Options");
            // An empty value keeps the property's current value. Any text other than "True" reads
            // as false.
            foreach (string name in names)
                if (xi.GetProp(name) != "")
                    typeof(DesignerSettings).GetProperty(name).SetValue(null, xi.GetProp(name) == "True", null);
            // Enum.Parse throws on a name that is not a MarkerStyle member.
            if (xi.GetProp("SelectionMarkerStyle") != "")
                SelectionMarkerStyle = (FastReport.MarkerStyle)System.Enum.Parse(typeof(FastReport.MarkerStyle), xi.GetProp("SelectionMarkerStyle"));
            // Dotted stays on unless the stored value is exactly "False", so a missing value reads
            // as dotted.
            GridOptions.Dotted = xi.GetProp("Dotted") != "False";
            // Unlike Dotted, these three become false when the value is missing.
            FastReport.Utils.Config.ApplyLastFormat = xi.GetProp("ApplyLastFormat") == "True";
            ReportDesignerUI.LayoutOptions.Enable = xi.GetProp("DataTab") == "True";
            ReportDesignerUI.LayoutOptions.UseSpaces = xi.GetProp("UseSpaces") == "True";
            if (xi.GetProp("TabSize") != "")
                ReportDesignerUI.LayoutOptions.TabSize = int.Parse(xi.GetProp("TabSize"), CultureInfo.InvariantCulture);
            // Splitting an empty string gives one element, so a missing value keeps the current
            // sizes. Only exactly four parts are applied, and float.Parse throws on a malformed
            // part.
            string[] sizes = xi.GetProp("SnapSizes").Split(';');
            if (sizes.Length == 4)
            {
                GridOptions.SnapSizeMillimeters = float.Parse(sizes[0], CultureInfo.InvariantCulture);
                GridOptions.SnapSizeCentimeters = float.Parse(sizes[1], CultureInfo.InvariantCulture);
                GridOptions.SnapSizeInches = float.Parse(sizes[2], CultureInfo.InvariantCulture);
                GridOptions.SnapSizeHundrethsOfInch = float.Parse(sizes[3], CultureInfo.InvariantCulture);
            }
        }
    }
}
