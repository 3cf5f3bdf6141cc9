/*
 * Tests the Open XML report books. MakeXlsx and MakeDocx build small packages in memory, and
 * MakeXlsx can also rewrite the worksheet's .rels entry in the zip to hold a malformed hyperlink
 * target. The ExcelReportBook tests apply an ExcelReportConfig, save, reopen and check document
 * properties, renamed sheets, a defined name with its local sheet id, grid lines and a linked
 * custom property value. Other tests cover sheets without views, a defined name on an absent
 * sheet, and the removal of a broken hyperlink on open. The Word test checks the title, a custom
 * property, the page width and the spelling flag after a save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using TorvaTra.RALTALIX.FRDesignConfig;
using TorvaTra.RALTALIX.FRExcelReport;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace TorvaTra.RALTALIX.Tests.Office
{
    public class OfficeReportTests
    {
        /// <summary>
        /// Every custom property in these tests carries this same format id.
        /// </summary>
        private const string FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
        /// <summary>
        /// The SDK writes this target when the book is created. MakeXlsx then finds this text in
        /// the .rels and swaps in the requested target.
        /// </summary>
        private const string LinkPlaceholder = "http://example.com/link";

        /// <summary>
        /// A workbook of two sheets whose A1 cells hold "Acme"; with a hyperlink, Sheet1's A1 links
        /// to the given target, written into the .rels as it is (malformed or not).
        /// </summary>
        private static MemoryStream MakeXlsx(string hyperlinkTarget = null, bool sheetViews = true)
        {
            var ms = new MemoryStream();
            using (var doc = SpreadsheetDocument.Create(ms, SpreadsheetDocumentType.Workbook))
            {
                // Exporters write the core properties part; SaveAs carries the properties only when it exists.
                doc.PackageProperties.Creator = "exporter";
                var wb = doc.AddWorkbookPart();
                wb.Workbook = new Workbook(new BookViews(new WorkbookView()), new Sheets());
                for (uint i = 1; i <= 2; i++)
                {
                    var ws = wb.AddNewPart<WorksheetPart>();
                    ws.Worksheet = new Worksheet(
                        new SheetData(new Row(new Cell { CellReference = "A1", DataType = CellValues.String, CellValue = new CellValue("Acme") }) { RowIndex = 1U }));
                    if (sheetViews)
                    {
                        // SheetViews must come before SheetData in a worksheet, so it is
                        // prepended. ShowGridLines is later set on its SheetView.
                        ws.Worksheet.PrependChild(new SheetViews(new SheetView { WorkbookViewId = 0U }));
                    }
                    if (i == 1 && hyperlinkTarget != null)
                    {
                        // The relationship id is fixed so that the Hyperlink element below can
                        // refer to it.
                        ws.AddHyperlinkRelationship(new Uri(LinkPlaceholder), true, "rIdLink");
                        ws.Worksheet.Append(new Hyperlinks(new Hyperlink { Reference = "A1", Id = "rIdLink" }));
                    }
                    // The sheets are named Sheet1 and Sheet2, and each SheetId equals the loop
                    // index.
                    wb.Workbook.Sheets.Append(new Sheet { Id = wb.GetIdOfPart(ws), SheetId = i, Name = "Sheet" + i });
                }
            }
            if (hyperlinkTarget == null)
            {
                return ms;
            }
            // Puts the malformed target into the worksheet's .rels, as a broken file would hold it.
            var patched = new MemoryStream();
            // The stream was left at its end after the document was written, so it is rewound
            // before the copy.
            ms.Position = 0;
            ms.CopyTo(patched);
            // Update mode with leaveOpen keeps patched usable, so it can be returned after the
            // archive is disposed.
            using (var zip = new ZipArchive(patched, ZipArchiveMode.Update, true))
            {
                // ToList takes a snapshot, because entries are deleted and created during the
                // loop.
                foreach (var entry in zip.Entries.Where(o => o.FullName.EndsWith(".rels")).ToList())
                {
                    string text;
                    using (var r = new StreamReader(entry.Open())) { text = r.ReadToEnd(); }
                    // Only the .rels that holds the placeholder, the one for Sheet1, is rewritten.
                    if (!text.Contains(LinkPlaceholder)) continue;
                    var name = entry.FullName;
                    // The entry is deleted and created again under the same name, which replaces
                    // its whole content.
                    entry.Delete();
                    using (var w = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false))) { w.Write(text.Replace(LinkPlaceholder, hyperlinkTarget)); }
                }
            }
            return patched;
        }

        private static MemoryStream MakeDocx()
        {
            var ms = new MemoryStream();
            using (var doc = WordprocessingDocument.Create(ms, WordprocessingDocumentType.Document))
            {
                doc.PackageProperties.Creator = "exporter";
                var main = doc.AddMainDocumentPart();
                main.Document = new W.Document(new W.Body(
                    new W.Paragraph(new W.Run(new W.Text("Report"))),
                    new W.SectionProperties(new W.PageSize { Width = 11906U, Height = 16838U })));
                main.AddNewPart<DocumentSettingsPart>().Settings = new W.Settings();
            }
            return ms;
        }

        private static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);

        [Fact]
        public void ExcelReportBook_SetReportConfig_WritesPropertiesNamesAndGridLines()
        {
            var path = TempFile(".xlsx");
            try
            {
                using (var book = new ExcelReportBook(MakeXlsx(), true))
                {
                    // The quotes around "Summary" are stripped, because the book ends up with a
                    // sheet named Summary. The defined name refers to the renamed sheet, so the
                    // rename already applies when names are added. Company takes its value from
                    // the cell its LinkTarget name points at. The property with an unknown kind is
                    // not written, so only Project and Company are read back.
                    book.SetReportConfig(new ExcelReportConfig
                    {
                        Title = "Server report",
                        Creator = "tester",
                        ConvertSheetNames = new Dictionary<string, string> { { "Sheet1", "\"Summary\"" } },
                        DefinedNames = new List<DefinedNameConfig> { new DefinedNameConfig { Name = "Customer", SheetName = "Summary", Text = "Summary!$A$1" } },
                        ShowGridLines = false,
                        CustomProperties = new List<CustomDocumentPropertyConfig>
                        {
                            new CustomDocumentPropertyConfig { Name = "Project", FormatId = FormatId, ValuePropertyName = "VTLPWSTR", Value = "RALTALIX" },
                            // The value of a linked property is read from the cell the defined name points at.
                            new CustomDocumentPropertyConfig { Name = "Company", FormatId = FormatId, ValuePropertyName = "VTLPWSTR", LinkTarget = "Customer" },
                            new CustomDocumentPropertyConfig { Name = "Skipped", FormatId = FormatId, ValuePropertyName = "NoSuchKind", Value = "x" },
                        },
                    });
                    book.Save(path);
                }

                // The repair handler needs a writable package, so even reading opens for edit.
                using (var book = new ExcelReportBook(path, true))
                {
                    // Created is set even though the config gave no creation date.
                    var info = book.GetInfo<OfficeReportConfig>();
                    Assert.Equal("Server report", info.Title);
                    Assert.Equal("tester", info.Creator);
                    Assert.NotNull(info.Created);
                    // Company's value "Acme" is read from Sheet1's A1 through the Customer defined
                    // name, and its link target is kept alongside.
                    Assert.Equal(new[] { "Project=RALTALIX", "Company=Acme:Customer" },
                        info.CustomProperties.Select(o => o.Name + "=" + o.Value + (o.LinkTarget == null ? "" : ":" + o.LinkTarget)));
                    Assert.True(book.HasSheet("Summary"));
                    Assert.False(book.HasSheet("Sheet1"));
                    Assert.Equal("Summary!$A$1", book.GetDefinedNamesData("Summary")["Customer"]);
                }
                using (var doc = SpreadsheetDocument.Open(path, false))
                {
                    Assert.All(doc.WorkbookPart.WorksheetParts.SelectMany(o => o.Worksheet.Descendants<SheetView>()), v => Assert.False(v.ShowGridLines.Value));
                    // LocalSheetId 0 is the position of Summary, formerly Sheet1, among the
                    // workbook's sheets.
                    Assert.Equal(0U, doc.WorkbookPart.Workbook.DefinedNames.Cast<DefinedName>().Single().LocalSheetId.Value);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ExcelReportBook_SheetsWithoutViews_StillTakeTheConfig()
        {
            // With no SheetView to carry ShowGridLines, SetReportConfig must still apply the rest
            // of the config.
            using (var book = new ExcelReportBook(MakeXlsx(sheetViews: false), true))
            {
                book.SetReportConfig(new ExcelReportConfig { Title = "Server report", ShowGridLines = false });

                Assert.Equal("Server report", book.GetInfo<OfficeReportConfig>().Title);
            }
        }

        [Fact]
        public void ExcelReportBook_DefinedNameOnMissingSheet_Throws()
        {
            using (var book = new ExcelReportBook(MakeXlsx(), true))
            {
                var config = new ExcelReportConfig { DefinedNames = new List<DefinedNameConfig> { new DefinedNameConfig { Name = "X", SheetName = "Missing", Text = "Missing!$A$1" } } };
                var ex = Assert.Throws<OfficeReportException>(() => book.SetReportConfig(config));
                // The message names the missing sheet in parentheses.
                Assert.Contains("(Missing)", ex.Message);
            }
        }

        [Fact]
        public void ExcelReportBook_BrokenHyperlinkRelationship_IsRemovedOnOpen()
        {
            // Opening the book removes both the relationship with the malformed target and the
            // Hyperlinks element. The checks below cover both the in-memory part and the saved
            // copy.
            using (var book = new ExcelReportBook(MakeXlsx("mailto:a@b@c.com"), true))
            {
                var path = TempFile(".xlsx");
                try
                {
                    book.Save(path);
                    using (var doc = SpreadsheetDocument.Open(path, false))
                    {
                        var sheet = book.GetWorksheetPart("Sheet1");
                        Assert.Empty(sheet.HyperlinkRelationships);
                        Assert.Empty(sheet.Worksheet.Descendants<Hyperlinks>());
                        Assert.Empty(doc.WorkbookPart.WorksheetParts.SelectMany(o => o.HyperlinkRelationships));
                    }
                }
                finally
                {
                    File.Delete(path);
                }
            }
        }

        [Fact]
        public void WordReportBook_SetReportConfig_WritesPropertiesPageSizeAndSpelling()
        {
            var path = TempFile(".docx");
            try
            {
                using (var book = new WordReportBook(MakeDocx(), true))
                {
                    // HideSpellingErrors is written into the document settings part, and
                    // PrintSizeWidth changes only the page width.
                    book.SetReportConfig(new WordReportConfig
                    {
                        Title = "Server report",
                        PrintSizeWidth = 12240U,
                        HideSpellingErrors = true,
                        CustomProperties = new List<CustomDocumentPropertyConfig> { new CustomDocumentPropertyConfig { Name = "Project", FormatId = FormatId, ValuePropertyName = "VTLPWSTR", Value = "RALTALIX" } },
                    });
                    book.Save(path);
                }

                using (var book = new WordReportBook(path, true))
                {
                    // Title is read straight from WordReportBook here, not through GetInfo.
                    Assert.Equal("Server report", book.Title);
                    Assert.Equal("Project=RALTALIX", book.GetCustomProperties().Select(o => o.Name + "=" + o.Value).Single());
                }
                using (var doc = WordprocessingDocument.Open(path, false))
                {
                    var size = doc.MainDocumentPart.Document.Descendants<W.PageSize>().Single();
                    // Only the width was given; the height stays as it was.
                    Assert.Equal(12240U, size.Width.Value);
                    Assert.Equal(16838U, size.Height.Value);
                    Assert.NotNull(doc.MainDocumentPart.DocumentSettingsPart.Settings.HideSpellingErrors);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
