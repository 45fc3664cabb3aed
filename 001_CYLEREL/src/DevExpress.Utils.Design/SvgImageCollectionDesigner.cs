/*
 * Supplies design-time support for an SvgImageCollection: a designer, its smart-tag actions, and a
 * helper that builds new image infos through dialogs. The designer swaps the collection's
 * ImageInfos property for its own Images property and adds a scratch TempImage property that the
 * project-resource picker edits. Each smart-tag load action asks SvgImageCollectionImageLoadHelper
 * for new infos. If the user cancels, no change events are raised. Otherwise the new infos are
 * added between ComponentChanging and ComponentChanged, so the host records the change. The helper
 * picks a dialog by exact item type and gives disk and resource images names that do not clash
 * with the existing entries.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Linq;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Resources.Tools;
using DevExpress.Utils.Design;
using DevExpress.Utils.Svg;
using Microsoft.VisualStudio.Designer.Interfaces;
using Microsoft.VisualStudio.Shell.Interop;


namespace DevExpress.Utils.Design {
    public class SvgImageCollectionDesigner : ComponentDesigner {
        /// <summary>
        /// Scratch value for the image picker; the picker edits this property so that a choice does
        /// not touch the collection directly.
        /// </summary>
        SvgImage tempImageCore;
        DesignerActionListCollection actionLists;
            
        public SvgImageCollection Collection { get { return Component as SvgImageCollection; } }
        /// <summary>
        /// Returns null when the designed component is not an SvgImageCollection.
        /// </summary>
        public SvgImageInfoCollection Images {get{
            if(Collection == null) return null;
            return Collection.ImageInfos;
        }}
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SvgImage TempImage {
            get { return tempImageCore; }
            set { tempImageCore = value; }
        }
        public override DesignerActionListCollection ActionLists {
            get {
                // Built on first access and cached, so the action items and default links are
                // created once per designer.
                if(actionLists == null) {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(CreateActionList());
                    DXSmartTagsHelper.CreateDefaultLinks(this, actionLists);
                }
                return actionLists;
            }
        }

        protected virtual DesignerActionList CreateActionList() { return new SvgImageCollectionDesignerActionList(this); }
        protected override void PreFilterProperties(System.Collections.IDictionary properties) {
            base.PreFilterProperties(properties);
            // Keeps the original attributes, including any editor, while routing reads of
            // ImageInfos through the designer's Images getter.
            PropertyDescriptor property = (PropertyDescriptor)properties["ImageInfos"];
            if (property != null) {
                Attribute[] attrs = new Attribute[property.Attributes.Count];
                property.Attributes.CopyTo(attrs, 0);
                properties["ImageInfos"] = TypeDescriptor.CreateProperty(typeof(SvgImageCollectionDesigner), "Images", typeof(SvgImageInfoCollection), attrs);
            }
            PropertyDescriptor tempImageProp = (PropertyDescriptor)properties["TempImage"];
            // Added only when absent, so repeated filtering does not add the property twice.
            if(tempImageProp == null) properties.Add("TempImage", TypeDescriptor.CreateProperty(typeof(SvgImageCollectionDesigner), "TempImage", typeof(SvgImage)));
        }
    }
    public class SvgImageCollectionDesignerActionList : DesignerActionList {
        SvgImageCollectionDesigner ownerCore;
        public SvgImageCollectionDesignerActionList(SvgImageCollectionDesigner owner) :
            base(owner.Component) {
            ownerCore = owner;
        }
        public SvgImageCollection Collection { get { return Component as SvgImageCollection; } }
        /// <summary>
        /// Method items refer to the methods below by name as strings, so renaming those methods
        /// breaks the smart-tag entries.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems() {
            string headerLoad = "Load Images";
            DesignerActionItemCollection collection = new DesignerActionItemCollection();
            collection.Add(new DesignerActionHeaderItem(headerLoad, headerLoad));
            collection.Add(new DesignerActionMethodItem(this, "LoadFromDisk", "From Disk", headerLoad));
            collection.Add(new DesignerActionMethodItem(this, "LoadFromProjectResources", "From Project Resources", headerLoad));
            collection.Add(new DesignerActionMethodItem(this, "LoadFromDXGallery", "From DevExpress Gallery", headerLoad));
            collection.Add(new DesignerActionMethodItem(this, "Edit", "Edit Collection"));
            collection.Add(new DesignerActionMethodItem(this, "Clear", "Clear")); 
            return collection;
        }
        public void Edit() {
            EditorContextHelper.EditValue(ownerCore, ownerCore.Component, "Images");
        }
        public void Clear() {
            IComponentChangeService changeService = Component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            // Changing and Changed bracket the clear so that the host can record undo and
            // regenerate code.
            if(changeService != null) changeService.OnComponentChanging(Component, null);
            Collection.Clear();
            if(changeService != null) changeService.OnComponentChanged(Component, null, null, null);
        }
        public void LoadFromDisk() {
            Load(typeof(SvgImageInfo));
        }
        public void LoadFromProjectResources() {
            Load(typeof(ProjectSvgImageInfo));
        }
        public void LoadFromDXGallery() {
            Load(typeof(DXGallerySvgImageInfo));
        }
        void Load(Type type) {
            IComponentChangeService changeService = Component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(Collection)["Images"];
            var context = new EditorContextHelper(ownerCore, descriptor);
            // The helper returns null on cancel; in that case the method returns before any change
            // event is raised.
            IEnumerable<SvgImageInfo> imageInfos = SvgImageCollectionImageLoadHelper.Load(type, context, Collection.ImageInfos);
            if(imageInfos == null)
                return;
            if(changeService != null)
                changeService.OnComponentChanging(Component, descriptor);
            // ToList materialises the result, which for gallery images is a lazy sequence, before
            // it is appended.
            Collection.ImageInfos.AddRange(imageInfos.ToList());
            if(changeService != null) changeService.OnComponentChanged(Component, descriptor, null, null);
        }
    }

    public class SvgImageCollectionImageLoadHelper {
        /// <summary>
        /// Dispatch uses exact type equality, so any other type, including a subclass of these
        /// three, returns null, as does a cancelled dialog.
        /// </summary>
        public static IEnumerable<SvgImageInfo> Load(Type itemType, ITypeDescriptorContext context, SvgImageInfoCollection collection) {
            IEnumerable<ProjectSvgImageInfo> projectImages;
            if(itemType == typeof(ProjectSvgImageInfo)) {
                if(ShowSvgImagePicker(collection, context, out projectImages)) {
                    return projectImages.ToList();
                }
            }
            IEnumerable<DXGallerySvgImageInfo> galleryImages;
            if(itemType == typeof(DXGallerySvgImageInfo)) {
                if(ShowSvgImageGallery(collection, context, out galleryImages)) {
                    return galleryImages.ToList();
                }
            }
            IEnumerable<SvgImageInfo> resultImageInfos;
            if(itemType == typeof(SvgImageInfo)) {
                if(ShowOpenFileDialog(collection, context, out resultImageInfos)) {
                    return resultImageInfos.ToList();
                }
            }
            return null;
        }
        static bool ShowSvgImagePicker(SvgImageInfoCollection collection, ITypeDescriptorContext context, out IEnumerable<ProjectSvgImageInfo> imageInfos) {
            IWindowsFormsEditorService svc =
                (IWindowsFormsEditorService)context.GetService(typeof(IWindowsFormsEditorService));
            SvgImageEditorForm form = new DevExpress.Utils.Design.SvgImageEditorForm();
            // With the gallery page hidden and the picker limited to project resources, only
            // resource images can be chosen.
            form.ImageGalleryPage.PageVisible = false;
            form.Options.PickerContentShowMode = ImagePickerContentShowMode.ProjectResourceScope;
            imageInfos = null;
            if(svc != null) {
                ITypeDescriptorContext specialContext = GetSpecialContextForImagePicker(context);
                // The picker is bound to the designer's TempImage when possible, and starts from
                // that property's current value.
                form.Init(specialContext, context, specialContext.PropertyDescriptor.GetValue(specialContext.Instance));
                if(svc.ShowDialog(form) == DialogResult.OK) {
                    ResourceInfo resourceInfo = form.GetSelectedImageResourceInfo();
                    // OK without a resource selection is treated as a cancel.
                    if(resourceInfo == null) return false;
                    string uniqueName = GetUniqueImageName(resourceInfo.ResourceName, collection);
                    // The unique name is derived from the resource name, while ResourceName keeps
                    // the original so serialization can still find the resource.
                    var imageInfo = new ProjectSvgImageInfo(uniqueName, new SvgBitmap(form.EditValue as SvgImage), resourceInfo.ResourceType);
                    imageInfo.ResourceName = resourceInfo.ResourceName;
                    imageInfos = new[] { imageInfo };
                    return true;
                }
            }
            return false;
        }
        static ITypeDescriptorContext GetSpecialContextForImagePicker(ITypeDescriptorContext context) {
            PropertyDescriptor tempImage = TypeDescriptor.GetProperties(context.Instance)["TempImage"];
            var host = context.GetService(typeof(IDesignerHost)) as IDesignerHost;
            // Falls back to the caller's context when TempImage, the designer host or the designer
            // is unavailable.
            if(tempImage == null || host == null) return context;
            Component component = (context.Instance as Component);
            IDesigner designer = host.GetDesigner(component);
            if(designer == null) return context;
            return new EditorContextHelper(designer, tempImage);
        }
        static bool ShowSvgImageGallery(SvgImageInfoCollection collection, ITypeDescriptorContext context, out IEnumerable<DXGallerySvgImageInfo> imageInfos) {
            IWindowsFormsEditorService svc =
                (IWindowsFormsEditorService)context.GetService(typeof(IWindowsFormsEditorService));
            SvgImageEditorForm form = new DevExpress.Utils.Design.SvgImageEditorForm();
            form.Options.UseDefaultPicker = false;
            form.Options.AllowGalleryMultiSelect = true;
            imageInfos = null;

            if(svc != null) {
                // The gallery does not edit an existing value, so a fresh placeholder object is
                // passed in.
                form.Init(context, context, new object());
                if(svc.ShowDialog(form) == DialogResult.OK) {
                    imageInfos = CreateGalleryImageInfosFrom(form.GetGalleryValues());
                    return true;
                }
            }
            return false;
        }
        static IEnumerable<DXGallerySvgImageInfo> CreateGalleryImageInfosFrom(IEnumerable<DXSvgImageGalleryItem> galleryItems) {
            // Deferred iterator: the items are only built when the caller enumerates the sequence.
            // Names come from the gallery file names without a uniqueness check.
            foreach(var item in galleryItems) {
                string name = Path.GetFileNameWithoutExtension(item.Name);
                yield return new DXGallerySvgImageInfo(name, new SvgBitmap(item.SvgImage), BuildUri(item.Uri));
            }
        }
        static string BuildUri(string galleryPath) {
            // The first path segment becomes the host and the rest the path, so "a/b/c.svg" gives
            // scheme image, host a and path b/c.svg.
            string[] parts = galleryPath.Split(Path.AltDirectorySeparatorChar);
            return new UriBuilder("image", parts[0]) {
                    Path = String.Join(Path.AltDirectorySeparatorChar.ToString(), parts.Where((p, i) => (i > 0)))
            }.Uri.ToString();
        }

        static bool ShowOpenFileDialog(SvgImageInfoCollection collection, ITypeDescriptorContext context, out IEnumerable<SvgImageInfo> imageInfos) {
            IUIService uiService = context.GetService(typeof(IUIService)) as IUIService;
            // Without an IUIService the dialog opens with no owner window.
            IWin32Window owner = (uiService != null) ? uiService.GetDialogOwnerWindow() : null;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = ".svg";
            dialog.Title = "Select SvgImage";
            dialog.Multiselect = true;
            imageInfos = null;

            if(dialog.ShowDialog(owner) == DialogResult.OK) {
                var infos = new List<SvgImageInfo>();
                // Each file is loaded immediately and named after its file name, made unique
                // against the existing collection.
                foreach(String name in dialog.FileNames) {
                    string uniqueName = GetUniqueImageName(Path.GetFileNameWithoutExtension(name), collection);
                    SvgBitmap bitmap = SvgBitmap.FromFile(name);
                    infos.Add(new SvgImageInfo(uniqueName, bitmap));
                }
                imageInfos = infos;
                return true;
            }
            return false;
        }
        static string GetUniqueImageName(string name, SvgImageInfoCollection collection) {
            if(!collection.Any(x => x.Name == name)) return name;
            // The trailing digit run becomes the suffix and the rest becomes the base. For
            // example, "icon12" gives digits "12" and base "icon", while "icon" gives an empty
            // suffix.
            string digits = new string(name.Reverse().TakeWhile(c => char.IsDigit(c)).Reverse().ToArray());
            string baseName = name.Substring(0, name.Length - digits.Length);
            double generation = 0;
            if(!string.IsNullOrEmpty(digits))
                double.TryParse(digits, out generation);
            // Every name containing the base, as a substring, contributes its trailing number or
            // 0. If "icon" and "icon2" exist, asking for "icon" yields max 2 and returns "icon3".
            // Max always has input, because the clashing name itself contains the base.
            double existMax = collection.Where(x => x.Name.Contains(baseName)).Select(x => GetNameGeneration(x.Name)).Max();
            return baseName + (existMax + 1);
        }
        static double GetNameGeneration(string name) {
            string digits = new string(name.Reverse().TakeWhile(c => char.IsDigit(c)).Reverse().ToArray());
            double generation = 0;
            // A name without trailing digits parses from an empty string, fails, and counts as
            // generation 0.
            double.TryParse(digits, out generation);
            return generation;
        }
    }
}
