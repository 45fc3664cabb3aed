using System;
using System.Drawing;

namespace FastReport.Utils
{
    /// <summary>
    /// Drawing helpers: default fonts, the screen resolution and text measuring.
    /// </summary>
    public static class DrawUtils
    {
        private static Font defaultFont;
        private static Font defaultReportFont;
        private static Font fixedFont;
        private static int screenDpi;

        /// <summary>
        /// Gets the default font of the user interface.
        /// </summary>
        public static Font DefaultFont
        {
            get
            {
                if (defaultFont == null)
                    defaultFont = new Font("Tahoma", 8);
                return defaultFont;
            }
        }

        /// <summary>
        /// Gets the default font of the report objects.
        /// </summary>
        public static Font DefaultReportFont
        {
            get
            {
                if (defaultReportFont == null)
                    defaultReportFont = new Font("Arial", 10);
                return defaultReportFont;
            }
        }

        /// <summary>
        /// Gets the default fixed-width font.
        /// </summary>
        public static Font FixedFont
        {
            get
            {
                if (fixedFont == null)
                    fixedFont = new Font(FontFamily.GenericMonospace, 10);
                return fixedFont;
            }
        }

        /// <summary>
        /// Gets the resolution of the screen.
        /// </summary>
        public static int ScreenDpi
        {
            get
            {
                if (screenDpi == 0)
                {
                    try
                    {
                        using (Bitmap bmp = new Bitmap(1, 1))
                        using (Graphics g = Graphics.FromImage(bmp))
                            screenDpi = (int)g.DpiX;
                    }
                    catch (Exception)
                    {
                        screenDpi = 96;
                    }
                }
                return screenDpi;
            }
        }

        /// <summary>
        /// Gets the ratio of 96 dpi to the screen resolution.
        /// </summary>
        public static float ScreenDpiFX
        {
            get { return 96f / ScreenDpi; }
        }

        /// <summary>
        /// Measures a string drawn in the default font.
        /// </summary>
        public static SizeF MeasureString(string text)
        {
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
                return g.MeasureString(text, DefaultFont);
        }
    }
}
