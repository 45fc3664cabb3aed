using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using FastReport.Export;
using FastReport.Export.OoXML;

namespace OoXmlPackage
{
    /// <summary>
    /// A part of an Open Packaging (zip) document: its path, relationship type and content type,
    /// and the parts it refers to, written to its own relationships part.
    /// </summary>
    public abstract class PackagePart
    {
        /// <summary>
        /// Parts this part refers to, in the order added. The .rels entries are written in this
        /// order.
        /// </summary>
        private List<PackagePart> relations = new List<PackagePart>();

        /// <summary>
        /// Gets the relationship id given to the part by the part that refers to it.
        /// </summary>
        public string rId { get; private set; } = "";

        /// <summary>
        /// Gets the part's path in the package.
        /// </summary>
        public abstract string FileName { get; }

        /// <summary>
        /// Returns the type of the relationship that refers to the part.
        /// </summary>
        public abstract string RelationType();

        /// <summary>
        /// Returns the part's content type.
        /// </summary>
        public abstract string ContentType();

        /// <summary>
        /// Returns the text as an attribute value: escaped for XML, in double quotes, and a space after.
        /// </summary>
        public static string Quoted(string value)
        {
            // The trailing space lets attributes be concatenated directly.
            return "\"" + EscapeXml(value) + "\" ";
        }

        /// <summary>
        /// Returns the number as an attribute value: in double quotes and a space after.
        /// </summary>
        public static string Quoted(long value)
        {
            // Invariant culture keeps locale digits and group separators out of the XML.
            return "\"" + value.ToString(CultureInfo.InvariantCulture) + "\" ";
        }

        /// <summary>
        /// Returns the number rounded to a whole one as an attribute value: in double quotes and a space after.
        /// </summary>
        public static string QuotedRound(float value)
        {
            // Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
            return Quoted((long)Math.Round(value));
        }

        /// <summary>
        /// Returns the number in double quotes, with a point and at most two decimals.
        /// </summary>
        public static string QuotedFloat(float value)
        {
            // Unlike Quoted, no space follows the closing quote.
            return "\"" + ExportUtils.FloatToString(value) + "\"";
        }

        /// <summary>
        /// Escapes the characters XML reserves.
        /// </summary>
        public static string EscapeXml(string value)
        {
            // & is replaced first so the entities added after it are not escaped again. null
            // becomes an empty string.
            return (value ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        /// <summary>
        /// Refers to the part with the given relationship number.
        /// </summary>
        public void AddRelation(int id, PackagePart part)
        {
            // The id is stored on the referred part itself. If a part is added to two parents, it
            // keeps the id from the last call.
            part.rId = "rId" + id.ToString();
            relations.Add(part);
        }

        /// <summary>
        /// Refers to the part unless a part of the same path is referred to already; returns whether it was added.
        /// </summary>
        public bool IsResourceAdded(int id, PackagePart part)
        {
            // Parts are matched by path. On a match the new part takes the existing id, and the
            // passed id goes unused.
            PackagePart found = relations.Find(r => r.FileName == part.FileName);
            if (found != null)
            {
                part.rId = found.rId;
                return false;
            }
            AddRelation(id, part);
            return true;
        }

        /// <summary>
        /// Writes the part's relationships part (dir/_rels/name.rels) when it refers to any part.
        /// </summary>
        public void CreateRelationForPage(OOExportBase export)
        {
            // A part that refers to nothing gets no .rels part.
            if (relations.Count == 0)
                return;
            string path = ExportUtils.NormalizeZipPath(FileName);
            // A path of word/document.xml gives word/_rels/document.xml.rels. A part at the root
            // gives _rels/name.rels.
            string dir = Path.GetDirectoryName(path).Replace('\\', '/');
            string relsPath = (dir == "" ? "" : dir + "/") + "_rels/" + Path.GetFileName(path) + ".rels";
            MemoryStream stream = new MemoryStream();
            ExportUtils.WriteLine(stream, "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
            ExportUtils.WriteLine(stream, "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");
            foreach (PackagePart part in relations)
            {
                // External targets (XmlString) are written as given, unescaped, and marked
                // External. Package parts get an absolute path starting with "/".
                bool external = part is XmlString;
                string target = external ? "\"" + part.FileName + "\"" : Quoted("/" + ExportUtils.NormalizeZipPath(part.FileName));
                ExportUtils.WriteLine(stream, "<Relationship Id=" + Quoted(part.rId) + " Type=" + Quoted(part.RelationType()) +
                    " Target=" + target + (external ? " TargetMode=\"External\"" : "") + "/>");
            }
            ExportUtils.WriteLine(stream, "</Relationships>");
            // Rewound so the archive reads from the start.
            stream.Position = 0;
            export.GetZipArchive().AddStream(relsPath, stream);
        }
    }
}
