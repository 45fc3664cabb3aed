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
using OfcPGoNlXL6hllJvW9Q;
using Nj2tPqNURYZAFHc75Fu;
using Localization4;
using FastReport.Editor;
using FastReport.Editor.Syntax;
using FastReport.Editor.Syntax.Parsers;
using AMD7ueNbuXatOMIfQSV;

namespace Reporting.Editor.Completion
{
    internal abstract class CodeCompletionBase
    {
        private NetSyntaxParser syntaxParser;

        private Report report;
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual NetSyntaxParser CreateSyntaxParser()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void CollectNodes(List<ISyntaxNode> nodes, ISyntaxNode node, NetNodeType nodeType)
        {
            if (node.NodeType == (int)nodeType)
            {
                nodes.Add(node);
            }
            if (node.NodeType == 8 && string.Compare(node.Name, StringTable.Get(211640), true) != 0)
            {
                return;
            }
            if (node.ChildList != null)
            {
                foreach (ISyntaxNode item in (IEnumerable)node.ChildList)
                {
                    CollectNodes(nodes, item, nodeType);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string Indent(int level)
        {
            return "".PadLeft(level * EditorOptions.TabSize, ' ');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetTypeMembers(Type type)
        {
            string text = "";
            foreach (ParameterInfo item in type.GetMethod(StringTable.Get(211668)).GetParameters())
            {
                text += item.ParameterType.Name + StringTable.Get(4464);
            }
            (Report.Designer.GetMainDesigner().Plugins.Find(StringTable.Get(211684)) as ReportPlugin).CommitChanges();
            List<string> lines = new List<string>();
            List<ISyntaxNode> lstComment = new List<ISyntaxNode>();
            CollectNodes(lstComment, ((SyntaxParser)syntaxParser).SyntaxTree.Root, (NetNodeType)17);
            foreach (ISyntaxNode note in lstComment)
            {
                string texDecl = Editor.Lines[note.Position.Y].Trim();
                EmitCompletion(text, texDecl, lines);
            }
            return lines;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected abstract void EmitCompletion(string code, string texDecl, List<string> DeclLines);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCaretPosition(int line, int column)
        {
            ((Control)Editor).Focus();
            Editor.Position = new Point(column - 1, line - 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterReferences()
        {
            NetSyntaxParser net = SyntaxParser();
            string[] referencedAssemblies = Report.ReferencedAssemblies;
            foreach (string item in referencedAssemblies)
            {
                try
                {
                    net.RegisterAssembly(item.Replace(StringTable.Get(175154), "").Replace(StringTable.Get(175166), ""));
                }
                catch
                {
                    try
                    {
                        string text = item;
                        if (!Path.IsPathRooted(text))
                        {
                            text = Config.ApplicationFolder + item;
                        }
                        net.RegisterAssembly(text);
                    }
                    catch
                    {
                    }
                }
            }
            net.RegisterAssembly(GetType().Assembly);

            foreach (Base obj in Report.AllObjects)
            {
                net.RegisterObject(obj.Name, obj);
            }
            net.RegisterObject(StringTable.Get(46974), Report);
            net.RegisterObject(StringTable.Get(210818), new ReportEngine(Report));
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string ExtractScriptProperties(Hashtable properties)
        {
            using (Report report = new Report())
            {
                report.LoadFromString(Report.SaveToString());
                report.ScriptText = GetScriptText();
                List<Base> list = new List<Base>();
                foreach (Base item2 in report.AllObjects)
                {
                    list.Add(item2);
                }
                list.Add(report);
                foreach (Base item3 in list)
                {
                    foreach (PropertyInfo property in item3.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    {
                        if (property.PropertyType == typeof(string) && property.Name.EndsWith(StringTable.Get(46494)))
                        {
                            string text = (string)property.GetValue(item3, null);
                            if (!string.IsNullOrEmpty(text))
                            {
                                string text2 = item3.Name + StringTable.Get(6184);
                                if (item3 is Report)
                                {
                                    text2 = "";
                                }
                                string key = text2 + property.Name.Replace(StringTable.Get(46494), "");
                                properties.Add(key, text);
                                property.SetValue(item3, "", null);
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
