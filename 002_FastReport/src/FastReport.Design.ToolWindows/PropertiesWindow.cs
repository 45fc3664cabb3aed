using System;
using System.Windows.Forms;
using AltPropertyTabs;
using FastReport.Controls;
using FastReport.Utils;
using PropertyGridStyling;
using ReportPropertyTabs;

namespace FastReport.Design.ToolWindows
{
    /// <summary>
    /// The "Properties" tool window: the properties and the events of the selected objects.
    /// </summary>
    public class PropertiesWindow : ToolWindowBase
    {
        private ToolbarBase toolbar;
        private ToolbarButton propertiesButton;
        private ToolbarButton eventsButton;
        private StyledPropertyGrid propertiesGrid;
        private StyledPropertyGrid eventsGrid;

        private void ShowGrid(bool events)
        {
            propertiesButton.Checked = !events;
            eventsButton.Checked = events;
            propertiesGrid.Visible = !events;
            eventsGrid.Visible = events;
        }

        private void Grid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            Designer.SetModified(this, "Change");
        }

        /// <inheritdoc/>
        public override void SelectionChanged()
        {
            object[] objects = Designer.SelectedObjects.Count > 0 ? Designer.SelectedObjects.ToArray() :
                Designer.ActiveReport != null ? new object[] { Designer.ActiveReport } : new object[0];
            propertiesGrid.SelectedObjects = objects;
            eventsGrid.SelectedObjects = objects;
        }

        /// <inheritdoc/>
        public override void UpdateContent()
        {
            SelectionChanged();
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            MyRes res = new MyRes("Designer,ToolWindow,Properties");
            Text = res.Get("");
            propertiesButton.ToolTipText = res.Get("PropertiesTab");
            eventsButton.ToolTipText = res.Get("EventsTab");
        }

        /// <inheritdoc/>
        public override void UpdateUIStyle()
        {
            base.UpdateUIStyle();
            toolbar.UpdateUIStyle();
            propertiesGrid.Style = eventsGrid.Style = Designer.UIStyle;
        }

        /// <inheritdoc/>
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            Image = UIUtils.GetImage(Designer, 68);
            toolbar.UpdateDpiDependencies();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesWindow"/> class.
        /// </summary>
        public PropertiesWindow(Designer designer) : base(designer)
        {
            Name = "PropertiesWindow";

            toolbar = new ToolbarBase(designer);
            toolbar.Dock = DockStyle.Top;
            toolbar.Fixed = true;
            propertiesButton = AddButton(78, delegate { ShowGrid(false); });
            eventsButton = AddButton(79, delegate { ShowGrid(true); });
            toolbar.AddItems(propertiesButton, eventsButton);

            propertiesGrid = new ReportPropertyGrid();
            eventsGrid = new SecondaryPropertyGrid();
            foreach (StyledPropertyGrid grid in new StyledPropertyGrid[] { propertiesGrid, eventsGrid })
            {
                grid.Dock = DockStyle.Fill;
                grid.ToolbarVisible = false;
                grid.PropertyValueChanged += Grid_PropertyValueChanged;
            }

            Controls.AddRange(new Control[] { propertiesGrid, eventsGrid, toolbar });
            ShowGrid(false);
            Localize();
            UpdateDpiDependencies();
        }
    }
}
