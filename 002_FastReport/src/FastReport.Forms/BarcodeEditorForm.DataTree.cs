/*
 * Sets the barcode editor dialog's localized captions and lets the user put data-tree items into
 * its text boxes. Localize fills labels, tab pages, groups and check boxes from three resource
 * sections in turn, and UpdateDpiDependencies reloads the tree's icons. A tree item reaches a text
 * box in one of two ways. A click inserts it into the box that last raised OnTextBoxEnter. A drag
 * selects the node, OnTextBoxDragOver moves the caret under the pointer, and OnTextBoxDragDrop
 * inserts it there. Both paths build the text with BuildInsertText, which wraps the item in the
 * configured bracket pair unless IsInsideBrackets says the caret is already inside one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FastReport.Utils;
using System.Drawing;
using FastReport.Controls;
using FastReport.Code;

namespace FastReport.Forms
{
    public partial class BarcodeEditorForm : BaseDialogForm
    {
        public override void Localize()
        {
            // The base captions are set first, so anything assigned below overrides them.
            base.Localize();
            // The first resource section serves the caption and every lookup up to the next MyRes;
            // the form title is read from this section itself rather than from a named entry under
            // it.
            MyRes res = new MyRes(Localization4.StringTable.J1xn0ktl0sW(148854));
            Text = res.Get("");

            DataPage.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(30592));
            ComplexDataPage.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(148896));
            PlainTextPage.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(148910));
            ShortTextPage.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(148920));
            AddressPage.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(148948));
            ThreeFieldPage.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(148976));
            TwoFieldPage.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149002));
            SingleFieldPage.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149012));
            AmountPage.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(46494));
            CheckPage.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149024));
            SepaPage.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149036));
            PaymentSlipPage.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149050));
            quietZoneLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149074));
            errorCorrectionLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149096));
            dataMatrixLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(61518));
            checksumLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149116));
            modeLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149134));
            fontSizeLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149152));
            rotationLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149182));
            pixelWidthLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149212));
            textAlignLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149238));
            textLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149268));
            barHeightLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149298));
            addressLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149314));
            narrowBarLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149332));
            bearerLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149344));
            // Several keys repeat within this section, so labels such as captionLabel and
            // PlainTextPage, or noteLabel and addressLine1Label, show identical text.
            captionLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(148910));
            noteLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149362));
            addressLine1Label.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149362));
            suffixLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(117626));
            extraInfoLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(30592));
            heightLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(84678));
            columnsLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(84698));
            thirdFieldLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(21832));
            firstValueLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149376));
            secondValueLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(30592));
            fontNameLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149376));
            separatorLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149402));
            endDateLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149428));
            startDateLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149440));
            encodingLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149448));
            secondTextLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149472));
            zoomLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(26712));
            FlagCheck.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149498));
            // Lookups from here to the next MyRes resolve against a second section, so a key id
            // used earlier can yield a different string here.
            res = new MyRes(Localization4.StringTable.J1xn0ktl0sW(149522));
            leadingLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149576));
            scaleLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149588));
            trailingLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149608));
            unitLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(46816));
            optionsGroup.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149624));
            advancedGroup.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149644));
            // Chained assignment gives both labels the single looked-up string; the next two lines
            // do the same for their pairs.
            formulaLabel.Text = minLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(21056));
            descriptionLabel.Text = startMarkLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149662));
            alternateLabel.Text = endMarkLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149682));
            generalGroup.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149714));
            hintLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149760));
            keyLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(82508));
            formatLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149782));
            fillLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(131842));
            colorLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149802));
            // Only the first part is looked up through res; the appended string table literal is
            // concatenated as is, so maxLabel and additionalInfoLabel share a base text and differ
            // only in their suffix.
            maxLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149836)) + Localization4.StringTable.J1xn0ktl0sW(149880);
            additionalInfoLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149836)) + Localization4.StringTable.J1xn0ktl0sW(149888);

            // A third section serves all remaining captions, including the tab pages and the date
            // check boxes.
            res = new MyRes(Localization4.StringTable.J1xn0ktl0sW(149896));
            statusLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(21056));
            commentLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149960));
            titleLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149986));
            cityNameLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150010));
            
            dateLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150020));
            nodeLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150040));
            companyLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150050));
            
            pathLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150070));
            fieldNameLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150092));
            fieldValueLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150106));
            pageNumberLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150124));
            copiesLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150138));
            indexLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(50838));
            
            sequenceLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150158));

            departmentLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150176));
            organizationLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150198));
            counterLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150224));
            resetLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150234));
            
            quoteLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150262));
            opacityLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150282));
            borderLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150292));
            shadowLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150310));
            highlightLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150326));
            paddingLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150342));
            memoLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150364));
            
            spaceLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150382));
            lineHeightLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150402));
            wrapLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150420));
            sourceLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150442));
            targetLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150460));
            
            separatorLineLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150484));
            escapeLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150510));

            commandLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150532));
            timeLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150552));
            timeStampLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150572));
            zeroPadLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150594));
            cultureLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150614));

            currencyLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150640));
            totalLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150664));
            aliasLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150676));
            educationLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150690));
            lookupLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150708));
            tableLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150726));
            columnLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150742));
            keyColumnLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150762));
            valueColumnLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150796));
            filterLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150822));
            // This id was also used at the top of the method, but it is resolved here under the
            // third section, so the text may differ.
            sortLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149074));
            groupLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(149096));
            propertiesTab.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150846));
            layoutTab.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150880));
            detailsTab.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150914));
            // The four date check boxes share one key and so always read alike.
            FourthDateEmptyCheck.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150942));
            ThirdDateEmptyCheck.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150942));
            SecondDateEmptyCheck.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150942));
            FirstDateEmptyCheck.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(150942));

        }

        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            // The image list is rebuilt rather than reused, so tree icons match the current DPI
            // after a scale change.
            dataTree.ImageList = GetImages();
        }

        private void SaveExpandedNodes(object sender, FormClosedEventArgs e)
        {
            // Copies the tree's expanded state into a field when the form closes, so it outlives
            // the tree control.
            expandedNodes = dataTree.ExpandedNodes;
        }

        private void OnTreeItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged node is made the selection first because SelectedItem, tested next and
            // read later by BuildInsertText, reflects the selected node, not the dragged one.
            this.dataTree.SelectedNode = e.Item as TreeNode;
            // An empty SelectedItem means the node has no insertable text, so the drag starts with
            // no allowed effect and text boxes cannot accept it.
            if (this.dataTree.SelectedItem != "")
            {
                this.dataTree.DoDragDrop(e.Item, DragDropEffects.Move);
            }
            else
            {
                this.dataTree.DoDragDrop(e.Item, DragDropEffects.None);
            }
        }

        private void OnTextBoxDragOver(object sender, DragEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            // Screen coordinates from the event are converted to the box's client space before
            // asking for the character under the pointer.
            int CharIndex = tbox.GetCharIndexFromPosition(tbox.PointToClient(new System.Drawing.Point(e.X, e.Y)));
            // GetCharIndexFromPosition returns the nearest existing character, so a pointer past
            // the end still reports the last index; e.g. for "abc" it gives 2, and the bump to 3
            // lets the drop append after "c" instead of landing before it.
            if (CharIndex == (tbox.Text.Length - 1))
            {
                CharIndex++;
            }
            // Focus and a zero-length selection put a visible caret at the drop point;
            // OnTextBoxDragDrop then inserts by replacing that empty selection.
            tbox.Focus();
            tbox.Select(CharIndex, 0);
            // Accepts whatever effect the source allows, which for tree drags is Move or None.
            e.Effect = e.AllowedEffect;
        }

        /// <summary>
        /// Assigning SelectedText inserts at the caret placed during drag-over; BuildInsertText
        /// decides on bracketing from the caret of focusedTextBox.
        /// </summary>
        private void OnTextBoxDragDrop(object sender, DragEventArgs e)
        {
            (sender as TextBox).SelectedText = BuildInsertText();
            (sender as TextBox).Focus();
        }

        /// <summary>
        /// Flattens a control tree depth first, each control listed before its own descendants; an
        /// empty collection yields an empty list.
        /// </summary>
        private List<Control> GetAllControls(Control.ControlCollection coll)
        {
            List<Control> list = new List<Control>();

            foreach (Control con in coll)
            {
                list.Add(con);
                list.AddRange(GetAllControls(con.Controls));
            }

            return list;
        }

        private void OnTextBoxEnter(object sender, EventArgs e)
        {
            // Remembers the last text box the user entered so a tree click knows where to insert,
            // even after focus has moved to the tree.
            focusedTextBox = sender as TextBox;
        }

        private void OnTreeNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Nothing is inserted for items with no text or before any text box has been entered.
            if ((dataTree.SelectedItem != "") && (focusedTextBox != null))
            {
                // Replaces the box's current selection, or inserts at the caret if nothing is
                // selected, then returns focus so typing can continue there.
                focusedTextBox.SelectedText = BuildInsertText();
                focusedTextBox.Focus();
            }
        }

        /// <summary>
        /// The brackets field must hold an opening and a closing string separated by a comma; with
        /// "[,]" and item "Sales.Total" the caret outside brackets gives "[Sales.Total]". Reads
        /// focusedTextBox, so a text box must have been entered first.
        /// </summary>
        string BuildInsertText()
        {
            string insertText = dataTree.SelectedItem;
            string[] insertParams = brackets.Split(',');
            // When the caret already sits inside a bracket pair, adding another pair would nest
            // them, so the item is handled differently.
            if (IsInsideBrackets(focusedTextBox.SelectionStart))
            {
                // Functions and custom items go in bare inside existing brackets, since they join
                // the expression already open there.
                if( dataTree.SelectedItemType == DataTreeSelectedItemType.Function
                    || dataTree.SelectedItemType == DataTreeSelectedItemType.CustomItem)
                    return insertText;
                // Any other item inside brackets is wrapped in a fixed pair of string table
                // delimiters instead of the configured brackets.
                return Localization4.StringTable.J1xn0ktl0sW(6196) + insertText + Localization4.StringTable.J1xn0ktl0sW(6202);
            }
            else
            {
                return insertParams[0] + insertText + insertParams[1];
            }
        }

        /// <summary>
        /// Splits brackets the same way as BuildInsertText and returns what
        /// CodeUtils.IsNewCodeBlock reports for the given index in the focused box's text.
        /// BuildInsertText treats true as the caret being inside an open bracket pair.
        /// </summary>
        bool IsInsideBrackets(int startIndex)
        {
            string[] sss = brackets.Split(',');
            return FastReport.Code.CodeUtils.IsNewCodeBlock(new FindTextArgs(){ 
                Text = new FastString(focusedTextBox.Text), OpenBracket = sss[0],  CloseBracket = sss[1], StartIndex = startIndex });
        }

    }
}
