/*
 * Generates and reads designer code for an SvgImageCollection. Serialize lets the serializer
 * registered for the collection's base type write the usual statements first. It then appends an
 * optional comment header and one Add call for each image info, with the call's shape chosen by
 * the info's kind. For project resources, the language provider comes from the component's site so
 * the resource name can be made a valid identifier. Deserialize does no image-specific work and
 * hands everything to the general Component serializer.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Resources;
using System.Resources.Tools;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Designer.Interfaces;




namespace DevExpress.Utils.Design {
    public class SvgImageCollectionCodeDomSerializer : CodeDomSerializer {
        public override object Deserialize(IDesignerSerializationManager manager, object codeObject) {
            if(manager == null || codeObject == null) {
                throw new ArgumentNullException();
            }
            // Reading code back needs no custom logic, because the emitted Add calls are ordinary
            // method invocations that the standard Component serializer can replay.
            CodeDomSerializer codeDomSerializer = (CodeDomSerializer)manager.GetSerializer(typeof(Component), 
                typeof(CodeDomSerializer));
            if (codeDomSerializer == null)
                return null;
            return codeDomSerializer.Deserialize(manager, codeObject);
        }
        public override object Serialize(IDesignerSerializationManager manager, object value) {
            // The base type's serializer writes the collection's declaration and normal
            // properties; the image Add calls are appended to the statement collection it returns.
            object result = ((CodeDomSerializer)manager.GetSerializer(typeof(SvgImageCollection).BaseType,
                typeof(CodeDomSerializer))).Serialize(manager, value);
            SvgImageCollection collection = value as SvgImageCollection;
            // If the value is not an SvgImageCollection, or the base serializer produced something
            // other than a statement list, the base output is returned unchanged.
            if (collection == null) return result;
            var statements = result as System.CodeDom.CodeStatementCollection;
            if (statements == null) return result;
            CodeDomProvider provider = null;
            ISite site = collection.Site;
            if (site != null) {
                // The provider is only used to check resource names in AddProjectImageStatement;
                // an unsited collection leaves it null and skips that check.
                IVSMDCodeDomProvider provide = site.GetService(typeof(SVSMDCodeDomProvider)) as IVSMDCodeDomProvider;
                provider = (provide != null) ? provide.CodeDomProvider as CodeDomProvider : null;
            }
            CodeExpression exp = GetExpression(manager, value);
            if (exp == null) return result;
            AddCommmentHeaderStatementsIfNecessary(manager, collection, statements);
            // The two specialised info kinds are tested before the final else, so only infos of
            // neither kind reach the resource-serializing path.
            foreach (SvgImageInfo info in collection.ImageInfos) {
                if (info is ProjectSvgImageInfo) AddProjectImageStatement(exp, info as ProjectSvgImageInfo, statements, provider);
                else if (info is DXGallerySvgImageInfo) AddGalleryImageStatement(exp, info as DXGallerySvgImageInfo, statements);
                else AddImageStatement(exp, manager, collection, info, statements);
            }
            return result;
        }

        protected void AddCommmentHeaderStatementsIfNecessary(IDesignerSerializationManager manager, 
            SvgImageCollection collection, CodeStatementCollection statements) {
            // An empty collection gets no header.
            if (collection.Count == 0) return;
            string collName = manager.GetName(collection);
            foreach (object statement in statements) {
                // A comment whose text equals the component name means the header is already
                // present, so a second serialization pass into the same statements adds no
                // duplicate.
                if (statement is CodeCommentStatement && (statement as CodeCommentStatement).Comment.Text == collName) {
                    return;
                }
            }
            statements.Add(new CodeCommentStatement(string.Empty));
            statements.Add(new CodeCommentStatement(manager.GetName(collection)));
            statements.Add(new CodeCommentStatement(string.Empty));
        }
        protected void AddImageStatement(CodeExpression targetObject, IDesignerSerializationManager manager, SvgImageCollection collection,
           SvgImageInfo imageInfo, CodeStatementCollection statements) {
            if (imageInfo.Name == null || imageInfo.Bitmap == null) return;
            // The pushed context tells nested serializers that the SVG value belongs to the
            // property named after the image, which they can use when naming the resource entry;
            // it is popped after the Add call is built.
            ExpressionContext itemContext = new ExpressionContext(new CodePropertyReferenceExpression(targetObject, imageInfo.Name),
                imageInfo.Bitmap.SvgImage.GetType(), collection);
            manager.Context.Push(itemContext);
            CodeExpression invokeParam = this.SerializeToResourceExpression(manager, imageInfo.Bitmap.SvgImage);
            CodeMethodInvokeExpression method =
                new CodeMethodInvokeExpression(targetObject, "Add", 
                new CodeExpression[] { new CodePrimitiveExpression(imageInfo.Name), invokeParam });
            statements.Add(method);
            manager.Context.Pop();
        }
        protected void AddGalleryImageStatement(CodeExpression targetObject, 
            DXGallerySvgImageInfo imageInfo, CodeStatementCollection statements) {
            // Gallery images are emitted as Add(name, uri), so the image data is not stored in
            // resources; without a URI nothing is written.
            if (string.IsNullOrEmpty(imageInfo.Uri)) return;
            CodeMethodInvokeExpression method =
                new CodeMethodInvokeExpression(targetObject, "Add",
                new CodeExpression[] { 
                    new CodePrimitiveExpression(imageInfo.Name), 
                    new CodePrimitiveExpression(imageInfo.Uri) });
            statements.Add(method);
        }
        protected void AddProjectImageStatement(CodeExpression targetObject, 
            ProjectSvgImageInfo imageInfo, CodeStatementCollection statements, CodeDomProvider provider) {
            if (imageInfo.ResourceType == null || string.IsNullOrEmpty(imageInfo.ResourceName)) return;
            if (provider != null) {
                // This rewrites the info's ResourceName in place into an identifier the project
                // language accepts, so the stored name and the emitted string agree from then on.
                imageInfo.ResourceName = StronglyTypedResourceBuilder.VerifyResourceName(imageInfo.ResourceName, provider);
            }
            // Emits Add(name, resourceName, typeof(ResourceType)).
            CodeMethodInvokeExpression method = new CodeMethodInvokeExpression(targetObject, "Add",
                new CodeExpression[] { 
                    new CodePrimitiveExpression(imageInfo.Name),
                    new CodePrimitiveExpression(imageInfo.ResourceName),
                    new CodeTypeOfExpression(imageInfo.ResourceType.FullName)
                });
            statements.Add(method);
        }
    }
}
