using System.IO;
using System.Xml;
using TorvaTra.RALTALIX.CustomExtensions;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector.ComputerManagement
{
    /// <summary>
    /// A task definition reloaded without namespaces, as ScheduleService.GetCustomTaskXml reloads it.
    /// </summary>
    public class ScheduledTaskXmlTests
    {
        [Fact]
        public void TaskXmlWithTaskNamespace_ImportsWithoutTheDeclaration()
        {
            // The UTF-16 declaration does no harm here: a reader over a TextReader ignores the
            // encoding attribute.
            const string taskXml = "<?xml version=\"1.0\" encoding=\"UTF-16\"?>"
                + "<Task version=\"1.2\" xmlns=\"http://schemas.microsoft.com/windows/2004/02/mit/task\">"
                + "<Triggers><BootTrigger><Enabled>true</Enabled></BootTrigger></Triggers>"
                + "<Actions Context=\"Author\"><Exec><Command>a.exe</Command></Exec></Actions></Task>";
            var doc = new XmlDocument();
            // IgnoreNamespace drops the task namespace while the document loads, so the imported
            // elements carry no xmlns.
            using (var reader = new XmlReaderEx(XmlReader.Create(new StringReader(taskXml))) { IgnoreNamespace = true })
            {
                doc.Load(reader);
            }

            var item = new RegDataDictionary();
            item.AddXmlRoot("ScheduledTask");
            item.ImportNode(doc.DocumentElement);

            // The expected output has no xmlns on Task and no XML declaration, while the version
            // and Context attributes are kept.
            Assert.Equal(
                "<ScheduledTask><Task version=\"1.2\"><Triggers><BootTrigger><Enabled>true</Enabled></BootTrigger></Triggers>"
                + "<Actions Context=\"Author\"><Exec><Command>a.exe</Command></Exec></Actions></Task></ScheduledTask>",
                item.GetXmlString());
        }
    }
}
