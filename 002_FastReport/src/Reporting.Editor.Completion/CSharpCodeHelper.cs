using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using FastReport;
using FastReport.Data;
using FastReport.Editor.Syntax.Parsers;
using Microsoft.CSharp;

namespace Reporting.Editor.Completion
{
    /// <summary>
    /// Writes and reads the C# report script for the designer.
    /// </summary>
    internal class CSharpCodeHelper : CodeCompletionBase
    {
        private static readonly Regex declaration = new Regex(@"(\w+)\s*\(([^)]*)\)");
        private CSharpCodeProvider provider = new CSharpCodeProvider();

        /// <inheritdoc/>
        protected override NetSyntaxParser CreateSyntaxParser()
        {
            NetSyntaxParser parser = new NetSyntaxParser();
            parser.Source = Editor;
            return parser;
        }

        /// <summary>
        /// Adds the method declared on the line to the list if its parameter types are the given ones ("Object,EventArgs,").
        /// </summary>
        protected override void EmitCompletion(string code, string texDecl, List<string> DeclLines)
        {
            Match m = declaration.Match(texDecl);
            if (!m.Success)
                return;
            string types = "";
            foreach (string param in m.Groups[2].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string type = param.Trim().Split(' ')[0];
                Type t = Type.GetType("System." + type, false, true);
                foreach (Type alias in new Type[] { typeof(object), typeof(string), typeof(int), typeof(bool), typeof(double), typeof(decimal) })
                    if (provider.GetTypeOutput(new CodeTypeReference(alias)) == type)
                        t = alias;
                types += (t != null ? t.Name : type.Substring(type.LastIndexOf('.') + 1)) + ",";
            }
            if (types == code)
                DeclLines.Add(m.Groups[1].Value);
        }

        /// <inheritdoc/>
        protected override string GetTypeName(Type type)
        {
            return provider.GetTypeOutput(new CodeTypeReference(type));
        }

        /// <inheritdoc/>
        public override bool HasMember(Type type, string name)
        {
            return type.GetMember(name).Length > 0;
        }

        /// <inheritdoc/>
        public override void AddUsing(string name)
        {
            string line = "using " + name + ";";
            if (!Report.ScriptText.Contains(line))
                Report.ScriptText = line + "\r\n" + Report.ScriptText;
        }

        /// <inheritdoc/>
        public override string GetScriptText()
        {
            return Report.ScriptText;
        }

        /// <inheritdoc/>
        public override CodeDomProvider CreateCodeProvider()
        {
            return new CSharpCodeProvider();
        }

        /// <inheritdoc/>
        public override int FindLineNumber(string name)
        {
            string[] lines = GetScriptText().Split('\n');
            Regex decl = new Regex(@"\b" + Regex.Escape(name) + @"\s*\(");
            for (int i = 0; i < lines.Length; i++)
                if (decl.IsMatch(lines[i]) && !lines[i].TrimEnd().EndsWith(";"))
                    return i + 1;
            return -1;
        }

        /// <inheritdoc/>
        public override string GetParameterType(Type type, string name)
        {
            foreach (ParameterInfo p in type.GetMethod("Invoke").GetParameters())
                if (p.Name == name)
                    return GetTypeName(p.ParameterType);
            return "";
        }

        /// <inheritdoc/>
        public override string GetHeader()
        {
            return GetUsings() + "\r\nnamespace FastReport\r\n{\r\n  public class ReportScript\r\n  {\r\n";
        }

        /// <inheritdoc/>
        public override string GetDeclaration(string type, string name)
        {
            return type + " " + name + ";";
        }

        /// <inheritdoc/>
        public override string GetFooter()
        {
            return "  }\r\n}\r\n";
        }

        /// <inheritdoc/>
        public override string GetFieldAccess(string name, Type type)
        {
            return GetEscapedName(name);
        }

        /// <inheritdoc/>
        public override string GetDataParameterType(Parameter parameter)
        {
            return GetTypeName(parameter.DataType);
        }

        /// <inheritdoc/>
        public override string GetDataParameterValue(Parameter parameter)
        {
            return GetCastExpression("Report.GetParameterValue(\"" + parameter.FullName + "\")", GetDataParameterType(parameter));
        }

        /// <inheritdoc/>
        public override string GetEscapedName(string name)
        {
            return provider.CreateEscapedIdentifier(name);
        }

        /// <inheritdoc/>
        public override string GetUsings()
        {
            return "using System;\r\nusing System.Collections;\r\nusing System.Collections.Generic;\r\nusing System.Drawing;\r\n" +
                "using System.Windows.Forms;\r\nusing System.Data;\r\nusing FastReport;\r\nusing FastReport.Data;\r\n" +
                "using FastReport.Dialog;\r\nusing FastReport.Barcode;\r\nusing FastReport.Table;\r\nusing FastReport.Utils;\r\n";
        }

        /// <inheritdoc/>
        public override string GetCastExpression(string expression, string type)
        {
            return "((" + type + ")" + expression + ")";
        }

        /// <inheritdoc/>
        public override string GetMethodSignature(MethodInfo method, bool full)
        {
            string result = method.Name + "(";
            foreach (ParameterInfo p in method.GetParameters())
            {
                if (p.Name == "report")
                    continue;
                if (!result.EndsWith("("))
                    result += ", ";
                result += full ? GetTypeName(p.ParameterType) + " " + p.Name : p.Name;
            }
            result += ")";
            return full ? GetTypeName(method.ReturnType) + " " + result : result;
        }

        /// <inheritdoc/>
        public override string GetMethodCall(MethodInfo method)
        {
            return GetTypeName(method.DeclaringType) + "." + method.Name;
        }

        /// <inheritdoc/>
        public override string GetPropertyAccess(PropertyInfo property, bool full)
        {
            return full ? GetTypeName(property.DeclaringType) + "." + property.Name : property.Name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSharpCodeHelper"/> class.
        /// </summary>
        public CSharpCodeHelper(Report report) : base(report)
        {
        }
    }
}
