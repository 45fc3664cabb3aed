using System.Linq;
using System.Xml.Linq;
using DevExpress.Utils.Design;
using Xunit;

namespace Enterprise.Tests
{
    public class XElementExtensionsTests
    {
        [Fact]
        public void GetAndEnsureFollowTheDocumentsDefaultNamespace()
        {
            XNamespace ns = "http://schemas.microsoft.com/developer/msbuild/2003";
            XDocument doc = XDocument.Parse("<Project xmlns='" + ns + "'><ItemGroup><Reference Include='DevExpress.Data' /></ItemGroup></Project>");
            XElement root = doc.Root;

            // the Reference is found without naming the document's namespace
            Assert.Single(root.GetElement("ItemGroup").GetElements("Reference"));

            XElement settings = root.EnsureElement("PropertyGroup");
            // a new element takes the document's default namespace, not the empty one
            Assert.Equal(ns + "PropertyGroup", settings.Name);
            // a second call returns the existing element, with no duplicate
            Assert.Same(settings, root.EnsureElement("PropertyGroup"));
            Assert.Single(root.GetElements("PropertyGroup"));
            XElement import = root.EnsureElementFirst("Import");
            // the new element goes in ahead of all others
            Assert.Same(import, root.Elements().First());
        }
    }
}
