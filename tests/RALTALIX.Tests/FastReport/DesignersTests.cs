/*
 * Drives three FastReport designers against a Report whose data comes from an inline XML DataSet,
 * then inspects the objects each one adds to a DataBand. ADCustomDesigner turns hourly replication
 * counts into a 25-column schedule grid. GPOReportCustomDesigner splits a GPO table into separate
 * tables around its framed sub-table. ContentsCustomDesigner reads a JSON contents parameter and
 * stacks numbered text lines. Each test builds data, binds a band to a data source, calls the
 * designer, and checks cell texts, borders and positions.
 */
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using FastReport;
using FastReport.Table;
using FastReport.Utils;
using TorvaTra.RALTALIX.FRDesignConfig;
using TorvaTra.RALTALIX.FRDesignerEx;
using TorvaTra.RALTALIX.FRDesignerEx.GPOReport;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.FastReport
{
    /// <summary>
    /// The designers on a stand-in report that holds the data sources each one reads, as a
    /// design's report script would call them.
    /// </summary>
    public class DesignersTests
    {
        /// <summary>
        /// DataSet.ReadXml infers one table per repeated element and related tables for nested
        /// ones, so RegisterData makes "Site", "SiteLink" and "GPO" available by name to
        /// GetDataSource.
        /// </summary>
        private static Report ReportWith(string xml)
        {
            var data = new DataSet();
            data.ReadXml(new StringReader(xml));
            var report = new Report();
            report.RegisterData(data);
            return report;
        }

        /// <summary>
        /// Every style starts with all border lines, so any line a designer drops from a sub-table
        /// cell shows up in the Border.Lines checks.
        /// </summary>
        private static Style Grid(string name) => new Style { Name = name, Border = new Border { Lines = BorderLines.All } };

        private static string[] Texts(TableRow row) => row.ChildObjects.Cast<TableCell>().Select(c => c.Text).ToArray();

        [Fact]
        public void ADScheduleGridHasAnHourHeaderAndOneRowPerDayWithMarksByHour()
        {
            // Each schedule holds three entries for Monday: hour 10 with 2 times, hour 2 with 4,
            // and hour 24, which lies past columns 0 to 23; the prefix follows the table names the
            // site and site-link designers read.
            string hours(string prefix) =>
                $"<{prefix}_Data><DayOfTheWeek>Monday</DayOfTheWeek><{prefix}_Hours>"
                + $"<{prefix}_Hours_Data><Hour>10</Hour><Times>2</Times></{prefix}_Hours_Data>"
                + $"<{prefix}_Hours_Data><Hour>2</Hour><Times>4</Times></{prefix}_Hours_Data>"
                + $"<{prefix}_Hours_Data><Hour>24</Hour><Times>4</Times></{prefix}_Hours_Data>"
                + $"</{prefix}_Hours></{prefix}_Data>";
            var report = ReportWith("<Configuration><Site><Name>S1</Name>" + hours("AD_Site_ReplicationSchedule")
                + "</Site><SiteLink><Name>L1</Name>" + hours("AD_SiteLink_ReplicationSchedule") + "</SiteLink></Configuration>");
            var designer = new ADCustomDesigner(report);

            var siteBand = new DataBand { DataSource = report.GetDataSource("Site") };
            designer.SetSiteReplicationSchedule(siteBand, 0, 0, Grid("h"), Grid("d"), Grid("v"));
            var table = Assert.IsType<TableObject>(Assert.Single(siteBand.ChildObjects));
            Assert.Equal(25, table.ColumnCount);
            Assert.Equal(2, table.Rows.Count);
            // The header row is a blank corner cell followed by hours 0 to 23, which gives 25
            // columns; row 1 is Monday, the only day in the data.
            Assert.Equal(new[] { "" }.Concat(Enumerable.Range(0, 24).Select(i => i.ToString())), Texts(table.Rows[0]));
            var day = Texts(table.Rows[1]);
            // Index 1 of the culture's abbreviated day names is Monday, because that array starts
            // at Sunday.
            Assert.Equal(CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[1], day[0]);
            // Three levels of marks from the bottom line up; hour 24 is out of the grid.
            Assert.Equal("■\r\n■\r\n■", day[3]);
            // The column is the hour plus one, since column 0 holds the day name: hour 10 with 2
            // times lands in column 11 as two marks under an empty top line, and the empty column
            // 12 shows nothing spills into the next hour.
            Assert.Equal("\r\n■\r\n■", day[11]);
            Assert.Equal("", day[12]);

            var linkBand = new DataBand { DataSource = report.GetDataSource("SiteLink") };
            designer.SetSiteLinkReplicationSchedule(linkBand, 0, 0, Grid("h"), Grid("d"), Grid("v"));
            var linkDay = Texts(((TableObject)linkBand.ChildObjects[0]).Rows[1]);
            // For the same counts, the site-link grid shows a single mark per busy hour rather
            // than stacked levels.
            Assert.Equal(new[] { "■", "■", "" }, new[] { linkDay[3], linkDay[11], linkDay[12] });
        }

        [Fact]
        public void GPOTableIsSplitAroundItsFramedSubTable()
        {
            // Each cell carries its own Index, so row 2 lists cell 1 before cell 0 to check that
            // cells are placed by Index rather than by document order; a non-empty SubTableId
            // links the cell to the table with that TableId.
            string cell(int index, string value, string font = "regular", string sub = "") =>
                $"<GPOReport_Cells_Data><Index>{index}</Index><ColSpan>1</ColSpan><RowSpan>1</RowSpan><Value>{value}</Value>"
                + $"<Font>{font}</Font><SubTableId>{sub}</SubTableId></GPOReport_Cells_Data>";
            var report = ReportWith("<Configuration><GPO><Name>Default Domain Policy</Name>"
                + "<GPOReport_Tables_Data><TableId>0</TableId><TableClass>info</TableClass>"
                + "<GPOReport_Rows_Data><Index>0</Index><IsHeader>true</IsHeader>" + cell(0, "Policy", "bold") + cell(1, "Setting", "bold") + "</GPOReport_Rows_Data>"
                + "<GPOReport_Rows_Data><Index>1</Index><IsHeader>false</IsHeader>" + cell(0, "Audit logon") + cell(1, "", sub: "1") + "</GPOReport_Rows_Data>"
                + "<GPOReport_Rows_Data><Index>2</Index><IsHeader>false</IsHeader>" + cell(1, "Enabled") + cell(0, "Audit account") + "</GPOReport_Rows_Data>"
                + "</GPOReport_Tables_Data>"
                + "<GPOReport_Tables_Data><TableId>1</TableId><TableClass>subtable_frame</TableClass>"
                + "<GPOReport_Rows_Data><Index>0</Index><IsHeader>false</IsHeader>" + cell(0, "Success") + cell(1, "Failure") + "</GPOReport_Rows_Data>"
                + "</GPOReport_Tables_Data></GPO></Configuration>");
            // Width and Indent in centimetres give the designer the room for the table and the
            // offset it shifts the sub-table by.
            var band = new DataBand { DataSource = report.GetDataSource("GPO"), Width = 18 * Units.Centimeters, Indent = 0.5f * Units.Centimeters };
            var designer = new GPOReportCustomDesigner(report)
            {
                TableHeaderStyle = Grid("header"),
                TableValueStyle = Grid("value"),
                SubTableHeaderStyle = Grid("subHeader"),
                SubTableValueStyle = Grid("subValue"),
            };

            designer.SetGPOReportTable(band, 0, 0);

            // The rows before the sub-table cell, the sub-table with its gap, then the rest.
            var tables = band.ChildObjects.OfType<TableObject>().ToList();
            Assert.Equal(3, tables.Count);
            // Child 2 is a ContainerObject and not a table, so the band holds more than the three
            // tables.
            Assert.IsType<ContainerObject>(band.ChildObjects[2]);
            Assert.Equal(new[] { "Policy", "Setting" }, Texts(tables[0].Rows[0]));
            Assert.Equal("Bold", ((TableCell)tables[0].Rows[0].ChildObjects[0]).Font.Style.ToString());
            // The cell pointing at the sub-table is dropped, and the cell before it spans both
            // columns, so row 1 still fills the table width.
            var padded = Assert.IsType<TableCell>(Assert.Single(tables[0].Rows[1].ChildObjects));
            Assert.Equal(("Audit logon", 2), (padded.Text, padded.ColSpan));
            Assert.Equal(new[] { "Audit account", "Enabled" }, Texts(tables[2].Rows[0]));
            // Each table starts at or below the end of the one before, so the pieces stack in
            // order down the band.
            Assert.True(tables[1].Top >= tables[0].Top + tables[0].Height && tables[2].Top > tables[1].Top);

            // The framed sub-table is indented one level and keeps only its outer lines.
            var sub = tables[1];
            Assert.Equal(band.Indent, sub.Left);
            Assert.Equal(new[] { "Success", "Failure" }, Texts(sub.Rows[0]));
            var lines = sub.Rows[0].ChildObjects.Cast<TableCell>().Select(c => c.Border.Lines).ToArray();
            Assert.Equal(BorderLines.Left | BorderLines.Top | BorderLines.Bottom, lines[0]);
            Assert.Equal(BorderLines.Right | BorderLines.Top | BorderLines.Bottom, lines[1]);
        }

        [Fact]
        public void ContentsFromTheReportParameterAreNumberedIndentedAndStacked()
        {
            var report = new Report();
            // The contents arrive as UTF-8 JSON bytes in the parameter named by
            // FRParameterKey.ContentsPageConfig; ReadContentsConfig runs first, and CreateContents
            // and CreateRegisteredTrademark then add to the band in call order.
            report.SetParameterValue(FRParameterKey.ContentsPageConfig.ToString(), Encoding.UTF8.GetBytes(
                "{\"Contents\":[{\"ChapterNumber\":1,\"Title\":\"Overview\",\"Description\":[\"About this report\"],"
                + "\"Children\":[{\"ChapterNumber\":1,\"Title\":\"Scope\"}]},{\"ChapterNumber\":2,\"Title\":\"Settings\"}],"
                + "\"RegisteredTrademark\":{\"Title\":\"Trademarks\",\"Description\":[\"\u3000Windows is a trademark\"]}}"));
            var band = new DataBand { Width = 18 * Units.Centimeters };
            var designer = new ContentsCustomDesigner(report);

            designer.ReadContentsConfig();
            designer.CreateContents(band);
            designer.CreateRegisteredTrademark(band);

            var texts = band.ChildObjects.Cast<TextObject>().ToList();
            // Numbering nests: child chapter 1 of chapter 1 becomes "1.1.", while top-level
            // chapters get "1." and "2.".
            Assert.Equal(new[] { "1. Overview", "About this report", "1.1. Scope", "2. Settings", "Trademarks", "Windows is a trademark" },
                texts.Select(t => t.Text));
            float indent = designer.Indent;
            // Chapter titles and the trademark title sit at the left edge, while descriptions and
            // child chapters sit one Indent in; the trademark line, whose text began with an
            // ideographic space, loses that space and moves two MinIndent further in.
            Assert.Equal(new[] { 0, indent, indent, 0, 0, indent + 2 * CustomDesigner.MinIndent }, texts.Select(t => t.Left));
            // Each line is paired with the next to show that no text overlaps the one above it.
            Assert.True(texts.Zip(texts.Skip(1), (a, b) => b.Top >= a.Top + a.Height).All(o => o));
        }
    }
}
