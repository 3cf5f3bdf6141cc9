/*
 * Runs three report designers outside a report script and prints what each placed on a data band.
 * Sample XML becomes a DataSet registered on one Report, so the bands can find the Site and GPO
 * tables by name. The contents designer instead reads a JSON config put into a report parameter.
 * After each designer runs, Print walks the band's child objects and writes their positions in
 * centimetres and their text.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using FastReport;
using FastReport.Table;
using FastReport.Utils;
using TorvaTra.RALTALIX.FRDesignConfig;
using TorvaTra.RALTALIX.FRDesignerEx;
using TorvaTra.RALTALIX.FRDesignerEx.GPOReport;

namespace TorvaTra.RALTALIX.Examples
{
    /// <summary>
    /// 007 FRDesignerEx: the designers are called from the report scripts inside designs, which
    /// the FastReport stand-in does not run. This example plays that host: it registers the data
    /// sources each designer reads on a stand-in report, calls ADCustomDesigner,
    /// GPOReportCustomDesigner and ContentsCustomDesigner on data bands, and prints the objects
    /// they placed.
    /// </summary>
    internal static class FastReportDesignersExample
    {
        /// <summary>
        /// Nested elements become related tables when the DataSet infers its schema: each Site row
        /// owns schedule days, each day owns hour entries, and each GPO owns tables of rows of
        /// cells. The empty second cell of GPO table 0, row 1, points by SubTableId to table 1.
        /// </summary>
        private const string Data = @"<Configuration>
  <Site>
    <Name>Default-First-Site-Name</Name>
    <AD_Site_ReplicationSchedule_Data>
      <DayOfTheWeek>Monday</DayOfTheWeek>
      <AD_Site_ReplicationSchedule_Hours>
        <AD_Site_ReplicationSchedule_Hours_Data><Hour>0</Hour><Times>4</Times></AD_Site_ReplicationSchedule_Hours_Data>
        <AD_Site_ReplicationSchedule_Hours_Data><Hour>1</Hour><Times>2</Times></AD_Site_ReplicationSchedule_Hours_Data>
        <AD_Site_ReplicationSchedule_Hours_Data><Hour>2</Hour><Times>1</Times></AD_Site_ReplicationSchedule_Hours_Data>
      </AD_Site_ReplicationSchedule_Hours>
    </AD_Site_ReplicationSchedule_Data>
    <AD_Site_ReplicationSchedule_Data>
      <DayOfTheWeek>Tuesday</DayOfTheWeek>
      <AD_Site_ReplicationSchedule_Hours>
        <AD_Site_ReplicationSchedule_Hours_Data><Hour>3</Hour><Times>4</Times></AD_Site_ReplicationSchedule_Hours_Data>
      </AD_Site_ReplicationSchedule_Hours>
    </AD_Site_ReplicationSchedule_Data>
  </Site>
  <GPO>
    <Name>Default Domain Policy</Name>
    <GPOReport_Tables_Data>
      <TableId>0</TableId><TableClass>info</TableClass>
      <GPOReport_Rows_Data><Index>0</Index><IsHeader>true</IsHeader>
        <GPOReport_Cells_Data><Index>0</Index><ColSpan>1</ColSpan><RowSpan>1</RowSpan><Value>Policy</Value><Font>bold</Font></GPOReport_Cells_Data>
        <GPOReport_Cells_Data><Index>1</Index><ColSpan>1</ColSpan><RowSpan>1</RowSpan><Value>Setting</Value><Font>bold</Font></GPOReport_Cells_Data>
      </GPOReport_Rows_Data>
      <GPOReport_Rows_Data><Index>1</Index><IsHeader>false</IsHeader>
        <GPOReport_Cells_Data><Index>0</Index><ColSpan>1</ColSpan><RowSpan>1</RowSpan><Value>Audit logon events</Value><Font>regular</Font></GPOReport_Cells_Data>
        <GPOReport_Cells_Data><Index>1</Index><ColSpan>1</ColSpan><RowSpan>1</RowSpan><Value></Value><Font>regular</Font><SubTableId>1</SubTableId></GPOReport_Cells_Data>
      </GPOReport_Rows_Data>
    </GPOReport_Tables_Data>
    <GPOReport_Tables_Data>
      <TableId>1</TableId><TableClass>subtable_frame</TableClass>
      <GPOReport_Rows_Data><Index>0</Index><IsHeader>false</IsHeader>
        <GPOReport_Cells_Data><Index>0</Index><ColSpan>1</ColSpan><RowSpan>1</RowSpan><Value>Success</Value><Font>regular</Font></GPOReport_Cells_Data>
        <GPOReport_Cells_Data><Index>1</Index><ColSpan>1</ColSpan><RowSpan>1</RowSpan><Value>Failure</Value><Font>regular</Font></GPOReport_Cells_Data>
      </GPOReport_Rows_Data>
    </GPOReport_Tables_Data>
  </GPO>
</Configuration>";

        /// <summary>
        /// The contents page config a design hands over in its ContentsPageConfig parameter.
        /// </summary>
        private const string Contents = @"{
  ""Contents"": [
    { ""ChapterNumber"": 1, ""Title"": ""Overview"", ""Description"": [ ""Servers and sites covered by this report"" ],
      ""Children"": [ { ""ChapterNumber"": 1, ""Title"": ""Active Directory sites"" }, { ""ChapterNumber"": 2, ""Title"": ""Group policies"" } ] },
    { ""ChapterNumber"": 2, ""Title"": ""Settings"" }
  ],
  ""RegisteredTrademark"": { ""Title"": ""Trademarks"", ""Description"": [ ""Windows and Active Directory are trademarks of their owners."" ] }
}";

        public static void Run()
        {
            using (var report = new Report())
            {
                var data = new DataSet();
                data.ReadXml(new StringReader(Data));
                // Registering the DataSet makes its tables available as data sources for
                // GetDataSource below.
                report.RegisterData(data);
                var grid = new Style { Name = "Grid", Border = new Border { Lines = BorderLines.All } };
                // Report units are not centimetres, so widths and offsets are multiplied by
                // Units.Centimeters here and divided by it again in Print; 18 cm is the band width
                // for all three bands.
                float width = 18 * Units.Centimeters;

                Console.WriteLine("ADCustomDesigner.SetSiteReplicationSchedule (marks per hour, '-' for none):");
                var siteBand = new DataBand { DataSource = report.GetDataSource("Site"), Width = width };
                // The Grid style is passed for each of the three style arguments.
                new ADCustomDesigner(report).SetSiteReplicationSchedule(siteBand, 0, 0, grid, grid, grid);
                Print(siteBand);

                Console.WriteLine("GPOReportCustomDesigner.SetGPOReportTable:");
                var gpoBand = new DataBand { DataSource = report.GetDataSource("GPO"), Width = width, Indent = 0.5f * Units.Centimeters };
                // The object initializer sets all four styles before SetGPOReportTable runs, so
                // the call sees them.
                new GPOReportCustomDesigner(report)
                {
                    TableHeaderStyle = grid,
                    TableValueStyle = grid,
                    SubTableHeaderStyle = grid,
                    SubTableValueStyle = grid,
                }.SetGPOReportTable(gpoBand, 0, 0);
                Print(gpoBand);

                Console.WriteLine("ContentsCustomDesigner.CreateContents and CreateRegisteredTrademark:");
                // The JSON goes in as UTF-8 bytes under the enum member's name; it is set before
                // ReadContentsConfig is called, and both Create calls come after that read.
                report.SetParameterValue(FRParameterKey.ContentsPageConfig.ToString(), Encoding.UTF8.GetBytes(Contents));
                // This band has no data source; the contents and the trademark section are both
                // placed on it.
                var contentsBand = new DataBand { Width = width };
                var contents = new ContentsCustomDesigner(report);
                contents.ReadContentsConfig();
                contents.CreateContents(contentsBand);
                // The designer's own WideLineSpacing is passed back as the spacing argument.
                contents.CreateRegisteredTrademark(contentsBand, contents.WideLineSpacing);
                Print(contentsBand);
            }
        }

        /// <summary>
        /// One line for each text object and each table row, with its position in centimetres.
        /// </summary>
        private static void Print(BandBase band)
        {
            // Turns report units back into centimetres with two decimals: a Left of 2 *
            // Units.Centimeters prints as 2.00.
            string cm(float v) => (v / Units.Centimeters).ToString("0.00");
            foreach (var obj in band.ChildObjects)
            {
                // The first matching case wins; child objects of any other type are skipped
                // without output.
                switch (obj)
                {
                    case TableObject table:
                        Console.WriteLine($"  table at left {cm(table.Left)} cm, top {cm(table.Top)} cm:");
                        foreach (var row in table.Rows)
                        {
                            // Each row child is cast to TableCell, so Cast throws if a row holds
                            // anything else. A null, empty or blank cell prints as "-", which also
                            // keeps Replace from running on null text; CRLF is removed so a row
                            // stays on one line.
                            var cells = row.ChildObjects.Cast<TableCell>()
                                .Select(c => string.IsNullOrEmpty(c.Text?.Trim()) ? "-" : c.Text.Replace("\r\n", string.Empty));
                            Console.WriteLine("    | " + string.Join(" | ", cells) + " |");
                        }
                        break;
                    case TextObject text:
                        Console.WriteLine($"  text at left {cm(text.Left)} cm, top {cm(text.Top)} cm: {text.Text}");
                        break;
                    // For a container only its height is printed, as the size of a gap.
                    case ContainerObject gap:
                        Console.WriteLine($"  gap of {cm(gap.Height)} cm");
                        break;
                }
            }
        }
    }
}
