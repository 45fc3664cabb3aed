/*
 * Keeps two selections over a DPIAwareImageCollection in step: a node in the tree list and an
 * entry in the preview list. Both lists are view-model collections built from the same image
 * collection. Setting either selection finds its counterpart by matching images, then raises
 * change notifications for both properties; only the tree path also re-raises the CanExecute
 * flags. Each edit command passes its work to an action object built over the collection's Images
 * and then selects the affected tree node again.
 */
using System;
using System.Linq;
using DevExpress.Utils.Extensions;

namespace DevExpress.Utils.Design {
    public class DPIAwareImageCollectionEditFormController : BindableObject, System.IDisposable {

        DPIAwareImageCollection imageList;
        ImageTreeViewModelBase selectedItem;
        ImageListDefaultImageViewModel selectedPreviewItem;
        readonly ImageListDefaultImageViewModelCollection itemList;
        readonly ImageListImageTreeViewModelCollection treeItemList;

        readonly ImageListSetAwareImageAction setAwareImageAction;
        readonly ImageListUpdateAwareImageAction updateAwareImageAction;
        readonly ImageListRemoveAwareImageAction removeAwareImageAction;
        readonly ImageListSetItemUpAction setItemUpAction;
        readonly ImageListSetItemDownAction setItemDownAction;
        readonly ImageListDeleteItemAction deleteItemAction;

        /// <summary>
        /// Both view-model collections fill themselves from imageList when they are built. The
        /// first tree node is written straight to the field, so no preview item is derived and no
        /// notification is raised until a selection changes later.
        /// </summary>
        public DPIAwareImageCollectionEditFormController(DPIAwareImageCollection imageList) {
            this.imageList = imageList;
            this.itemList = new ImageListDefaultImageViewModelCollection(imageList);
            this.treeItemList = new ImageListImageTreeViewModelCollection(imageList);
            this.setAwareImageAction = new ImageListSetAwareImageAction(Images);
            this.updateAwareImageAction = new ImageListUpdateAwareImageAction(Images);
            this.removeAwareImageAction = new ImageListRemoveAwareImageAction(Images);
            this.setItemUpAction = new ImageListSetItemUpAction(Images);
            this.setItemDownAction = new ImageListSetItemDownAction(Images);
            this.deleteItemAction = new ImageListDeleteItemAction(Images);
            if(TreeItemList.Any())
                this.selectedItem = TreeItemList.First();
        }

        #region Properties
        public ImageTreeViewModelBase SelectedItem {
            get { return selectedItem; }
            // The equality check stops repeated notifications. The preview item is recomputed
            // before any event is raised, so listeners always read a matching pair.
            set {
                if(SelectedItem == value)
                    return;
                selectedItem = value;
                UpdatePreviewItem();
                OnSelectedItemChanged();
            }
        }
        public ImageListDefaultImageViewModel SelectedPreviewItem {
            get { return selectedPreviewItem; }
            // UpdateSelectedItem writes the tree field directly, not through SelectedItem, so the
            // two setters never call each other. This path does not re-raise the CanExecute flags.
            set {
                if(SelectedPreviewItem == value)
                    return;
                selectedPreviewItem = value;
                UpdateSelectedItem();
                SelectedPreviewItemChanged();
            }
        }
        /// <summary>
        /// The null check has to come first because SelectedImage dereferences SelectedItem. A
        /// collection with a single image gives false here, since Count must exceed 1.
        /// </summary>
        public bool CanExecuteSetItemUp {
            get {
                if(SelectedItem == null)
                    return false;
                DevExpress.Utils.Base.IXtraCollection source = SelectedImage.OwnerCollection;
                return source.Count > 1 && !source.IsFirstItem(SelectedImage);
            }
        }
        public bool CanExecuteSetItemDown {
            get {
                if(SelectedItem == null)
                    return false;
                DevExpress.Utils.Base.IXtraCollection source = SelectedImage.OwnerCollection;
                return source.Count > 1 && !source.IsLastItem(SelectedImage);
            }
        }
        public bool CanExecuteDeleteItem {
            get { return SelectedItem != null; }
        }
        #endregion

        #region Actions
        /// <summary>
        /// After the action runs, the tree node whose image equals the source image becomes the
        /// selection. This goes through the setter, so the preview item and all notifications
        /// update too.
        /// </summary>
        public void SetAwareImage(ImageListSetAwareImageActionParams @params) {
            this.setAwareImageAction.Execute(@params);
            this.SelectedItem = GetSelectedItemByImage(TreeItemList, @params.SourceImage);
        }
        public void UpdateAwareImage(ImageListUpdateAwareImageActionParams @params) {
            this.updateAwareImageAction.Execute(@params);
            this.SelectedItem = GetSelectedItemByImage(TreeItemList, @params.AwareImage);
        }
        public void RemoveAwareImage(ImageListRemoveAwareImageActionParams @params) {
            this.removeAwareImageAction.Execute(@params);
            this.SelectedItem = GetSelectedItemByImage(TreeItemList, @params.AwareImage);
        }
        /// <summary>
        /// The selection does not change on a move, but its first or last position may. So only the
        /// three CanExecute flags are raised again.
        /// </summary>
        public void SetItemUp() {
            this.setItemUpAction.Execute(new ImageListSetItemUpActionParams(SelectedImage));
            CanExecuteChanged();
        }
        public void SetItemDown() {
            this.setItemDownAction.Execute(new ImageListSetItemDownActionParams(SelectedImage));
            CanExecuteChanged();
        }
        /// <summary>
        /// The next selection is picked by SortOrder before the delete runs, because the owner
        /// collection changes afterwards. If the deleted image is last in its owner, the previous
        /// sort order is used, clamped at 0. For example, deleting the last item at sort order 5
        /// selects 4, and deleting a last item at 0 selects 0. This method needs a current
        /// selection, which CanExecuteDeleteItem reports.
        /// </summary>
        public void DeleteItem() {
            var @params = new ImageListDeleteItemActionParams(SelectedImage);
            var nextItemID = SelectedItem.SortOrder;
            DevExpress.Utils.Base.IXtraCollection owner = SelectedItem.Image.OwnerCollection;
            if(owner.IsLastItem(SelectedItem.Image))
                nextItemID = Math.Max(0, nextItemID - 1);
            this.deleteItemAction.Execute(@params);
            if(TreeItemList.Count != 0)
                this.SelectedItem = TreeItemList.First(x => x.SortOrder == nextItemID);
        }
        /// <summary>
        /// The call goes through the ISupportsListArrange interface, so the collection's
        /// implementation of that interface runs.
        /// </summary>
        public void Arrange() {
            ISupportsListArrange images = this.ImageList;
            images.Arrange();
        }
        #endregion

        DefaultImageList Images {
            get { return ImageList.Images; }
        }
        /// <summary>
        /// All three flags depend on SelectedItem and its position in its owner, so they are raised
        /// together.
        /// </summary>
        void CanExecuteChanged() {
            RaisePropertyChanged("CanExecuteSetItemUp");
            RaisePropertyChanged("CanExecuteSetItemDown");
            RaisePropertyChanged("CanExecuteDeleteItem");
        }
        void OnSelectedItemChanged() {
            RaisePropertyChanged("SelectedItem");
            CanExecuteChanged();
            RaisePropertyChanged("SelectedPreviewItem");
        }
        void SelectedPreviewItemChanged() {
            RaisePropertyChanged("SelectedPreviewItem");
            RaisePropertyChanged("SelectedItem");
        }
        void UpdateSelectedItem() {
            selectedItem = GetSelectedItemByPreviewItem(TreeItemList, SelectedPreviewItem);
        }
        void UpdatePreviewItem() {
            selectedPreviewItem = GetPreviewItemBySelectedItem(ItemList, SelectedItem);
        }

        /// <summary>
        /// Matches by reference identity of the image. Gives null when no preview item is selected.
        /// </summary>
        static ImageTreeViewModelBase GetSelectedItemByPreviewItem(ImageListImageTreeViewModelCollection viewModelList, ImageListDefaultImageViewModel previewItem) {
            if(previewItem == null)
                return null;
            return viewModelList.Find(x => object.ReferenceEquals(x.Image, previewItem.Image), x => x);
        }
        /// <summary>
        /// Uses Equals on the image instead of the reference identity used by the neighbouring
        /// lookup.
        /// </summary>
        static ImageTreeViewModelBase GetSelectedItemByImage(ImageListImageTreeViewModelCollection viewModelList, DevExpress.Utils.DPIAwareImageBase image) {
            return viewModelList.Find(x => x.Image.Equals(image), x => x);
        }
        /// <summary>
        /// A preview entry matches when its image's ContainsImage accepts the selected node's
        /// image. This is looser than identity.
        /// </summary>
        static ImageListDefaultImageViewModel GetPreviewItemBySelectedItem(ImageListDefaultImageViewModelCollection viewModelList, ImageTreeViewModelBase selectedItem) {
            if(selectedItem == null)
                return null;
            return viewModelList.Find(x => x.Image.ContainsImage(selectedItem.Image), x => x);
        }

        /// <summary>
        /// Dereferences SelectedItem with no null check, so callers depend on a selection existing.
        /// </summary>
        DPIAwareImageBase SelectedImage { 
            get { return SelectedItem.Image; }
        }

        public void Dispose() {
            Dispose(true);
        }
        /// <summary>
        /// Only drops the collection reference. The view-model lists and action objects are left as
        /// they are.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            this.imageList = null;
        }

        public DPIAwareImageCollection ImageList {
            get { return imageList; }
        }
        public ImageListDefaultImageViewModelCollection ItemList {
            get { return itemList; }
        }
        public ImageListImageTreeViewModelCollection TreeItemList {
            get { return treeItemList; }
        }
    }
}
