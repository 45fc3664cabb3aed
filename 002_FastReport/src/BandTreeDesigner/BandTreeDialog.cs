using System.Windows.Forms;
using FastReport;
using FastReport.Design;
using FastReport.Utils;

namespace BandTreeDesigner
{
    /// <summary>
    /// The Configure Bands dialog: the page's bands as a tree; adds data bands and deletes bands.
    /// </summary>
    internal class BandTreeDialog : Form
    {
        private readonly Designer designer;
        private readonly TreeView tree = new TreeView();

        /// <summary>
        /// Gets or sets the page whose bands are configured.
        /// </summary>
        public ReportPage Page { get; set; }

        private void Fill()
        {
            tree.Nodes.Clear();
            foreach (Base obj in Page.ChildObjects)
                if (obj is BandBase)
                    AddNode(tree.Nodes, obj as BandBase);
            tree.ExpandAll();
        }

        private void AddNode(TreeNodeCollection nodes, BandBase band)
        {
            TreeNode node = nodes.Add(band.Name);
            node.Tag = band;
            foreach (Base obj in band.ChildObjects)
                if (obj is BandBase)
                    AddNode(node.Nodes, obj as BandBase);
        }

        private void AddDataBand()
        {
            DataBand band = new DataBand();
            band.Parent = Page;
            band.CreateUniqueName();
            band.Height = Units.Centimeters;
            designer.SetModified(null, "AddBand");
            Fill();
        }

        private void DeleteBand()
        {
            BandBase band = tree.SelectedNode != null ? tree.SelectedNode.Tag as BandBase : null;
            if (band == null)
                return;
            band.Delete();
            designer.SelectedObjects.Clear();
            designer.SelectedObjects.Add(Page);
            designer.SetModified(null, "DeleteBand");
            Fill();
        }

        /// <inheritdoc/>
        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            Fill();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BandTreeDialog"/> class.
        /// </summary>
        public BandTreeDialog(Designer designer)
        {
            this.designer = designer;
            Text = Res.Get("Designer,Menu,Report,Bands");
            StartPosition = FormStartPosition.CenterParent;
            tree.Dock = DockStyle.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 32;
            Button add = new Button();
            add.Text = Res.Get("Buttons,Add");
            add.Click += (s, e) => AddDataBand();
            Button delete = new Button();
            delete.Text = Res.Get("Buttons,Delete");
            delete.Click += (s, e) => DeleteBand();
            Button close = new Button();
            close.Text = Res.Get("Buttons,Close");
            close.DialogResult = DialogResult.OK;
            buttons.Controls.AddRange(new Control[] { add, delete, close });
            Controls.AddRange(new Control[] { tree, buttons });
        }
    }
}
