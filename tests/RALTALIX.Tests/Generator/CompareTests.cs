/*
 * Runs Compare.Exec on two small XML files and reads the marks it writes. An unchanged element
 * gets no "compare" attribute, and a changed one gets "changed" with its old text in "base".
 * Elements found only in the current file or only in the base file get "added" or "removed". Given
 * one file alone, the output equals that file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using TorvaTra.XmlCompareLib;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Generator
{
    public class CompareTests
    {
        [Fact]
        public void Exec_MarksAddedRemovedAndChangedElements()
        {
            var dir = DecompressTests.NewDir();
            var basePath = Path.Combine(dir, "base.xml");
            var currentPath = Path.Combine(dir, "current.xml");
            var outPath = Path.Combine(dir, "compare.xml");
            // Name stays the same, Ver changes from 1 to 2, Old appears only in the base file and
            // New only in the current one.
            File.WriteAllText(basePath, "<Configuration><OS><Name>srv1</Name><Ver>1</Ver><Old>x</Old></OS></Configuration>");
            File.WriteAllText(currentPath, "<Configuration><OS><Name>srv1</Name><Ver>2</Ver><New>y</New></OS></Configuration>");

            using (var compare = new Compare())
            {
                // The first path is the base and the second the current file; this order decides
                // "added" against "removed".
                compare.Exec(new List<string> { basePath, currentPath }, outPath, CancellationToken.None);
            }

            var os = XDocument.Load(outPath).Root.Element("OS");
            Assert.Null(os.Element("Name").Attribute("compare"));
            Assert.Equal("changed", (string)os.Element("Ver").Attribute("compare"));
            Assert.Equal("1", (string)os.Element("Ver").Attribute("base"));
            Assert.Equal("added", (string)os.Element("New").Attribute("compare"));
            Assert.Equal("removed", (string)os.Element("Old").Attribute("compare"));
            // A removed element keeps its base text in the output.
            Assert.Equal("x", os.Element("Old").Value);

            using (var compare = new Compare())
            {
                // With one input there is nothing to compare against, and DeepEquals shows the
                // output is that file with no compare attributes added.
                compare.Exec(new List<string> { currentPath }, outPath, CancellationToken.None);
            }
            Assert.True(XNode.DeepEquals(XDocument.Load(currentPath), XDocument.Load(outPath)));
            Directory.Delete(dir, true);
        }
    }
}
