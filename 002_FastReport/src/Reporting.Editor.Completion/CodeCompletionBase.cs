/*
 * Provides the shared base for script-editor code completion: it lazily builds a language-specific
 * syntax parser, registers the report's referenced assemblies and named objects with it, and walks
 * the parsed tree to turn method declarations into completion text through the abstract
 * EmitCompletion. Subclasses supply the parser and all language-specific text, such as headers,
 * declarations, casts and signatures. The parser field must already be set, through
 * SyntaxParser(), SetSyntaxParser or RegisterReferences, before GetTypeMembers reads its tree.
 * ExtractScriptProperties works on a reloaded copy, so the edited report is left as it is.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FastReport;
using FastReport.Controls;
using FastReport.Data;
using FastReport.Engine;
using FastReport.Utils;
using DesignerControls;
using Reporting.Editor;
using Localization4;
using FastReport.Editor;
using FastReport.Editor.Syntax;
using FastReport.Editor.Syntax.Parsers;
using ScriptPageDesigner;

namespace Reporting.Editor.Completion
{
    internal abstract class CodeCompletionBase
    {
        /// <summary>
        /// Created on first request by SyntaxParser(); it stays null while CreateSyntaxParser is
        /// not overridden.
        /// </summary>
        private NetSyntaxParser syntaxParser;

        private Report report;
        /// <summary>
        /// Resolved through the report's designer on every access, so Report.Designer must be set.
        /// </summary>
        public SyntaxEdit Editor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Report.Designer.Editor.Edit;
            }
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NetSyntaxParser SyntaxParser()
        {
            // If the factory returns null, creation is tried again on the next call.
            if (syntaxParser == null)
            {
                syntaxParser = CreateSyntaxParser();
            }
            return syntaxParser;
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSyntaxParser(NetSyntaxParser value)
        {
            syntaxParser = value;
        }

        /// <summary>
        /// The default returns null, so a subclass that needs a parser must override this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual NetSyntaxParser CreateSyntaxParser()
        {
            return null;
        }

        /// <summary>
        /// Depth-first walk that adds every node whose type matches nodeType. A node is tested
        /// before the class check, so a matching class node is still added. Recursion stops at
        /// class nodes unless their name matches the string-table entry, compared ignoring case, so
        /// only members of that one class are gathered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void CollectNodes(List<ISyntaxNode> nodes, ISyntaxNode node, NetNodeType nodeType)
        {
            if (node.NodeType == (int)nodeType)
            {
                nodes.Add(node);
            }
            if (node.NodeType == (int)NetNodeType.Class && string.Compare(node.Name, StringTable.Get(211640), true) != 0)
            {
                return;
            }
            if (node.ChildList != null)
            {
                foreach (ISyntaxNode child in node.ChildList)
                {
                    CollectNodes(nodes, child, nodeType);
                }
            }
        }

        /// <summary>
        /// Returns spaces for a nesting level; with a tab size of 4, level 2 gives 8 spaces and
        /// level 0 an empty string, while a negative product makes PadLeft throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string Indent(int level)
        {
            return "".PadLeft(level * EditorOptions.TabSize, ' ');
        }

        /// <summary>
        /// Joins the parameter type names of the type's method found by the string-table name, each
        /// followed by a separator entry. It then commits the designer plugin's changes and passes
        /// that string, with each trimmed declaration line of the method nodes in the tree, to
        /// EmitCompletion, which appends to the returned list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetTypeMembers(Type type)
        {
            string parameterTypes = "";
            foreach (ParameterInfo parameter in type.GetMethod(StringTable.Get(211668)).GetParameters())
            {
                parameterTypes += parameter.ParameterType.Name + StringTable.Get(4464);
            }
            (Report.Designer.GetMainDesigner().Plugins.Find(StringTable.Get(211684)) as ReportPlugin).CommitChanges();
            List<string> lines = new List<string>();
            List<ISyntaxNode> methodNodes = new List<ISyntaxNode>();
            CollectNodes(methodNodes, syntaxParser.SyntaxTree.Root, NetNodeType.Method);
            foreach (ISyntaxNode methodNode in methodNodes)
            {
                // Position.Y is used directly as a zero-based index into the editor lines.
                string declarationLine = Editor.Lines[methodNode.Position.Y].Trim();
                EmitCompletion(parameterTypes, declarationLine, lines);
            }
            return lines;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected abstract void EmitCompletion(string code, string texDecl, List<string> DeclLines);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCaretPosition(int line, int column)
        {
            Editor.Focus();
            Editor.Position = new Point(column - 1, line - 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterReferences()
        {
            NetSyntaxParser parser = SyntaxParser();
            string[] referencedAssemblies = Report.ReferencedAssemblies;
            foreach (string assemblyName in referencedAssemblies)
            {
                try
                {
                    // The first attempt registers the name after removing two string-table
                    // substrings; any failure falls through to a path-based attempt.
                    parser.RegisterAssembly(assemblyName.Replace(StringTable.Get(175154), "").Replace(StringTable.Get(175166), ""));
                }
                catch
                {
                    try
                    {
                        string assemblyPath = assemblyName;
                        // Relative names are joined to the application folder by plain
                        // concatenation, with no separator added.
                        if (!Path.IsPathRooted(assemblyPath))
                        {
                            assemblyPath = Config.ApplicationFolder + assemblyName;
                        }
                        // An assembly that fails both ways is skipped, so the remaining references
                        // are still registered.
                        parser.RegisterAssembly(assemblyPath);
                    }
                    catch
                    {
                    }
                }
            }
            // The completion assembly itself is always registered, after the referenced ones.
            parser.RegisterAssembly(GetType().Assembly);

            // Each report object is exposed under its own name; the report and a new engine are
            // then registered under fixed names.
            foreach (Base obj in Report.AllObjects)
            {
                parser.RegisterObject(obj.Name, obj);
            }
            parser.RegisterObject(StringTable.Get(46974), Report);
            parser.RegisterObject(StringTable.Get(210818), new ReportEngine(Report));
        }
        protected abstract string GetTypeName(Type type);

        public abstract bool HasMember(Type type, string name);

        public abstract void AddUsing(string name);

        public abstract string GetScriptText();

        public abstract CodeDomProvider CreateCodeProvider();

        public abstract int FindLineNumber(string name);

        public abstract string GetParameterType(Type type, string name);

        public abstract string GetHeader();

        public abstract string GetDeclaration(string type, string name);

        public abstract string GetFooter();

        public abstract string GetFieldAccess(string name, Type type);

        public abstract string GetDataParameterType(Parameter parameter);

        public abstract string GetDataParameterValue(Parameter parameter);

        public abstract string GetEscapedName(string name);

        public abstract string GetUsings();

        public abstract string GetCastExpression(string expression, string type);

        public abstract string GetMethodSignature(MethodInfo method, bool full);

        public abstract string GetMethodCall(MethodInfo method);

        public abstract string GetPropertyAccess(PropertyInfo property, bool full);

        public Report Report
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return report;
            }
        }

        /// <summary>
        /// Reloads the report from its saved string to get an independent copy that carries the
        /// current script text. For each object, and for the report itself, it moves every
        /// non-empty public string property whose name ends with the suffix into properties and
        /// blanks it on the copy. Keys are the object name, a separator and the property name
        /// without the suffix; the report's keys have no prefix. Hashtable.Add throws on a repeated
        /// key. It returns the copy's serialized form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string ExtractScriptProperties(Hashtable properties)
        {
            using (Report report = new Report())
            {
                report.LoadFromString(Report.SaveToString());
                report.ScriptText = GetScriptText();
                List<Base> objects = new List<Base>();
                foreach (Base obj in report.AllObjects)
                {
                    objects.Add(obj);
                }
                // The report is appended so that its own properties are scanned as well.
                objects.Add(report);
                foreach (Base obj in objects)
                {
                    foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    {
                        if (property.PropertyType == typeof(string) && property.Name.EndsWith(StringTable.Get(46494)))
                        {
                            string propertyValue = (string)property.GetValue(obj, null);
                            if (!string.IsNullOrEmpty(propertyValue))
                            {
                                string prefix = obj.Name + StringTable.Get(6184);
                                if (obj is Report)
                                {
                                    prefix = "";
                                }
                                string key = prefix + property.Name.Replace(StringTable.Get(46494), "");
                                properties.Add(key, propertyValue);
                                property.SetValue(obj, "", null);
                            }
                        }
                    }
                }
                return report.SaveToString();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CodeCompletionBase(Report report)
        {
            this.report = report;
        }
    }
}
