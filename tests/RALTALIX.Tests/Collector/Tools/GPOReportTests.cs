using System.Linq;
using System.Xml.Linq;
using TorvaTra.RALTALIX.GPO;
using TorvaTra.RALTALIX.Outputs;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector.Tools
{
    [Collection(StandInCollection.Name)]
    public class GPOReportTests
    {
        /// <summary>
        /// A title table, a summary section with an info table, and a settings section with a bold
        /// line and an info3 table whose cell holds a subtable. A hidden div is also included.
        /// </summary>
        private const string Report =
            "<html><head><style>p{}</style></head><body>" +
            "<table class=\"title\"><tr><td colspan=\"2\" class=\"gponame\">Default Domain Policy</td></tr>" +
            "<tr><td id=\"dtstamp\">Data collected on: 2024/05/01 9:30:00</td></tr></table>" +
            "<div class=\"filler\"></div>" +
            "<div class=\"gposummary\"><div><span class=\"sectionTitle\">Details</span></div>" +
            "<div class=\"container\"><table class=\"info\"><tr><th>Domain</th><td>example.local</td></tr>" +
            "<tr><th>Owner</th><td><b>EXAMPLE\\Domain Admins</b></td></tr></table></div></div>" +
            "<div><div><span class=\"sectionTitle\">Computer Configuration (Enabled)</span></div>" +
            "<div class=\"container\"><b>Account Policies/Password Policy</b>" +
            "<table class=\"info3\"><thead><tr><th>Policy</th><th>Setting</th></tr></thead>" +
            "<tbody><tr><td>Minimum password length</td><td><table class=\"subtable\"><tr><td>7 characters</td></tr></table></td></tr></tbody></table>" +
            "<div style=\"display:none;\"><table><tr><td>hidden</td></tr></table></div></div></div>" +
            "</body></html>";

        /// <summary>
        /// Get-GPOReport (stand-in module on PSModulePath) into GPOReport_* records: title
        /// table and hidden parts left out, sections numbered, a table in a cell becomes a sub table
        /// of the same content.
        /// </summary>
        [Fact]
        public void ParsesReportIntoContentsTablesRowsAndCells()
        {
            StandIns.Save("RALTALIX_STUB_GPOREPORT", Report);
            // A collector run before this one leaves its closed runspace and its module lookups behind.
            PSCommandUtil.PSRunspace = null;
            PSCommandUtil.InstalledModules.Clear();
            var xml = new OutputXml();
            // The parsed records are written under Configuration/GPO, then read back from the
            // document's XML.
            xml.SetNodeDirectXml("Configuration/GPO", PSGPOReportGPO.GetData("Get-GPOReport -All -ReportType Html"));
            var gpo = XElement.Parse(xml.OutputXmlDoc.OuterXml).Element("GPO").Element("GPOReport_GPO_Data");

            Assert.Equal("Default Domain Policy", (string)gpo.Element("GpoName"));
            Assert.Equal("Data collected on: 2024/05/01 9:30:00", (string)gpo.Element("DtStamp"));
            var contents = gpo.Element("Contents").Elements("GPOReport_Content_Data").ToList();
            Assert.Equal(new[] { "0_1:Section:Details", "0_1_0:Table:", "0_2:Section:Computer Configuration (Enabled)",
                                 "0_2_0:TextLineBold:Account Policies/Password Policy", "0_2_1:Table:" },
                         contents.Select(c => $"{c.Element("ContentId").Value}:{c.Element("ContentType").Value}:{c.Element("Value").Value}"));

            // A th beside a td is not kept; a bold-only cell is Bold.
            var owner = contents[1].Element("GPOReport_Tables_Data").Elements("GPOReport_Rows_Data").Last().Element("GPOReport_Cells_Data");
            Assert.Equal("EXAMPLE\\Domain Admins|Bold", owner.Element("Value").Value + "|" + owner.Element("Font").Value);

            var tables = contents[4].Elements("GPOReport_Tables_Data").ToList();
            // The nested table gets the next TableId within the same content and keeps its own
            // class.
            Assert.Equal(new[] { "0:info3", "1:subtable" }, tables.Select(t => t.Element("TableId").Value + ":" + t.Element("TableClass").Value));
            var rows = tables[0].Elements("GPOReport_Rows_Data").ToList();
            // The thead row is marked as a header and the body row is not.
            Assert.Equal(new[] { "True", "False" }, rows.Select(r => r.Element("IsHeader").Value));
            var setting = rows[1].Elements("GPOReport_Cells_Data").Last();
            // The cell that held the nested table points to it by its TableId.
            Assert.Equal("1", setting.Element("SubTableId").Value);
            Assert.Equal("7 characters", tables[1].Descendants("Value").Single().Value);
            // Content inside a display:none div leaves no trace in the output.
            Assert.DoesNotContain("hidden", gpo.ToString());
        }

        [Fact]
        public void TagsSplitByLineBreaksAndBoldAroundBreaksParseApart()
        {
            // Renders an element as name, optional .class and =value, then its children in
            // parentheses, recursively.
            string Shape(HtmlElement e) => e.Name + (e.Class == null ? "" : "." + e.Class) + (e.Value == null ? "" : "=" + e.Value)
                + "(" + string.Join(",", e.GetShallowChildElements().Select(Shape)) + ")";

            // A line break sits inside the table tag between its name and its class attribute, and
            // a br sits inside the first b.
            var html = new HtmlElement("<div><table\nclass=\"info\"><tr><td>x</td></tr></table><b>a<br/>b</b><b>c</b></div>", 0);

            // The br splits the first b into two text children, a and b.
            Assert.Equal("div(table.info(tr(td(text=x()))),b(text=a(),text=b()),b(text=c()))", Shape(html));
        }
    }
}
