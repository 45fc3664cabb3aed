/*
 * Adds barcode-specific items to the designer's context menu: a symbology submenu, an auto-size
 * toggle and a show-text toggle, placed just before the cut item. The constructor reads the first
 * selected object to set the initial checks and enabled states. Each click handler writes its
 * value to every selected barcode that allows modification, then calls Change once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FastReport;
using FastReport.Design;
using FastReport.Barcode;
using FastReport.Utils;
using FastReport.DevComponents.DotNetBar;

namespace BarcodeDesigner
{
    internal class BarcodeContextMenu : ReportComponentBaseMenu
    {
        private Report report;
        private SelectedObjectCollection selectedObjects;
  
        public ContextMenuItem SymbologyMenuItem;

        public ContextMenuItem AutoSizeMenuItem;

        public ContextMenuItem ShowTextMenuItem;
        
        /// <summary>
        /// Non-barcode objects and barcodes restricted with DontModify are skipped, so the handlers
        /// may loop over an empty list and still call Change.
        /// </summary>
        private List<BarcodeObject> GetBarcodesFromSelected()
        {
            List<BarcodeObject> fromSelected = new List<BarcodeObject>();
            foreach (Base c in selectedObjects)
            {
                if(c is BarcodeObject && !c.HasRestriction(Restrictions.DontModify))
                    fromSelected.Add(c as BarcodeObject);
            }
            return fromSelected;
        }

        /// <summary>
        /// The symbology name is kept in Tag so that BarcodeClick can read it back; only the entry
        /// equal to the current barcode's Name starts checked.
        /// </summary>
        private void AddBarcodes(BarcodeBase barcode)
        {
            string[] symbologies = BarcodeSymbologies.SymbologyCatalog.GetSymbologyNames();
            for (int i = 0; i < symbologies.Length; i++)
            {
                ContextMenuItem item = CreateMenuItem(symbologies[i], BarcodeClick);
                item.Tag = symbologies[i];
                item.Checked = symbologies[i] == barcode.Name;
                SymbologyMenuItem.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// The sender is the clicked symbology entry built in AddBarcodes, so its Tag holds the
        /// name to apply.
        /// </summary>
        void BarcodeClick(object sender, EventArgs e)
        {
            foreach (BarcodeObject bObj in GetBarcodesFromSelected())
            {
                bObj.SymbologyName = (string)(sender as ContextMenuItem).Tag;
            }
            Change();
        }

        /// <summary>
        /// CheckOnClick has already flipped Checked before this runs, so the new state is read from
        /// the item itself.
        /// </summary>
        void miAutoSize_Click(object sender, EventArgs e)
        {
            foreach (BarcodeObject bObj in GetBarcodesFromSelected())
            {
                bObj.AutoSize = AutoSizeMenuItem.Checked;
            }
            Change();
        }

        void miShowText_Click(object sender, EventArgs e)
        {
            foreach (BarcodeObject bObj in GetBarcodesFromSelected())
            {
                bObj.ShowText = ShowTextMenuItem.Checked;
            }
            Change();
        }
        
        public BarcodeContextMenu(Designer designer) : base(designer)
        {
            report = designer.Report;
            // Kept for the click handlers, which filter it through GetBarcodesFromSelected each
            // time.
            selectedObjects = Designer.SelectedObjects;
           
            MyRes res = new MyRes(Localization4.StringTable.J1xn0ktl0sW(235258));

            SymbologyMenuItem = CreateMenuItem(res.Get(Localization4.StringTable.J1xn0ktl0sW(235304)));
            SymbologyMenuItem.BeginGroup = true;
            AutoSizeMenuItem = CreateMenuItem(res.Get(Localization4.StringTable.J1xn0ktl0sW(24482)), miAutoSize_Click);
            AutoSizeMenuItem.BeginGroup = true;
            AutoSizeMenuItem.CheckOnClick = true;
            ShowTextMenuItem = CreateMenuItem(res.Get(Localization4.StringTable.J1xn0ktl0sW(235198)), miShowText_Click);
            ShowTextMenuItem.CheckOnClick = true;
  
            // Inserting at index, then index + 1 and index + 2, keeps the three items in order
            // directly ahead of the cut item.
            int index = base.Items.IndexOf(miCut);
            base.Items.Insert(index, SymbologyMenuItem);
            base.Items.Insert(index + 1, AutoSizeMenuItem);
            base.Items.Insert(index + 2, ShowTextMenuItem);

            // Only the first selected object sets the symbology check, the enabled state and the
            // toggle states for the whole menu.
            BarcodeObject obj = selectedObjects[0] as BarcodeObject;
            AddBarcodes(obj.Barcode);
            bool enableItems = !obj.HasRestriction(Restrictions.DontModify);
            SymbologyMenuItem.Enabled = enableItems;
            AutoSizeMenuItem.Enabled = enableItems;
            ShowTextMenuItem.Enabled = enableItems;
            // When editing is not allowed, the toggles keep their default unchecked state.
            if (enableItems)
            {
                AutoSizeMenuItem.Checked = obj.AutoSize;
                ShowTextMenuItem.Checked = obj.ShowText;
            }
        }
    }
}
