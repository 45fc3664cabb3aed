/*
 * Turns a batch of picked gallery images into ImageInfo results, picking the conversion by
 * resource type. ChangeSetHandlerFactory returns a handler: Form gives plain images, Project gives
 * project resource images, and any other type gives gallery images carrying their URI.
 * ChangeSetHandlerBase.ApplyChanges runs the handler's Initialize hook once, then converts each
 * ChangeSetItem in order and drops null results.
 */
using DevExpress.Utils.Design.ImageEditor;
using DevExpress.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Utils.Design.ImageEditor {
    /// <summary>
    /// Pairs a gallery item with an optional key; the one-argument constructor leaves Key null, and
    /// of the handlers here only ProjectChangeSetHandler reads Key.
    /// </summary>
    class ChangeSetItem {
        readonly DXImageGalleryItem item;
        readonly string key;
        public ChangeSetItem(DXImageGalleryItem item) : this(null, item) { }
        public ChangeSetItem(string key, DXImageGalleryItem item) {
            this.key = key;
            this.item = item;
        }
        public string Key { get { return key; } }
        public DXImageGalleryItem Item { get { return item; } }
    }

    static class ChangeSetHandlerFactory {
        public static IChangeSetHandler Create(IServiceProvider provider, DXImageGalleryResourceType resourceType) {
            if(resourceType == DXImageGalleryResourceType.Form) return new LocalChangeSetHandler();
            if(resourceType == DXImageGalleryResourceType.Project) return new ProjectChangeSetHandler(provider);
            return new DevExpressImagesChangeSetHandler(provider);
        }
    }
    abstract class ChangeSetHandlerBase : IChangeSetHandler {
        public IList<ImageInfo> ApplyChanges(ChangeSetItem[] changeSet) {
            Initialize();
            // ToList forces every conversion right after Initialize; an empty change set still
            // runs Initialize and yields an empty list.
            return changeSet.Select(x => CreateImageCore(x)).Where(x => x != null).ToList();
        }
        protected abstract ImageInfo CreateImageCore(ChangeSetItem item);
        protected virtual void Initialize() { }
    }

    class LocalChangeSetHandler : ChangeSetHandlerBase {
        protected override ImageInfo CreateImageCore(ChangeSetItem item) {
            return new ImageInfo(item.Item.FriendlyName, item.Item.Image);
        }
    }

    class DevExpressImagesChangeSetHandler : ChangeSetHandlerBase {
        readonly IServiceProvider provider;
        public DevExpressImagesChangeSetHandler(IServiceProvider provider) {
            this.provider = provider;
        }
        /// <summary>
        /// Runs before any item is converted, so the project gains the images assembly reference
        /// even when the change set is empty.
        /// </summary>
        protected override void Initialize() {
            EnsureImagesAssemblyReference();
        }
        void EnsureImagesAssemblyReference() {
            ProjectHelper.EnsureAssemblyReference(provider, "DevExpress.Images.v18.1, Version=18.1.18.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a");
        }
        protected override ImageInfo CreateImageCore(ChangeSetItem item) {
            return new DXGalleryImageInfo(item.Item.FriendlyName, item.Item.Uri, item.Item.Image);
        }
    }
    class ProjectChangeSetHandler : ChangeSetHandlerBase {
        readonly IServiceProvider serviceProvider;
        readonly Lazy<Type> resourceTypeLazy;
        public ProjectChangeSetHandler(IServiceProvider serviceProvider) {
            this.serviceProvider = serviceProvider;
            // Lazy defers the resource type lookup to the first converted item and reuses that
            // result for the rest of this handler's life.
            this.resourceTypeLazy = new Lazy<Type>(() => GetResourceType(serviceProvider));
        }
        static Type GetResourceType(IServiceProvider provider) {
            return new ResourceProjectHelper(provider).FindProjResourceType();
        }
        protected override ImageInfo CreateImageCore(ChangeSetItem item) {
            // Uses Key rather than FriendlyName, so items built without a key pass null here.
            return new ProjectImageInfo(item.Key, item.Item.Image, ResourceType);
        }
        public Type ResourceType { get { return resourceTypeLazy.Value; } }
    }
    
    interface IChangeSetHandler {
        IList<ImageInfo> ApplyChanges(ChangeSetItem[] changeSet);
    }
}
