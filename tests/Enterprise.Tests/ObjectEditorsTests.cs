using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FastReport;
using FastReport.Barcode;
using FastReport.Design;
using App.Messages;
using Xunit;

namespace Enterprise.Tests
{
    public class ObjectEditorsTests
    {
        internal static T Field<T>(object obj, string name)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(obj);
            }
            throw new MissingFieldException(name);
        }

        private static void Place(ReportComponentBase obj)
        {
            Report report = new Report();
            ReportPage page = new ReportPage();
            report.Pages.Add(page);
            DataBand band = new DataBand();
            page.AddChild(band);
            band.AddChild(obj);
        }

        // opens the object's editor as a double-click does; fill runs in the open editor, then OK is clicked
        private static bool Edit<TForm>(ComponentBase obj, Action<TForm> fill) where TForm : Form
        {
            OnOpen(fill, "btnOk");
            return ObjectEditors.Invoke(obj);
        }

        // when the form opens, fill runs in it, then its OK button is clicked
        internal static void OnOpen<TForm>(Action<TForm> fill, string ok) where TForm : Form
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                TForm editor = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
                if (editor == null)
                    return;
                timer.Dispose();
                try
                {
                    fill(editor);
                }
                finally
                {
                    Field<Button>(editor, ok).PerformClick();
                    if (editor.Visible)
                        editor.Close();
                }
            };
            timer.Start();
        }

        [Fact]
        public void QrPayloads_SerializeAndParseBack()
        {
            MessageBase[] payloads =
            {
                new App.Messages.Login.LoginMessage { UserName = "47.6", Password = "-122.3", Token = "10" },
                new App.Messages.Status.StatusMessage { Code = "+15550100", Detail = "hello" },
                new App.Messages.Text.TextMessage { Text = "+15550100" },
                new App.Messages.Schedule.ScheduleMessage { Title = "Meeting", StartTime = new DateTime(2024, 5, 6, 7, 8, 9), EndTime = new DateTime(2024, 5, 6, 9, 0, 0) },
                new App.Messages.Challenge.ChallengeMessage { Reason = "WPA", Nonce = "home", Extra = "secret", IsRequired = true },
                new App.Messages.Challenge.ChallengeMessage { Reason = "Unsecured", Nonce = "cafe", Extra = "", IsRequired = false },
                new Messages.TextRecord { Header = "a@b.org", Body = "Hi", Trailer = "Text" },
                new AddressQrData { Name = "Ann", Contact = "Lee", Info1 = "1", Info2 = "Org", Info3 = "Reg", Email = "a@b.org", Phone = "2",
                    ZipCode = "8000", Receiver = "Dr", Website = "http://x.org", HouseNumber = "5", Street = "Main St", Country = "CH", City = "Zurich" },
                new Telemetry.Records.SegmentRecord { Segment01 = "Shop", Segment02 = "40702810138250123017", Segment04 = "044525225", Segment06 = "1250", Timestamp17 = new DateTime(2024, 1, 2) },
                new SepaPaymentBarcode(new QRSwissParameters
                {
                    Iban = new Iban("CH44 3199 9123 0008 8901 2", Iban.IbanType.QrIban),
                    Creditor = new Contact("Robert", "2501", "Biel", "CH", "Rue", "1"),
                    Reference = new Reference(Reference.ReferenceType.QRR, "210000000003139471430009017", null),
                    AdditionalInformation = new AdditionalInformation("Order 5", ""),
                    AlternativeProcedure1 = "", AlternativeProcedure2 = "",
                    Amount = 12.5m, Currency = Currency.CHF
                }),
            };
            Assert.Equal("geo:47.6,-122.3,10", payloads[0].Serialize());
            Assert.Equal("SMSTO:+15550100:hello", payloads[1].Serialize());
            Assert.Equal("tel:+15550100", payloads[2].Serialize());
            Assert.Equal("BEGIN:VEVENT\nSUMMARY:Meeting\nDTSTART:20240506T070809Z\nDTEND:20240506T090000Z\nEND:VEVENT", payloads[3].Serialize());
            Assert.Equal("WIFI:T:WPA;S:home;P:secret;H:true;", payloads[4].Serialize());
            Assert.Equal("WIFI:T:nopass;S:cafe;P:;;", payloads[5].Serialize());
            Assert.StartsWith("SPC\r\n0200\r\n1\r\nCH4431999123000889012\r\nS\r\nRobert\r\n", payloads[9].Serialize());
            foreach (MessageBase payload in payloads)
            {
                string text = payload.Serialize();
                MessageBase copy = payload is SepaPaymentBarcode ? new SepaPaymentBarcode(text) : (MessageBase)Activator.CreateInstance(payload.GetType(), true);
                copy.Deserialize(text);
                Assert.Equal(text, copy.Serialize());
            }
        }

        [Fact]
        public void PaymentSlipWithAPaymentPeriodIsParsed()
        {
            Telemetry.Records.SegmentRecord slip = new Telemetry.Records.SegmentRecord();
            slip.Deserialize("ST00012|Name=Shop|PaymPeriod=012024|Sum=1250");
            Assert.Equal("Shop", slip.Segment01);
            Assert.Equal("1250", slip.Segment06);
        }

        [Fact]
        public void BarcodeEditor_OkSetsTextFromPayloadAndReopensIt()
        {
            BarcodeObject barcode = new BarcodeObject { Barcode = new BarcodeQR() };
            Place(barcode);
            Assert.True(Edit<FastReport.Forms.BarcodeEditorForm>(barcode, form =>
            {
                FastReport.Controls.PageControl pages = Field<FastReport.Controls.PageControl>(form, "MainPages");
                pages.ActivePage = Field<FastReport.Controls.PageControlPage>(form, "TwoFieldPage");
                Field<TextBox>(form, "FirstValueBox").Text = "+15550100";
                Field<TextBox>(form, "SecondValueBox").Text = "hello";
            }));
            Assert.Equal("SMSTO:+15550100:hello", barcode.Text);

            // the editor opens on the payload's page
            Assert.True(Edit<FastReport.Forms.BarcodeEditorForm>(barcode, form =>
            {
                Assert.Equal("hello", Field<TextBox>(form, "SecondValueBox").Text);
                Field<TextBox>(form, "SecondValueBox").Text = "bye";
            }));
            Assert.Equal("SMSTO:+15550100:bye", barcode.Text);

            // a linear barcode gets only the text page
            BarcodeObject linear = new BarcodeObject();
            Place(linear);
            Assert.True(Edit<FastReport.Forms.BarcodeEditorForm>(linear, form =>
            {
                Assert.Single(Field<FastReport.Controls.PageControl>(form, "MainPages").Pages);
                Field<TextBox>(form, "DataBox").Text = "ABC-123";
            }));
            Assert.Equal("ABC-123", linear.Text);
        }

        [Fact]
        public void BarcodeEditor_SwissBillAmountIsEncodedAsTyped()
        {
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                BarcodeObject barcode = new BarcodeObject { Barcode = new BarcodeQR() };
                Place(barcode);
                Assert.True(Edit<FastReport.Forms.BarcodeEditorForm>(barcode, form =>
                {
                    Field<FastReport.Controls.PageControl>(form, "MainPages").ActivePage = Field<FastReport.Controls.PageControlPage>(form, "SepaPage");
                    Field<TextBox>(form, "IbanBox").Text = "CH44 3199 9123 0008 8901 2";
                    Field<ComboBox>(form, "SepaTypeCombo").SelectedIndex = 0;
                    Field<TextBox>(form, "CreditorNameBox").Text = "Robert";
                    Field<ComboBox>(form, "ReferenceTypeCombo").SelectedIndex = 2;
                    Field<ComboBox>(form, "CurrencyCombo").SelectedIndex = 1;
                    Field<TextBox>(form, "AmountBox").Text = "12.50";
                }));
                Assert.Contains("\r\n12.50\r\nCHF\r\n", barcode.Text);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TextEditor_InsertsADataItemInBrackets_AndOkWritesTheText()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                Report report = ReportEngineTests.SalesReport(csv, 0);
                TextObject text = (TextObject)report.FindObject("NameText");
                Assert.True(Edit<ExpressionEditors.ExpressionEditorDialog>(text, form =>
                {
                    form.ExpressionText = "";
                    Field<FastReport.Controls.DataTreeView>(form, "tvData").SelectedItem = "Sales.Amount";
                    form.InsertSelectedItem();
                }));
                Assert.Equal("[Sales.Amount]", text.Text);
                report.Prepare();
                Assert.Contains("10", ReportEngineTests.Texts(report.PreparedPages.GetPage(0)));
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void TextEditor_OkLeavesALiteralBracketOfATextWithOtherBrackets()
        {
            string csv = ReportEngineTests.TempFile(".csv");
            try
            {
                Report report = ReportEngineTests.SalesReport(csv, 0);
                TextObject text = (TextObject)report.FindObject("NameText");
                text.Brackets = "<,>";
                text.Text = "Qty [kg]: <Sales.Amount>";
                Assert.True(Edit<ExpressionEditors.ExpressionEditorDialog>(text, form => { }));
                Assert.Equal("Qty [kg]: <Sales.Amount>", text.Text);
                report.Prepare();
                Assert.Contains("Qty [kg]: 10", ReportEngineTests.Texts(report.PreparedPages.GetPage(0)));

                // a data item inserted takes the object's brackets
                Assert.True(Edit<ExpressionEditors.ExpressionEditorDialog>(text, form =>
                {
                    Field<FastReport.Controls.DataTreeView>(form, "tvData").SelectedItem = "Sales.Name";
                    form.InsertSelectedItem();
                }));
                Assert.StartsWith("<Sales.Name>", text.Text);
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void SvgEditor_LoadsFileAndCuts()
        {
            string file = Path.Combine(Path.GetTempPath(), "ObjectEditorsTests.svg");
            File.WriteAllText(file, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"40\" height=\"20\"><rect width=\"40\" height=\"20\" fill=\"red\"/></svg>");
            FastReport.SVG.SVGObject svg = new FastReport.SVG.SVGObject();
            Place(svg);
            Assert.True(Edit<SvgImageEditor.SvgImageEditorForm>(svg, form =>
            {
                form.Svg.SetSVGByPath(file);
                using (SvgImageEditor.SvgEditorDialog cut = new SvgImageEditor.SvgEditorDialog(form.Svg))
                {
                    ((NumericUpDown)cut.Controls.OfType<NumericUpDown>().ElementAt(2)).Value = 10;
                    form.Svg = cut.GetSvg();
                }
            }));
            Assert.Equal(10f, svg.SvgDocument.Width.Value);
            Assert.Equal(20f, svg.SvgDocument.Height.Value);

            // a picture opened anew stays when the cut dialog is cancelled
            Assert.True(Edit<SvgImageEditor.SvgImageEditorForm>(svg, form =>
            {
                form.Svg.SetSVGByPath(file);
                OnOpen<SvgImageEditor.SvgEditorDialog>(cut => { }, "btnCancel");
                Field<ToolStripButton>(form, "btnCrop").PerformClick();
            }));
            Assert.Equal(40f, svg.SvgDocument.Width.Value);

            // the file page keeps the file's path
            Assert.True(Edit<SvgImageEditor.SvgImageEditorForm>(svg, form =>
            {
                Field<FastReport.Controls.PageControl>(form, "pageControl").ActivePageIndex = 2;
                Field<Control>(form, "tbFileLocation").Text = file;
            }));
            Assert.Equal(file, svg.ImageLocation);
            File.Delete(file);
        }

        [Fact]
        public void PictureEditor_LoadsCropsAndGrayscales()
        {
            string file = Path.Combine(Path.GetTempPath(), "ObjectEditorsTests.png");
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(40, 20))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                    g.Clear(System.Drawing.Color.Red);
                bitmap.Save(file);
            }
            PictureObject picture = new PictureObject();
            Place(picture);
            Assert.True(Edit<PictureEditing.PictureObjectEditorForm>(picture, form =>
            {
                form.GetType().GetMethod("SetImage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { System.Drawing.Image.FromFile(file) });
                OnOpen<ImagePreview.ImagePreviewForm>(preview =>
                {
                    Field<NumericUpDown>(preview, "numericUpDownMarginsLeft").Value = 25;
                    Field<RadioButton>(preview, "radioButtonGrayscale").Checked = true;
                }, "buttonOk");
                Field<ToolStripButton>(form, "btnCrop").PerformClick();
            }));
            System.Drawing.Bitmap result = (System.Drawing.Bitmap)picture.Image;
            Assert.Equal(30, result.Width);
            Assert.Equal(20, result.Height);
            System.Drawing.Color pixel = result.GetPixel(5, 5);
            Assert.True(pixel.R == pixel.G && pixel.G == pixel.B && pixel.R > 60 && pixel.R < 100, pixel.ToString());
            File.Delete(file);
        }

        [Fact]
        public void GaugeEditor_OkWritesTicksLabelAndBorder()
        {
            FastReport.Gauge.Linear.LinearGauge gauge = new FastReport.Gauge.Linear.LinearGauge();
            Place(gauge);
            Assert.True(Edit<GaugeEditing.GaugeEditorForm>(gauge, form =>
            {
                Field<NumericUpDown>(form, "majorTicksWidthUpDown").Value = 3;
                Field<FastReport.Controls.ColorComboBox>(form, "minorTicksColorBox").Color = System.Drawing.Color.Red;
                Field<TextBox>(form, "labelTextBox").Text = "km/h";
                OnOpen<BorderDialogs.BorderDialog>(dialog =>
                {
                    dialog.Controls.OfType<CheckBox>().First().Checked = true;
                    dialog.Controls.OfType<NumericUpDown>().First().Value = 2;
                }, "btnOk");
                Field<Button>(form, "borderButton").PerformClick();
            }));
            Assert.Equal(3, gauge.Scale.MajorTicks.Width);
            Assert.Equal(System.Drawing.Color.Red, gauge.Scale.MinorTicks.Color);
            Assert.Equal("km/h", gauge.Label.Text);
            Assert.Equal(BorderLines.Left, gauge.Border.Lines);
            Assert.Equal(2f, gauge.Border.Width);

            // the label page is hidden when asked after the form is made
            using (GaugeEditing.GaugeEditorForm form = new GaugeEditing.GaugeEditorForm(gauge))
            {
                form.SetLabelPageHidden(true);
                Assert.DoesNotContain(form.labelPage, form.settingsPageControl.Pages);
            }
        }

        // a shapefile with one polygon (a square) and one point
        private static void WriteShapefile(string file)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(file)))
            {
                w.Write(new byte[100]);
                Action<int, int> header = (number, words) =>
                {
                    w.Write(new byte[] { 0, 0, 0, (byte)number });
                    w.Write(new byte[] { 0, 0, (byte)(words >> 8), (byte)words });
                };
                header(1, (4 + 32 + 4 + 4 + 4 + 5 * 16) / 2);
                w.Write(5);
                w.Write(new byte[32]);
                w.Write(1);
                w.Write(5);
                w.Write(0);
                foreach (double v in new double[] { 0, 0, 0, 10, 10, 10, 10, 0, 0, 0 })
                    w.Write(v);
                header(2, 20 / 2);
                w.Write(1);
                w.Write(5.0);
                w.Write(6.0);
            }
        }

        [Fact]
        public void MapEditor_AddsShapefileLayerAndChangesSettings()
        {
            string file = Path.Combine(Path.GetTempPath(), "ObjectEditorsTests.shp");
            WriteShapefile(file);
            FastReport.Map.MapObject map = new FastReport.Map.MapObject();
            Place(map);
            Assert.True(Edit<MapLayerEditor.MapLayersDialog>(map, form =>
            {
                OnOpen<MapDialogs.MapSourceDialog>(dialog =>
                {
                    Field<Control>(dialog, "tbPath").Text = file;
                    Field<CheckBox>(dialog, "cbUseDefaultProjection").Checked = false;
                }, "btnOk");
                Field<Button>(form, "btnAdd").PerformClick();
                UserControl settings = Field<UserControl>(form, "settings");
                Field<CheckBox>(settings, "cbMerc").Checked = false;
                Field<CheckBox>(settings, "cbScale").Checked = false;
            }));
            Assert.Equal(1, map.Layers.Count);
            FastReport.Map.MapLayer layer = map.Layers[0];
            Assert.Equal(file, layer.Shapefile);
            Assert.Equal(2, layer.Shapes.Count);
            Assert.Equal(new double[] { 0, 0, 0, 10, 10, 10, 10, 0, 0, 0 }, layer.Shapes[0].Value[0]);
            Assert.Equal(new double[] { 5, 6 }, layer.Shapes[1].Value[0]);
            Assert.False(map.MercatorProjection);
            Assert.False(map.ColorScale.Visible);

            // cancel leaves the map as it was
            Assert.False(ObjectEditorsCancel(map));
            Assert.Equal(1, map.Layers.Count);
            File.Delete(file);
        }

        [Fact]
        public void MapSourceDialog_OkWithoutFile_ShowsItsMessage()
        {
            FastReport.Map.MapObject map = new FastReport.Map.MapObject();
            Place(map);
            string message = null;
            Edit<MapLayerEditor.MapLayersDialog>(map, form =>
            {
                OnOpen<MapDialogs.MapSourceDialog>(dialog =>
                {
                    Timer timer = new Timer { Interval = 50 };
                    timer.Tick += delegate
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                        if (box == null)
                            return;
                        timer.Dispose();
                        message = box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(string))
                            .Select(f => (string)f.GetValue(box)).First(t => t != null && t != box.Text);
                        box.Close();
                    };
                    timer.Start();
                    Field<Button>(dialog, "btnOk").PerformClick();
                }, "btnCancel");
                Field<Button>(form, "btnAdd").PerformClick();
            });
            Assert.Equal("Choose a shapefile.", message);
            Assert.Equal(0, map.Layers.Count);
        }

        [Fact]
        public void BarcodeEditor_VCardCaptionsStandOverTheBoxesOfTheirFields()
        {
            BarcodeObject barcode = new BarcodeObject { Barcode = new BarcodeQR() };
            Place(barcode);
            string[][] typed = { new[] { "First Name", "Ann" }, new[] { "Last Name", "Lee" }, new[] { "Title", "Dr" }, new[] { "Company", "Acme" },
                new[] { "Website", "https://lee.org" }, new[] { "Email Personal", "ann@lee.org" }, new[] { "Email Business", "ann@acme.com" },
                new[] { "Mobile Phone", "+4917" }, new[] { "Personal Phone", "+4930" }, new[] { "Business Phone", "+4930123" },
                new[] { "Street", "Main St 5" }, new[] { "Zip Code", "10115" }, new[] { "City", "Berlin" }, new[] { "Country", "Germany" } };
            Assert.True(Edit<FastReport.Forms.BarcodeEditorForm>(barcode, form =>
            {
                FastReport.Controls.PageControlPage page = Field<FastReport.Controls.PageControlPage>(form, "ComplexDataPage");
                Field<FastReport.Controls.PageControl>(form, "MainPages").ActivePage = page;
                foreach (string[] field in typed)
                {
                    Label caption = page.Controls.OfType<Label>().Single(l => l.Text == field[0]);
                    page.Controls.OfType<TextBox>().Where(b => b.Top > caption.Top && Math.Abs(b.Left - caption.Left) < 10)
                        .OrderBy(b => b.Top).First().Text = field[1];
                }
            }));
            Assert.Equal("BEGIN:VCARD\nVERSION:3.0\nN:Lee;Ann\nFN:Ann Lee\nTITLE:Dr\nORG:Acme\nURL:https://lee.org\nEMAIL;TYPE=INTERNET:ann@lee.org" +
                "\nEMAIL;TYPE=WORK:ann@acme.com\nTEL;TYPE=CELL:+4917\nTEL;TYPE=HOME:+4930\nTEL;TYPE=WORK:+4930123" +
                "\nADR:;;Main St 5;Berlin;;10115;Germany\nEND:VCARD", barcode.Text);
        }

        private static bool ObjectEditorsCancel(FastReport.Map.MapObject map)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                MapLayerEditor.MapLayersDialog editor = Application.OpenForms.OfType<MapLayerEditor.MapLayersDialog>().FirstOrDefault(f => f.Visible);
                if (editor == null)
                    return;
                timer.Dispose();
                ListBox layers = Field<ListBox>(editor, "lbLayers");
                layers.SelectedIndex = 0;
                Field<Button>(editor, "btnRemove").PerformClick();
                Assert.Equal(0, layers.Items.Count);
                editor.Close();
            };
            timer.Start();
            return ObjectEditors.Invoke(map);
        }
    }
}
