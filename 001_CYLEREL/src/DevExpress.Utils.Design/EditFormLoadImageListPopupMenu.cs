/*
 * Fills a popup menu with one button for each command that ImageCollectionAction.FillCommandList
 * supplies for an image collection. Each button keeps its command in Tag and runs it when clicked.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using System.ComponentModel;
namespace DevExpress.Utils.Design {
    class EditFormLoadImageListPopupMenu : PopupMenu {
        public EditFormLoadImageListPopupMenu() {
        }
        public EditFormLoadImageListPopupMenu(IContainer container)
            : base(container) {
        }
        /// <summary>
        /// Adds items on every call and never removes existing ones.
        /// </summary>
        public void Initialize(IImageCollection imageList) {
            ImageCollectionAction.FillCommandList(imageList, x => AddNewItem(x));
        }
        #region Item Creation
        BarItem AddNewItem(ImageCollectionAction.Command command) {
            BarItem newItem = CreateNewItem(command);
            AddItem(newItem);
            // The handler reads the command back from the clicked item's Tag instead of capturing
            // it in the closure.
            newItem.ItemClick += (s, e) => ((ImageCollectionAction.Command)e.Item.Tag).Execute();
            return newItem;
        }
        BarItem CreateNewItem(ImageCollectionAction.Command command) {
            BarButtonItem item = new BarButtonItem(Manager, command.Text);
            item.Tag = command;
            return item;
        }
        #endregion
    }
}
