/*
 * Backs a design-time editor that picks an SVG image, or a raster image in the subclass, either as
 * a local value or as a named entry in one of the project's .resx files. The constructor collects
 * the project's .resx files and reads the entries whose type fits the edited type. It creates a
 * default .resx when the project has none, and it chooses local or project mode from the starting
 * value. Files chosen for import are held per .resx in importedResources until Apply or
 * ImportResources writes them into the .resx as file references. The value is then fetched back
 * through IReferenceService by a "<resx name>.<key>" identifier, and the preview is rebuilt from
 * whatever the current selection resolves to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;
using System.Resources.Tools;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Design;
using DevExpress.Utils.Svg;
using System.Drawing;

namespace DevExpress.Utils.Design {
	public class SvgImageEditorViewModel {
		/// <summary>
		/// Maps each .resx name listed in Resources to its full path; SelectedResource and the keys
		/// of importedResources use the same names.
		/// </summary>
		Dictionary<string, string> resXFilePathsCore;
		/// <summary>
		/// For each readable .resx, the names of the entries already in it whose type is assignable
		/// to the edited type; filled once in the constructor.
		/// </summary>
		Dictionary<string, StringCollection> existingResourcesCore;
		/// <summary>
		/// Files picked for import, keyed by .resx name and then by unique entry name; nothing
		/// removes them after writing, so each later write adds them again.
		/// </summary>
		protected Dictionary<string, Dictionary<string, ImportedResourceInfo>> importedResources;
		IResXResourceService resxServiceCore;
		IServiceProvider serviceProviderCore;
		ResourceProjectHelper resourceProjectHepler;
		Type editValueType;
		/// <summary>
		/// Set between the gallery storage's LoadStarted and LoadComplete events; GetSelectedImage
		/// returns null while it is true.
		/// </summary>
		bool imageStorageLoading;
		/// <summary>
		/// Created on first use by the OpenFileDialog property and shared by both import commands.
		/// </summary>
		OpenFileDialog diallogCore;
		public SvgImageEditorViewModel(object value, Type valueType, IServiceProvider serviceProvider) {
			// Each handler unsubscribes itself when it first runs, so only one load cycle is
			// tracked.
			DXSvgImageGalleryStorage.Default.LoadStarted += OnImageStorageLoadStarted;
			DXSvgImageGalleryStorage.Default.LoadComplete += OnImageStorageLoadComplete;
			resourceProjectHepler = new ResourceProjectHelper(serviceProvider);
			existingResourcesCore = new Dictionary<string, StringCollection>();
			importedResources = new Dictionary<string, Dictionary<string, ImportedResourceInfo>>();
			Resources = new List<string>();
			Items = new List<string>();
			editValueType = valueType;
			serviceProviderCore = serviceProvider;
			// Uses the host's resx service when there is one, otherwise a local implementation
			// built on the project helper.
			resxServiceCore = serviceProvider.GetService(typeof(IResXResourceService)) as IResXResourceService;
			if(resxServiceCore == null)
				resxServiceCore = new ResXResourceService(resourceProjectHepler);
			resXFilePathsCore = resourceProjectHepler.GetProjectResXFileNames();
			EditValue = value;
			Value = value;
			if(resXFilePathsCore.Count > 0) {
				foreach(KeyValuePair<string, string> item in resXFilePathsCore) {
					Resources.Add(item.Key);
					var resourceNames = GetResourceNames(item.Key);
					if(resourceNames != null)
						existingResourcesCore.Add(item.Key, resourceNames);
				}
			}
			else { 
				// With no .resx in the project, an empty Resource1.resx is generated in the active
				// project folder, registered and added to the project; without an active project
				// path, Resources stays empty.
				string resXName = "Resource1.resx";
				string projectPath = resourceProjectHepler.ActiveProjectPath;
				string path = !string.IsNullOrEmpty(projectPath) ? projectPath + resXName : null;
				if(path != null) {
					IResourceWriter writer = resxServiceCore.GetResXResourceWriter(path);
					try {
						writer.Generate();
					}
					finally {
						if(writer != null)
							writer.Dispose();
					}
					resXFilePathsCore.Add(resXName, path);
					resourceProjectHepler.AddResXFileToProject(path);
					Resources.Add(resXName);
				}
			}
			// A null value, or one tagged as coming from a project resource, gives project mode;
			// any other value is treated as a local image. The check also sets the selection as a
			// side effect.
			if(EditValue == null || SetSelectionIfProjectResource(EditValue))
				UseLocalResource = false;
			else
				UseLocalResource = true;
			// Items is filled only by RefreshItems, so SelectedItem gets a name here only if Items
			// was refreshed for the newly selected .resx.
			if(string.IsNullOrEmpty(SelectedResource) && Resources.Count > 0) {
				SelectedResource = Resources.FirstOrDefault();
				if(SelectedItem == null)
					SelectedItem = Items.FirstOrDefault();
			}
		}
		void OnImageStorageLoadStarted(object sender, EventArgs e) {
			imageStorageLoading = true;
			DXSvgImageGalleryStorage.Default.LoadStarted -= OnImageStorageLoadStarted;
		}
		/// <summary>
		/// Redraws the preview because GetSelectedImage stops returning null once the flag is
		/// cleared.
		/// </summary>
		void OnImageStorageLoadComplete(object sender, EventArgs e) {
			imageStorageLoading = false;
			DXSvgImageGalleryStorage.Default.LoadComplete -= OnImageStorageLoadComplete;
			UpdateDisplayImage();
		}
		/// <summary>
		/// ProjectItem file names are indexed from 1, so this is the item's first file, or an empty
		/// string when it has none.
		/// </summary>
		public string GetFileNameForProjectItem(ProjectItem item) {
			if(item.FileCount > 0)
				return item.get_FileNames(1).ToString();
			return string.Empty;
		}
		/// <summary>
		/// Returns true whenever the value carries the attribute, even when no project item or file
		/// name can be found. The .resx chosen is the first Resources name the file path ends with,
		/// ignoring case, or else the bare file name.
		/// </summary>
		bool SetSelectionIfProjectResource(object value) {
			if(value == null)
				return false;
			GlobalObjectDescriptionAttribute attribute = TypeDescriptor.GetAttributes(value)[typeof(GlobalObjectDescriptionAttribute)] as GlobalObjectDescriptionAttribute;
			if(attribute == null)
				return false;
			ProjectItem item = attribute.CustomData["ResXProjectItem"] as ProjectItem;
			if(item != null) {
				string fileName = GetFileNameForProjectItem(item);
				if(!string.IsNullOrEmpty(fileName)) {
					SelectedResource = Resources.FirstOrDefault(x => fileName.EndsWith(x, StringComparison.OrdinalIgnoreCase)) ?? Path.GetFileName(fileName);
					SelectedItem = attribute.CustomData["ResourceName"].ToString();
				}
			}
			return true;
		}
		private void UpdateSelectedResourceInfo() {
			SelectedItemResourceInfo = GetSelectedResourceInfo();
		}
		/// <summary>
		/// Reads the object type of the attribute's "ResXGlobalObject" entry through reflection;
		/// returns null when the image has no attribute or that object has no ObjectType property.
		/// </summary>
		private ResourceInfo GetSelectedResourceInfo() {
			object selectedImage = GetSelectedImage();
			GlobalObjectDescriptionAttribute attribute = TypeDescriptor.GetAttributes(selectedImage)[typeof(GlobalObjectDescriptionAttribute)] as GlobalObjectDescriptionAttribute;
			if(attribute == null)
				return null;
			object resXGlobalObject = attribute.CustomData["ResXGlobalObject"];
			Type resXGlobalObjectType = resXGlobalObject.GetType();
			PropertyInfo objectTypeProperty = resXGlobalObjectType.GetProperty("ObjectType");
			if(objectTypeProperty == null)
				return null;
			Type objectType = (Type)objectTypeProperty.GetValue(resXGlobalObject, null);
			string resourceName = attribute.CustomData["ResourceName"] as string;
			return new ResourceInfo() { ResourceName = resourceName, ResourceType = objectType };
		}
		/// <summary>
		/// Returns null for an unknown or unreadable .resx, so the constructor leaves it out of
		/// existingResourcesCore.
		/// </summary>
		StringCollection GetResourceNames(string resxName) {
			if(!IsResXValid(resxName))
				return null;
			StringCollection result = new StringCollection();
			using(IResourceReader reader = resxServiceCore.GetResXResourceReader(resXFilePathsCore[resxName], true)) {
				foreach(DictionaryEntry entry in reader) {
					ResXDataNode node = (ResXDataNode)entry.Value;
					// The node's type name is resolved through the host's type resolution service,
					// and only entries whose type is assignable to the edited type are kept.
					if(editValueType.IsAssignableFrom(Type.GetType(node.GetValueTypeName((ITypeResolutionService)serviceProviderCore.GetService(typeof(ITypeResolutionService)))))) {
						result.Add(node.Name);
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Opens a reader just to test the file and always disposes it; non-critical exceptions
		/// mean the file is invalid, and critical ones are rethrown.
		/// </summary>
		bool IsResXValid(string resxName) {
			if(!resXFilePathsCore.Keys.Contains(resxName))
				return false;
			IResourceReader resources = null;
			try {
				resources = resxServiceCore.GetResXResourceReader(resXFilePathsCore[resxName], true);
			}
			catch(Exception ex) {
				if(!ProjectUtilities.IsCriticalException(ex))
					return false;
				else
					throw;
			}
			finally {
				if(resources != null)
					resources.Dispose();
			}
			return true;
		}
		public virtual Size ClientSize { get; set; }
		public virtual Image DisplayImage { get; set; }
		public virtual IList<string> Resources { get; set; }
		public virtual IList<string> Items { get; set; }
		public virtual string SelectedItem { get; set; }
		public ResourceInfo SelectedItemResourceInfo { get; set; }
		/// <summary>
		/// The preview and the resource info are both refreshed so that each reflects the same
		/// selected item.
		/// </summary>
		protected virtual void OnSelectedItemChanged() {
			UpdateDisplayImage();
			UpdateSelectedResourceInfo();
		}
		public virtual object EditValue { get; set; }
		public virtual object Value { get; set; }
		public virtual bool UseLocalResource { get; set; }
		protected virtual void OnValueChanged() {
			UpdateDisplayImage();
		}
		void UpdateDisplayImage() {
			DisplayImage = GetDisplayImage();
		}
		/// <summary>
		/// An image larger than the client area in either dimension is rendered into a square whose
		/// side is the smaller client dimension. For example, a 512x512 image with a 300x200 client
		/// area becomes 200x200; otherwise the image is rendered at its own size.
		/// </summary>
		protected virtual Image GetDisplayImage() {
			var svgImage = GetSelectedImage() as SvgImage;
			if(svgImage == null)
				return null;
			if(svgImage.Width > ClientSize.Width || svgImage.Height > ClientSize.Height) {
				var renderSize = Math.Min(ClientSize.Width, ClientSize.Height);
				return new SvgBitmap(svgImage).Render(new Size(renderSize, renderSize), null);
			}
			return new SvgBitmap(svgImage).Render(null);
		}
		/// <summary>
		/// Lookup order: Value in local mode, otherwise the .resx entry through the reference
		/// service, then a pending import with the selected name in the selected .resx.
		/// </summary>
		protected virtual object GetSelectedImage() {
			if(imageStorageLoading)
				return null;
			SvgImage svgImage;
			if(UseLocalResource)
				svgImage = Value as SvgImage;
			else
				svgImage = LoadValueFromResX(SelectedItem, SelectedResource) as SvgImage;
			Dictionary<string, ImportedResourceInfo> importedResource;
			ImportedResourceInfo importedImage;
			if(svgImage == null && SelectedItem != null && SelectedResource != null && importedResources.TryGetValue(SelectedResource, out importedResource) && importedResource != null && importedResource.TryGetValue(SelectedItem, out importedImage))
				svgImage = SvgImage.FromFile(importedImage.FileName);
			return svgImage;
		}
		/// <summary>
		/// Raising CanExecuteChanged makes bound UI re-query the three commands, whose availability
		/// depends on the mode; the preview is redrawn because its source changes with the mode.
		/// </summary>
		protected virtual void OnUseLocalResourceChanged() {
			NotifyHelper.RaiseCanExecuteChanged(this, () => ImportLocalResource());
			NotifyHelper.RaiseCanExecuteChanged(this, () => ImportProjectResource());
			NotifyHelper.RaiseCanExecuteChanged(this, () => Clear());
			UpdateDisplayImage();
		}
		public virtual string SelectedResource { get; set; }
		/// <summary>
		/// A different .resx has different entries, so Items is rebuilt.
		/// </summary>
		protected virtual void OnSelectedResourceChanged() {
			RefreshItems();
		}
		OpenFileDialog OpenFileDialog {
			get {
				if(diallogCore == null) {
					diallogCore = new OpenFileDialog();
					diallogCore.Filter = GetOpenFileDialogFilter();
					diallogCore.Title = GetOpenFileDialogTitle();
				}
				return diallogCore;
			}
		}
		protected virtual string GetOpenFileDialogTitle() {
			return string.Empty;
		}
		protected virtual string GetOpenFileDialogFilter() {
			return "Svg image files (*.svg) | *.svg|All Files (*.*)|*.*";
		}
		/// <summary>
		/// Local import and Clear are available only in local mode, and project import only in
		/// project mode.
		/// </summary>
		protected virtual bool CanImportLocalResource() { return UseLocalResource; }
		protected virtual bool CanClear() { return UseLocalResource; }
		protected virtual bool CanImportProjectResource() { return !UseLocalResource; }
		/// <summary>
		/// Image.FromFile reports unsupported formats with OutOfMemoryException, so that exception
		/// is shown as a load failure instead of being rethrown.
		/// </summary>
		public void ImportLocalResource() {
			OpenFileDialog.Multiselect = false;
			if(OpenFileDialog.ShowDialog() != DialogResult.OK)
				return;
			object image = null;
			try {
				image = GetValueFromFile(OpenFileDialog.FileName);
			}
			catch(Exception ex) {
				if(ProjectUtilities.IsCriticalException(ex) && !(ex is OutOfMemoryException))
					throw;
				else
					MessageBox.Show("The selected file could not be loaded as an image.");
			}
			// After a failed load, image is still null, so the previous local image is cleared.
			Value = image;
		}
		protected virtual object GetValueFromFile(string fileName) {
			return SvgImage.FromFile(fileName);
		}
		/// <summary>
		/// Appends an increasing counter until the name is used neither in Items nor in the pending
		/// imports of the selected .resx. For example, "logo" becomes "logo2" when "logo" and
		/// "logo1" are taken.
		/// </summary>
		string GetUniqueFileName(string fileName) {
			int number = 0;
			string baseName = fileName;
			Dictionary<string, ImportedResourceInfo> imported = null;
			if(SelectedResource != null)
				importedResources.TryGetValue(SelectedResource, out imported);
			while(Items.Contains(fileName) || (imported != null && imported.ContainsKey(fileName))) {
				number++;
				fileName = baseName + number;
			}
			return fileName;
		}
		/// <summary>
		/// Rebuilds Items as the sorted union of existing entries and pending imports for the
		/// selected .resx; the list is empty when that .resx is invalid.
		/// </summary>
		void RefreshItems() {
			var result = new List<string>();
			if(IsResXValid(SelectedResource)) {
				if(existingResourcesCore.ContainsKey(SelectedResource)) {
					foreach(var item in existingResourcesCore[SelectedResource])
						result.Add(item);
				}
				if(importedResources.ContainsKey(SelectedResource)) {
					foreach(var item in importedResources[SelectedResource].Keys)
						result.Add(item);
				}
				result.Sort();
			}
			Items = result;
		}
		/// <summary>
		/// Registers the chosen files and selects the first new name; nothing is written to the
		/// .resx until Apply.
		/// </summary>
		public void ImportProjectResource() {
			OpenFileDialog.Multiselect = true;
			if(DialogResult.OK != OpenFileDialog.ShowDialog())
				return;
			var items = ImportResourceCore(OpenFileDialog.FileNames);
			if(items == null || items.Length == 0)
				return;
			RefreshItems();
			SelectedItem = items.First();
		}
		/// <summary>
		/// Each name is checked against imports registered earlier in the same batch, so two files
		/// named "a.svg" become "a" and "a1", and dict.Add never meets a duplicate. The returned
		/// names follow the order of fileNames.
		/// </summary>
		string[] ImportResourceCore(string[] fileNames) {
			string[] names = new string[fileNames.Length];
			int index = 0;
			foreach(string fileName in fileNames) {
				ImportedResourceInfo data = new ImportedResourceInfo();
				data.FileName = fileName;
				data.Name = GetUniqueFileName(Path.GetFileNameWithoutExtension(data.FileName));
				data.ResXName = SelectedResource;
				Dictionary<string, ImportedResourceInfo> dict;
				if(!importedResources.TryGetValue(data.ResXName, out dict) || dict == null) {
					dict = new Dictionary<string, ImportedResourceInfo>();
					importedResources[data.ResXName] = dict;
				}
				dict.Add(names[index++] = data.Name, data);
			}
			return names;
		}
		/// <summary>
		/// Unlike ImportProjectResource, this writes the pending imports at once and loads the new
		/// entry as EditValue; Items is not refreshed.
		/// </summary>
		public string[] ImportResources(string[] fileNames) {
			var selecteItems = ImportResourceCore(fileNames);
			SelectedItem = selecteItems.FirstOrDefault();
			if(!string.IsNullOrEmpty(SelectedItem) && !string.IsNullOrEmpty(SelectedResource)) {
				WriteImportedResourceRefs();
				EditValue = LoadValueFromResX(SelectedItem, SelectedResource);
			}
			return selecteItems;
		}
		public void Clear() {
			EditValue = null;
			Value = null;
			DisplayImage = null;
		}
		/// <summary>
		/// Local mode commits Value as it is; project mode first writes pending imports so that the
		/// selected entry can be resolved from the .resx.
		/// </summary>
		public void Apply() {
			if(UseLocalResource) {
				EditValue = Value;
				return;
			}
			WriteImportedResourceRefs();
			EditValue = LoadValueFromResX(SelectedItem, SelectedResource);
			UpdateSelectedResourceInfo();
		}
		/// <summary>
		/// Both parts go through VerifyResourceName, so invalid identifier characters become
		/// underscores. For example, key "my-icon" in Resources.resx gives "Resources.my_icon".
		/// Returns null when the key or .resx is missing or no reference service exists.
		/// </summary>
		protected virtual object LoadValueFromResX(string key, string resXName) {
			if(key == null || resXName == null)
				return null;
			string rootedName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", MakeValidIdentifier(Path.GetFileNameWithoutExtension(resXFilePathsCore[resXName])), MakeValidIdentifier(key));
			IReferenceService referenceService = serviceProviderCore.GetService(typeof(IReferenceService)) as IReferenceService;
			if(referenceService != null)
				return referenceService.GetReference(rootedName);
			return null;
		}
		/// <summary>
		/// Each .resx with pending imports is rewritten whole. All existing nodes are read before
		/// the writer is opened, because the writer replaces the file's content; they are then
		/// written back along with the pending files.
		/// </summary>
		void WriteImportedResourceRefs() {
			if(importedResources == null)
				return;
			foreach(var item in importedResources) {
				var importedResourcesByResX = item.Value;
				if(importedResourcesByResX == null || importedResourcesByResX.Count == 0)
					continue;
				// Keys are compared without regard to case.
				Hashtable currResItems = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
				var rxName = resXFilePathsCore[item.Key];
				using(IResourceReader reader = resxServiceCore.GetResXResourceReader(rxName, true)) {
					foreach(DictionaryEntry de in reader) {
						var resNode = (ResXDataNode)de.Value;
						currResItems.Add(de.Key, resNode);
					}
				}
				using(IResourceWriter writer = resxServiceCore.GetResXResourceWriter(rxName)) {
					foreach(DictionaryEntry entry in currResItems) {
						if(writer == null)
							continue;
						var node = (ResXDataNode)entry.Value;
						writer.AddResource(node.Name, node);
					}
					foreach(var image in importedResourcesByResX) {
						// The file is added to the project first, and the returned path is what
						// the reference stores.
						var path = resourceProjectHepler.AddFileToProject(image.Value.FileName);
						if(writer != null) {
							// The reference's type name decides how the file loads: the edited
							// type here, or Bitmap in ImageEditorViewModel.
							ResXFileRef fileRef = new ResXFileRef(path, GetEditValueType().AssemblyQualifiedName);
							writer.AddResource(image.Value.Name, new ResXDataNode(image.Value.Name, fileRef));
						}
					}
					writer.Generate();
				}
			}
		}
		/// <summary>
		/// Produces an identifier valid for the project's code provider, so the name matches the
		/// generated resource property.
		/// </summary>
		string MakeValidIdentifier(string name) {
			return StronglyTypedResourceBuilder.VerifyResourceName(name, resourceProjectHepler.CodeProvider);
		}
		protected virtual Type GetEditValueType() { return editValueType; }
	}
	/// <summary>
	/// Resource name and value type of the selected image, rebuilt whenever the selection changes
	/// or Apply runs.
	/// </summary>
	public class ResourceInfo {
		public Type ResourceType { get; set; }
		public string ResourceName { get; set; }
	}
	/// <summary>
	/// One pending import: the source file on disk, the .resx it is meant for, and its unique entry
	/// name.
	/// </summary>
	public class ImportedResourceInfo {
		public string FileName { get; set; }
		public string ResXName { get; set; }
		public string Name { get; set; }
	}
	/// <summary>
	/// Used when the host offers no resx service. All reading and writing goes through the project
	/// helper's text readers and writers, with BasePath set to the .resx folder so relative file
	/// references resolve there.
	/// </summary>
	public class ResXResourceService : IResXResourceService {
		ResourceProjectHelper rpSvc;
		public ResXResourceService(ResourceProjectHelper helper) {
			rpSvc = helper;
		}
		public IResourceReader GetResXResourceReader(string resXFullName, bool useResXDataNodes) {
			return GetResXResourceReader(rpSvc.GetTextReader(resXFullName), useResXDataNodes, Path.GetDirectoryName(resXFullName));
		}
		public IResourceReader GetResXResourceReader(TextReader textReader, bool useResXDataNodes, string basePath) {
			return new ResXResourceReader(textReader) { UseResXDataNodes = useResXDataNodes, BasePath = basePath };
		}
		public IResourceWriter GetResXResourceWriter(string resXFullName) {
			return GetResXResourceWriter(rpSvc.GetTextWriter(resXFullName), Path.GetDirectoryName(resXFullName));
		}
		public IResourceWriter GetResXResourceWriter(TextWriter textWriter, string basePath) {
			return new ResXResourceWriter(textWriter) { BasePath = basePath };
		}
	}
	/// <summary>
	/// Same workflow for System.Drawing images: local files load with Image.FromFile and imports
	/// are typed as Bitmap.
	/// </summary>
	public class ImageEditorViewModel : SvgImageEditorViewModel {
		public ImageEditorViewModel(object value, Type valueType, IServiceProvider serviceProvider)
			: base(value, valueType, serviceProvider) {
		}
		protected override object GetValueFromFile(string fileName) {
			return Image.FromFile(fileName);
		}
		protected override Type GetEditValueType() { return typeof(Bitmap); }
		protected override Image GetDisplayImage() {
			return GetSelectedImage() as Image;
		}
		/// <summary>
		/// Unlike the base version, this ignores the gallery loading state and returns null early
		/// when no item or .resx is selected.
		/// </summary>
		protected override object GetSelectedImage() {
			if(UseLocalResource)
				return Value as System.Drawing.Image;
			if(SelectedItem == null || SelectedResource == null)
				return null;
			var image = LoadValueFromResX(SelectedItem, SelectedResource) as System.Drawing.Image;
			Dictionary<string, ImportedResourceInfo> dictImages;
			ImportedResourceInfo importedImage;
			if(image == null && importedResources.TryGetValue(SelectedResource, out dictImages) && dictImages != null && dictImages.TryGetValue(SelectedItem, out importedImage))
				image = System.Drawing.Image.FromFile(importedImage.FileName);
			return image;
		}
		protected override string GetOpenFileDialogFilter() {
			return "Image files (*.gif, *.jpg, *.jpeg, *.bmp, *.wmf, *.png) | *.gif; *.jpg; *.jpeg; *.jpe; *.wmf; *.png|All Files (*.*)|*.*";
		}
	}
}
