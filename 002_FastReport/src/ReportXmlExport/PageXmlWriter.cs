/*
 * Builds an XML document that describes report pages and the drawn objects on them, then writes it
 * to a file or stream. The constructor creates the root element, a defs element for shared style
 * definitions and a pages container, which sits inside a wrapper element in embedded mode.
 * AddColumns must be called before any Add* method: it starts the page element that every later
 * object is appended to, and each new call redirects output to the new page. Each kind of object
 * adds its style definition to defs the first time one is written, tracked by the *StyleRequired
 * flags. All element and attribute names and many fixed values come from StringTable through Str.
 */
namespace ReportXmlExport
{
    using System;
    using System.IO;
    using System.Xml;
    using Localization4;

    internal class PageXmlWriter
    {
        #region Fields
        /// <summary>
        /// Scratch slot that holds the most recently created attribute; every AddAttribute and
        /// AddNamespaceAttribute call overwrites it.
        /// </summary>
        private XmlAttribute attribute;
        /// <summary>
        /// Document element; it gets the overall size attributes only when not embedded.
        /// </summary>
        private XmlElement root;
        /// <summary>
        /// Container for the style elements that CreateStyle appends; it is created before the
        /// pages container, so it comes before it among the root's children.
        /// </summary>
        private XmlElement defs;
        /// <summary>
        /// Current page; every Add* method appends to it, so it stays null until AddColumns has run
        /// once.
        /// </summary>
        private XmlElement page;
        private XmlElement pages;
        /// <summary>
        /// Only created in embedded mode, where it holds the pages container instead of the root.
        /// </summary>
        private XmlElement wrapper;
        private XmlDocument document;
        private float pageWidth;
        private float pageHeight;
        /// <summary>
        /// Multiplied by pageHeight for the total document height, e.g. 3 pages of height 297 give
        /// 891.
        /// </summary>
        private int pageCount;
        private string backgroundColor;
        /// <summary>
        /// Each *StyleRequired flag starts true and is cleared after its style is written, so each
        /// style definition appears in defs at most once.
        /// </summary>
        private bool textStyleRequired;
        private bool highlightStyleRequired;
        private bool lineStyleRequired;
        private bool ellipseStyleRequired;
        private bool rectangleStyleRequired;
        private bool pathStyleRequired;
        private bool embedded;
        #endregion // Fields

        #region Private Methods

        /// <summary>
        /// Every element name, attribute name and fixed value in this class comes through this
        /// lookup by numeric id.
        /// </summary>
        private static string Str(int id)
        {
            return StringTable.GetString(id);
        }

        /// <summary>
        /// Creates a plain attribute and appends it. XmlAttributeCollection.Append replaces an
        /// existing attribute of the same name, so a repeated name keeps only the last value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddAttribute(XmlElement element, string name, string value)
        {
            attribute = document.CreateAttribute(name);
            attribute.Value = value;
            element.Attributes.Append(attribute);
        }

        /// <summary>
        /// Same as AddAttribute but with a prefix and namespace URI, used for the root's namespace
        /// declarations and the namespaced class attribute on styles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddNamespaceAttribute(XmlElement element, string prefix, string localName, string namespaceUri, string value)
        {
            attribute = document.CreateAttribute(prefix, localName, namespaceUri);
            attribute.Value = value;
            element.Attributes.Append(attribute);
        }

        /// <summary>
        /// Writes x and y as one attribute, joined by the Str(4464) separator, each formatted by
        /// ExportUtils.FloatToString with precision argument 2. The attribute is skipped only when
        /// both are zero, so (0, 5) is still written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetPosition(float x, float y, XmlElement element)
        {
            if (x != 0f || y != 0f)
            {
                AddAttribute(element, Str(287144), FastReport.Export.ExportUtils.FloatToString(x, 2) + Str(4464) + FastReport.Export.ExportUtils.FloatToString(y, 2));
            }
        }

        /// <summary>
        /// Each dimension is checked on its own, so width 0 with height 10 writes only the height
        /// attribute.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetSize(float width, float height, XmlElement element)
        {
            if (width != 0f)
                AddAttribute(element, Str(21818), FastReport.Export.ExportUtils.FloatToString(width, 2));
            if (height != 0f)
                AddAttribute(element, Str(21832), FastReport.Export.ExportUtils.FloatToString(height, 2));
        }

        /// <summary>
        /// The color is omitted when null or equal to either of two string-table values.
        /// Str(299298) is also the value every shape style sets for the same Str(299334) property,
        /// so a color that matches the style is not repeated on each element. A width of 0 or 1 is
        /// not written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetStroke(string color, float width, XmlElement element)
        {
            if (color != null && color != Str(299298) && color != Str(299312))
                AddAttribute(element, Str(299334), color);
            if (width != 0f && width != 1f)
                AddAttribute(element, Str(299350), FastReport.Export.ExportUtils.FloatToString(width, 2));
        }

        /// <summary>
        /// Each endpoint coordinate that is zero is omitted on its own, so a line starting at the
        /// origin carries only its end coordinates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetCoordinates(float x1, float y1, float x2, float y2, XmlElement element)
        {
            if (x1 != 0f)
                AddAttribute(element, Str(299384), FastReport.Export.ExportUtils.FloatToString(x1, 2));
            if (y1 != 0f)
                AddAttribute(element, Str(299392), FastReport.Export.ExportUtils.FloatToString(y1, 2));
            if (x2 != 0f)
                AddAttribute(element, Str(13894), FastReport.Export.ExportUtils.FloatToString(x2, 2));
            if (y2 != 0f)
                AddAttribute(element, Str(299400), FastReport.Export.ExportUtils.FloatToString(y2, 2));
        }

        /// <summary>
        /// Must run once, before CreateDefs and CreatePagesContainer, because both append to root.
        /// It reads pageWidth, pageHeight, pageCount, backgroundColor and embedded, so the
        /// constructor sets those fields first. The namespace declared here is the one CreateStyle
        /// uses for its class attribute.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateRoot(string name)
        {
            root = document.CreateElement(Str(28974));
            AddAttribute(root, Str(12720), Str(299408));
            AddNamespaceAttribute(root, Str(12720), Str(11616), Str(299526), Str(299588));
            AddNamespaceAttribute(root, Str(11616), Str(21056), Str(299588), Str(299680));
            AddAttribute(root, Str(61518), Str(299696));
            AddAttribute(root, Str(117314), backgroundColor);
            // When not embedded, the root carries the full size: page width by pageHeight *
            // pageCount. In embedded mode CreatePagesContainer writes the same pair on the pages
            // container instead.
            if (!embedded)
            {
                AddAttribute(root, Str(21818), FastReport.Export.ExportUtils.FloatToString(pageWidth, 2));
                AddAttribute(root, Str(21832), FastReport.Export.ExportUtils.FloatToString(pageHeight * pageCount, 2));
            }
            document.AppendChild(root);
        }

        /// <summary>
        /// Replaces the current page, so objects added afterwards go into the new page element.
        /// Index 0 gets no extra attribute. Any other index gets one whose value is the formatted
        /// pageHeight between two string-table pieces, and that value does not depend on the index.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartPage(int index)
        {
            page = document.CreateElement(Str(299744));
            if (index != 0)
                AddAttribute(page, Str(287144), Str(299760) + FastReport.Export.ExportUtils.FloatToString(pageHeight, 2) + Str(299770));
            pages.AppendChild(page);
        }

        /// <summary>
        /// The parent is the wrapper in embedded mode and the root otherwise.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreatePagesContainer(XmlElement parent)
        {
            pages = document.CreateElement(Str(299786));
            if (embedded)
            {
                AddAttribute(pages, Str(21818), FastReport.Export.ExportUtils.FloatToString(pageWidth, 2));
                AddAttribute(pages, Str(21832), FastReport.Export.ExportUtils.FloatToString(pageHeight * pageCount, 2));
            }
            parent.AppendChild(pages);
        }

        /// <summary>
        /// Gets two attributes with the same value and is appended to the root after defs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateWrapper()
        {
            wrapper = document.CreateElement(Str(299810));
            AddAttribute(wrapper, Str(299838), Str(12334));
            AddAttribute(wrapper, Str(299900), Str(12334));
            root.AppendChild(wrapper);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateDefs()
        {
            defs = document.CreateElement(Str(299958));
            root.AppendChild(defs);
        }

        /// <summary>
        /// Appends a style element to defs. It has a name attribute and a class attribute in the
        /// namespace that CreateRoot declared on the root. It returns the element so the caller can
        /// add property children.
        /// </summary>
        private XmlElement CreateStyle(string name, string styleClass)
        {
            XmlElement style = document.CreateElement(Str(23766));
            AddAttribute(style, Str(299990), name);
            AddNamespaceAttribute(style, Str(11616), Str(300014), Str(299588), styleClass);
            defs.AppendChild(style);
            return style;
        }

        /// <summary>
        /// Each property is a child element that holds a name and a value pair as two attributes.
        /// </summary>
        private void AddStyleProperty(XmlElement style, string name, string value)
        {
            XmlElement property = document.CreateElement(Str(300036));
            AddAttribute(property, Str(300052), name);
            AddAttribute(property, Str(76072), value);
            style.AppendChild(property);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddTextStyle()
        {
            XmlElement style = CreateStyle(Str(95294), Str(300024));
            AddStyleProperty(style, Str(117314), Str(300072));
            AddStyleProperty(style, Str(300092), Str(299298));
            AddStyleProperty(style, Str(300118), Str(13046));
            AddStyleProperty(style, Str(286990), Str(300152));
            AddStyleProperty(style, Str(286966), Str(30310));
            AddStyleProperty(style, Str(24252), Str(300164));
            AddStyleProperty(style, Str(300182), Str(300210));
            AddStyleProperty(style, Str(300222), Str(20026));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddHighlightStyle()
        {
            XmlElement style = CreateStyle(Str(300258), Str(300284));
            AddStyleProperty(style, Str(117314), Str(300072));
            AddStyleProperty(style, Str(300092), Str(299298));
            AddStyleProperty(style, Str(300118), Str(13046));
            AddStyleProperty(style, Str(286990), Str(300152));
            AddStyleProperty(style, Str(286966), Str(30310));
            AddStyleProperty(style, Str(24252), Str(300164));
            AddStyleProperty(style, Str(300222), Str(20026));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddLineStyle()
        {
            XmlElement style = CreateStyle(Str(70198), Str(300298));
            AddStyleProperty(style, Str(299334), Str(299298));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddEllipseStyle()
        {
            XmlElement style = CreateStyle(Str(182180), Str(300308));
            AddStyleProperty(style, Str(299334), Str(299298));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddRectangleStyle()
        {
            XmlElement style = CreateStyle(Str(182162), Str(300318));
            AddStyleProperty(style, Str(299334), Str(299298));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddPathStyle()
        {
            XmlElement style = CreateStyle(Str(82100), Str(300328));
            AddStyleProperty(style, Str(299334), Str(299298));
        }

        /// <summary>
        /// Returns 0 unless the style is one of two accepted values; for those, a zero width
        /// becomes 1. For example, style Str(46678) with width 0 gives 1, with width 2.5 gives 2.5,
        /// and any other style gives 0 whatever the width.
        /// </summary>
        private float NormalizeBorderWidth(string style, float width)
        {
            if (style != Str(46678) && style != Str(26386))
                return 0f;
            if (width == 0f)
                return 1f;
            return width;
        }

        /// <summary>
        /// Maps four style values to dash types and draws through AddLineCapped. Any other style
        /// draws nothing.
        /// </summary>
        private void AddBorderLine(string style, float x1, float y1, float x2, float y2, string color, float width)
        {
            if (style == Str(130780))
                AddLineCapped(x1, y1, x2, y2, color, width, SvgCanvas.DashType.None);
            if (style == Str(130770))
                AddLineCapped(x1, y1, x2, y2, color, width, SvgCanvas.DashType.Dot);
            if (style == Str(130792))
                AddLineCapped(x1, y1, x2, y2, color, width, SvgCanvas.DashType.Dash);
            if (style == Str(130810))
                AddLineCapped(x1, y1, x2, y2, color, width, SvgCanvas.DashType.Solid);
        }

        /// <summary>
        /// Creates, but does not append, the element for a bordered box. Border and shadow lines go
        /// straight onto the page through AddLine, so they land before the frame, which the caller
        /// appends afterwards. Width parameters are value copies, so the adjustments here do not
        /// reach the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private XmlElement CreateFrame(float left, float top, float width, float height, string backColor, string foreColor, string fillColor, float borderWidth, float leftWidth, float topWidth, float rightWidth, float bottomWidth, string leftStyle, string topStyle, string rightStyle, string bottomStyle, string leftColor, string topColor, string rightColor, string bottomColor, bool shadow, string shadowColor, float shadowWidth, string fill, string borderLines, float paddingLeft, float paddingTop, float paddingRight, float paddingBottom, bool gradient, string gradientColor, string elementName)
        {
            XmlElement frame = document.CreateElement(elementName);
            // Position and size are each grown by borderWidth, and every border and shadow line
            // below uses these adjusted values. For example, left 10, width 100 and borderWidth 1
            // become 11 and 101.
            left += borderWidth;
            top += borderWidth;
            SetPosition(left, top, frame);
            width += borderWidth;
            height += borderWidth;
            SetSize(width, height, frame);
            // The background color is written unless it is null, empty or one of two string-table
            // values; the same test is used in ApplyFont.
            if (backColor != Str(21796) && backColor != null && backColor != "" && backColor != Str(145058))
                AddAttribute(frame, Str(300338), backColor);
            if (foreColor != Str(21808) && foreColor != null && foreColor != "")
                AddAttribute(frame, Str(300380), foreColor);

            // borderLines must not be null. It is split on commas and spaces, and each token is
            // compared with six known values; any other token, including empty ones from adjacent
            // separators, sets no flag.
            string[] lines = borderLines.Split(new char[] { ',', ' ' });
            string widths = null;
            bool all = false, noBorder = false, leftLine = false, topLine = false, rightLine = false, bottomLine = false;
            for (int index = 0; index < lines.Length; index++)
            {
                if (lines[index] == Str(127684))
                    all = true;
                if (lines[index] == Str(75170))
                    noBorder = true;
                if (lines[index] == Str(21796))
                    leftLine = true;
                if (lines[index] == Str(144028))
                    rightLine = true;
                if (lines[index] == Str(21808))
                    topLine = true;
                if (lines[index] == Str(144042))
                    bottomLine = true;
            }
            // Builds a per-side width list in left, top, right, bottom order. A side that is drawn
            // contributes its normalized width; a side that is not drawn gets a zero width and the
            // Str(13046) or Str(300418) placeholder. For example, left 1 and top 2 drawn with
            // accepted styles give "1", separator, "2", then two placeholders.
            if (!noBorder)
            {
                if (leftLine | all)
                {
                    leftWidth = NormalizeBorderWidth(leftStyle, leftWidth);
                    widths = FastReport.Export.ExportUtils.FloatToString(leftWidth, 2);
                }
                else
                {
                    leftWidth = 0f;
                    widths = Str(13046);
                }
                if (topLine | all)
                {
                    topWidth = NormalizeBorderWidth(topStyle, topWidth);
                    widths = widths + Str(4464) + FastReport.Export.ExportUtils.FloatToString(topWidth, 2);
                }
                else
                {
                    topWidth = 0f;
                    widths += Str(300418);
                }
                if (rightLine | all)
                {
                    rightWidth = NormalizeBorderWidth(rightStyle, rightWidth);
                    widths = widths + Str(4464) + FastReport.Export.ExportUtils.FloatToString(rightWidth, 2);
                }
                else
                {
                    rightWidth = 0f;
                    widths += Str(300418);
                }
                if (bottomLine | all)
                {
                    bottomWidth = NormalizeBorderWidth(bottomStyle, bottomWidth);
                    widths = widths + Str(4464) + FastReport.Export.ExportUtils.FloatToString(bottomWidth, 2);
                }
                else
                {
                    bottomWidth = 0f;
                    widths += Str(300418);
                }
            }
            // Four equal widths collapse the list into one value, e.g. 1,1,1,1 becomes the single
            // formatted 1. With noBorder these are the raw arguments, but the attribute below is
            // then never written.
            if (leftWidth == topWidth && topWidth == rightWidth && rightWidth == bottomWidth && bottomWidth == leftWidth)
                widths = FastReport.Export.ExportUtils.FloatToString(bottomWidth, 2);
            // The width list is written only when borders are not suppressed, at least one side is
            // requested, and at least one width is nonzero.
            if (!noBorder && (leftLine | topLine | rightLine | bottomLine | all))
            {
                if (leftWidth != 0f || topWidth != 0f || rightWidth != 0f || bottomWidth != 0f)
                    AddAttribute(frame, Str(300118), widths);
            }
            // Side lines are drawn whenever their flag is set, even with noBorder, and use
            // borderWidth rather than the per-side width.
            if (leftLine | all)
            {
                AddBorderLine(leftStyle, left, top, left, top + height, leftColor, borderWidth);
                // For style Str(26386), a second plain line is added; on the left side it is
                // shifted 4 units right and down.
                if (leftStyle == Str(26386))
                    AddLine(left + 4f, top + 4f, left + 4f, top + height + 4f, leftColor, borderWidth);
            }
            if (topLine | all)
            {
                AddBorderLine(topStyle, left, top, left + width, top, topColor, borderWidth);
                if (topStyle == Str(26386))
                    AddLine(left + 4f, top + 4f, left + width + 4f, top + 4f, topColor, borderWidth);
            }
            if (rightLine | all)
            {
                AddBorderLine(rightStyle, left + width, top, left + width, top + height, rightColor, borderWidth);
                if (rightStyle == Str(26386))
                    AddLine(left + width, top, left + width, top + height, rightColor, borderWidth);
            }
            if (bottomLine | all)
            {
                AddBorderLine(bottomStyle, left, top + height, left + width, top + height, bottomColor, borderWidth);
                if (bottomStyle == Str(26386))
                    AddLine(left, top + height, left + width, top + height, bottomColor, borderWidth);
            }
            // Draws two shadow lines, one along the bottom and one along the right edge, each
            // shifted out by shadowWidth and centered half a width from the edge. With left 0, top
            // 0, width 100, height 50 and shadowWidth 2, they run from (2, 51) to (102, 51) and
            // from (101, 2) to (101, 52).
            if (shadow)
            {
                AddLine(left + shadowWidth, top + height + shadowWidth / 2f, left + width + shadowWidth, top + height + shadowWidth / 2f, shadowColor, shadowWidth);
                AddLine(left + width + shadowWidth / 2f, top + shadowWidth, left + width + shadowWidth / 2f, top + height + shadowWidth, shadowColor, shadowWidth);
            }

            // The fill color is skipped with noBorder and for the same two values that SetStroke
            // treats as no color.
            if (!noBorder && fillColor != Str(299312) && fillColor != null && fillColor != Str(299298))
                AddAttribute(frame, Str(300092), fillColor);
            // The gradient is a child element named elementName plus a suffix. It holds one
            // gradient element with two stops: the first uses gradientColor, the second uses fill,
            // and both share the same Str(300588) value. Without a gradient, a non-null fill
            // becomes a plain attribute.
            if (gradient)
            {
                XmlElement gradientHolder = document.CreateElement(elementName + Str(300426));
                frame.AppendChild(gradientHolder);
                XmlElement gradientElement = document.CreateElement(Str(300452));
                AddAttribute(gradientElement, Str(300494), Str(300518));
                AddAttribute(gradientElement, Str(300530), Str(300550));
                gradientHolder.AppendChild(gradientElement);
                XmlElement stop = document.CreateElement(Str(300560));
                AddAttribute(stop, Str(74456), gradientColor);
                AddAttribute(stop, Str(190172), Str(300588));
                gradientElement.AppendChild(stop);
                stop = document.CreateElement(Str(300560));
                AddAttribute(stop, Str(74456), fill);
                AddAttribute(stop, Str(190172), Str(300588));
                gradientElement.AppendChild(stop);
            }
            else if (fill != null)
                AddAttribute(frame, Str(117314), fill);
            // Padding 2, 0, 2, 0 writes nothing. All zero writes "0", four equal nonzero values
            // write that value once, and anything else writes all four joined by the separator,
            // e.g. 2, 1, 2, 1.
            if (paddingLeft != 2f || paddingTop != 0f || paddingRight != 2f || paddingBottom != 0f)
            {
                string padding;
                if (paddingLeft == 0f && paddingTop == 0f && paddingRight == 0f && paddingBottom == 0f)
                    padding = Convert.ToString(0);
                else if (paddingLeft == paddingTop && paddingLeft == paddingRight && paddingLeft == paddingBottom && paddingLeft != 0f)
                    padding = FastReport.Export.ExportUtils.FloatToString(paddingLeft, 2);
                else
                    padding = FastReport.Export.ExportUtils.FloatToString(paddingLeft, 2) + Str(4464) + FastReport.Export.ExportUtils.FloatToString(paddingTop, 2) + Str(4464) + FastReport.Export.ExportUtils.FloatToString(paddingRight, 2) + Str(4464) + FastReport.Export.ExportUtils.FloatToString(paddingBottom, 2);
                AddAttribute(frame, Str(24252), padding);
            }
            return frame;
        }

        /// <summary>
        /// Writes font and color attributes on an existing element, skipping each default. A font
        /// size of 0 or 10 is omitted; any other size gets the Str(6684) suffix. The back and fore
        /// colors use different attribute names from the ones CreateFrame uses.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyFont(string backColor, string foreColor, string fontName, float fontSize, string fontColor, string textAlign, bool bold, bool italic, bool underline, bool wordWrap, XmlElement element)
        {
            if (fontName != null && fontName != "")
                AddAttribute(element, Str(30592), fontName);
            if (fontSize != 0f && fontSize != 10f)
                AddAttribute(element, Str(286990), FastReport.Export.ExportUtils.FloatToString(fontSize, 2) + Str(6684));
            if (fontColor != null && fontColor != "" && fontColor != Str(299312))
                AddAttribute(element, Str(300598), fontColor);
            if (backColor != Str(21796) && backColor != null && backColor != "" && backColor != Str(145058))
                AddAttribute(element, Str(300622), backColor);
            if (foreColor != Str(21808) && foreColor != null && foreColor != "")
                AddAttribute(element, Str(300678), foreColor);
            if (textAlign != Str(30310) && textAlign != null && textAlign != "")
                AddAttribute(element, Str(286966), textAlign);
            if (bold)
                AddAttribute(element, Str(288530), Str(106076));
            if (italic)
                AddAttribute(element, Str(286944), Str(106060));
            if (underline)
                AddAttribute(element, Str(300730), Str(145020));
            // Wrapping is the unmarked case; only wordWrap false adds an attribute.
            if (!wordWrap)
                AddAttribute(element, Str(300182), Str(300764));
        }
        #endregion // Private Methods

        #region Public Methods

        /// <summary>
        /// Writes the text style into defs on first use, builds the frame, layers font attributes
        /// and a class attribute on it, then appends it to the current page after any border lines
        /// CreateFrame drew.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddTextObject(float left, float top, float width, float height, string backColor, string foreColor, string fillColor, float borderWidth, float leftWidth, float topWidth, float rightWidth, float bottomWidth, string leftStyle, string topStyle, string rightStyle, string bottomStyle, string leftColor, string topColor, string rightColor, string bottomColor, bool shadow, string shadowColor, float shadowWidth, string fill, string borderLines, string fontName, float fontSize, string fontColor, string textAlign, bool bold, bool italic, bool underline, float paddingLeft, float paddingTop, float paddingRight, float paddingBottom, bool wordWrap, bool gradient, string gradientColor)
        {
            if (textStyleRequired)
            {
                AddTextStyle();
                textStyleRequired = false;
            }
            XmlElement text = CreateFrame(left, top, width, height, backColor, foreColor, fillColor, borderWidth, leftWidth, topWidth, rightWidth, bottomWidth, leftStyle, topStyle, rightStyle, bottomStyle, leftColor, topColor, rightColor, bottomColor, shadow, shadowColor, shadowWidth, fill, borderLines, paddingLeft, paddingTop, paddingRight, paddingBottom, gradient, gradientColor, Str(95294));
            ApplyFont(backColor, foreColor, fontName, fontSize, fontColor, textAlign, bold, italic, underline, wordWrap, text);
            AddAttribute(text, Str(23766), Str(300780));
            page.AppendChild(text);
        }

        /// <summary>
        /// Like AddTextObject, but the frame uses its own element name and style, and the text goes
        /// in a nested child element. This child is created only when fontName is non-empty;
        /// otherwise only the frame is appended.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddHighlightedTextObject(float left, float top, float width, float height, string backColor, string foreColor, string fillColor, float borderWidth, float leftWidth, float topWidth, float rightWidth, float bottomWidth, string leftStyle, string topStyle, string rightStyle, string bottomStyle, string leftColor, string topColor, string rightColor, string bottomColor, bool shadow, string shadowColor, float shadowWidth, string fill, string borderLines, string fontName, float fontSize, string fontColor, string textAlign, bool bold, bool italic, bool underline, float paddingLeft, float paddingTop, float paddingRight, float paddingBottom, bool wordWrap, bool gradient, string gradientColor, float highlightOffset)
        {
            if (highlightStyleRequired)
            {
                AddHighlightStyle();
                highlightStyleRequired = false;
            }
            XmlElement frame = CreateFrame(left, top, width, height, backColor, foreColor, fillColor, borderWidth, leftWidth, topWidth, rightWidth, bottomWidth, leftStyle, topStyle, rightStyle, bottomStyle, leftColor, topColor, rightColor, bottomColor, shadow, shadowColor, shadowWidth, fill, borderLines, paddingLeft, paddingTop, paddingRight, paddingBottom, gradient, gradientColor, Str(300258));
            if (!string.IsNullOrEmpty(fontName))
            {
                XmlElement text = document.CreateElement(Str(95294));
                AddAttribute(text, Str(23766), Str(300780));
                // The child's width is the caller's unadjusted width minus the widest of the four
                // raw border widths. For example, width 100 with widths 1, 2, 0, 3 gives 97.
                AddAttribute(text, Str(21818), FastReport.Export.ExportUtils.FloatToString(width - Math.Max(Math.Max(leftWidth, topWidth), Math.Max(rightWidth, bottomWidth)), 2));
                ApplyFont(backColor, foreColor, fontName, fontSize, fontColor, textAlign, bold, italic, underline, wordWrap, text);
                // Non-default padding writes a fixed Str(300826) value here instead of the
                // numbers.
                if (paddingLeft != 2f || paddingTop != 0f || paddingRight != 2f || paddingBottom != 0f)
                    AddAttribute(text, Str(24252), Str(300826));
                // ApplyFont has already added this attribute when wordWrap is false; Append
                // replaces it, so the element still has a single copy.
                if (!wordWrap)
                    AddAttribute(text, Str(300182), Str(300764));
                frame.AppendChild(text);
                // Three nested levels end in a marker element that carries highlightOffset.
                XmlElement outer = document.CreateElement(Str(300846));
                text.AppendChild(outer);
                XmlElement inner = document.CreateElement(Str(300896));
                outer.AppendChild(inner);
                XmlElement marker = document.CreateElement(Str(300928));
                AddAttribute(marker, Str(24332), FastReport.Export.ExportUtils.FloatToString(highlightOffset, 2));
                inner.AppendChild(marker);
            }
            page.AppendChild(frame);
        }

        /// <summary>
        /// Used directly by callers and by CreateFrame for borders and shadows. Each line is sized
        /// to the full page, with zero dimensions skipped, and positioned only by its coordinates.
        /// It is appended as the last child of the current page.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddLine(float x1, float y1, float x2, float y2, string color, float width)
        {
            if (lineStyleRequired)
            {
                AddLineStyle();
                lineStyleRequired = false;
            }
            XmlElement line = document.CreateElement(Str(70198));
            AddAttribute(line, Str(23766), Str(300962));
            SetSize(pageWidth, pageHeight, line);
            SetCoordinates(x1, y1, x2, y2, line);
            SetStroke(color, width, line);
            page.AppendChild(line);
        }

        /// <summary>
        /// Depends on AddLine appending the new line as the page's last child, which is then read
        /// back to add the dash attribute. Anything appended between the two steps would receive
        /// the attribute instead. A dash type outside the four cases adds no attribute.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddLineCapped(float x1, float y1, float x2, float y2, string color, float width, SvgCanvas.DashType dashType)
        {
            AddLine(x1, y1, x2, y2, color, width);
            string dash = null;
            switch (dashType)
            {
                case SvgCanvas.DashType.None:
                    dash = Str(66484);
                    break;
                case SvgCanvas.DashType.Dot:
                    dash = Str(14650);
                    break;
                case SvgCanvas.DashType.Dash:
                    dash = Str(301006);
                    break;
                case SvgCanvas.DashType.Solid:
                    dash = Str(301020);
                    break;
            }
            if (dash != null)
                AddAttribute((XmlElement)page.LastChild, Str(301042), dash);
        }

        /// <summary>
        /// The position is shifted by lineWidth but the size is not, e.g. left 10 with lineWidth 2
        /// writes 12. A non-null fill is written under Str(27070). centered adds two attributes
        /// that share the Str(66426) value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddEllipse(float left, float top, float width, float height, string color, float lineWidth, string fillColor, bool centered)
        {
            if (ellipseStyleRequired)
            {
                AddEllipseStyle();
                ellipseStyleRequired = false;
            }
            XmlElement ellipse = document.CreateElement(Str(182180));
            AddAttribute(ellipse, Str(23766), Str(301076));
            SetPosition(left + lineWidth, top + lineWidth, ellipse);
            SetSize(width, height, ellipse);
            SetStroke(color, lineWidth, ellipse);
            if (fillColor != null)
                AddAttribute(ellipse, Str(27070), fillColor);
            if (centered)
            {
                AddAttribute(ellipse, Str(301120), Str(66426));
                AddAttribute(ellipse, Str(301138), Str(66426));
            }
            page.AppendChild(ellipse);
        }

        /// <summary>
        /// Same layout rules as AddEllipse without the centering attributes, including the
        /// lineWidth shift of the position only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddRectangle(float left, float top, float width, float height, string color, float lineWidth, string fillColor)
        {
            if (rectangleStyleRequired)
            {
                AddRectangleStyle();
                rectangleStyleRequired = false;
            }
            XmlElement rectangle = document.CreateElement(Str(182162));
            AddAttribute(rectangle, Str(23766), Str(301156));
            SetPosition(left + lineWidth, top + lineWidth, rectangle);
            SetSize(width, height, rectangle);
            SetStroke(color, lineWidth, rectangle);
            if (fillColor != null)
                AddAttribute(rectangle, Str(27070), fillColor);
            page.AppendChild(rectangle);
        }

        /// <summary>
        /// Draws a triangle through three points measured from the element origin: top middle,
        /// bottom right, bottom left. For example, width 40 and height 30 give 20,0 40,30 0,30,
        /// joined by the separator. Unlike the ellipse and rectangle, the position is not shifted
        /// by lineWidth.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddPath(float left, float top, float width, float height, string color, float lineWidth, string fillColor)
        {
            if (pathStyleRequired)
            {
                AddPathStyle();
                pathStyleRequired = false;
            }
            XmlElement path = document.CreateElement(Str(82100));
            AddAttribute(path, Str(23766), Str(301200));
            SetPosition(left, top, path);
            SetSize(width, height, path);
            string separator = Str(4464);
            string points = FastReport.Export.ExportUtils.FloatToString(width / 2f, 2) + separator + FastReport.Export.ExportUtils.FloatToString(0f, 2) + separator
                + FastReport.Export.ExportUtils.FloatToString(width, 2) + separator + FastReport.Export.ExportUtils.FloatToString(height, 2) + separator
                + FastReport.Export.ExportUtils.FloatToString(0f, 2) + separator + FastReport.Export.ExportUtils.FloatToString(height, 2);
            AddAttribute(path, Str(301244), points);
            SetStroke(color, lineWidth, path);
            if (fillColor != null)
                AddAttribute(path, Str(27070), fillColor);
            page.AppendChild(path);
        }

        /// <summary>
        /// Draws a diamond through the midpoints of the four sides. For example, width 40 and
        /// height 30 give 20,0 40,15 20,30 0,15. It shares pathStyleRequired with AddPath, so both
        /// kinds of path use one style definition.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddRoundedPath(float left, float top, float width, float height, string color, float lineWidth, string fillColor)
        {
            if (pathStyleRequired)
            {
                AddPathStyle();
                pathStyleRequired = false;
            }
            XmlElement path = document.CreateElement(Str(82100));
            AddAttribute(path, Str(23766), Str(301200));
            SetPosition(left, top, path);
            SetSize(width, height, path);
            string separator = Str(4464);
            string points = FastReport.Export.ExportUtils.FloatToString(width / 2f, 2) + separator + FastReport.Export.ExportUtils.FloatToString(0f, 2) + separator
                + FastReport.Export.ExportUtils.FloatToString(width, 2) + separator + FastReport.Export.ExportUtils.FloatToString(height / 2f, 2) + separator
                + FastReport.Export.ExportUtils.FloatToString(width / 2f, 2) + separator + FastReport.Export.ExportUtils.FloatToString(height, 2) + separator
                + FastReport.Export.ExportUtils.FloatToString(0f, 2) + separator + FastReport.Export.ExportUtils.FloatToString(height / 2f, 2);
            AddAttribute(path, Str(301244), points);
            SetStroke(color, lineWidth, path);
            if (fillColor != null)
                AddAttribute(path, Str(27070), fillColor);
            page.AppendChild(path);
        }

        /// <summary>
        /// Does nothing when format is null or empty. Otherwise its value attribute is format, then
        /// Str(6184), then data; the title attribute is added only when non-empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddParameterElement(string format, string data, string title, float left, float top, float width, float height)
        {
            if (!string.IsNullOrEmpty(format))
            {
                XmlElement image = document.CreateElement(Str(24138));
                AddAttribute(image, Str(84086), format + Str(6184) + data);
                if (!string.IsNullOrEmpty(title))
                    AddAttribute(image, Str(21056), title);
                SetPosition(left, top, image);
                SetSize(width, height, image);
                page.AppendChild(image);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddParameter(string format, string data, float left, float top, float width, float height)
        {
            AddParameterElement(format, data, null, left, top, width, height);
        }

        /// <summary>
        /// Starts a new page element; call it before adding content for each page, with index 0 for
        /// the first page.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddColumns(int index)
        {
            StartPage(index);
        }

        /// <summary>
        /// Saves the whole document as it stands, so objects added later are not included unless it
        /// is saved again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void SaveToFile(string fileName)
        {
            document.Save(fileName);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void SaveToStream(Stream stream)
        {
            document.Save(stream);
        }

        /// <summary>
        /// Stores the sizes, color and mode before CreateRoot, which reads them. It then builds the
        /// root, defs and pages container in that order. No page exists until AddColumns is called.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal PageXmlWriter(string name, int count, string color, float width, float height, bool embed)
        {
            document = new XmlDocument();
            textStyleRequired = true;
            highlightStyleRequired = true;
            lineStyleRequired = true;
            ellipseStyleRequired = true;
            rectangleStyleRequired = true;
            pathStyleRequired = true;
            pageWidth = width;
            pageHeight = height;
            pageCount = count;
            backgroundColor = color;
            embedded = embed;
            CreateRoot(name);
            CreateDefs();
            if (embed)
            {
                CreateWrapper();
                CreatePagesContainer(wrapper);
            }
            else
                CreatePagesContainer(root);
        }
        #endregion
    }
}
