/*
 * Keeps a list of appearance templates for an editor: the appearance being edited comes first,
 * then one entry per XML file in a shared templates folder under the common documents directory.
 * Each entry's ModelState flags decide which actions apply: the current entry can be stored as a
 * new template file, loaded files can be deleted, and an edited entry can gain the save flag.
 * Saving, adding and renaming all go through SaveAppearanceCore, which picks an unused file name
 * and serializes the model. After a change, the command states are refreshed and UpdateTrigger is
 * flipped.
 */
namespace DevExpress.Utils.Design {
	using DevExpress.Utils.Serializing;
	using DevExpress.XtraEditors;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;


	public class AppearanceObjectEditorViewModel {
		/// <summary>
		/// A single serializer both loads and saves, and AppName is passed in both directions, so
		/// the files this class writes are the ones the constructor reads back.
		/// </summary>
		XmlXtraSerializer XtraSerializer = new XmlXtraSerializer();
		internal const string AppName = "AppearanceObject";
		internal const string CurrentAppearanceName = "Current Appearance";
		internal const string DefaultNewName = "New Appearance";
		internal const string DefaultPrompt = "Template name:";
		internal const string DefaultCaption = "Appearance Name";

		internal static string pathToCommonDocuments { get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments); } }
		/// <summary>
		/// Ends with a directory separator because GetUniqueFilePath builds file paths by plain
		/// string concatenation rather than Path.Combine.
		/// </summary>
		public static string PathToTemplates { get { return Path.Combine(pathToCommonDocuments, "DevExpress", "AppearanceTemplates") + Path.DirectorySeparatorChar; } }
		/// <summary>
		/// Only its flips matter: state-changing methods toggle it, so its actual true or false
		/// value carries no meaning.
		/// </summary>
		public virtual Boolean UpdateTrigger { get; set; }
		public virtual AppearanceObjectEditorModel SelectedTemplateAppearance { get; set; }
		public virtual BindingList<AppearanceObjectEditorModel> TemplateAppearances { get; set; }

		public AppearanceObjectEditorViewModel(AppearanceObject copyEditingValue, string currentAppearanceName) {
			TemplateAppearances = new BindingList<AppearanceObjectEditorModel>();
			// The edited copy is entry zero and the only entry created with AllowAddToCollection;
			// a null or empty name falls back to "Current Appearance".
			TemplateAppearances.Add(new AppearanceObjectEditorModel() { AppearanceObject = copyEditingValue, ModelState = AppearanceViewModelState.AllowAddToCollection, TemplateName = string.IsNullOrEmpty(currentAppearanceName) ? CurrentAppearanceName : currentAppearanceName });
			if(Directory.Exists(PathToTemplates)) {
				var files = Directory.GetFiles(PathToTemplates, "*.xml", SearchOption.TopDirectoryOnly);
				foreach(var path in files) {
					var model = new AppearanceObjectEditorModel();
					// FilePath is set after deserialization because only AppearanceObject and
					// TemplateName are marked serializable.
					XtraSerializer.DeserializeObject(model, path, AppName);
					model.FilePath = path;
					model.ModelState = AppearanceViewModelState.AllowDelete;
					TemplateAppearances.Add(model);
				}
			}
			// Selects the current appearance, which sits at index zero.
			SelectedTemplateAppearance = TemplateAppearances.FirstOrDefault();
		}

		/// <summary>
		/// Returns tryName.xml in the folder, or appends (1), (2) and so on until the full path
		/// matches no existing XML file. For example, with Red.xml and Red(1).xml present, tryName
		/// Red gives Red(2).xml.
		/// </summary>
		static string GetUniqueFilePath(string pathToUserXml, string tryName) {
			Hashtable hashtable = new Hashtable();

			var items = Directory.GetFiles(pathToUserXml, "*.xml", SearchOption.TopDirectoryOnly);
			foreach(var item in items) {
				if(!hashtable.ContainsKey(item)) {
					hashtable.Add(item, null);
				}
			}

			string path = string.Format("{0}{1}.xml", pathToUserXml, tryName);
			int i = 1;
			while(hashtable.ContainsKey(path)) {
				path = string.Format("{0}{1}({2}).xml", pathToUserXml, tryName, i);
				i++;
			}
			return path;
		}
		/// <summary>
		/// Always writes to a newly chosen unique path, which is why callers that replace a file
		/// delete the old one first.
		/// </summary>
		void SaveAppearanceCore(AppearanceObjectEditorModel appearanceObjectEditorModel, string name) {
			var pathToUserXml = GetUniqueFilePath(PathToTemplates, name);
			appearanceObjectEditorModel.FilePath = pathToUserXml;
			appearanceObjectEditorModel.TemplateName = name;
			XtraSerializer.SerializeObject(appearanceObjectEditorModel, pathToUserXml, AppName);
		}

		/// <summary>
		/// The argument is ignored; only the selected entry's flags decide.
		/// </summary>
		protected Boolean CanAddToCollection(XtraInputBoxArgs args) {
			return (SelectedTemplateAppearance.ModelState & AppearanceViewModelState.AllowAddToCollection) != 0;
		}
		public void AddToCollection(XtraInputBoxArgs args) {
			if(!Directory.Exists(PathToTemplates)) {
				Directory.CreateDirectory(PathToTemplates);
			}
			// A null or empty result leaves the list unchanged, although the folder may already
			// have been created.
			var res = XtraInputBox.Show(args) as string;
			if(string.IsNullOrEmpty(res))
				return;
			// The selected entry itself takes the new name and file path; no new list entry is
			// added here.
			SaveAppearanceCore(SelectedTemplateAppearance, res);
			SelectedTemplateAppearance.ModelState &= ~AppearanceViewModelState.AllowSave;
			CanExecuteChanged();
			UpdateTrigger = !UpdateTrigger;
		}
		protected Boolean CanSave() {
			return (SelectedTemplateAppearance.ModelState & AppearanceViewModelState.AllowSave) != 0;
		}
		public void Save() {
			// The old file is removed first, so GetUniqueFilePath normally hands back the same
			// path for the same name.
			File.Delete(SelectedTemplateAppearance.FilePath);
			SaveAppearanceCore(SelectedTemplateAppearance, SelectedTemplateAppearance.TemplateName);
			SelectedTemplateAppearance.ModelState &= ~AppearanceViewModelState.AllowSave;
			CanExecuteChanged();
			UpdateTrigger = !UpdateTrigger;
		}
		public void Delete(AppearanceObjectEditorModel model, XtraMessageBoxArgs args) {
			var messageResult = XtraMessageBox.Show(args);
			if(System.Windows.Forms.DialogResult.Yes != messageResult)
				return;
			// Runs only after a Yes answer; if the removed entry was selected, the first remaining
			// entry becomes selected.
			File.Delete(model.FilePath);
			TemplateAppearances.Remove(model);
			if(object.ReferenceEquals(SelectedTemplateAppearance, model)) {
				SelectedTemplateAppearance = TemplateAppearances.FirstOrDefault();
			}
			CanExecuteChanged();
			UpdateTrigger = !UpdateTrigger;
		}

		public void Rename(AppearanceObjectEditorModel model, XtraInputBoxArgs args) {
			var res = XtraInputBox.Show(args) as string;
			if(string.IsNullOrEmpty(res))
				return;
			// The old file is removed and the model is written under the new name; its ModelState
			// flags stay as they were.
			File.Delete(model.FilePath);
			SaveAppearanceCore(model, res);
			UpdateTrigger = !UpdateTrigger;
		}

		/// <summary>
		/// Runs on every change of the selected appearance. The entry with AllowAddToCollection
		/// never gains AllowSave, so the edited copy is stored only through AddToCollection, while
		/// loaded templates become savable.
		/// </summary>
		public void SetAllowSave() {
			UpdateTrigger = !UpdateTrigger;
			if(CanAddToCollection(null))
				return;
			SelectedTemplateAppearance.ModelState |= AppearanceViewModelState.AllowSave;
			CanExecuteChanged();
		}

		/// <summary>
		/// Signals that the Save and AddToCollection commands should re-query their can-execute
		/// state after a flag change.
		/// </summary>
		void CanExecuteChanged() {
			NotifyHelper.RaiseCanExecuteChanged(this, () => Save());
			NotifyHelper.RaiseCanExecuteChanged(this, () => AddToCollection(null));
		}
		/// <summary>
		/// Unhooks the old selection; together with OnSelectedTemplateAppearanceChanged, which
		/// hooks the new one, edits to the selected appearance alone drive SetAllowSave.
		/// </summary>
		protected void OnSelectedTemplateAppearanceChanging() {
			if(SelectedTemplateAppearance != null) {
				SelectedTemplateAppearance.AppearanceObject.Changed -= AppearanceObject_Changed;
			}
		}
		void AppearanceObject_Changed(object sender, EventArgs e) {
			SetAllowSave();
		}
		protected void OnSelectedTemplateAppearanceChanged() {
			CanExecuteChanged();
			if(SelectedTemplateAppearance != null) {
				SelectedTemplateAppearance.AppearanceObject.Changed += AppearanceObject_Changed;
			}
			UpdateTrigger = !UpdateTrigger;
		}
	}


	/// <summary>
	/// Only AppearanceObject content and TemplateName go into the XML; FilePath and ModelState are
	/// assigned at run time.
	/// </summary>
	public class AppearanceObjectEditorModel {
		public AppearanceObjectEditorModel() {
			AppearanceObject = new AppearanceObject();
		}

		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public AppearanceObject AppearanceObject { get; set; }

		public string FilePath { get; set; }

		[XtraSerializableProperty]
		public string TemplateName { get; set; }
		public virtual AppearanceViewModelState ModelState { get; set; }

		/// <summary>
		/// Returns TemplateName, so any display based on ToString shows the template's name.
		/// </summary>
		public override string ToString() {
			return TemplateName;
		}
	}
}
