/*
 * Collection editor for SvgImageInfoCollection that offers three "add" entries: disk, project
 * resources and DevExpress gallery. Each entry creates items through the same load helper the
 * smart tags use. The collection being edited is held in a field only for the duration of
 * EditValue, so that new items are named uniquely against it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.Utils.Design;
using DevExpress.Utils.Svg;
using EnvDTE;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils.Design {
    public class SvgImageInfoCollectionEditor : DXCollectionEditorBase {
        SvgImageInfoCollection collection;
        public SvgImageInfoCollectionEditor(Type type) : base(type) { }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // CreateInstance reads this field during the base edit; it is reset afterwards so the
            // editor does not keep a reference to the collection.
            collection = value as SvgImageInfoCollection;
            object result = base.EditValue(context, provider, value);
            collection = null;
            return result;
        }
        protected override Type[] CreateNewItemTypes() {
            return new Type[] { typeof(SvgImageInfo), typeof(ProjectSvgImageInfo), typeof(DXGallerySvgImageInfo) };
        }
        protected override ItemTypeInfo[] CreateNewItemTypeInfos() {
            return new ItemTypeInfo[] { 
                new ItemTypeInfo() { DisplayName = "Load From Disk", Type = typeof(SvgImageInfo), UseDefaultDisplayNameBehavior = false },
                new ItemTypeInfo() { DisplayName = "Load From Resources", Type = typeof(ProjectSvgImageInfo), UseDefaultDisplayNameBehavior = false },
                new ItemTypeInfo() { DisplayName = "Load From DevExpress Gallery", Type = typeof(DXGallerySvgImageInfo), UseDefaultDisplayNameBehavior = false }
            };
        }
        protected override System.Collections.IList GetObjectsFromInstance(object instance) {
            return instance as System.Collections.IList;
        }
        protected override object CreateInstance(Type itemType) {
            // Returns the helper's list of new infos, or null on cancel, rather than a single
            // item; GetObjectsFromInstance then presents that list as an IList.
            return SvgImageCollectionImageLoadHelper.Load(itemType, Context, collection);
        }
    }

}
