using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Text;
using FastReport.Data;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// A report: pages, data dictionary, styles and script, loaded from and saved to .frx files.
    /// </summary>
    public partial class Report : Base
    {
        private const string DefaultScript =
            "using System;\r\nusing System.Collections;\r\nusing System.Collections.Generic;\r\nusing System.Drawing;\r\n" +
            "using System.Windows.Forms;\r\nusing System.Data;\r\nusing FastReport;\r\nusing FastReport.Data;\r\n" +
            "using FastReport.Dialog;\r\nusing FastReport.Barcode;\r\nusing FastReport.Table;\r\nusing FastReport.Utils;\r\n\r\n" +
            "namespace FastReport\r\n{\r\n  public class ReportScript\r\n  {\r\n  }\r\n}\r\n";

        /// <summary>
        /// Gets the report pages.
        /// </summary>
        [Browsable(false)]
        public PageCollection Pages { get; private set; }

        /// <summary>
        /// Gets the data dictionary.
        /// </summary>
        [Browsable(false)]
        public Dictionary Dictionary { get; private set; }

        /// <summary>
        /// Gets the report styles.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StyleCollection Styles { get; private set; }

        /// <summary>
        /// Gets the report description.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ReportInfo ReportInfo { get; private set; }

        /// <summary>
        /// Gets or sets the report script.
        /// </summary>
        public string ScriptText { get; set; }

        /// <summary>
        /// Gets or sets the script language.
        /// </summary>
        public Language ScriptLanguage { get; set; }

        /// <summary>
        /// Gets or sets the assemblies the script refers to.
        /// </summary>
        public string[] ReferencedAssemblies { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the report is prepared in two passes.
        /// </summary>
        public bool DoublePass { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether prepared pages are cached in a file.
        /// </summary>
        public bool UseFileCache { get; set; }

        /// <summary>
        /// Gets or sets the report's alias.
        /// </summary>
        public string Alias { get; set; } = "";

        /// <summary>
        /// Adds an assembly to <see cref="ReferencedAssemblies"/> unless it is there.
        /// </summary>
        public void AddReferencedAssembly(string assembly)
        {
            if (Array.FindIndex(ReferencedAssemblies, a => String.Compare(a, assembly, true) == 0) >= 0)
                return;
            string[] list = ReferencedAssemblies;
            Array.Resize(ref list, list.Length + 1);
            list[list.Length - 1] = assembly;
            ReferencedAssemblies = list;
        }

        /// <summary>
        /// Gets or sets the name of the file the report was loaded from or saved to.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FileName { get; set; } = "";

        /// <summary>
        /// Makes sure the program's classes and resources are ready.
        /// </summary>
        public static void EnsureInit()
        {
            RegisteredObjects.FindType("Report");
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (PageBase page in Pages)
                list.Add(page);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is PageBase;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            if (child is PageBase)
                Pages.Add(child);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            Pages.Remove(child);
        }

        /// <inheritdoc/>
        public override int GetChildOrder(Base child)
        {
            return Pages.IndexOf(child);
        }

        /// <inheritdoc/>
        public override void SetChildOrder(Base child, int order)
        {
            if (order > Pages.Count)
                order = Pages.Count;
            int oldOrder = Pages.IndexOf(child);
            if (oldOrder == -1 || oldOrder == order)
                return;
            Pages.RemoveAt(oldOrder);
            Pages.Insert(order > oldOrder ? order - 1 : order, child);
            child.SetParent(this);
        }

        /// <summary>
        /// Finds an object with the given name among the pages' objects and the dictionary.
        /// </summary>
        public override Base FindObject(string name)
        {
            Base result = base.FindObject(name);
            if (result == null)
                result = Dictionary.FindObject(name);
            return result;
        }

        /// <summary>
        /// Returns the data source with the given name or alias, or null.
        /// </summary>
        public DataSourceBase GetDataSource(string alias)
        {
            return Dictionary.FindDataSourceByAlias(alias);
        }

        /// <summary>
        /// Removes the pages, the dictionary's contents and the styles, and resets the script.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            Dictionary.Clear();
            Styles.Clear();
            ReportInfo = new ReportInfo();
            ScriptText = DefaultScript;
            ScriptLanguage = Language.CSharp;
            ReferencedAssemblies = new string[] { "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "System.Data.dll", "System.Xml.dll" };
            FileName = "";
            // the report's own settings, so that a loaded or new report keeps none of the previous one's
            Name = "";
            Alias = "";
            DoublePass = false;
            UseFileCache = false;
            StartReportEvent = "";
            FinishReportEvent = "";
        }

        /// <inheritdoc/>
        public override void Serialize(FRWriter writer)
        {
            base.Serialize(writer);
            if (Styles.Count > 0)
                writer.Write(Styles);
            writer.Write(Dictionary);
        }

        /// <inheritdoc/>
        protected override void DeserializeSubItem(FRReader reader)
        {
            if (reader.ItemName == "Dictionary")
                reader.Read(Dictionary);
            else if (reader.ItemName == "Styles")
                reader.Read(Styles);
            else
                base.DeserializeSubItem(reader);
        }

        /// <summary>
        /// Loads the report from a stream holding a .frx file (plain or gzip-compressed).
        /// </summary>
        public void Load(Stream stream)
        {
            Clear();
            int first = stream.ReadByte();
            stream.Position--;
            if (first == 0x1F)
            {
                using (GZipStream zip = new GZipStream(stream, CompressionMode.Decompress, true))
                using (MemoryStream plain = new MemoryStream())
                {
                    zip.CopyTo(plain);
                    plain.Position = 0;
                    Load(plain);
                }
                return;
            }
            using (FRReader reader = new FRReader(this))
            {
                reader.Load(stream);
                reader.Read(this);
                reader.Resolve();
            }
        }

        /// <summary>
        /// Loads the report from a .frx file.
        /// </summary>
        public void Load(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                Load(stream);
            FileName = fileName;
        }

        /// <summary>
        /// Loads the report from a string holding a .frx file.
        /// </summary>
        public void LoadFromString(string s)
        {
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(s)))
                Load(stream);
        }

        /// <summary>
        /// Saves the report to a stream in the .frx format.
        /// </summary>
        public void Save(Stream stream)
        {
            using (FRWriter writer = new FRWriter())
            {
                writer.Write(this);
                writer.Save(stream);
            }
        }

        /// <summary>
        /// Saves the report to a .frx file.
        /// </summary>
        public void Save(string fileName)
        {
            FileName = fileName;
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
                Save(stream);
        }

        /// <summary>
        /// Returns the report in the .frx format.
        /// </summary>
        public string SaveToString()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Save(stream);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Initializes an empty report.
        /// </summary>
        public Report()
        {
            Pages = new PageCollection(this);
            Dictionary = new Dictionary();
            Dictionary.SetParent(this);
            Styles = new StyleCollection();
            Clear();
        }
    }
}
