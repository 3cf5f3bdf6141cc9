/*
 * Runs FReportMng end to end on a temporary data folder. The design "Server.W1" is resolved to its
 * .frx, the data in raltalix_data.xml is printed, and the JSON file with the same base name shapes
 * the Office output. The XLSX check covers package properties, custom properties, a renamed sheet,
 * a property linked to a defined name, and grid lines. The DOCX check covers page size and body
 * text. A missing design and an .frx that is not a report both end in LoadDesignException.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using TorvaTra.RALTALIX.FRDesignCore;
using TorvaTra.RALTALIX.FRDesignCore.Exceptions;
using Xunit;
using Spreadsheet = DocumentFormat.OpenXml.Spreadsheet;
using Word = DocumentFormat.OpenXml.Wordprocessing;

namespace TorvaTra.RALTALIX.Tests.FastReport
{
    /// <summary>
    /// A design printed with the unpacked data and exported with the design's settings.
    /// </summary>
    public class FReportMngTests
    {
        /// <summary>
        /// Default settings apply to each Office format, and the per-format blocks add to them: the
        /// sheet for the Win32_OperatingSystem table is renamed "OS", and the "System" property has
        /// no Value but a LinkTarget naming OSCaption, which refers to cell A2 of that sheet.
        /// </summary>
        private const string DesignJson = @"{
  ""DefaultOpenXmlSettings"": { ""Title"": ""Server report"", ""Creator"": ""tester"",
    ""CustomProperties"": [ { ""Name"": ""Department"", ""FormatId"": ""{D5CDD505-2E9C-101B-9397-08002B2CF9AE}"", ""ValuePropertyName"": ""VTLPWSTR"", ""Value"": ""IT"" } ] },
  ""OpenXmlSettingsForXlsx"": { ""ConvertSheetNames"": { ""Win32_OperatingSystem"": ""OS"" }, ""ShowGridLines"": false,
    ""DefinedNames"": [ { ""Name"": ""OSCaption"", ""Text"": ""OS!$A$2"" } ],
    ""CustomProperties"": [ { ""Name"": ""System"", ""FormatId"": ""{D5CDD505-2E9C-101B-9397-08002B2CF9AE}"", ""ValuePropertyName"": ""VTLPWSTR"", ""LinkTarget"": ""OSCaption"" } ] },
  ""OpenXmlSettingsForDocx"": { ""PrintSizeWidth"": 16838, ""PrintSizeHeight"": 11906 }
}";

        /// <summary>
        /// An unpacked data folder holding design "Server.W1" (.frx and .json).
        /// </summary>
        private static string DataAndDesign()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            // The table name Win32_OperatingSystem matches the ConvertSheetNames key, so the
            // renamed sheet is the one that holds this row.
            File.WriteAllText(Path.Combine(dir, "raltalix_data.xml"), "<Configuration><Win32_OperatingSystem>"
                + "<Caption>Windows Server 2022</Caption><Version>10.0.20348</Version></Win32_OperatingSystem></Configuration>");
            // The design is an empty report, yet the test still expects the data in both the XLSX
            // and the DOCX output.
            File.WriteAllText(Path.Combine(dir, "Server.W1.frx"), "<Report/>");
            File.WriteAllText(Path.Combine(dir, "Server.W1.json"), DesignJson);
            return dir;
        }

        private static async Task<string> Print(string dir, FRExportType type)
        {
            var args = new FROptionArgs
            {
                DesignFile = Path.Combine(dir, "Server.W1"),
                DataDir = dir,
                OutFile = Path.Combine(dir, "out." + type.ToString().ToLowerInvariant()),
                ExportType = type,
            };
            // The output path is returned only after the using block disposes the manager, so
            // callers open the file once printing and disposal are done.
            using (var mng = new FReportMng(args))
            {
                await mng.PrintAsync(CancellationToken.None);
            }
            return args.OutFile;
        }

        /// <summary>
        /// Reads one custom document property by name from the package's single custom properties
        /// part; Single throws, and fails the test, if the part or the name is missing or repeated.
        /// </summary>
        private static string Property(OpenXmlPackage doc, string name) =>
            ((CustomFilePropertiesPart)doc.GetPartsOfType<CustomFilePropertiesPart>().Single())
                .Properties.Elements<CustomDocumentProperty>().Single(p => p.Name == name).InnerText;

        [Fact]
        public async Task PrintsTheDataIntoXlsxAndDocxWithTheDesignsOfficeSettings()
        {
            var dir = DataAndDesign();

            using (var xlsx = SpreadsheetDocument.Open(await Print(dir, FRExportType.XLSX), false))
            {
                Assert.Equal(("Server report", "tester"), (xlsx.PackageProperties.Title, xlsx.PackageProperties.Creator));
                Assert.Equal("IT", Property(xlsx, "Department"));
                Assert.Equal("OS", Assert.Single(xlsx.WorkbookPart.Workbook.Sheets.Elements<Spreadsheet.Sheet>()).Name.Value);
                // "System" equals the Caption, so the linked property took its text from cell A2
                // through the defined name.
                Assert.Equal("Windows Server 2022", Property(xlsx, "System"));
                Assert.False(xlsx.WorkbookPart.WorksheetParts.Single().Worksheet.SheetViews.Elements<Spreadsheet.SheetView>().Single().ShowGridLines.Value);
            }

            using (var docx = WordprocessingDocument.Open(await Print(dir, FRExportType.DOCX), false))
            {
                var body = docx.MainDocumentPart.Document.Body;
                Assert.Equal("Server report", docx.PackageProperties.Title);
                Assert.Equal("IT", Property(docx, "Department"));
                // The page width is the PrintSizeWidth from the DOCX settings.
                Assert.Equal(16838u, body.Descendants<Word.PageSize>().Single().Width.Value);
                Assert.Contains("Windows Server 2022", body.InnerText);
            }
        }

        [Fact]
        public async Task AMissingOrUnreadableDesignGivesLoadDesignException()
        {
            var dir = DataAndDesign();
            // No Missing.W1.frx exists, and the constructor alone throws, before any print.
            Assert.Throws<LoadDesignException>(() => new FReportMng(new FROptionArgs { DesignFile = Path.Combine(dir, "Missing.W1") }));

            File.WriteAllText(Path.Combine(dir, "Server.W1.frx"), "not a design");
            // The .frx now holds text that is not a report; since Print is async, a throw from the
            // constructor or from PrintAsync comes back as the faulted task that ThrowsAsync
            // checks.
            await Assert.ThrowsAsync<LoadDesignException>(() => Print(dir, FRExportType.PDF));
        }
    }
}
