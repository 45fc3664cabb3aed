using System.Collections.Generic;
using FastReport.Format;

namespace FastReport.Design
{
    /// <summary>
    /// Applies a display format to the selected text objects.
    /// </summary>
    public class CellFormatApplier
    {
        private readonly Designer designer;
        private readonly List<TextObject> texts = new List<TextObject>();

        /// <summary>
        /// Gets the first selected text object, or null.
        /// </summary>
        public TextObject First
        {
            get { return texts.Count > 0 ? texts[0] : null; }
        }

        /// <summary>
        /// Collects the selected text objects.
        /// </summary>
        public void Update()
        {
            texts.Clear();
            foreach (Base obj in designer.SelectedObjects)
                if (obj is TextObject)
                    texts.Add(obj as TextObject);
        }

        /// <summary>
        /// Gives each text object a copy of the first format.
        /// </summary>
        public void SetFormats(List<FormatBase> formats)
        {
            if (formats.Count == 0)
                return;
            foreach (TextObject text in texts)
                text.Format = formats[0].Clone();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CellFormatApplier"/> class.
        /// </summary>
        public CellFormatApplier(Designer designer)
        {
            this.designer = designer;
        }
    }
}
