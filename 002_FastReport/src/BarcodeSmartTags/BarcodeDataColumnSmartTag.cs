/*
 * Smart tag that picks a barcode's data column: the constructor starts from the barcode's current
 * DataColumn, and a click writes the chosen column back before the base handling runs.
 */
using System.Windows.Forms;
using FastReport;
using FastReport.Barcode;
using FastReport.Utils;


namespace BarcodeSmartTags
{
    internal class BarcodeDataColumnSmartTag : DataColumnSmartTag
    {
        protected override void ItemClicked()
        {
            (Obj as BarcodeObject).DataColumn = DataColumn;
            base.ItemClicked();
        }
        
        public BarcodeDataColumnSmartTag(ComponentBase c) : base(c)
        {
            DataColumn = (Obj as BarcodeObject).DataColumn;
        }
    }
}
