using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FastReport.Export;

namespace FastReport.Utils
{
    /// <summary>
    /// The exports the preview's Export menu lists: every export class (a public subclass of <see cref="ExportBase"/>)
    /// of the program and of the assemblies that use it, each shown or hidden as the user chose; the choice is kept in the settings.
    /// </summary>
    public class ExportsOptions
    {
        private static ExportsOptions instance;

        /// <summary>
        /// An item of the Export menu: an export, or a group of them.
        /// </summary>
        public class ExportsTreeNode
        {
            /// <summary>Gets or sets the item's name: the export's class name, or the locale key of a group.</summary>
            public string Name { get; set; }

            /// <summary>Gets or sets the export class, null for a group.</summary>
            public Type ExportType { get; set; }

            /// <summary>Gets or sets the icon index, -1 for none.</summary>
            public int ImageIndex { get; set; } = -1;

            /// <summary>Gets or sets whether the item is listed.</summary>
            public bool Enabled { get; set; } = true;

            /// <summary>Gets the items of a group.</summary>
            public List<ExportsTreeNode> Nodes { get; private set; } = new List<ExportsTreeNode>();

            /// <summary>Gets a value indicating whether the item is an export (not a group).</summary>
            public bool IsExport
            {
                get { return ExportType != null && typeof(ExportBase).IsAssignableFrom(ExportType); }
            }

            /// <summary>Returns the text of the menu item: the locale's name of the export, else the file filter's name.</summary>
            public override string ToString()
            {
                string key = ExportType == null ? Name : "Export," + Name;
                string text = Res.Get(key);
                if (!text.EndsWith(" *"))
                    return text;
                if (ExportType != null)
                {
                    string filter = ((ExportBase)Activator.CreateInstance(ExportType)).FileFilter;
                    if (filter.Contains("|"))
                        return filter.Substring(0, filter.IndexOf('|'));
                }
                return Name;
            }

            /// <summary>Initializes an item.</summary>
            public ExportsTreeNode(string name, Type exportType)
            {
                Name = name;
                ExportType = exportType;
            }
        }

        /// <summary>Gets the exports of the menu.</summary>
        public List<ExportsTreeNode> ExportsMenu { get; private set; }

        /// <summary>Gets the group of cloud storages.</summary>
        public ExportsTreeNode CloudMenu { get; private set; }

        /// <summary>Gets the group of messengers.</summary>
        public ExportsTreeNode MessengerMenu { get; private set; }

        /// <summary>
        /// Returns the one instance, with the choices read from the settings.
        /// </summary>
        public static ExportsOptions GetInstance()
        {
            if (instance == null)
                instance = new ExportsOptions();
            return instance;
        }

        /// <summary>
        /// Returns all export classes, ordered by name, all listed.
        /// </summary>
        public List<ExportsTreeNode> DefaultExports()
        {
            List<ExportsTreeNode> result = new List<ExportsTreeNode>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly != typeof(ExportBase).Assembly && !Array.Exists(assembly.GetReferencedAssemblies(), a => a.Name == typeof(ExportBase).Assembly.GetName().Name))
                    continue;
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // the types whose dependencies are missing are left out
                    types = e.Types;
                }
                foreach (Type type in types)
                {
                    if (type != null && type.IsSubclassOf(typeof(ExportBase)) && !type.IsAbstract && type.IsVisible && type.GetConstructor(Type.EmptyTypes) != null)
                        result.Add(new ExportsTreeNode(type.Name, type));
                }
            }
            result.Sort((a, b) => String.Compare(a.Name, b.Name, StringComparison.Ordinal));
            return result;
        }

        /// <summary>
        /// Returns the empty group of cloud storages.
        /// </summary>
        public ExportsTreeNode DefaultCloud()
        {
            return new ExportsTreeNode("Messages,Cloud", null);
        }

        /// <summary>
        /// Keeps the names of the hidden exports in the settings.
        /// </summary>
        public void SaveExportOptions()
        {
            XmlItem item = Config.Root.FindItem("Preview").FindItem("Exports");
            List<string> hidden = new List<string>();
            foreach (ExportsTreeNode node in ExportsMenu)
            {
                if (!node.Enabled)
                    hidden.Add(node.Name);
            }
            item.SetProp("Hidden", String.Join(",", hidden.ToArray()));
            item.SetProp("Order", String.Join(",", ExportsMenu.ConvertAll(node => node.Name).ToArray()));
        }

        private ExportsOptions()
        {
            ExportsMenu = DefaultExports();
            CloudMenu = DefaultCloud();
            MessengerMenu = new ExportsTreeNode("Messages,Messengers", null);
            string hidden = "," + Config.Root.FindItem("Preview").FindItem("Exports").GetProp("Hidden") + ",";
            foreach (ExportsTreeNode node in ExportsMenu)
                node.Enabled = !hidden.Contains("," + node.Name + ",");
            List<string> order = new List<string>(Config.Root.FindItem("Preview").FindItem("Exports").GetProp("Order").Split(','));
            ExportsMenu = ExportsMenu.OrderBy(node => order.Contains(node.Name) ? order.IndexOf(node.Name) : order.Count).ToList();
        }
    }
}
