/*
 * Keeps view-model lists in step with a DPIAwareImageCollection's Images list, and one level down,
 * with each DefaultImage's inner list of DPI-aware images. The base class fills the list when
 * built and again on reset, and refreshes a view model when its image moves. It subscribes to the
 * inner list of each added view model's DefaultImage, unsubscribes when the view model is removed,
 * and routes inner changes to virtual hooks. One subclass keeps a flat preview list of default
 * images whose size equals the collection's ImageSize. The other keeps a tree in which each
 * default image is followed by its inner images, linked by integer IDs and parent IDs.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils.Extensions;

namespace DevExpress.Utils.Design {
    #region viewModelCollection
    public abstract class ImageListImageViewModelCollectionBase<TViewModel, TImage> : ViewModelCollectionBase<TViewModel, DefaultImage>
        where TViewModel : ImageListImageViewModelBase<TImage>
        where TImage : DPIAwareImageBase {

        readonly DPIAwareImageCollection collection;
        /// <summary>
        /// collection is set before PopulateCore because the preview filter reads
        /// Collection.ImageSize. PopulateCore is virtual and runs here, before any subclass
        /// constructor body.
        /// </summary>
        public ImageListImageViewModelCollectionBase(DPIAwareImageCollection collection) : base(collection.Images) {
            this.collection = collection;
            PopulateCore();
        }

        protected override void OnItemMoved(DefaultImage image) {
            TViewModel viewModel = Items.FirstOrDefault(x => object.ReferenceEquals(x.Image, image));
            if(viewModel != null)
                viewModel.Update();
        }
        protected override void OnListReset() {
            base.OnListReset();
            PopulateCore();
        }

        #region inner images
        /// <summary>
        /// Only a view model whose image is a DefaultImage subscribes. The matching unsubscribe in
        /// OnViewModelItemRemoved keeps handlers from piling up on inner lists.
        /// </summary>
        protected override void OnViewModelItemAdded(TViewModel viewModel) {
            DefaultImage image = viewModel.Image as DefaultImage;
            if(image != null)
                image.ImageList.ListChanged += OnInnerImageListChanged;
        }
        protected override void OnViewModelItemRemoved(TViewModel viewModel) {
            DefaultImage image = viewModel.Image as DefaultImage;
            if(image != null) 
                image.ImageList.ListChanged -= OnInnerImageListChanged;
        }

        /// <summary>
        /// For a move, the image is read at NewIndex, its new position. For a deletion, it is read
        /// at Index while it is still in the list. ItemChanged is ignored, and any other change
        /// type throws.
        /// </summary>
        void OnInnerImageListChanged(object sender, DevExpress.Utils.Base.ListChangeEventArgs e) {
            DPIAwareImageList imageList = (DPIAwareImageList)sender;
            switch(e.ChangeType) {
                case DevExpress.Utils.Base.ListChangeType.ItemAdded:
                    OnInnerListImageAdded(imageList, imageList[e.Index]);
                    break;
                case DevExpress.Utils.Base.ListChangeType.ItemDeleting:
                    OnInnerListImageDeleting(imageList, imageList[e.Index]);
                    break;
                case DevExpress.Utils.Base.ListChangeType.ItemMoved:
                    OnInnerListImageMoved(imageList, imageList[e.NewIndex]);
                    break;
                case DevExpress.Utils.Base.ListChangeType.ItemChanged:
                    break;
                default:
                    throw new System.Exception("ChangeType");
            }
        }

        protected virtual void OnInnerListImageAdded(DPIAwareImageList list, DPIAwareImage awareImage) {
        }
        protected virtual void OnInnerListImageDeleting(DPIAwareImageList list, DPIAwareImage awareImage) {
        }
        protected virtual void OnInnerListImageMoved(DPIAwareImageList list, DPIAwareImage awareImage) {
        }
        #endregion
        public DefaultImageList ImageList { get { return (DefaultImageList)ModelList; } }
        public DPIAwareImageCollection Collection {
            get { return collection; }
        }
    }
    #endregion
    #region imageList-image model
    public class ImageListDefaultImageViewModelCollection : ImageListImageViewModelCollectionBase<ImageListDefaultImageViewModel, DefaultImage> {
        public ImageListDefaultImageViewModelCollection(DPIAwareImageCollection collection) : base(collection) { }

        /// <summary>
        /// Images that fail the filter get no preview view model, so this list can be shorter than
        /// ImageList.
        /// </summary>
        protected override void PopulateCore() {
            ImageList.ForEach(x => AddViewModelIfImageMeetsFilter(x));
        }

        #region item modifications
        protected override void OnItemAdded(DefaultImage image) {
            AddViewModelIfImageMeetsFilter(image);
        }
        protected override void OnItemDeleting(DefaultImage image) {
            this.Remove(x => object.ReferenceEquals(x.Image, image));
        }
        #endregion

        void AddViewModelIfImageMeetsFilter(DefaultImage image) {
            if(MeetsFilter(image))
                this.Add(CreateViewModel(image));
        }
        bool MeetsFilter(DefaultImage image) {
            // Compares width and height exactly. With ImageSize 16x16, a 16x16 image is listed and
            // a 32x32 one is left out.
            return image.ImageInfo.Image.Size.Equals(Collection.ImageSize); // need for filtering
        }

        #region inner images modification
        protected override void OnInnerListImageAdded(DPIAwareImageList list, DPIAwareImage awareImage) {
            UpdateViewModel(awareImage);
        }
        protected override void OnInnerListImageDeleting(DPIAwareImageList list, DPIAwareImage awareImage) {
            UpdateViewModel(awareImage);
        }
        /// <summary>
        /// Refreshes the preview entry whose default image's inner list contains the changed aware
        /// image.
        /// </summary>
        void UpdateViewModel(DPIAwareImage awareImage) {
            ImageListDefaultImageViewModel viewModel = this.First(x => x.Image.ImageList.Contains(awareImage));
            viewModel.Update();
        }
        #endregion

        static ImageListDefaultImageViewModel CreateViewModel(DefaultImage image) {
            return new ImageListDefaultImageViewModel(image);
        }
    }
    #endregion
    #region treeView model
    public class ImageListImageTreeViewModelCollection : ImageListImageViewModelCollectionBase<ImageTreeViewModelBase, DPIAwareImageBase> {
        /// <summary>
        /// The next free tree ID. It only grows and is never lowered on deletion, so IDs are not
        /// reused.
        /// </summary>
        int newItemID;
        public ImageListImageTreeViewModelCollection(DPIAwareImageCollection collection) : base(collection) {
        }
        /// <summary>
        /// Each default image takes one ID for itself plus one per inner image. For example, an
        /// image with 2 inner images takes IDs 0, 1 and 2, and the next image starts at 3.
        /// </summary>
        protected override void PopulateCore() {
            foreach(DefaultImage image in ImageList) {
                PopulateImage(newItemID, image);
                newItemID += 1 + image.ImageList.Count;
            }
        }

        #region item modification
        protected override void OnItemAdded(DefaultImage image) {
            PopulateImage(newItemID, image);
            newItemID += 1 + image.ImageList.Count;
        }
        protected override void OnItemDeleting(DefaultImage image) {
            DeleteImage(image);
        }
        #endregion

        /// <summary>
        /// The parent node gets startID and parent ID -1. Its inner images follow it with
        /// consecutive IDs, each carrying the parent's ID.
        /// </summary>
        void PopulateImage(int startID, DefaultImage image) {
            int newID = startID;

            var parentModel = CreateDefaultImageViewModel(newID++, image);
            this.Add(parentModel);

            foreach(DPIAwareImage innerImage in image.ImageList) {
                this.Add(CreateAwareImageViewModel(newID++, parentModel.ID, innerImage));
            }
        }
        /// <summary>
        /// Removes the parent node and each inner node by reference. newItemID is not reduced.
        /// </summary>
        void DeleteImage(DefaultImage image) {
            this.Remove(x => object.ReferenceEquals(x.Image, image));
            foreach(DPIAwareImage awareImage in image.ImageList) {
                this.Remove(x => object.ReferenceEquals(x.Image, awareImage));
            }
        }

        #region inner images modification
        /// <summary>
        /// By the time ItemAdded arrives, the aware image is already in its inner list, so the
        /// parent node is found by membership. The new node takes the next global ID, so its ID
        /// need not follow its siblings'.
        /// </summary>
        protected override void OnInnerListImageAdded(DPIAwareImageList list, DPIAwareImage awareImage) {
            DefaultImageTreeViewModel viewModel = this.OfType<DefaultImageTreeViewModel>()
                .First(x => x.Image.ImageList.Contains(awareImage));

            this.Add(CreateAwareImageViewModel(newItemID++, viewModel.ID, awareImage));
        }
        protected override void OnInnerListImageDeleting(DPIAwareImageList list, DPIAwareImage awareImage) {
            this.Remove(x => object.ReferenceEquals(x.Image, awareImage));
        }
        /// <summary>
        /// A move refreshes the existing node in place. IDs and positions in this list stay
        /// unchanged.
        /// </summary>
        protected override void OnInnerListImageMoved(DPIAwareImageList list, DPIAwareImage awareImage) {
            ImageTreeViewModelBase viewModel = this.First(x => object.ReferenceEquals(x.Image, awareImage));
            viewModel.Update();
        }
        #endregion

        static DefaultImageTreeViewModel CreateDefaultImageViewModel(int id, DefaultImage defaultImage) {
            return new DefaultImageTreeViewModel(id, -1, defaultImage);
        }
        static AwareImageTreeViewModel CreateAwareImageViewModel(int id, int parentID, DPIAwareImage awareImage) {
            return new AwareImageTreeViewModel(id, parentID, awareImage);
        }
    }
    #endregion
}
