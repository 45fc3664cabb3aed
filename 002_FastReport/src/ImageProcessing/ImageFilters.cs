using System.Drawing;
using System.Drawing.Imaging;

namespace ImageProcessing
{
    /// <summary>
    /// Filters applied to pictures.
    /// </summary>
    public static class ImageFilters
    {
        /// <summary>
        /// Returns a grayscale copy of the picture (luminance weights 0.299, 0.587, 0.114).
        /// </summary>
        public static Image ToGrayscale(Image image)
        {
            Bitmap result = new Bitmap(image.Width, image.Height);
            result.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            ColorMatrix matrix = new ColorMatrix(new float[][]
            {
                new float[] { 0.299f, 0.299f, 0.299f, 0, 0 },
                new float[] { 0.587f, 0.587f, 0.587f, 0, 0 },
                new float[] { 0.114f, 0.114f, 0.114f, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { 0, 0, 0, 0, 1 }
            });
            using (Graphics g = Graphics.FromImage(result))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }
    }
}
