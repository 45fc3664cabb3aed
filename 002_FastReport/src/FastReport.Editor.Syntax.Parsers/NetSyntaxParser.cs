using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace FastReport.Editor.Syntax.Parsers
{
    /// <summary>
    /// Parses a C# script into its classes and methods, and keeps the assemblies and objects the script can use.
    /// </summary>
    public class NetSyntaxParser : SyntaxParser
    {
        private static readonly Regex classDecl = new Regex(@"\bclass\s+(\w+)");
        private static readonly Regex methodDecl = new Regex(@"^\s*(?!(?:return|else|new|throw|await)\b)(?:(?:public|private|protected|internal|static|virtual|override)\s+)*[\w.<>\[\],]+\s+(\w+)\s*\([^;]*$");

        /// <summary>
        /// Gets the assemblies registered for the script.
        /// </summary>
        public List<Assembly> Assemblies { get; } = new List<Assembly>();

        /// <summary>
        /// Gets the objects registered for the script, by name.
        /// </summary>
        public Dictionary<string, object> Objects { get; } = new Dictionary<string, object>();

        /// <summary>
        /// Registers an assembly given by name or by file path; throws if it can't be loaded.
        /// </summary>
        public void RegisterAssembly(string name)
        {
            RegisterAssembly(File.Exists(name) ? Assembly.LoadFrom(name) : Assembly.Load(name));
        }

        /// <summary>
        /// Registers an assembly.
        /// </summary>
        public void RegisterAssembly(Assembly assembly)
        {
            if (!Assemblies.Contains(assembly))
                Assemblies.Add(assembly);
        }

        /// <summary>
        /// Registers an object the script can use by name.
        /// </summary>
        public void RegisterObject(string name, object obj)
        {
            Objects[name] = obj;
        }

        /// <inheritdoc/>
        protected override ISyntaxNode Parse(string[] lines)
        {
            SyntaxNode root = new SyntaxNode((int)NetNodeType.Unit, "", Point.Empty);
            SyntaxNode current = null;
            for (int i = 0; i < lines.Length; i++)
            {
                Match m = classDecl.Match(lines[i]);
                if (m.Success)
                {
                    current = new SyntaxNode((int)NetNodeType.Class, m.Groups[1].Value, new Point(m.Index, i));
                    root.ChildList.Add(current);
                    continue;
                }
                m = methodDecl.Match(lines[i]);
                if (m.Success && current != null && m.Groups[1].Value != current.Name)
                    current.ChildList.Add(new SyntaxNode((int)NetNodeType.Method, m.Groups[1].Value, new Point(m.Groups[1].Index, i)));
            }
            return root;
        }
    }
}
