/*
 * Loads an XML file into an XDocument, wrapping any load failure in an XmlException that carries
 * the cause. It also turns a document back into text through a memory stream.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace DevExpress.Utils.Design {
	internal static class XDocumentHelper {
		public static XDocument Load(string path) {
			XDocument doc = null;
			try {
				var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
				using(var reader = XmlReader.Create(path, settings)) {
					doc = XDocument.Load(reader);
				}
			} catch(System.Exception e) {
				throw new XmlException("Can't load xml", e);
			}
			return doc;
		}
		public static string ReadXml(XDocument xDocument) {
			var stream = new MemoryStream();
			var sr = new StreamReader(stream);
			try {
				xDocument.Save(stream);
				// Rewinding is required, or the reader would start at the end of the stream and
				// return an empty string.
				stream.Seek(0, SeekOrigin.Begin);
				return sr.ReadToEnd();
			} finally {
				sr.Dispose();
				stream.Dispose();
			}
		}
	}
}
