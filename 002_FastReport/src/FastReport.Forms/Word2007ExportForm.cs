using System.Drawing;
using System.Windows.Forms;
using FastReport.Export;
using FastReport.Export.OoXML;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// The options form of the Word 2007 export: the pages, and how the objects are laid out (table, frames or paragraphs).
    /// </summary>
    public class Word2007ExportForm : BaseExportForm
    {
        private GroupBox gbOptions;
        private RadioButton rbTable;
        private RadioButton rbLayers;
        private RadioButton rbParagraphs;

        /// <inheritdoc/>
        public override void Init(ExportBase export)
        {
            base.Init(export);
            Word2007Export word = (Word2007Export)export;
            rbParagraphs.Checked = word.ParagraphBased;
            rbTable.Checked = !word.ParagraphBased && word.MatrixBased;
            rbLayers.Checked = !word.ParagraphBased && !word.MatrixBased;
        }

        /// <inheritdoc/>
        protected override void Done()
        {
            base.Done();
            Word2007Export word = (Word2007Export)Export;
            word.MatrixBased = rbTable.Checked;
            word.ParagraphBased = rbParagraphs.Checked;
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Export,Docx");
            Text = Res.Get("Export,Docx");
            gbOptions.Text = res.Get("Options");
            rbTable.Text = res.Get("Table");
            rbLayers.Text = res.Get("Layers");
            rbParagraphs.Text = res.Get("Paragraphs");
        }

        /// <summary>
        /// Initializes the form.
        /// </summary>
        public Word2007ExportForm()
        {
            gbOptions = new GroupBox() { Dock = DockStyle.Bottom, Height = 96 };
            rbTable = new RadioButton() { Location = new Point(12, 20), AutoSize = true };
            rbLayers = new RadioButton() { Location = new Point(12, 44), AutoSize = true };
            rbParagraphs = new RadioButton() { Location = new Point(12, 68), AutoSize = true };
            gbOptions.Controls.AddRange(new Control[] { rbTable, rbLayers, rbParagraphs });
            panPages.Controls.Add(gbOptions);
        }
    }
}
