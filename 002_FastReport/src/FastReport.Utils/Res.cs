using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using System.Reflection;
using FastReport.DevComponents.DotNetBar;
using Microsoft.Win32;

namespace FastReport.Utils
{
    /// <summary>
    /// Provides the resources such as images and locales.
    /// </summary>
    public static class Res
    {
        private static readonly Dictionary<int, DpiImages> ImagesForEachDpi;
        private static readonly Dictionary<CultureInfo, XmlDocument> cachedLocales;
        private static CultureInfo translationCulture;
        private static XmlDocument locale;
        private static XmlDocument builtinLocale;

        /// <summary>
        /// Holds the small icons for one dpi. The images list and the ImageList are filled in the
        /// same order, so an icon's index is the same in both.
        /// </summary>
        private class DpiImages
        {
            private int dpi;
            private List<Bitmap> images;
            private ImageList imageList;
            private bool initialized;

            public List<Bitmap> Images
            {
                get
                {
                    if (!initialized)
                        InitImages();
                    return images;
                }
            }

            private Bitmap CutBitmap(Bitmap bmp, int x, int y, int fullSize)
            {
                // Cells are scaled from 16 pixels at 96 dpi. For example, 120 dpi gives 20 and 144
                // dpi gives 24.
                int iconSize = (int)Math.Round(16 * dpi / 96f);
                Bitmap img = new Bitmap(iconSize, iconSize);

                Bitmap bmpSizeCorrected = null;
                // если размер иконки больше запрашиваемого, то можно отресайзить с хорошим качеством
                if (bmp.Width > fullSize)
                {
                    // The cell is first copied into its own fullSize bitmap. x and y are then
                    // reset so the second draw reads from that copy rather than from the sprite.
                    bmpSizeCorrected = new Bitmap(fullSize, fullSize);
                    using (Graphics gr1 = Graphics.FromImage(bmpSizeCorrected))
                        gr1.DrawImage(bmp, new Rectangle(0, 0, fullSize, fullSize), x, y, fullSize, fullSize, GraphicsUnit.Pixel);
                    x = 0;
                    y = 0;
                    bmp = bmpSizeCorrected;
                }

                using (Graphics gr = Graphics.FromImage(img))
                    gr.DrawImage(bmp, new Rectangle(0, 0, iconSize, iconSize), x, y, fullSize, fullSize, GraphicsUnit.Pixel);
                // The cut image is added to images here. Callers must not add it to that list
                // again; AddBitmap adds it only to the ImageList.
                images.Add(img);

                // Only the intermediate copy is disposed. img stays owned by the images list.
                if (bmpSizeCorrected != null)
                {
                    bmpSizeCorrected.Dispose();
                }

                return img;
            }

            private void InitImages()
            {
                // Set before the sprite is read, so a load that throws is not attempted again by
                // later calls.
                initialized = true;
                images = new List<Bitmap>();
                // The sprite is read at its own size. CutBitmap scales each cell, and the using
                // disposes only the sprite, not the cut copies.
                using (Bitmap fullSizeBitmap = Res.GetBitmapInternal(ResourceStrings.ImagesSmall48, dpi, false))
                {
                    // For example, a 480-pixel wide sprite gives 48-pixel cells.
                    int fullSize = fullSizeBitmap.Width / 10; // в одну строку вмещается 10 изображений
                    int x = 0, y = 0;
                    bool isOverHeight = false;
                    // цикл по строкам
                    do
                    {
                        CutBitmap(fullSizeBitmap, x, y, fullSize);

                        // сдвигаем координаты
                        x += fullSize;
                        // конец строки
                        if (x >= fullSizeBitmap.Width)
                        {
                            x = 0;
                            y += fullSize;
                        }
                        isOverHeight = y > fullSizeBitmap.Height;
                    } while (!isOverHeight);
                }
            }

            private void CreateImageList()
            {
                imageList = new ImageList();
                // Needs at least one image. The do-while in InitImages always cuts one before it
                // tests.
                int size = images[0].Width;
                imageList.ImageSize = new Size(size, size);
                // 32-bit depth keeps the icons' alpha channel.
                imageList.ColorDepth = ColorDepth.Depth32Bit;
                foreach (Bitmap img in images)
                {
                    imageList.Images.Add(img);
                }
            }

            public ImageList GetImageList()
            {
                if (!initialized)
                    InitImages();
                if (imageList == null)
                    CreateImageList();
                return imageList;
            }

            public Bitmap GetBitmap(int index)
            {
                // A negative index gives null. An index past the end still throws from the list.
                if (index < 0)
                    return null;
                
                if (!initialized)
                    InitImages();

                return images[index];
            }

            public int AddBitmap(Bitmap bmp)
            {
                // Makes sure both images and imageList exist first, so the new icon lands in both
                // at the same index.
                GetImageList();
                // The whole bitmap is treated as one cell and scaled to this dpi's icon size.
                Bitmap image = CutBitmap(bmp, 0, 0, bmp.Width);
                imageList.Images.Add(image);
                return images.Count - 1;
            }

            public DpiImages(int dpi)
            {
                this.dpi = dpi;
            }
        }

        private static Bitmap GetBitmapInternal(string name, int dpi, bool resize = false)
        {
            string originalName = name;
            // If the name is not found, a second name built from it is tried. One of them must
            // exist, because its size is read next.
            Bitmap original = ResourceLoader.GetBitmap(originalName);
            if (original == null)
                original = ResourceLoader.GetBitmap(Path.GetFileNameWithoutExtension(originalName) + Localization4.StringTable.J1xn0ktl0sW(38984) + Path.GetExtension(originalName));

            Bitmap result = null;
            // For example, a 16x16 original at 144 dpi gives 24x24.
            Size size = new Size((int)Math.Round(original.Width * dpi / 96f), (int)Math.Round(original.Height * dpi / 96f));

            int iconPack = Config.IconPack;
            if (iconPack != 0)
                name = Path.GetFileNameWithoutExtension(originalName) + Localization4.StringTable.J1xn0ktl0sW(35020) + iconPack.ToString() + Path.GetExtension(originalName);

            if (dpi >= 144)
                name = Path.GetFileNameWithoutExtension(name) + Localization4.StringTable.J1xn0ktl0sW(505012) + Path.GetExtension(originalName);

            result = ResourceLoader.GetBitmap(name);
            if (result == null)
                result = original;

            // Only GetImage(string) asks for resizing. The sprite stays unscaled because CutBitmap
            // scales the cells.
            if (resize)
            {
                Bitmap resized = new Bitmap(size.Width, size.Height);
                using (Graphics g = Graphics.FromImage(resized))
                    g.DrawImage(result, new Rectangle(0, 0, size.Width, size.Height));
                return resized;
            }
            return result;
        }

        private static int EnsureInit(int dpi)
        {
            // Returns dpi so the call can be nested inside an index expression.
            if (!ImagesForEachDpi.ContainsKey(dpi))
                ImagesForEachDpi.Add(dpi, new DpiImages(dpi));
            return dpi;
        }

        private static int SyncAddedImages(int dpi)
        {
            // AddImage only fills the 96 dpi set. Before another dpi's set is read, the icons it
            // lacks are copied from the count it already has onward, so the indices match at every
            // dpi.
            if (dpi != 96)
            {
                List<Bitmap> defaultImages = ImagesForEachDpi[EnsureInit(96)].Images;
                for (int i = ImagesForEachDpi[EnsureInit(dpi)].Images.Count; i < defaultImages.Count; i++)
                {
                    ImagesForEachDpi[dpi].AddBitmap(defaultImages[i]);
                }
            }
            return dpi;
        }

        internal static int AddImage(Bitmap bmp)
        {
            // Other dpi sets receive this image on their next GetImages or GetImage call.
            return ImagesForEachDpi[EnsureInit(96)].AddBitmap(bmp);
        }

        /// <summary>
        /// Gets an image array corresponding with provided dpi.
        /// </summary>
        /// <param name="dpi">Current program dpi.</param>
        /// <returns>Image array containing images for needed dpi.</returns>
        public static ImageList GetImages(int dpi)
        {
            return ImagesForEachDpi[SyncAddedImages(EnsureInit(dpi))].GetImageList();
        }

        /// <summary>
        /// Gets an image from current image array by index.
        /// </summary>
        /// <param name="index">Zero-based index of an image.</param>
        /// <param name="dpi">Current program dpi.</param>
        /// <returns>Bitmap containing needed image.</returns>
        public static Bitmap GetImage(int index, int dpi)
        {
            return ImagesForEachDpi[SyncAddedImages(EnsureInit(dpi))].GetBitmap(index);
        }

        /// <summary>
        /// Load an image e.g. from plugin.
        /// </summary>
        /// <param name="name">Name of an image to load.</param>
        /// <param name="dpi">Current program dpi.</param>
        /// <returns>Bitmap containing needed image.</returns>
        public static Bitmap GetImage(string name, int dpi)
        {
            return GetBitmapInternal(name, dpi, true);
        }

        /// <summary>
        /// Gets a device-independent image corresponding to the bitmap image associated with the icon.
        /// </summary>
        /// <param name="index">Zero-based index of an image.</param>
        /// <param name="dpi">Current program dpi.</param>
        /// <returns>Icon containing needed image.</returns>
        public static Icon GetIcon(int index, int dpi)
        {
            return System.Drawing.Icon.FromHandle(GetImage(index, dpi).GetHicon());
        }

        private static void InitLocalization()
        {
            // Hooked only when the program assembly is loaded (see StartCheckAssemblies).
            FastReport.DevComponents.DotNetBar.LocalizationKeys.LocalizeString += new DotNetBarManager.LocalizeStringEventHandler(LocalizeString);
        }

        private static void LocalizeString(object sender, FastReport.DevComponents.DotNetBar.LocalizeEventArgs e)
        {
            // Keys not listed stay unhandled, so the library keeps its own text.
            switch (e.Key)
            {
                case "doc_title":
                    e.LocalizedValue = Res.Get("Misc,DocumentMap");
                    e.Handled = true;
                    break;
                case "cmd_select":
                    e.LocalizedValue = Res.Get("Misc,DocumentMapShowSelection");
                    e.Handled = true;
                    break;
                case "cmd_close":
                    e.LocalizedValue = Res.Get("Misc,DocumentMapClose");
                    e.Handled = true;
                    break;
                case "doc_hide_pageinfo":
                    e.LocalizedValue = Res.Get("Viewer,Sidebar,DocumentMapOptions,HidePageInfo");
                    e.Handled = true;
                    break;
            }
        }

        internal static CultureInfo GetCurrentCulture()
        {
            return translationCulture;
        }

        /// <summary>
        /// Gets or sets the directory containing the localization files.
        /// </summary>
        public static string LocaleFolder
        {
            get 
            {
                Report.EnsureInit();
                string result = Config.Root.FindItem("AppSettings").GetProp("LocaleFolder");
                // The registry is consulted only when the config has no folder and not in web
                // mode. The application folder is the last fallback.
                if (String.IsNullOrEmpty(result) && !Config.WebMode)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(Localization4.StringTable.J1xn0ktl0sW(505364)).OpenSubKey(Localization4.StringTable.J1xn0ktl0sW(505384));
                    if (key != null)
                    {
                        key = key.OpenSubKey(Localization4.StringTable.J1xn0ktl0sW(310468));
                        if (key != null)
                            result = (string)key.GetValue(Localization4.StringTable.J1xn0ktl0sW(505410), "");
                    }
                }

                if (String.IsNullOrEmpty(result))
                {
                    result = Config.ApplicationFolder;
                }
                return result;
            }
            set 
            { 
                Config.Root.FindItem("AppSettings").SetProp("LocaleFolder", value);
            }
        }

        /// <summary>
        /// Gets the name of the current locale.
        /// </summary>
        public static string LocaleName
        {
            // Read from the loaded locale document, not from the config. GetLocaleName reads the
            // configured name.
            get { return locale.Root.GetProp("LocaleName"); }
        }

        internal static string GetLocaleName()
        {
            return Config.Root.FindItem("AppSettings").GetProp("LocaleName");
        }

        internal static void SetLocaleName(string value)
        {
            Config.Root.FindItem("AppSettings").SetProp("LocaleName", value);
        }

        private static void InitLocales()
        {
            locale = new XmlDocument();
            // Both fields point to one object at start. Get compares them by reference to decide
            // whether a built-in fallback exists.
            builtinLocale = locale;
            using (Stream stream = ResourceLoader.GetStream(ResourceStrings.RootRes + ".English.frl"))
            {
                locale.Load(stream);
                CultureInfo culture = CultureInfo.GetCultureInfo("en");
                translationCulture = culture;
                if(!cachedLocales.ContainsKey(culture))
                    cachedLocales.Add(culture, locale);
            }
        }
        
        private static void SetLocaleName()
        {
            try 
            {
                // LocaleName may be empty or not a culture name. The culture is then left as it
                // was.
                translationCulture = CultureInfo.GetCultureInfo(LocaleName);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Loads the specified locale.
        /// </summary>
        /// <param name="fileName">The name of locale to load.</param>
        public static void LoadLocale(string fileName)
        {
            Report.EnsureInit();
            // A missing file loads English instead of throwing.
            if (File.Exists(fileName))
            {
                locale = new XmlDocument();
                // если ошибка в .frl, будет выброшено исключение
                locale.Load(fileName);
                SetLocaleName();
            }
            else
            {
                LoadEnglishLocale();
            }
        }
        
        /// <summary>
        /// Loads the specified locale.
        /// </summary>
        /// <param name="culture">The CultureInfo which determines name of locale to load.</param>
        public static void LoadLocale(CultureInfo culture)
        {
            // The invariant culture uses the built-in English document but keeps the invariant
            // culture as the translation culture.
            if (culture == CultureInfo.InvariantCulture)
            {
                translationCulture = culture;
                locale = builtinLocale;
                return;
            }

            // если нужный перевод уже был загружен,
            // то возьмем его из кеша и не будем грузить заново
            if (cachedLocales.ContainsKey(culture))
            {
                translationCulture = culture;
                locale = cachedLocales[culture];
                return;
            }

            // Cached translations are tried up to two parent levels, for example "de" for de-DE.
            CultureInfo parent = culture.Parent;

            if(parent != CultureInfo.InvariantCulture)
            {
                // возьмем перевод родительской культуры из кеша
                if (cachedLocales.ContainsKey(parent))
                {
                    translationCulture = parent;
                    locale = cachedLocales[parent];
                    return;
                }

                // ищем еще и второй parent
                if (parent.Parent != CultureInfo.InvariantCulture)
                {
                    if (cachedLocales.ContainsKey(parent.Parent))
                    {
                        translationCulture = parent.Parent;
                        locale = cachedLocales[parent.Parent];
                        return;
                    }
                }
            }

            // получаем директорию для поиска фаилов локализации
            string lf = LocaleFolder;
            string locName = string.Empty;

            // если директория существует - ищем фаил локализации для нужной культуры
            if (Directory.Exists(lf))
                locName = GetLocaleName(ref culture, lf);

            // Second place searched: the Locale subfolder of the application folder.
            if(string.IsNullOrEmpty(locName))
            {
                lf = System.IO.Path.Combine(Config.ApplicationFolder, "Locale");

                // если есть такая - ищем фаил локализации для нужной культуры
                if (Directory.Exists(lf))
                    locName = GetLocaleName(ref culture, lf);
            }

            // если нашли фаил локализации - распарсиваем
            if (!string.IsNullOrEmpty(locName))
            {
                Report.EnsureInit();
					
                // если ошибка в .frl, будет выброшено исключение
                XmlDocument loc = new XmlDocument();
                loc.Load(locName);

                // добавим в переводчик
                translationCulture = culture;
                locale = loc;
                // culture may have been replaced by its parent in GetLocaleName. The document is
                // cached under the culture whose file matched.
                cachedLocales.Add(culture, loc);
            }
        }

        /// <summary>
        /// Поиск фаила локализации для заданной культуры.
        /// Обработан случай, когда для русского языка запрошен ru-RU
        /// а доступен вариант именно ru
        /// </summary>
        /// <param name="c">Необходимая культура для загрузки</param>
        /// <param name="filesDir">Расположение .frl фаилов</param>
        /// <returns>Полный путь к фаилу локализации</returns>
        private static string GetLocaleName(ref CultureInfo c, string filesDir)
        {
            // Files are matched by English name, for example "German (Germany).frl" for de-DE or
            // "German.frl" for its parent. The first file in directory order that matches either
            // name wins, and if nothing matches the current locale is left unchanged.
            string[] names = Directory.GetFiles(filesDir, "*.frl");
            CultureInfo parent = c.Parent;

            foreach (string fileName in names)
            {
                string baseName = Path.GetFileNameWithoutExtension(fileName);
                if (baseName == c.EnglishName)
                    return fileName;
                else if (baseName == parent.EnglishName)
                {
                    c = parent;
                    return fileName;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Loads the locale from stream.
        /// </summary>
        /// <param name="stream">The stream that contains locale.</param>
        public static void LoadLocale(Stream stream)
        {
            Report.EnsureInit();
            
            // если ошибка в .frl, будет выброшено исключение
            locale = new XmlDocument();
            locale.Load(stream);
            SetLocaleName();
        }
        
        /// <summary>
        /// Loads the inbuilt English locale.
        /// </summary>
        public static void LoadEnglishLocale()
        {
            // добавим в переводчик
            translationCulture = CultureInfo.GetCultureInfo("en");
            locale = builtinLocale;
        }

        internal static void LoadConfiguredLocale()
        {
            // If the folder is missing, nothing is loaded and the current locale stays.
            if (!Directory.Exists(LocaleFolder))
                return;

            // With no configured name, the system's current culture picks the file. A configured
            // name that has no file falls back to English.
            if (String.IsNullOrEmpty(GetLocaleName()))
            {
                LoadLocale(CultureInfo.CurrentCulture);
            }
            else
            {
                LoadLocale(Path.Combine(LocaleFolder, GetLocaleName() + ".frl"));
            }
        }

        /// <summary>
        /// Retrieves a string from the current language file.
        /// </summary>
        /// <param name="id">Identificator of object.</param>
        /// <returns>A string containing object's locate.</returns>
        public static string Get(string id)
        {
            // Lookup order: the current locale, then the built-in English one. Failing both, id
            // plus " *" is returned, and TryGet and StringExists rely on that marker.
            string result = GetString(id, locale);
            
            if (String.IsNullOrEmpty(result))
            {               
                if (locale != builtinLocale)
                {
                    result = GetString(id, builtinLocale);
                    if (String.IsNullOrEmpty(result))
                    {
                        result = id + " *";
                    }
                }
                else
                {
                    result = id + " *";
                }
            }
            return result;
        }

        private static string GetString(string id, XmlDocument doc)
        {
            // The id is a comma-separated path. For example, "Misc,DocumentMap" walks Misc, then
            // DocumentMap, and returns its Text. Parts are encoded with XmlConvert.EncodeName to
            // match the element names. Any missing part gives null.
            string[] items = id.Split(',');
            XmlItem parent = doc.Root;
            foreach (string item in items)
            {
                int index = parent.Find(XmlConvert.EncodeName(item));
                if (index == -1) return null;
                parent = parent[index];
            }
            return parent.GetProp("Text");
        }

        /// <summary>
        /// Returns the string from the built-in English locale file.
        /// </summary>
        /// <param name="id">Identificator of object.</param>
        /// <returns>String from the English locale file.</returns>
        public static string GetBuiltin(string id)
        {
            return GetString(id, builtinLocale);
        }

        /// <summary>
        /// Sets a string in the locale file.
        /// </summary>
        /// <param name="id">The object identifier.</param>
        /// <param name="value">Sets a string containing object's locate.</param>
        public static void Set(string id, string value)
        {
            string[] items = id.Split(',');
            // Writes into the current locale, which is the built-in document itself when English
            // is loaded.
            XmlItem parent = locale.Root;
            foreach (string item in items)
            {
                parent = parent.FindItem(item);
            }
            parent.SetProp("Text", value);
        }

        /// <summary>
        /// Retrieves a string from the current language file or returns the passed string
        /// if no locale string was found.
        /// </summary>
        /// <param name="id">Identificator of object.</param>
        /// <returns>A string containing object's locate.</returns>
        public static string TryGet(string id)
        {
            string res = Get(id);
            // Any " *" in the result counts as the missing marker.
            if (res.IndexOf(" *") != -1)
                res = id;
            return res;
        }

        /// <summary>
        /// Retrieves a string from the built-in language file or returns the passed string
        /// if no locale string was found.
        /// </summary>
        /// <param name="id">Identificator of object.</param>
        /// <returns>A string containing object's locate.</returns>
        public static string TryGetBuiltin(string id)
        {
            string res = GetBuiltin(id);
            // GetBuiltin gives null, not the marker, when the string is missing.
            if (String.IsNullOrEmpty(res))
                res = id;
            return res;
        }

        /// <summary>
        /// Determines if the string exists in locale file.
        /// </summary>
        /// <param name="id">Identificator of object.</param>
        /// <returns><b>true</b> if string exists, otherwise <b>false</b>.</returns>
        public static bool StringExists(string id)
        {
            return Get(id).IndexOf(" *") == -1;
        }

        static Res()
        {
            ImagesForEachDpi = new Dictionary<int, DpiImages>();
            cachedLocales = new Dictionary<CultureInfo, XmlDocument>();
            // Must run before anything reads builtinLocale or locale.
            InitLocales();
            StartCheckAssemblies();
        }

        private static void StartCheckAssemblies()
        {
            Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly asm in loaded)
            {
                // Compared by module file name, so the hook applies only inside the program's own
                // executable.
                string name = asm.ManifestModule.Name;
                if (name == ResourceStrings.ApplicationCompiled)
                {
                    InitLocalization();
                    return;
                }
            }
        }
    }
}
