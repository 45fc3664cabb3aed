/*
 * Builds a dialog for editing barcode data, either as one raw text value or through a set of
 * structured pages, one of them a payment slip page with creditor, debitor, amount and reference
 * fields. The constructor builds and localizes the controls, gives the combo boxes their default
 * choices, and fills a data tree from the report's dictionary. It then wires drag-and-drop and
 * focus handlers onto every text box it finds, and prunes the pages for the chosen mode. A static
 * list carries the tree's expanded nodes from one dialog instance to the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FastReport.Controls;

namespace FastReport.Forms
{
    public partial class BarcodeEditorForm : BaseDialogForm
    {
        /// <summary>
        /// Public, so callers read it straight off the form; the constructor never assigns it, so
        /// it starts out null.
        /// </summary>
        public string result;
        /// <summary>
        /// Only used here to build the data tree, so a null report throws when the constructor
        /// reads report.Dictionary.
        /// </summary>
        private Report report;
        /// <summary>
        /// Static, so every dialog in the process shares it. It stays null until something assigns
        /// it, and while it is null the tree keeps the expansion that CreateNodes gives it.
        /// </summary>
        private static List<string> expandedNodes = null;
        /// <summary>
        /// Kept exactly as the caller passed it in the Brackets parameter; the constructor itself
        /// never reads it.
        /// </summary>
        private string brackets;
        private TextBox focusedTextBox;
        /// <summary>
        /// Designer container for components that are not controls.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Its ActivePage decides which editor the user sees. In raw-text mode it is cut down to
        /// its first page only.
        /// </summary>
        private PageControl MainPages;
        private PageControlPage TextPage;
        private PageControlPage ComplexDataPage;
        private PageControlPage PlainTextPage;
        private TextBox PlainTextBox;
        private PageControlPage ShortTextPage;
        private TextBox ShortTextBox;
        private PageControlPage AddressPage;
        private Label addressLine2Label;
        private TextBox AddressLine2Box;
        private Label suffixLabel;
        private Label addressLine1Label;
        private TextBox AddressLine1Box;
        private PageControlPage ThreeFieldPage;
        private TextBox FirstFieldBox;
        private Label firstFieldLabel;
        private TextBox SecondFieldBox;
        private Label columnsLabel;
        private TextBox ThirdFieldBox;
        private Label heightLabel;
        private PageControlPage TwoFieldPage;
        private TextBox SecondValueBox;
        private Label secondValueLabel;
        private TextBox FirstValueBox;
        private Label firstValueLabel;
        private PageControlPage SingleFieldPage;
        private TextBox SingleFieldBox;
        private Label fontNameLabel;
        private PageControlPage AmountPage;
        private PageControlPage CheckPage;
        private DateTimePicker StartDatePicker;
        private Label startDateLabel;
        private DateTimePicker AmountPicker;
        private Label endDateLabel;
        private TextBox SeparatorBox;
        private Label separatorLabel;
        private ComboBox CreditorTypeCombo;
        private Label encodingLabel;
        private Label modeLabel;
        private TextBox ModeBox;
        private Label checksumLabel;
        private TextBox ChecksumBox;
        private TextBox ReceiverBox;
        private Label dataMatrixLabel;
        private TextBox DataMatrixBox;
        private Label errorCorrectionLabel;
        private TextBox ContactBox;
        private Label quietZoneLabel;
        private TextBox QuietZoneBox;
        private CheckBox OptionCheck;
        private TextBox ZoomBox;
        private Label zoomLabel;
        private TextBox SecondTextBox;
        private Label secondTextLabel;
        private Label bearerLabel;
        private TextBox BearerBox;
        private Label narrowBarLabel;
        private TextBox CountryBox;
        private Label countryLabel;
        private TextBox StreetBox;
        private Label barHeightLabel;
        private TextBox HouseNumberBox;
        private Label pixelWidthLabel;
        private TextBox ZipCodeBox;
        private Label textAlignLabel;
        private Label rotationLabel;
        private TextBox PhoneBox;
        private Label fontSizeLabel;
        private TextBox EmailBox;
        private Label textLabel;
        private TextBox WebsiteBox;
        private Label captionLabel;
        private Label noteLabel;
        private PageControlPage qrPage;
        private PageControlPage pdf417Page;
        private PageControlPage aztecPage;
        private PageControlPage dataMatrixPage;
        private PageControlPage codePage;
        private TextBox DataBox;
        private TextBox ExtraInfoBox;
        private Panel treePanel;
        private DataTreeView dataTree;
        private Splitter splitter;
        private DescriptionPanels.DescriptionPanel editorControl;
        private PageControlPage SepaPage;
        private ComboBox SepaTypeCombo;
        private TextBox IbanBox;
        private TextBox CreditorZipBox;
        private TextBox CreditorNameBox;
        private Label alternateLabel;
        private Label formulaLabel;
        private TextBox CreditorHouseNumberBox;
        private TextBox CreditorStreetBox;
        private TextBox CreditorCountryBox;
        private TextBox CreditorCityBox;
        private Label descriptionLabel;
        private ComboBox ReferenceTypeCombo;
        private TextBox ReferenceTextBox;
        private Label keyLabel;
        private Label hintLabel;
        private TextBox DebitorHouseNumberBox;
        private TextBox DebitorStreetBox;
        private TextBox DebitorCountryBox;
        private TextBox DebitorCityBox;
        private TextBox DebitorZipBox;
        private TextBox DebitorNameBox;
        private TextBox BillInformationBox;
        private TextBox UnstructuredMessageBox;
        private Label colorLabel;
        private Label fillLabel;
        private ComboBox CurrencyCombo;
        private TextBox AdditionalInfoBox;
        private TextBox AlternativeSchemeBox;
        private ComboBox ReferenceTextTypeCombo;
        private Label formatLabel;
        private TextBox AmountBox;
        private GroupBox generalGroup;
        private GroupBox optionsGroup;
        private GroupBox advancedGroup;
        private Label statusLabel;
        private PageControlPage PaymentSlipPage;
        private TabControl tabControl;
        private TabPage propertiesTab;
        private TabPage layoutTab;
        private TabPage otherTab;
        private TextBox FirstNameBox;
        private Label commentLabel;
        private Label titleLabel;
        private TextBox LastNameBox;
        private TextBox PostalCodeBox;
        private TextBox CityNameBox;
        private TextBox StreetNameBox;
        private Label streetLabel;
        private Label dateLabel;
        private DateTimePicker FirstDatePicker;
        private TextBox CompanyBox;
        private TextBox DepartmentBox;
        private Label nodeLabel;
        private TextBox RoleBox;
        private Label roleLabel;
        private Label pathLabel;
        private TextBox TitleBox;
        private TextBox SalutationBox;
        private TextBox MiddleNameBox;
        private Label fieldNameLabel;
        private Label fieldValueLabel;
        private Label pageNumberLabel;
        private Label copiesLabel;
        private TextBox NicknameBox;
        private Label indexLabel;
        private TextBox SuffixBox;
        private Label sequenceLabel;
        private Label quantityLabel;
        private NumericUpDown QuantityUpDown;
        private Label extensionLabel;
        private TextBox ExtensionBox;
        private Label counterLabel;
        private TextBox OrganizationBox;
        private TextBox TaxIdBox;
        private Label resetLabel;
        private TextBox RegistrationBox;
        private Label lookupLabel;
        private TextBox LicenseBox;
        private Label tableLabel;
        private TextBox ProfessionBox;
        private Label columnLabel;
        private TextBox NationalityBox;
        private Label keyColumnLabel;
        private TextBox BirthPlaceBox;
        private Label valueColumnLabel;
        private TextBox BirthDateBox;
        private Label filterLabel;
        private TextBox ResidenceBox;
        private Label sortLabel;
        private TextBox MaritalStatusBox;
        private Label groupLabel;
        private TextBox ReligionBox;
        private Label totalLabel;
        private TextBox LanguageBox;
        private Label aliasLabel;
        private TextBox EducationBox;
        private Label educationLabel;
        private TextBox NotesBox;
        private Label commandLabel;
        private Label timeLabel;
        private DateTimePicker SecondDatePicker;
        private Label timeStampLabel;
        private DateTimePicker ThirdDatePicker;
        private TextBox ReferenceNoteBox;
        private Label zeroPadLabel;
        private TextBox ContractBox;
        private Label cultureLabel;
        private TextBox PolicyBox;
        private Label currencyLabel;
        private CheckBox FirstDateEmptyCheck;
        private CheckBox ThirdDateEmptyCheck;
        private CheckBox SecondDateEmptyCheck;
        private TextBox ReservedBox;
        private Label opacityLabel;
        private TextBox ClosingBox;
        private Label borderLabel;
        private TextBox OpeningBox;
        private Label shadowLabel;
        private TextBox PrefixBox;
        private Label highlightLabel;
        private TextBox SuffixTextBox;
        private Label paddingLabel;
        private TextBox MemoBox;
        private Label memoLabel;
        private TextBox CommentBox;
        private Label spaceLabel;
        private TextBox LabelBox;
        private Label lineHeightLabel;
        private CheckBox FourthDateEmptyCheck;
        private Label wrapLabel;
        private DateTimePicker FourthDatePicker;
        private TextBox TagBox;
        private Label sourceLabel;
        private TextBox CategoryBox;
        private Label targetLabel;
        private TextBox GroupBox;
        private Label separatorLineLabel;
        private TextBox SectionBox;
        private Label escapeLabel;
        private TextBox LastTextBox;
        private Label quoteLabel;
        private Label trailingLabel;
        private Label leadingLabel;
        private Label startMarkLabel;
        private Label endMarkLabel;
        private Label minLabel;
        private Label maxLabel;
        private Label unitLabel;
        private Label scaleLabel;
        private Label extraLabel;
        /// <summary>
        /// Takes the barcode text, the owning report, the Brackets string and a flag that picks
        /// structured editing (true) or plain raw-text editing (false).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BarcodeEditorForm(string data, Report report, string Brackets, bool isRichBarcode)
        {
            this.report = report;
            // Has to run before any control field is touched, because every page, box and combo is
            // created here. Localize comes after it so it has controls to relabel.
            InitializeComponent();
            Localize();
            // Default choices. Each index has to exist in its combo's item list or WinForms throws
            // ArgumentOutOfRangeException. CurrencyCombo at index 1 starts on its second item, and
            // ReferenceTypeCombo at index 2 on its third.
            CreditorTypeCombo.SelectedIndex = 0;
            CurrencyCombo.SelectedIndex = 1;
            SepaTypeCombo.SelectedIndex = 0;
            ReferenceTypeCombo.SelectedIndex = 2;
            // Fills the tree that the user drags fields from into the text boxes wired up below.
            dataTree.CreateNodes(report.Dictionary);
            brackets = Brackets;
            // Reapplies the expansion state left in the shared static list, so the tree does not
            // reset each time a new dialog opens.
            if (expandedNodes != null)
            {
                dataTree.ExpandedNodes = expandedNodes;
            }
            // Every TextBox that GetAllControls returns gets the same three handlers. Controls of
            // any other type are skipped by the 'as' cast returning null.
            foreach (Control c in GetAllControls(Controls))
            {
                TextBox b = c as TextBox;
                if (b != null)
                {
                    // WinForms raises DragOver and DragDrop only when AllowDrop is true. Without
                    // this line the two handlers below would never fire.
                    b.AllowDrop = true;
                    b.GotFocus += new EventHandler(OnTextBoxEnter);
                    b.DragOver += new DragEventHandler(OnTextBoxDragOver);
                    b.DragDrop += new DragEventHandler(OnTextBoxDragDrop);
                }
            }
            // Structured mode parses the data into the individual pages. Raw mode keeps the text
            // whole in DataBox.
            if (isRichBarcode)
            {
                // Parses the barcode text into the fields and can change MainPages.ActivePage,
                // which the next check reads.
                LoadScannedText(data);
                // The payment slip page is kept if parsing made it the active page. It is also
                // kept if the localized resource equals the second string-table value. In every
                // other case it is disposed.
                if (MainPages.ActivePage != PaymentSlipPage && FastReport.Utils.Res.Get(Localization4.StringTable.J1xn0ktl0sW(148776)) != Localization4.StringTable.J1xn0ktl0sW(44578))
                {
                    // Disposing a WinForms control removes it from its parent, so the page
                    // disappears from MainPages.
                    PaymentSlipPage.Dispose();
                }
            }
            else
            {
                // The data is placed unparsed into the single raw-text box.
                DataBox.Text = data;
                MainPages.ActivePage = DataPage;
                // The loop relies on Dispose removing the page from MainPages.Pages, so Count
                // falls by one on each pass. With five pages, indices 1 to 4 are disposed one by
                // one and only page 0 remains. If Dispose did not remove the page, Count would
                // never drop and the loop would not end.
                while (MainPages.Pages.Count > 1)
                {
                    MainPages.Pages[1].Dispose();
                }
            }
            // Mirrors the layout for right-to-left cultures. It runs after pruning, so only the
            // pages that remain are affected.
            FastReport.Utils.UIUtils.CheckRTL(this);
            // Runs last so DPI scaling covers the final set of controls and pages.
            UpdateDpiDependencies();
        }
    }
}
