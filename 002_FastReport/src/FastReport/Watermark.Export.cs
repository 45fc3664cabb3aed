namespace FastReport
{
    public partial class Watermark
    {
        private PictureObject pictureObject;

        /// <summary>
        /// Gets a picture object showing the watermark's image.
        /// </summary>
        public PictureObject PictureObject
        {
            get
            {
                if (pictureObject == null)
                    pictureObject = new PictureObject();
                pictureObject.Image = Image;
                return pictureObject;
            }
        }

        /// <summary>
        /// Returns a text object showing the watermark's text, or null when it has none.
        /// </summary>
        public TextObject GetTextObject()
        {
            if (string.IsNullOrEmpty(Text))
                return null;
            TextObject result = new TextObject();
            result.Text = Text;
            result.Font = Font;
            result.TextFill = TextFill.Clone();
            result.HorzAlign = HorzAlign.Center;
            result.VertAlign = VertAlign.Center;
            return result;
        }
    }
}
