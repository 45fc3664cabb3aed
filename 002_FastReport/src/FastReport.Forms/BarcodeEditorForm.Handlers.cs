/*
 * Turns the inputs on the active tab page of a barcode editor dialog into one serialized string in
 * `result`, and does the reverse for scanned text. OkButtonClick picks a message type by the
 * active page, fills it from that page's controls and stores its Serialize() output before closing
 * with OK. Any exception, including the validation ones it throws, is shown in an error box and
 * the dialog stays open. LoadScannedText checks the text's prefix, deserializes it into the
 * matching message type, copies the fields back into the same controls and switches to that page.
 * The check-box handlers enable or disable the date pickers whose values OkButtonClick replaces
 * with DateTime.MinValue.
 */
using System;
using System.Windows.Forms;
using FastReport.Controls;
using FastReport.Utils;
using FastReport.Code;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Globalization;
using FastReport.Data;

namespace FastReport.Forms
{
    public partial class BarcodeEditorForm : BaseDialogForm
    {
        /// <summary>
        /// Each branch compares the active page by reference and builds exactly one message object.
        /// If no branch matches, `result` is left untouched and the dialog still closes with OK.
        /// Each validation failure throws, so control jumps to the catch, which shows the message
        /// and leaves the form open for correction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OkButtonClick(object sender, EventArgs e)
        {
          try
          {
            if (MainPages.ActivePage == DataPage)
            {
                TextBarcode textBarcode = new TextBarcode() { Data = DataBox.Text };
                result = textBarcode.Serialize();
            }
            else if (MainPages.ActivePage == ComplexDataPage)
            {
                // The field-to-control mapping here (Info1..Info3, and City taken from MobileBox)
                // is mirrored exactly in LoadScannedText, so a serialized value reloads into the
                // same boxes.
                AddressQrData addressData = new AddressQrData()
                {
                    Name = NameBox.Text,
                    Contact = ContactBox.Text,
                    Info1 = OrganizationNameBox.Text,
                    Info2 = RegionBox.Text,
                    Info3 = CityBox.Text,
                    Email = EmailBox.Text,
                    Phone = PhoneBox.Text,
                    ZipCode = ZipCodeBox.Text,
                    Receiver = ReceiverBox.Text,
                    Website = WebsiteBox.Text,
                    HouseNumber = HouseNumberBox.Text,
                    Street = StreetBox.Text,
                    Country = CountryBox.Text,
                    City = MobileBox.Text
                };
                result = addressData.Serialize();
            }
            else if (MainPages.ActivePage == PlainTextPage)
            {
                PlainTextBarcode plainText = new PlainTextBarcode() { Data = PlainTextBox.Text };
                result = plainText.Serialize();
            }
            else if (MainPages.ActivePage == ShortTextPage)
            {
                ReferenceQrData referenceData = new ReferenceQrData() { Data = ShortTextBox.Text };
                result = referenceData.Serialize();
            }
            else if (MainPages.ActivePage == AddressPage)
            {
                Messages.TextRecord textRecord = new Messages.TextRecord()
                {
                    Header = AddressLine1Box.Text,
                    Body = AddressLine2Box.Text,
                    Trailer = ExtraInfoBox.Text
                };
                result = textRecord.Serialize();
            }
            else if (MainPages.ActivePage == ThreeFieldPage)
            {
                App.Messages.Login.LoginMessage login = new App.Messages.Login.LoginMessage()
                {
                    UserName = FirstFieldBox.Text,
                    Password = SecondFieldBox.Text,
                    Token = ThirdFieldBox.Text
                };
                result = login.Serialize();
            }
            else if (MainPages.ActivePage == TwoFieldPage)
            {
                App.Messages.Status.StatusMessage status = new App.Messages.Status.StatusMessage()
                {
                    Code = FirstValueBox.Text,
                    Detail = SecondValueBox.Text
                };
                result = status.Serialize();
            }
            else if (MainPages.ActivePage == SingleFieldPage)
            {
                App.Messages.Text.TextMessage textMessage = new App.Messages.Text.TextMessage() { Text = SingleFieldBox.Text };
                result = textMessage.Serialize();
            }
            else if (MainPages.ActivePage == AmountPage)
            {
                // StartTime comes from AmountPicker and EndTime from StartDatePicker;
                // LoadScannedText writes them back to these same two pickers.
                App.Messages.Schedule.ScheduleMessage schedule = new App.Messages.Schedule.ScheduleMessage()
                {
                    Title = DescriptionBox.Text,
                    StartTime = AmountPicker.Value,
                    EndTime = StartDatePicker.Value
                };
                result = schedule.Serialize();
            }
            else if (MainPages.ActivePage == PaymentSlipPage)
            {
                // A blank or whitespace-only value in any of these five required boxes throws at
                // once, before any format check runs.
                if (String.IsNullOrWhiteSpace(LastNameBox.Text) || String.IsNullOrWhiteSpace(StreetNameBox.Text) ||
                    String.IsNullOrWhiteSpace(FirstNameBox.Text) || String.IsNullOrWhiteSpace(CityNameBox.Text) ||
                    String.IsNullOrWhiteSpace(PostalCodeBox.Text))
                {
                    throw new Exception(Res.Get(Localization4.StringTable.Get(151010)));
                }

                // The error text starts with a localized header. Each failed check appends a
                // separator and its own localized message, so every failure is reported together.
                // For example, a bad last name and a bad city give header + sep + msgA + sep +
                // msgB + the closing text.
                string errorMessage = Res.Get(Localization4.StringTable.Get(151086));
                bool isValid = true;

                // The last name fails if it matches the pattern, or if its length is anything but
                // exactly 20. A 19-character value fails even when the pattern does not match.
                if (Regex.IsMatch(LastNameBox.Text, Localization4.StringTable.Get(151166)) || LastNameBox.Text.Length != 20)
                {
                    errorMessage = errorMessage + Localization4.StringTable.Get(5690) + Res.Get(Localization4.StringTable.Get(151182));
                    isValid = false;
                }
                // The city value must be exactly 9 characters long and must not match the pattern.
                if (Regex.IsMatch(CityNameBox.Text, Localization4.StringTable.Get(151166)) || CityNameBox.Text.Length != 9)
                {
                    errorMessage = errorMessage + Localization4.StringTable.Get(5690) + Res.Get(Localization4.StringTable.Get(151270));
                    isValid = false;
                }
                // The postal code gets only the pattern check, with no length rule.
                if (Regex.IsMatch(PostalCodeBox.Text, Localization4.StringTable.Get(151166)))
                {
                    errorMessage = errorMessage + Localization4.StringTable.Get(5690) + Res.Get(Localization4.StringTable.Get(151342));
                    isValid = false;
                }
                // The exception is thrown only after all three checks have run, so it carries
                // every accumulated message.
                if (!isValid)
                {
                    throw new Exception(errorMessage + Localization4.StringTable.Get(6184));
                }

                // Segments are filled from the controls in a fixed mapping that is not in numeric
                // order; each numbered segment takes exactly one control's value.
                Telemetry.Records.SegmentRecord record = new Telemetry.Records.SegmentRecord();
                record.Segment02 = LastNameBox.Text;
                record.Segment03 = StreetNameBox.Text;
                record.Segment01 = FirstNameBox.Text;
                record.Segment04 = CityNameBox.Text;
                record.Segment05 = PostalCodeBox.Text;

                // The TryParse result is ignored, so unparseable text leaves quantity at 0 and the
                // segment becomes "0". Parsing uses the current culture. The value is scaled by
                // 100 and floored, for example 12.345 → 1234.5 → "1234", and -1.005 → -100.5 →
                // "-101".
                decimal quantity = new decimal();
                Decimal.TryParse(QuantityUpDown.Text, out quantity);
                record.Segment06 = Math.Floor(quantity * 100m).ToString();

                record.Segment08 = MiddleNameBox.Text;
                record.Segment09 = CompanyBox.Text;
                record.Segment12 = SuffixBox.Text;
                record.Segment07 = TaxIdBox.Text;
                record.Segment10 = ExtensionBox.Text;
                record.Segment11 = TitleBox.Text;
                record.Segment13 = SalutationBox.Text;
                record.Segment14 = DepartmentBox.Text;
                record.Segment16 = NicknameBox.Text;
                record.Segment18 = OrganizationBox.Text;
                record.Segment15 = RoleBox.Text;
                // When the "empty" box is checked, DateTime.MinValue is stored as the no-date
                // marker, whatever the picker shows.
                record.Timestamp17 = FirstDateEmptyCheck.Checked ? DateTime.MinValue : FirstDatePicker.Value;
                record.Segment19 = MaritalStatusBox.Text;
                record.Segment20 = ResidenceBox.Text;
                record.Segment21 = FilterBox.Text;
                record.Segment22 = BirthPlaceBox.Text;
                record.Segment23 = NationalityBox.Text;
                record.Segment24 = LicenseBox.Text;
                record.Segment25 = RegistrationBox.Text;
                record.Segment26 = ProfessionBox.Text;
                record.Segment27 = EducationBox.Text;
                record.Segment28 = ReligionBox.Text;
                record.Segment29 = LanguageBox.Text;
                record.Segment30 = PolicyBox.Text;
                record.Segment31 = ContractBox.Text;
                record.Segment32 = ReferenceNoteBox.Text;
                // Timestamp33 takes the third picker and Timestamp34 the second; the pairing
                // follows the check boxes handled by NoValueDateCheckedChanged and
                // NoOrderDateCheckedChanged.
                record.Timestamp33 = ThirdDateEmptyCheck.Checked ? DateTime.MinValue : ThirdDatePicker.Value;
                record.Timestamp34 = SecondDateEmptyCheck.Checked ? DateTime.MinValue : SecondDatePicker.Value;
                record.Segment36 = NotesBox.Text;
                record.Segment37 = GroupBox.Text;
                record.Segment38 = CategoryBox.Text;
                record.Segment39 = SectionBox.Text;
                record.Segment40 = TagBox.Text;
                record.Timestamp41 = FourthDateEmptyCheck.Checked ? DateTime.MinValue : FourthDatePicker.Value;
                record.Segment42 = LabelBox.Text;
                record.Segment43 = CommentBox.Text;
                record.Segment44 = MemoBox.Text;
                record.Segment45 = SuffixTextBox.Text;
                record.Segment46 = PrefixBox.Text;
                record.Segment47 = OpeningBox.Text;
                record.Segment48 = ClosingBox.Text;
                record.Segment49 = ReservedBox.Text;
                record.Segment50 = LastTextBox.Text;
                result = record.Serialize();
            }
            else if (MainPages.ActivePage == CheckPage)
            {
                // Reason is taken from the combo box's Text rather than its SelectedIndex, so
                // typed text is kept as is.
                App.Messages.Challenge.ChallengeMessage challenge = new App.Messages.Challenge.ChallengeMessage()
                {
                    Reason = CreditorTypeCombo.Text,
                    Nonce = SecondTextBox.Text,
                    Extra = OtherTextBox.Text,
                    IsRequired = FlagCheck.Checked
                };
                result = challenge.Serialize();
            }
            else if (MainPages.ActivePage == SepaPage)
            {
                #region SwissQrCode exceptions
                // `res` looks up the localized texts for the exceptions thrown below from the
                // "Exceptions" group.
                FastReport.Utils.MyRes res = new FastReport.Utils.MyRes("Exceptions");
                    
                string ibanValue = IbanBox.Text;
                System.Nullable<FastReport.Barcode.Iban.IbanType> ibanType = new System.Nullable<FastReport.Barcode.Iban.IbanType>();
                // Any index other than 0 or 1, such as -1 when nothing is selected, leaves
                // ibanType null, which the next check turns into an exception.
                switch (SepaTypeCombo.SelectedIndex)
                {
                    case 0:
                        ibanType = FastReport.Barcode.Iban.IbanType.Iban;
                        break;
                    case 1:
                        ibanType = FastReport.Barcode.Iban.IbanType.QrIban;
                        break;
                }

                // Only an exactly empty string is rejected here. Whitespace-only text passes
                // through to the Iban constructor.
                if (!ibanType.HasValue || ibanValue == "")
                {
                    throw new FastReport.Utils.SwissQrCodeException(res.Get("SwissQrCode_DataEnterErrorIban"));
                }

                FastReport.Barcode.Iban iBan = new FastReport.Barcode.Iban(ibanValue, ibanType.Value);

                string contactLineCreditorName = CreditorNameBox.Text;
                string contactLineCreditorStreetPostbox = CreditorStreetBox.Text;
                string contactLineCreditorHouseNumber = CreditorHouseNumberBox.Text;
                string contactLineCreditorZipCode = CreditorZipBox.Text;
                string contactLineCreditorPlaceName = CreditorCityBox.Text;
                string contactLineCreditorCountry = CreditorCountryBox.Text;

                // The Contact constructor takes name, zip, place, country, street/postbox and
                // house number in that order, which differs from the order the boxes are read
                // above.
                FastReport.Barcode.Contact contactLineCreditor = new FastReport.Barcode.Contact(contactLineCreditorName, contactLineCreditorZipCode, contactLineCreditorPlaceName, contactLineCreditorCountry, contactLineCreditorStreetPostbox, contactLineCreditorHouseNumber);

                string referenceData = ReferenceTextBox.Text;
                System.Nullable<FastReport.Barcode.Reference.ReferenceType> referenceType = null;
                System.Nullable<FastReport.Barcode.Reference.ReferenceTextType> referenceTextType = null;

                // An index outside 0 or 1 leaves referenceTextType null, and that null is passed
                // on unchanged.
                switch (ReferenceTextTypeCombo.SelectedIndex)
                {
                    case 0:
                        referenceTextType = FastReport.Barcode.Reference.ReferenceTextType.QrReference;
                        break;
                    case 1:
                        referenceTextType = FastReport.Barcode.Reference.ReferenceTextType.CreditorReferenceIso11649;
                        break;
                }

                // referenceType.Value is read below without a check. With no selection it throws
                // InvalidOperationException, which the catch reports like any other input error.
                switch (ReferenceTypeCombo.SelectedIndex)
                {
                    case 0:
                        referenceType = FastReport.Barcode.Reference.ReferenceType.QRR;
                        break;
                    case 1:
                        referenceType = FastReport.Barcode.Reference.ReferenceType.SCOR;
                        break;
                    case 2:
                        referenceType = FastReport.Barcode.Reference.ReferenceType.NON;
                        break;
                }

                FastReport.Barcode.Reference reference = null;
                // With reference text, the type, the text and its text type are all passed. With
                // none, only the type is given.
                if (!String.IsNullOrEmpty(referenceData))
                {
                    reference = new FastReport.Barcode.Reference(referenceType.Value, referenceData, referenceTextType);

                }
                else
                {
                    reference = new FastReport.Barcode.Reference(referenceType.Value);
                }

                string contactLineUltimateCreditorName = DebitorNameBox.Text;
                string contactLineUltimateCreditorStreetPostbox = DebitorStreetBox.Text;
                string contactLineUltimateCreditorHouseNumber = DebitorHouseNumberBox.Text;
                string contactLineUltimateCreditorZipCode = DebitorZipBox.Text;
                string contactLineUltimateCreditorPlaceName = DebitorCityBox.Text;
                string contactLineUltimateCreditorCountry = DebitorCountryBox.Text;

                FastReport.Barcode.Contact contactUltimateCreditor = null;
                // The concatenation is empty only when all six ultimate-creditor boxes are empty.
                // In that case Debitor stays null and is left out; otherwise a Contact is built
                // even if only one field is filled.
                if ((contactLineUltimateCreditorName + contactLineUltimateCreditorHouseNumber +
                    contactLineUltimateCreditorStreetPostbox + contactLineUltimateCreditorZipCode +
                    contactLineUltimateCreditorCountry + contactLineUltimateCreditorPlaceName) != "")
                {
                    contactUltimateCreditor = new FastReport.Barcode.Contact(contactLineUltimateCreditorName, contactLineUltimateCreditorZipCode, contactLineUltimateCreditorPlaceName,
                        contactLineUltimateCreditorCountry, contactLineUltimateCreditorStreetPostbox, contactLineUltimateCreditorHouseNumber);
                }
                
                string referenceAdditionalInformation1Data = UnstructuredMessageBox.Text;
                string referenceAdditionalInformation2Data = BillInformationBox.Text;

                FastReport.Barcode.AdditionalInformation additionalInformation = new FastReport.Barcode.AdditionalInformation(referenceAdditionalInformation1Data, referenceAdditionalInformation2Data);

                // An index other than 0 or 1 leaves the currency null.
                System.Nullable<FastReport.Barcode.Currency> currency = null;

                switch (CurrencyCombo.SelectedIndex)
                {
                    case 0:
                        currency = FastReport.Barcode.Currency.EUR;
                        break;
                    case 1:
                        currency = FastReport.Barcode.Currency.CHF;
                        break;
                }

                decimal decimalAmount = new decimal();
                System.Nullable<decimal> amount = null;
               
                // Commas become dots before parsing with the invariant culture, so "12,50" →
                // "12.50" → 12.50. An empty or unparseable box leaves decimalAmount at 0.
                Decimal.TryParse(AmountBox.Text.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out decimalAmount);
                // A zero result, whether from a parse failure, an empty box or a literal 0, leaves
                // amount null, so no amount is passed on.
                if (decimalAmount != decimal.Zero)
                {
                    amount = decimalAmount;
                }

                FastReport.Barcode.QRSwissParameters parameters = new FastReport.Barcode.QRSwissParameters()
                {
                    Iban = iBan,
                    Creditor = contactLineCreditor,
                    Reference = reference,
                    AlternativeProcedure1 = AlternativeSchemeBox.Text,
                    AlternativeProcedure2 = AdditionalInfoBox.Text,
                    AdditionalInformation = additionalInformation,
                    Amount = amount,
                    Currency = currency,
                    Debitor = contactUltimateCreditor,
                };

                // The parameters-based constructor is used here. LoadScannedText uses the string
                // constructor and reads Parameters to go the other way.
                SepaPaymentBarcode sepaPayment = new SepaPaymentBarcode(parameters);
                result = sepaPayment.Serialize();
                #endregion
            }
            // This is reached only when no branch threw, including the case where no page matched.
            DialogResult = DialogResult.OK;
            Close();
          }
          catch(Exception exc)
          {
             // Only the exception's message is shown. The dialog is not closed and DialogResult is
             // not set.
             FRMessageBox.Error(exc.Message);              
          }
        }

        /// <summary>
        /// Checks run top to bottom and the first match wins, so the fixed prefixes must come
        /// before the '@' and "://" heuristics and the DataPage fallback. `data` must not be null,
        /// because StartsWith on a null reference throws.
        /// </summary>
        private void LoadScannedText(string data)
        {
            if (data.StartsWith("BEGIN:VCARD"))
            {
                // This reverses the ComplexDataPage mapping in OkButtonClick field for field,
                // including Info1..Info3 and MobileBox ↔ City.
                AddressQrData d = new AddressQrData(); d.Deserialize(data);
                NameBox.Text = d.Name; ContactBox.Text = d.Contact; OrganizationNameBox.Text = d.Info1; RegionBox.Text = d.Info2;
                CityBox.Text = d.Info3; EmailBox.Text = d.Email; PhoneBox.Text = d.Phone; ZipCodeBox.Text = d.ZipCode;
                ReceiverBox.Text = d.Receiver; WebsiteBox.Text = d.Website; HouseNumberBox.Text = d.HouseNumber;
                StreetBox.Text = d.Street; CountryBox.Text = d.Country; MobileBox.Text = d.City;
                MainPages.ActivePage = ComplexDataPage;
            }
            else if (data.StartsWith("MATMSG:"))
            {
                Messages.TextRecord d = new Messages.TextRecord(); d.Deserialize(data);
                AddressLine1Box.Text = d.Header; AddressLine2Box.Text = d.Body; ExtraInfoBox.Text = d.Trailer;
                MainPages.ActivePage = AddressPage;
            }
            else if (data.StartsWith(Localization4.StringTable.GetString(248802)))
            {
                App.Messages.Login.LoginMessage d = new App.Messages.Login.LoginMessage(data);
                FirstFieldBox.Text = d.UserName; SecondFieldBox.Text = d.Password; ThirdFieldBox.Text = d.Token;
                MainPages.ActivePage = ThreeFieldPage;
            }
            else if (data.StartsWith(Localization4.StringTable.GetString(248814)))
            {
                App.Messages.Status.StatusMessage d = new App.Messages.Status.StatusMessage(data);
                FirstValueBox.Text = d.Code; SecondValueBox.Text = d.Detail;
                MainPages.ActivePage = TwoFieldPage;
            }
            else if (data.StartsWith(Localization4.StringTable.GetString(248830)))
            {
                SingleFieldBox.Text = new App.Messages.Text.TextMessage(data).Text;
                MainPages.ActivePage = SingleFieldPage;
            }
            else if (data.StartsWith("BEGIN:VEVENT"))
            {
                App.Messages.Schedule.ScheduleMessage d = new App.Messages.Schedule.ScheduleMessage(data);
                DescriptionBox.Text = d.Title; AmountPicker.Value = d.StartTime; StartDatePicker.Value = d.EndTime;
                MainPages.ActivePage = AmountPage;
            }
            else if (data.StartsWith(Localization4.StringTable.GetString(251046)))
            {
                App.Messages.Challenge.ChallengeMessage d = new App.Messages.Challenge.ChallengeMessage(data);
                CreditorTypeCombo.Text = d.Reason; SecondTextBox.Text = d.Nonce; OtherTextBox.Text = d.Extra; FlagCheck.Checked = d.IsRequired;
                MainPages.ActivePage = CheckPage;
            }
            else if (data.StartsWith("SPC"))
            {
                // The SepaPage branch of OkButtonClick is reversed by parsing the text into
                // QRSwissParameters and copying each part into its control.
                FastReport.Barcode.QRSwissParameters p = new SepaPaymentBarcode(data).Parameters;
                // The cast makes the combo index equal the IbanType's numeric value, while
                // OkButtonClick maps index 0 to Iban and 1 to QrIban.
                IbanBox.Text = p.Iban.Value; SepaTypeCombo.SelectedIndex = (int)p.Iban.Type;
                CreditorNameBox.Text = p.Creditor.Name; CreditorStreetBox.Text = p.Creditor.Street; CreditorHouseNumberBox.Text = p.Creditor.HouseNumber;
                CreditorZipBox.Text = p.Creditor.ZipCode; CreditorCityBox.Text = p.Creditor.City; CreditorCountryBox.Text = p.Creditor.Country;
                // Debtor boxes are written only when the parsed data has a debtor. Otherwise they
                // keep their previous contents.
                if (p.Debitor != null)
                {
                    DebitorNameBox.Text = p.Debitor.Name; DebitorStreetBox.Text = p.Debitor.Street; DebitorHouseNumberBox.Text = p.Debitor.HouseNumber;
                    DebitorZipBox.Text = p.Debitor.ZipCode; DebitorCityBox.Text = p.Debitor.City; DebitorCountryBox.Text = p.Debitor.Country;
                }
                // A missing amount clears the box. ToString uses the current culture, and
                // OkButtonClick converts a comma to a dot, so either decimal separator reads back
                // the same.
                AmountBox.Text = p.Amount.HasValue ? p.Amount.Value.ToString() : "";
                // Any currency other than EUR selects index 1, the CHF entry.
                CurrencyCombo.SelectedIndex = p.Currency == FastReport.Barcode.Currency.EUR ? 0 : 1;
                // Only the reference type and text are restored here; ReferenceTextTypeCombo keeps
                // its current selection.
                ReferenceTypeCombo.SelectedIndex = (int)p.Reference.RefType; ReferenceTextBox.Text = p.Reference.ReferenceText;
                UnstructuredMessageBox.Text = p.AdditionalInformation.UnstructuredMessage; BillInformationBox.Text = p.AdditionalInformation.BillInformation;
                AlternativeSchemeBox.Text = p.AlternativeProcedure1; AdditionalInfoBox.Text = p.AlternativeProcedure2;
                MainPages.ActivePage = SepaPage;
            }
            else if (data.StartsWith("ST00012"))
            {
                // Only the page is switched. None of the payment-slip fields are filled from the
                // text.
                MainPages.ActivePage = PaymentSlipPage;
            }
            else if (data.StartsWith("mailto:") || data.Contains("@") && !data.Contains(" "))
            {
                ShortTextBox.Text = data;
                MainPages.ActivePage = ShortTextPage;
            }
            else if (data.Contains("://"))
            {
                PlainTextBox.Text = data;
                MainPages.ActivePage = PlainTextPage;
            }
            else
            {
                // Anything unmatched lands on the generic data page unchanged.
                DataBox.Text = data;
                MainPages.ActivePage = DataPage;
            }
        }

        /// <summary>
        /// The description editor and its splitter are shown only when the selected node's Tag is a
        /// MethodInfo or SystemVariable. They are hidden when nothing is selected or the Tag is any
        /// other type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            bool show = dataTree.SelectedNode != null && (dataTree.SelectedNode.Tag is MethodInfo || dataTree.SelectedNode.Tag is SystemVariable);
            splitter.Visible = show;
            editorControl.Visible = show;
            if (show)
                editorControl.ShowDescription(report, dataTree.SelectedNode.Tag);
        }

        /// <summary>
        /// Disables SecondDatePicker while its "empty" box is checked. OkButtonClick then writes
        /// DateTime.MinValue into Timestamp34 instead of the picker value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoOrderDateCheckedChanged(object sender, EventArgs e)
        {
            if (SecondDateEmptyCheck.Checked)
            {
                SecondDatePicker.Enabled = false;
            } else
            {
                SecondDatePicker.Enabled = true;
            }
        }

        /// <summary>
        /// Same pattern for ThirdDatePicker, whose value (or MinValue when checked) goes to
        /// Timestamp33.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoValueDateCheckedChanged(object sender, EventArgs e)
        {
            if (ThirdDateEmptyCheck.Checked)
            {
                ThirdDatePicker.Enabled = false;
                return;
            }
            ThirdDatePicker.Enabled = true;

        }

        /// <summary>
        /// Same pattern for FirstDatePicker, feeding Timestamp17.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoExecutionDateCheckedChanged(object sender, EventArgs e)
        {
            if (FirstDateEmptyCheck.Checked)
            {
                FirstDatePicker.Enabled = false;
                return;
            }
            FirstDatePicker.Enabled = true;
        }

        /// <summary>
        /// Same pattern for FourthDatePicker, feeding Timestamp41.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoDocumentDateCheckedChanged(object sender, EventArgs e)
        {
            if (FourthDateEmptyCheck.Checked)
            {
                FourthDatePicker.Enabled = false;
                return;
            }
            FourthDatePicker.Enabled = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not on the finalizer
            // path. The base class is called in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
